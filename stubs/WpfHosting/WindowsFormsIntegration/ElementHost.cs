// Stand-in for WindowsFormsIntegration, the WPF-in-WinForms host of .NET Framework on Windows, which
// Mono does not have. It is copied beside 079 only for Mono: on Windows the framework's own
// strong-named assembly is bound first. It holds the one type that 079's WpfTextBox derives from,
// so that the program's common text-box code (which asks "is WpfTextBox") loads; a WPF text box
// itself can't be shown here.
namespace System.Windows.Forms.Integration
{
    public class ElementHost : Control
    {
    }
}
