using System.Drawing;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal partial class ReportPrinting
	{
		/// <summary>
		/// Graph, dashboard, grid and form prints have no report list and no selection criteria:
		/// the tabs holding them are put away and the window keeps only the printer settings.
		/// </summary>
		private void Make_Form_Short()
		{
			mblnShortForm = true;
			SSTab1.Visible = false;
			this.MinimumSize = new Size(this.MinimumSize.Width, 0);
			this.ClientSize = new Size(this.ClientSize.Width, SSTab1.Top + StatusBar1.Height);
		}
	}
}
