using System.Runtime.CompilerServices;

// The screens, GateKeeper and the program's globals are internal; the main program's tests drive them.
[assembly: InternalsVisibleTo("MainProgram.Tests")]
