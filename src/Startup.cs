/*
 * Runs a resize without the window: argument 0 is the percentage and argument 1 the image path,
 * the copy is written beside the original, and the application then shuts down with exit code 1.
 */
using System;
using System.IO;
using System.Windows;

namespace LanreNo
{
    public class Startup
    {
        string []_args;

        public string[] Args
        {
            get { return _args; }
            set { _args = value; }
        }

        public Startup(string[] Args)
        {
            this.Args = Args;
        }
        public void Run()
        {
            string FileName = Args[1];
            int percent = Int32.Parse(Args[0]);
            FileInfo file = new FileInfo(FileName);
            ResizeFile resize = new ResizeFile(file, file.Directory, percent);
            Application.Current.Shutdown(1);
        }
    }


}
