using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DeskTopUI
{
    /// <summary>
    ///     Event class for a draw tool clicked event
    /// </summary>
    public class DToolClickedEventArgs : EventArgs
    {
        /// <summary>
        ///     The currently selected draw tool
        /// </summary>
        public DTools.DrawTools SelectedTool = DTools.DrawTools.Line;
        /// <summary>
        ///     gets the selected Tool
        /// </summary>
        /// <param name="selectedTool">The selected tool</param>
        public DToolClickedEventArgs(DTools.DrawTools selectedTool)
        {
            // Replaces the Line default set in the field initializer, so SelectedTool always holds
            // the tool passed in.
            SelectedTool = selectedTool;
        }
    }
}
