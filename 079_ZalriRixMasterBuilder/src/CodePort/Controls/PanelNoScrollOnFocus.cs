using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
	{
	/// <summary>
	/// A scrolling Panel that keeps its scroll position when a control inside it gets the focus,
	/// instead of scrolling that control into view.
	/// </summary>
	public class PanelNoScrollOnFocus : System.Windows.Forms.Panel
		{
		protected override Point ScrollToControl(Control activeControl)
			{
			// The current scroll position is returned, so the panel does not move.
			return this.DisplayRectangle.Location;
			}
		} // End of public class PanelNoScrollOnFocus : System.Windows.Forms.Panel
	} // End of namespace ZalriRix.MasterBuilder.CodePort.Controls
