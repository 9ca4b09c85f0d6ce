// Namespaces that this part's files name in a using line but that hold nothing.
namespace Sage.ExtensionMethods.System_Diagnostics_Process { }
namespace Sage.ExtensionMethods.System_Windows_Forms_Control { }
