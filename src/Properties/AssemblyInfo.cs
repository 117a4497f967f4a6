using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("TrayCalendar")]
[assembly: AssemblyProduct("TrayCalendar")]

// MainForm.CheckVersionUpdate compares this with the version in the update feed.
[assembly: AssemblyVersion("1.0.0.0")]

[assembly: InternalsVisibleTo("TrayCalendar.Tests")]
