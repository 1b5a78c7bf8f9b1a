/*
 * Checks that AddToContextMenu registers a JPEG class in the classes root whose open command runs
 * the program's assembly on the clicked file. Each test first resets the .jpg key and removes the
 * class, because the registry folder set in the static constructor is shared by every test in this
 * class. The class name is expected under .jpg only when the OPENWITH subkey already exists.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace LanreNo.Tests
{
    public class ContextMenuProcedureTests
    {
        // Mono's file-backed registry reads its folder at the first registry call.
        static ContextMenuProcedureTests()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH",
                Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName);
        }

        static RegistryKey NewJpgKey()
        {
            // Passing false lets the delete succeed when the key is absent, as on the first run.
            Registry.ClassesRoot.DeleteSubKeyTree(".jpg", false);
            Registry.ClassesRoot.DeleteSubKeyTree(ContextMenuProcedure.RESIZER_CLASS_NAME_JPG, false);
            return Registry.ClassesRoot.CreateSubKey(".jpg");
        }

        static void AssertClassAndCommand()
        {
            string name = ContextMenuProcedure.RESIZER_CLASS_NAME_JPG;
            Assert.Equal(name, Registry.ClassesRoot.OpenSubKey(name).GetValue(""));
            // Expects the quoted assembly path, the number 50 and the shell's quoted %1 file
            // placeholder.
            Assert.Equal("\"" + typeof(ResizeFile).Assembly.Location + "\" 50 \"%1\"",
                Registry.ClassesRoot.OpenSubKey(name + @"\shell\open\command").GetValue(""));
        }

        [Fact]
        public void AddsClassCommandAndOpenWithEntry()
        {
            NewJpgKey().CreateSubKey(ContextMenuProcedure.OPENWITH);

            new ContextMenuProcedure().AddToContextMenu();

            AssertClassAndCommand();
            Assert.Contains(ContextMenuProcedure.RESIZER_CLASS_NAME_JPG,
                Registry.ClassesRoot.OpenSubKey(@".jpg\" + ContextMenuProcedure.OPENWITH).GetValueNames());
        }

        [Fact]
        public void WithoutOpenWithProgIdsAddsNothingUnderJpg()
        {
            NewJpgKey();

            new ContextMenuProcedure().AddToContextMenu();

            AssertClassAndCommand();
            RegistryKey jpg = Registry.ClassesRoot.OpenSubKey(".jpg");
            Assert.Empty(jpg.GetSubKeyNames());
            Assert.Empty(jpg.GetValueNames());

            // A system with no .jpg class still gets the class and its command.
            Registry.ClassesRoot.DeleteSubKeyTree(".jpg");
            Registry.ClassesRoot.DeleteSubKeyTree(ContextMenuProcedure.RESIZER_CLASS_NAME_JPG);
            new ContextMenuProcedure().AddToContextMenu();
            AssertClassAndCommand();
            Assert.Null(Registry.ClassesRoot.OpenSubKey(".jpg"));
        }
    }
}
