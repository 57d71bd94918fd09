// RalneFen.UI calls NativeMethods.SetStatusBarText, which is internal to this assembly.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("RalneFen.UI")]
