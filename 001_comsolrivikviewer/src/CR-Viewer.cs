using System;
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("CR-Viewer")]
[assembly: AssemblyVersion("11.0.37.0")]
[assembly: AssemblyFileVersion("11.0.37.0")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyProduct("CR-Viewer")]
[assembly: ComVisible(false)]
[assembly: CLSCompliant(false)]
