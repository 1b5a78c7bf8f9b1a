/*
 * Fills the About panel's labels once it has loaded, reading title, description and version from
 * the executing assembly's metadata and the website text from the project's resources.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace LanreNo
{
    /// <summary>
    /// Interaction logic for UCAbout.xaml
    /// </summary>
    public partial class UCAbout : UserControl
    {
        public UCAbout()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(UCAbout_Loaded);
        }

        void UCAbout_Loaded(object sender, RoutedEventArgs e)
        {
             Assembly info = Assembly.GetExecutingAssembly();
            // Both attributes must be declared on the assembly; the as casts give null for a
            // missing one, and the label assignments below read from that result.
            AssemblyTitleAttribute attrTitle = Attribute.GetCustomAttribute(info, typeof(AssemblyTitleAttribute)) as AssemblyTitleAttribute;
            AssemblyDescriptionAttribute attrDesc = Attribute.GetCustomAttribute(info, typeof(AssemblyDescriptionAttribute)) as AssemblyDescriptionAttribute;
    
            // Title and description come from Properties/AssemblyInfo.cs.
            lblTitle.Content = attrTitle.Title;
            lblDescription.Content  = attrDesc.Description;
            // The version is taken from the assembly name.
            lblVersion.Content = info.GetName().Version.ToString() ;
            lblWebsite.Content = LanreNo.Properties.Resources.Website; 
           


        }
    }
}
