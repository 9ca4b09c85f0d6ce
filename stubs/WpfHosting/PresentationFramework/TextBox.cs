// Stand-in for PresentationFramework (WPF), which Mono does not have; copied beside 079 only for
// Mono, as the ElementHost stand-in is. It holds the type of 079 WpfTextBox's hosted box, so that
// the WpfTextBox class loads.
namespace System.Windows.Controls
{
    public class TextBox
    {
    }
}
