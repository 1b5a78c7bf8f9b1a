using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("Image Resizer")]
[assembly: AssemblyDescription("Makes scaled copies of images by a percentage.")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("LanreNo.Tests")]
