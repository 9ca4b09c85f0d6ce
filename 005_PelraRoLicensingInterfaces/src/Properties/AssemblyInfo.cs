using System.Runtime.CompilerServices;

// The licence service sets the server time and recent use-count-exceeded count of
// ServerStatusInfo through its internal setters.
[assembly: InternalsVisibleTo("PelraRo.Licensing.ServiceLibrary")]
