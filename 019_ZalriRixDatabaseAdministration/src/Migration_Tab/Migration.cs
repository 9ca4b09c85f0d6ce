using System.Windows.Forms;

namespace ZalriRix.DatabaseAdministration.Migration_Tab
{
    /// <summary>
    /// The working panel that Main shows for this tree node; Main sets only which operation is selected.
    /// </summary>
    public class Migration : UserControl
    {
        public int SelectedOperationIndex;
    }
}
