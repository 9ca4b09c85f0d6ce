using System.Windows.Forms;

namespace ZalriRix.DatabaseAdministration.Scheduler_Tab
{
    /// <summary>
    /// The working panel that Main shows for this tree node; Main sets only which operation is selected.
    /// </summary>
    public class Scheduler : UserControl
    {
        public int SelectedOperationIndex;
    }
}
