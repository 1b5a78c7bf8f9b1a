/*
 * Rescales image files by a percentage and writes each copy into an output folder under a name
 * that does not collide with files already there. Each constructor sets the file list, output
 * folder and percentage, then validates and resizes at once, so creating an instance performs the
 * whole job. Every file and the folder are checked before any image is touched, so a missing input
 * stops the run with nothing written. Each file is then loaded, shrunk through GetThumbnailImage,
 * saved in its source format and disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;

namespace LanreNo
{
    public delegate string FileResizedDelegate(object sender);
    class ResizeFile
    {

        List<FileInfo> _listfiles;

        public List<FileInfo> ListFiles
        {
            get { return _listfiles; }
            set { _listfiles = value; }
        }

        DirectoryInfo _outputDir;

        public DirectoryInfo DirectoryOutput
        {
            get { return _outputDir; }
            set { _outputDir = value; }
        }
        int _percent;

        public int Percent
        {
            get { return _percent; }
            set { _percent = value; }
        }
        /// <summary>
        /// Resizes exactly the files passed; an empty list still has the output folder checked but
        /// writes nothing.
        /// </summary>
        public ResizeFile(List<FileInfo> lstFiles, DirectoryInfo outputDirectory, int percent)
        {
            ListFiles = lstFiles;
            DirectoryOutput = outputDirectory;
            Percent = percent;
            CheckFileExists();
            ResizeFiles();

        }
        /// <summary>
        /// Takes the top-level jpg, jpeg, bmp and gif files of dir, as collected by
        /// Helper.GetImageFilesInDirectory.
        /// </summary>
        public ResizeFile(DirectoryInfo dir, DirectoryInfo outputDirectory, int percent)
        {
            ListFiles = Helper.GetImageFilesInDirectory(dir);
            DirectoryOutput = outputDirectory;
            Percent = percent;
            CheckFileExists();
            ResizeFiles();
        }
        public ResizeFile(FileInfo fileInfo, DirectoryInfo outputDirectory, int percent)
        {
            ListFiles = new List<FileInfo>();
            ListFiles.Add(fileInfo);
            DirectoryOutput = outputDirectory;
            Percent = percent;
            CheckFileExists();
            ResizeFiles();
        }

        /// <summary>
        /// Throws FileNotFoundException for the first missing input, then
        /// DirectoryNotFoundException when the output folder is absent.
        /// </summary>
        void CheckFileExists()
        {
            foreach (FileInfo file in ListFiles)
            {
                if (!file.Exists)
                {
                    throw new FileNotFoundException(String.Format("{0} does not exist", file.FullName), file.Name);
                }
            }
            if (!DirectoryOutput.Exists)
            {
                throw new DirectoryNotFoundException(String.Format("{0} does not exist", DirectoryOutput));
            }

        }
        void CheckFolderExists(DirectoryInfo dir)
        {
            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(String.Format("Directory {0} does not exist"));
            }
        }
        void ResizeFiles()
        {
            foreach (FileInfo file in ListFiles)
            {
                Resize(file);

            }
        }
        void Resize(FileInfo file)
        {
            System.Drawing.Image  Image = Image.FromFile(file.FullName);

            Image.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
            Image.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);

            // Integer arithmetic truncates: a 1001 x 750 image at 50 percent becomes 500 x 375.
            int widthImage = Image.Width * Percent / 100;
            int heightImage = Image.Height * Percent / 100;

            System.Drawing.Image ResizedImage = Image.GetThumbnailImage(
                 widthImage
                 , heightImage
                 , null
                 , new System.IntPtr()
                 );
            // The copy keeps the source's format; the thumbnail alone would be saved as PNG.
            System.Drawing.Imaging.ImageFormat format = Image.RawFormat;
            // Disposing the source before saving releases the lock Image.FromFile keeps on its
            // file.
            Image.Dispose();
            ResizedImage.Save(CreateFileName(file), format);
            ResizedImage.Dispose();

        }

        /// <summary>
        /// Starts from the original name and, while the output folder holds a match, appends _i,
        /// where i counts every match found so far: if photo.jpg exists the result is photo_1.jpg,
        /// and if photo_1.jpg exists too it becomes photo_2.jpg.
        /// </summary>
        private string CreateFileName(FileInfo originalFile)
        {

            string nameFileCreated = String.Empty;
            nameFileCreated = originalFile.Name.Replace(originalFile.Extension, "") + originalFile.Extension;
            bool existFile = false;
            int i = 0;
            do
            {
                existFile = false;
                // The candidate name is used as a GetFiles search pattern, so i grows by one for
                // each matching file.
                foreach (FileInfo file in DirectoryOutput.GetFiles(nameFileCreated))
                {
                    i++;
                    existFile = true;
                }
                if (existFile)
                {
                    nameFileCreated = originalFile.Name.Replace(originalFile.Extension, "") + "_" + i + originalFile.Extension;
                }

            } while (existFile);


            // Joins the output folder's full path with the chosen name.
            return Path.Combine(DirectoryOutput.FullName, nameFileCreated);
        }
    }
}
