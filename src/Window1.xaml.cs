/*
 * Drives the main window: the user picks one image or a folder on two tabs, a percentage on a
 * slider, and optionally an output folder kept in user settings. The Resize button builds a
 * ResizeFile, whose constructor does the work, and shows missing-file or missing-folder errors in
 * lblMessage. When App stored command-line arguments, the constructor hands them to Startup
 * instead, which resizes and shuts the application down. Another button registers a jpg file class
 * whose open command starts this program at 50 percent.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Win32;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;


namespace LanreNo
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>

    public partial class Window1 : Window
    {
        /// <summary>
        /// Pre-fills the output folder saved by btnOutDir_Click; with arguments present, the resize
        /// runs during construction and Startup.Run ends the application.
        /// </summary>
        public Window1()
        {
            InitializeComponent();
            txtOutFolder.Text  = Properties.Settings.Default.OutDirectory;
            if (Application.Current.Properties["Args"] != null)
            {

                Startup sup = new Startup((string[]) Application.Current.Properties["Args"]);
                sup.Run();
            }
        }
        /// <summary>
        /// Picks the output folder in order: the saved or typed output folder, else the chosen
        /// file's own folder on the file tab, else the input folder itself; with no output folder
        /// set, a file entry of pics\a.jpg gives pics.
        /// </summary>
        DirectoryInfo GetOutputDirectory()
        {
            DirectoryInfo dir = null;
            if (txtOutFolder.Text != "")
                dir = new DirectoryInfo(txtOutFolder.Text);
            else
            {
                if (tabFile.IsSelected)
                {
                    dir = new FileInfo(txtFile.Text).Directory;
                }
                else
                {
                    dir = new DirectoryInfo(txtFolder.Text);
                }
            }
            return dir;


        }
        /// <summary>
        /// Opens the file chooser at the current entry, or at the C: root when empty, filtered to
        /// bmp, jpg and gif, and copies only a confirmed choice into txtFile.
        /// </summary>
        private void btnSelectFile_Click(object sender, RoutedEventArgs e)
        {
            FileDialog fileDialog = new OpenFileDialog();
            // Set filter for file extension 

            if (txtFile.Text != "")
                fileDialog.FileName = txtFile.Text;
            else 
                fileDialog.InitialDirectory = @"C:\";
            fileDialog.Filter = "Image Files(*.BMP;*.JPG;*.GIF)|*.BMP;*.JPG;*.GIF";
            fileDialog.FilterIndex = 1;

            // Display OpenFile dialog by calling ShowDialog method 
            fileDialog.RestoreDirectory = true;
            bool? result = fileDialog.ShowDialog();

            // Get the selected file name and display in a TextBox 
            if (result == true)
            {
                txtFile.Text = fileDialog.FileName;
            }

        }

        /// <summary>
        /// Checks only that the active tab's box is non-empty; existence is checked inside
        /// ResizeFile, whose not-found exceptions become the message text while any other exception
        /// propagates.
        /// </summary>
        private void btnResize_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ResizeFile resize;
                if (tabFile.IsSelected)
                {
                    if (txtFile.Text != "")
                    {
                        // The slider value is truncated, so 49.7 passes 49; constructing the
                        // object is all that is needed, since the constructor resizes.
                        resize = new ResizeFile(new FileInfo(txtFile.Text), GetOutputDirectory(), (int)slidePercent.Value);
                    }
                    else
                        lblMessage.Content = "Enter a File name";
                }
                else
                {
                    if (!String.IsNullOrEmpty(txtFolder.Text))
                    {
                        resize = new ResizeFile(new DirectoryInfo(txtFolder.Text), GetOutputDirectory(), (int)slidePercent.Value);
                    }
                    else
                    {
                        lblMessage.Content = "Enter a valid folder";
                    }
                }
            }
            catch (FileNotFoundException ex)
            {

                lblMessage.Content = ex.Message;
            }
            catch (DirectoryNotFoundException ex)
            {

                lblMessage.Content = ex.Message;
            }
            catch (Exception)
            {

                throw ;
            }

          
        }

        /// <summary>
        /// The null test covers ValueChanged firing while InitializeComponent is still building the
        /// window, before lblPercent exists.
        /// </summary>
        private void slidePercent_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if(lblPercent!=null)
              lblPercent.Content = (int)e.NewValue + " %";
        }

        private void btnSelectFolder_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();

            if (!String.IsNullOrEmpty(txtFolder.Text))
            {
                dlg.SelectedPath = txtFolder.Text;
            }

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtFolder.Text = dlg.SelectedPath;
            }
        }

        /// <summary>
        /// Collapses the message label to zero height when its new DataContext is null or empty
        /// text, otherwise gives it a height of 45.
        /// </summary>
        private void lblMessage_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (String.IsNullOrEmpty((string)e.NewValue))
            {
                lblMessage.Height = 0;
            }else
               lblMessage.Height = 45;
        }

        /// <summary>
        /// Shows the full path of the running executable, the same path GetCommand writes to the
        /// registry.
        /// </summary>
        private void btnSetContextMenu_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show(System.Reflection.Assembly.GetExecutingAssembly().Location);

        }

        /// <summary>
        /// Saving the choice to user settings lets the constructor restore it at the next launch;
        /// the box is then refreshed from the saved value.
        /// </summary>
        private void btnOutDir_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
           
            if (!String.IsNullOrEmpty(txtOutFolder.Text))
            {
                dlg.SelectedPath = txtOutFolder.Text;
            }

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Properties.Settings.Default.OutDirectory = dlg.SelectedPath;
                Properties.Settings.Default.Save();
                txtOutFolder.Text = Properties.Settings.Default.OutDirectory;
            }
        }

        /// <summary>
        /// Writing under HKEY_CLASSES_ROOT can be refused without sufficient rights; those refusals
        /// appear in a message box, while other failures propagate.
        /// </summary>
        private void btnContextMenuAdd_Click(object sender, RoutedEventArgs e)
        {
            ContextMenuProcedure contextMenu = new ContextMenuProcedure();
            try
            {
                contextMenu.AddToContextMenu();
            }
            catch (UnauthorizedAccessException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            catch (System.Security.SecurityException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }     
    }
    class ContextMenuProcedure
    {
        public const string COMMAND = @"shell\open\command";
        public static string RESIZER_CLASS_NAME_JPG = "RendaZo.jpg";
        public const string OPENWITH = "OpenWithProgIds";
        string GetCommand()
        {
            // Produces "<exe path>" 50 "%1": Startup.Run reads the percentage (the slider's starting 50)
            // first, then the file; the shell replaces %1 with the clicked file's path.
            return string.Format("\"{0}\" 50 \"%1\"", System.Reflection.Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Creates the RendaZo.jpg class key, with its own name as default value, and a
        /// shell\open\command key holding GetCommand's text. Only then does it read .jpg: if that
        /// key exists and has an OpenWithProgIds subkey, matched case-insensitively, an empty
        /// binary value named after the class is added, listing it among the jpg Open with choices.
        /// A missing .jpg key still leaves the class keys in place.
        /// </summary>
        public void AddToContextMenu()
        {
            Microsoft.Win32.RegistryKey jPGKey, resizerJPGKey, commandJPGKey;
            
            jPGKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(".jpg");
            resizerJPGKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(RESIZER_CLASS_NAME_JPG);
            resizerJPGKey.SetValue("", RESIZER_CLASS_NAME_JPG);
            
            commandJPGKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(RESIZER_CLASS_NAME_JPG + @"\" + COMMAND);
            commandJPGKey.SetValue("", GetCommand());

            Microsoft.Win32.RegistryKey openWithKey;
            if (jPGKey == null)
                return;
            foreach (string name in jPGKey.GetSubKeyNames())
            {
                if (name.Equals(OPENWITH, StringComparison.OrdinalIgnoreCase))
                {
                    openWithKey = jPGKey.OpenSubKey(OPENWITH, true);
                    try
                    {
                        openWithKey.SetValue(RESIZER_CLASS_NAME_JPG, new byte[] { }, Microsoft.Win32.RegistryValueKind.Binary);
                    }
                    catch (Exception) { throw; }
                }
            }
        }
        public void RemoveFromContextMenu()
        {

        }
    }

    public class Helper
    {
        /// <summary>
        /// Collects the files directly inside dir for each pattern in turn, so the list is grouped
        /// jpg, jpeg, bmp, then gif; subfolders are not searched.
        /// </summary>
        public static List<FileInfo> GetImageFilesInDirectory(DirectoryInfo dir)
        {

            List<FileInfo> list = new List<FileInfo>();
            List<string> listImageExtensions = new List<string>() {"*.jpg","*.jpeg","*.bmp","*.gif" };
            foreach (string imgExt in listImageExtensions)
	        {
		        list.AddRange(dir.GetFiles(imgExt));
	        }

            return list;

        }
    }
}
