/*
 * Tests ResizeFile on single files and on whole folders. xUnit builds a new instance for each
 * test, so each test gets its own random temp root with pics and out folders, and Dispose deletes
 * that tree afterward. Draw writes a blank 40×20 image, so every expected size follows from the
 * percentage passed in.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Xunit;

namespace LanreNo.Tests
{
    public class ResizeFileTests : IDisposable
    {
        readonly DirectoryInfo root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        readonly DirectoryInfo pics, output;

        public ResizeFileTests()
        {
            pics = root.CreateSubdirectory("pics");
            output = root.CreateSubdirectory("out");
        }

        public void Dispose()
        {
            root.Delete(true);
        }

        FileInfo Draw(string name, ImageFormat format)
        {
            string path = Path.Combine(pics.FullName, name);
            using (Bitmap bitmap = new Bitmap(40, 20))
            {
                bitmap.Save(path, format);
            }
            return new FileInfo(path);
        }

        // The copy has the given size and is stored in its source's format.
        static void AssertCopy(string path, string source, int width, int height)
        {
            // Both images are disposed before Dispose runs, since Image.FromFile keeps each file
            // open until then.
            using (Image image = Image.FromFile(path))
            using (Image original = Image.FromFile(source))
            {
                Assert.Equal(width, image.Width);
                Assert.Equal(height, image.Height);
                Assert.Equal(original.RawFormat, image.RawFormat);
            }
        }

        static string[] Names(DirectoryInfo dir)
        {
            // Sorting makes the comparisons independent of file system enumeration order.
            return dir.GetFileSystemInfos().Select(f => f.Name).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void OneFileLandsInItsOutputFolderAndCollisionsAreNumbered()
        {
            FileInfo cat = Draw("cat.jpg", ImageFormat.Jpeg);

            // 50 percent of 40×20 gives 20×10.
            new ResizeFile(cat, output, 50);
            AssertCopy(Path.Combine(output.FullName, "cat.jpg"), cat.FullName, 20, 10);
            // The second copy into out finds cat.jpg taken and becomes cat_1.jpg; writing into
            // pics, the source's own folder, follows the same rule.
            new ResizeFile(cat, output, 50);
            new ResizeFile(cat, pics, 50);

            Assert.Equal(new[] { "cat.jpg", "cat_1.jpg" }, Names(output));
            Assert.Equal(new[] { "cat.jpg", "cat_1.jpg" }, Names(pics));
            // Confirms that no extra folders or files were created beside pics and out.
            Assert.Equal(new[] { "out", "pics" }, Names(root));
        }

        [Fact]
        public void FolderResizesEachImageAndLeavesOtherFiles()
        {
            Draw("a.jpg", ImageFormat.Jpeg);
            Draw("b.jpeg", ImageFormat.Jpeg);
            Draw("c.bmp", ImageFormat.Bmp);
            Draw("d.gif", ImageFormat.Gif);
            File.WriteAllText(Path.Combine(pics.FullName, "e.txt"), "text");

            // 25 percent of 40×20 gives 10×5; the .jpeg, .bmp and .gif files count as images,
            // while e.txt is expected to be skipped.
            new ResizeFile(pics, output, 25);

            Assert.Equal(new[] { "a.jpg", "b.jpeg", "c.bmp", "d.gif" }, Names(output));
            foreach (string name in Names(output))
                AssertCopy(Path.Combine(output.FullName, name), Path.Combine(pics.FullName, name), 10, 5);
        }

        [Fact]
        public void MissingFileOrOutputFolderThrowsWhatTheResizeButtonShows()
        {
            FileInfo cat = Draw("cat.jpg", ImageFormat.Jpeg);

            FileNotFoundException missingFile = Assert.Throws<FileNotFoundException>(
                () => new ResizeFile(new FileInfo(Path.Combine(pics.FullName, "dog.jpg")), output, 50));
            // Only the ending is fixed, so the rest of the message is free to vary.
            Assert.EndsWith("does not exist", missingFile.Message);
            Assert.Throws<DirectoryNotFoundException>(
                () => new ResizeFile(cat, new DirectoryInfo(Path.Combine(root.FullName, "none")), 50));
            // A failed call must leave out empty, with no partial copy.
            Assert.Empty(output.GetFiles());
        }
    }
}
