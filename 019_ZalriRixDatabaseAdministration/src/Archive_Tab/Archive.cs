using System.Windows.Forms;

namespace ZalriRix.DatabaseAdministration.Archive_Tab
{
    /// <summary>
    /// The working panel that Main shows for this tree node; Main sets only which operation is selected.
    /// </summary>
    public class Archive : UserControl
    {
        public int SelectedOperationIndex;
    }
}
