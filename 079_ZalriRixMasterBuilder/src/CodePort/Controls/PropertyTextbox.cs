using System.ComponentModel;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// Text box of a report-object property page: the property it edits, the prompt shown while it
    /// has focus, and the value it held on entry (so only changed values are applied).
    /// </summary>
    public class PropertyTextbox : TextBox
    {
        public PropertyTextbox()
        {
        }

        public PropertyTextbox(IContainer container)
            : this()
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        public string PropertyName { get; set; }
        public string PromptText { get; set; }
        public string OriginalValue { get; set; }
    }
}
