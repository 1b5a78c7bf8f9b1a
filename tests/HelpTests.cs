/*
 * Checks the assembly attributes and the Website resource that the program's Help tab displays.
 */
using System;
using System.Reflection;
using Xunit;

namespace LanreNo.Tests
{
    public class HelpTests
    {
        // What UCAbout_Loaded reads from the program's assembly for the Help tab.
        [Fact]
        public void ProgramAssemblyCarriesTitleDescriptionVersionAndWebsite()
        {
            // ResizeFile's assembly is the program itself, so its attributes are the ones shown to
            // users.
            Assembly info = typeof(ResizeFile).Assembly;
            AssemblyTitleAttribute attrTitle = Attribute.GetCustomAttribute(info, typeof(AssemblyTitleAttribute)) as AssemblyTitleAttribute;
            AssemblyDescriptionAttribute attrDesc = Attribute.GetCustomAttribute(info, typeof(AssemblyDescriptionAttribute)) as AssemblyDescriptionAttribute;

            Assert.Equal("Image Resizer", attrTitle.Title);
            // Only presence is checked, so the description text can change without breaking this
            // test.
            Assert.False(String.IsNullOrEmpty(attrDesc.Description));
            Assert.Equal("1.0.0.0", info.GetName().Version.ToString());
            Assert.Equal("http://www.example.com/", LanreNo.Properties.Resources.Website);
        }
    }
}
