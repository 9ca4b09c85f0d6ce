using System;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Main
{
	/// <summary>
	/// Names the dashboard panel to copy to the clipboard, as PanelRemoveEventArgs names the one
	/// to remove: its panel type and its default reference.
	/// </summary>
	public class PanelCopyEventArgs : EventArgs
	{
		public PanelCopyEventArgs(eDashboardPanelType thisPanelType, string thisPanelDefaultReference)
		{
			ThisPanelType = thisPanelType;
			ThisPanelDefaultReference = thisPanelDefaultReference;
		}

		public eDashboardPanelType ThisPanelType { get; set; }

		public string ThisPanelDefaultReference { get; set; }
	}
}
