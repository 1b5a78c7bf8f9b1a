/*
 * Stores the command-line arguments, when there are any, in the application's Properties under
 * "Args" before normal startup, where Window1 picks them up.
 */
using System;
using System.Linq;
using System.Windows;

namespace LanreNo
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            if (e.Args != null && e.Args.Count() > 0)
            {
                this.Properties["Args"] = e.Args;
            }
            base.OnStartup(e);
        }
    }
}
