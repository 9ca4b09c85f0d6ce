/*
 * Previews one dashboard panel type and lets the user add or remove it. The caller sets
 * PanelPreviewImage, TitleText, DescriptionText, AllowMultiple, PanelExists and the preview
 * manager before the form is shown, because painting and the click handlers use them directly.
 * Each paint sizes the panels from the image and refreshes the labels and button text. Add and
 * remove clicks go to the preview manager, then ask DashboardPanelSelection.DefInstance to refresh
 * its own buttons.
 */
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Main
{
	internal partial class DashboardPreview : VbxForm
	{
		/// <summary>
		/// Caption saved in Load, so Shown can build the window title from it.
		/// </summary>
		private string formBasicCaption = string.Empty;

		public VbxTextBox[] Text1 = new VbxTextBox[2];

		private ZalriRix.MasterBuilder.UIManagement.DashboardPanelPreviewManager _previewManager;

		private bool _PanelExists;

		public string TitleText { get; set; }

		public string DescriptionText { get; set; }

		public bool AllowMultiple { get; set; }

		public bool PanelExists
		{
			get
			{
				return _PanelExists;
			}
			set
			{
				// The setter reads AllowMultiple, so AllowMultiple must be set before PanelExists
				// for the button images to match.
				_PanelExists = value;
				if (!_PanelExists)
				{
					btnRemoveAll.Visible = false;
					btnAddRemove.Image = global::ZalriRix.MasterBuilder.Properties.Resources.add;
				}
				else if (AllowMultiple)
				{
					btnRemoveAll.Visible = true;
					btnRemoveAll.Image = global::ZalriRix.MasterBuilder.Properties.Resources.delete;
					btnAddRemove.Image = global::ZalriRix.MasterBuilder.Properties.Resources.add;
				}
				else
				{
					btnAddRemove.Image = global::ZalriRix.MasterBuilder.Properties.Resources.delete;
				}
			}
		}

		public ZalriRix.MasterBuilder.UIManagement.eDashboardPanelType PanelType { get; set; }

		public System.Drawing.Image PanelPreviewImage { get; set; }

		/// <summary>
		/// Must be called before any add or remove click, since those handlers call _previewManager
		/// without a null check.
		/// </summary>
		public void SetPreviewManager(ref ZalriRix.MasterBuilder.UIManagement.DashboardPanelPreviewManager previewManager)
		{
			_previewManager = previewManager;
		}

		private void DashboardPreview_Load(object sender, EventArgs e)
		{
			formBasicCaption = Text;
			UIManagement.FormManager.Frm_Frm_Lod_Lite(this, false, false);
			lblTitle.Font = new Font(Font.FontFamily, 10.75f, FontStyle.Bold);
			btnAddRemove.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnRemoveAll.TextImageRelation = TextImageRelation.ImageBeforeText;
		}

		private void imagePanel_Paint(object sender, PaintEventArgs e)
		{
			if (PanelPreviewImage != null)
			{
				e.Graphics.DrawImage(PanelPreviewImage, 0, 0);
			}
		}

		private void DashboardPreview_Paint(object sender, PaintEventArgs e)
		{
			// With a 300x200 image and dpiFactor 1.25, imagePanel becomes 375x250, containerPanel
			// 390 wide, the form 715 wide, and the labels start 20 pixels right of containerPanel.
			imagePanel.Width = (int)(PanelPreviewImage.Width * GlobalConstants.dpiFactor);
			imagePanel.Height = (int)(PanelPreviewImage.Height * GlobalConstants.dpiFactor);
			containerPanel.Width = imagePanel.Width + (int)(12.0 * GlobalConstants.dpiFactor);
			Width = containerPanel.Width + (int)(260.0 * GlobalConstants.dpiFactor);
			lblTitle.Left = containerPanel.Left + containerPanel.Width + (int)(16.0 * GlobalConstants.dpiFactor);
			lblDescription.Left = lblTitle.Left;
			btnAddRemove.Left = lblTitle.Left;
			btnRemoveAll.Left = lblTitle.Left;
			lblTitle.Text = TitleText;
			lblDescription.Text = DescriptionText;
			// Button text follows the state: "Add Another" when more copies are allowed, "
			// Remove" for a single existing panel, otherwise "  Add".
			if (PanelExists)
			{
				if (AllowMultiple)
				{
					btnAddRemove.Text = "Add Another";
				}
				else
				{
					btnAddRemove.Text = "  Remove";
				}
			}
			else
			{
				btnAddRemove.Text = "  Add";
			}
		}

		private void btnAddRemove_Click(object sender, EventArgs e)
		{
			// Stays false only when AddPanel is refused by security; the selection form is then
			// left unchanged.
			bool actionAllowed = false;
			if (PanelExists)
			{
				if (AllowMultiple)
				{
					AddPanel(ref actionAllowed);
				}
				else
				{
					// Single-instance panel: this click removes it instead of adding one.
					PanelExists = false;
					btnAddRemove.TextAlign = ContentAlignment.MiddleCenter;
					btnAddRemove.Text = "  Add";
					_previewManager.RemovePanel(PanelType, "");
					actionAllowed = true;
				}
			}
			else
			{
				AddPanel(ref actionAllowed);
			}
			if (actionAllowed)
			{
				DashboardPanelSelection.DefInstance.SetAddRemoveButtons();
				if (AllowMultiple && PanelExists)
				{
					btnAddRemove.Text = "Add Another";
				}
				else if (PanelExists)
				{
					btnAddRemove.Text = "  Remove";
				}
			}
		}

		/// <summary>
		/// Adds the panel only if the user has access to the panel's group; otherwise it shows the
		/// denial message and leaves actionAllowed false.
		/// </summary>
		private void AddPanel(ref bool actionAllowed)
		{
			ZalriRix.MasterBuilder.UIManagement.eDashboardPanelGroup panelGroupFromPanelType = ZalriRix.MasterBuilder.UIManagement.DashboardPanelManager.DefInstance.GetPanelGroupFromPanelType(PanelType);
			if (ZalriRix.MasterBuilder.UIManagement.DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(panelGroupFromPanelType))
			{
				_previewManager.AddPanel(PanelType, PanelPreviewImage.Width);
				PanelExists = true;
				actionAllowed = true;
			}
			else
			{
				DashboardPanelSelection.DefInstance.DisplaySecurityDenialMessage();
			}
		}

		private void btnRemoveAll_Click(object sender, EventArgs e)
		{
			// Removes every instance of this panel type at once.
			PanelExists = false;
			btnAddRemove.Text = "  Add";
			btnAddRemove.TextAlign = ContentAlignment.MiddleCenter;
			btnRemoveAll.Visible = false;
			_previewManager.RemoveAll(PanelType);
			DashboardPanelSelection.DefInstance.SetAddRemoveButtons();
		}

		private void DashboardPreview_Shown(object sender, EventArgs e)
		{
			// The title is built from the caption saved in Load and the width set during painting.
			Text = UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
		}
	}
}
