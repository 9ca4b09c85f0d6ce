/*
 * Draws a dashboard panel's title bar: a bold title painted onto an inner double-buffered panel,
 * then Edit and other-link labels after it, with Copy, Help and a close strip pinned to the right
 * edge. Callers set the auto-properties (title, show flags, printing mode, panel GUID) and
 * subscribe to the events. The property setters trigger no repaint, so the values take effect at
 * the next paint of the inner panel, where every label's position and visibility is recomputed.
 * Clicks on help, copy and close, and mouse-down on the title, mark the panel named by PanelGUID
 * as current through DashboardPanelManager.DefInstance before raising their event, while edit and
 * other-link clicks raise theirs directly. Hover handlers swap label fonts between bold and
 * regular.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{

	/// <summary>
	/// Title bar of a dashboard panel.
	/// </summary>
	public class DashboardTitleBar : System.Windows.Forms.UserControl
	{
		#region Variable Declarations

		private System.Windows.Forms.ToolTip tipClose;
		private System.Windows.Forms.ToolTip tipHelp;
		private System.Windows.Forms.ToolTip tipCopy;

		/// <summary>
		/// Owns the two DoubleBufferPanels created in InitializeComponent and is disposed in
		/// Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Inner panel that carries all the labels; its Paint handler draws the title and lays out
		/// the links.
		/// </summary>
		private DoubleBufferPanel DashboardPanelTitleBar;

		#region Control Variables

		public System.Windows.Forms.LinkLabel lblEdit;
		public System.Windows.Forms.LinkLabel lblOtherLink;
		public System.Windows.Forms.LinkLabel lblHelp;
		public System.Windows.Forms.LinkLabel lblCopy;
		public System.Windows.Forms.LinkLabel lblClose;
		/// <summary>
		/// Full-height strip at the right edge that holds the X label; a click anywhere on it
		/// removes the panel, not only on the X.
		/// </summary>
		private DoubleBufferPanel pnlClose;

		#endregion


		/// <summary>
		/// Pixel offsets are scaled once, when the control is created, by GlobalConstants.dpiFactor
		/// and truncated to int; at a factor of 1.5 the 5 px pad becomes 7.
		/// </summary>
		private int _editLinkLeftPad = (int)(5 * GlobalConstants.dpiFactor);
		private int _editLinkTopOffset = (int)(4 * GlobalConstants.dpiFactor);
		private int _closeRectangleWidth = (int)(12 * GlobalConstants.dpiFactor);
		private int _closeOffSet = (int)(2 * GlobalConstants.dpiFactor);
		private int _closePosition = (int)(4 * GlobalConstants.dpiFactor);
		private int _titleOffset = (int)(3 * GlobalConstants.dpiFactor);

		#endregion

		/// <summary>
		/// Each event is raised with the clicked control as sender and is null-checked first, so a
		/// click with no subscriber does nothing.
		/// </summary>
		public event DashboardPanelEditClickEventHandler PanelEditClicked;

		public event DashboardPanelOtherLinkClickEventHandler PanelOtherLinkClicked;

		public event DashboardPanelHelpClickEventHandler PanelHelpClicked;

		public event DashboardPanelTitleMouseDownEventHandler TitleMouseDown;

		public event DashboardPanelCloseClickEventHandler PanelCloseClicked;

		public event DashboardPanelCopyClickEventHandler PanelCopyClicked;

		public DashboardTitleBar()
		{
			InitializeComponent();

			// The close tooltip is attached twice: tipClose to the X label and a local ToolTip to
			// the strip around it, so hovering either shows it.
			tipClose = new ToolTip();
			tipClose.SetToolTip(lblClose, "Remove");
			ToolTip toolTip1 = new System.Windows.Forms.ToolTip();
			toolTip1.SetToolTip(this.pnlClose, "Remove");
			tipHelp = new ToolTip();
			tipHelp.SetToolTip(lblHelp, "Help about this content");
			tipCopy = new ToolTip();
			tipCopy.SetToolTip(lblCopy, "Copy to Clipboard");
		}
		#region Properties
		/// <summary>
		/// Plain auto-properties with no change notification; after setting them, the inner panel
		/// must repaint for the change to show.
		/// </summary>
		public string TitleText { get; set; }
		public bool ShowEdit { get; set; }
		public bool ShowHelp { get; set; }
		public bool ShowOtherLink { get; set; }
		public string OtherLinkText { get; set; }
		public bool IsPrinting { get; set; }
		public eDashboardPanelType PanelType { get; set; }
		public string PanelGUID { get; set; }
		#endregion

		/// <summary>
		/// Paints TitleText at (0,1) in 12 pt bold Tahoma in dark green; the paint handler measures
		/// the same font to place the links after the title, so a font change here must be matched
		/// there.
		/// </summary>
		public void DrawSectionLabel(PaintEventArgs e)
		{
			using (Font fontNormal = new Font("Tahoma", 12, FontStyle.Bold))
			{
				using (SolidBrush sBrush = new SolidBrush(Color.FromArgb(000, 100, 000)))
				{
					e.Graphics.DrawString(this.TitleText, fontNormal, sBrush, 0, 1);
				}
			}
		}

		#region Event Handlers

		/// <summary>
		/// Runs the whole layout on every paint, so it follows resizes and property changes without
		/// a separate layout pass.
		/// </summary>
		private void DashboardPanelTitleBar_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			DrawSectionLabel(e);

			using (Font fontNormal = new Font("Tahoma", 12, FontStyle.Bold))
			{
				this.lblEdit.Visible    = this.ShowEdit;
				// Edit starts just past the measured title; a title 150 px wide with a pad of 5
				// gives Left 155.
				this.lblEdit.Left       = (int) e.Graphics.MeasureString(this.TitleText, fontNormal).Width + _editLinkLeftPad;
				// Bottom-aligns the links with the title: a title measured 20 px high, a 13 px
				// label and an offset of 4 give Top (int)(20 - 13 - 4) = 3.
				this.lblEdit.Top        = (int) ((e.Graphics.MeasureString(this.TitleText, fontNormal).Height) - this.lblEdit.Height - _editLinkTopOffset);
				this.lblOtherLink.Visible = this.ShowOtherLink;
				// The other link is placed after Edit even when Edit is hidden, because Edit's
				// Left and Width are still used.
				this.lblOtherLink.Left  = this.lblEdit.Left + this.lblEdit.Width + _editLinkLeftPad;
				this.lblOtherLink.Top   = this.lblEdit.Top;
				this.lblOtherLink.Text  = this.OtherLinkText;
				this.lblHelp.Visible    = this.ShowHelp;
				// Copy and close are hidden while printing; help follows ShowHelp only.
				this.lblCopy.Visible    = !this.IsPrinting;
				this.lblClose.Visible   = !this.IsPrinting;
				this.lblCopy.Top        = this.lblEdit.Top;
				this.lblClose.BringToFront();
				// The right side is laid out from the control's width inward: on a 434 px control
				// with a 14 px strip, the strip starts at 420, help at 420 - 12 = 408, and Copy at
				// 408 - 35 + 4 = 377 at factor 1. Copy's box therefore overlaps help's by 4 px.
				this.pnlClose.Height    = this.Height;
				this.pnlClose.Top       = 0;
				this.pnlClose.Left		= this.Width - this.pnlClose.Width;
				this.lblClose.Top       = lblEdit.Top;
				this.lblHelp.Top        = lblEdit.Top;
				this.lblHelp.Left		= this.pnlClose.Left - this.lblHelp.Width;

				this.lblCopy.Left		= lblHelp.Left - lblCopy.Width + (int)(4 * GlobalConstants.dpiFactor);	
			}
		}

		/// <summary>
		/// Restores the cursor that MouseEnter switched to SizeAll.
		/// </summary>
		private void DashboardPanelTitleBar_MouseLeave(object sender, EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Every Enter/Leave pair builds a new Font with the same name and size, bold on enter and
		/// regular on leave.
		/// </summary>
		private void lblEdit_MouseEnter(object sender, EventArgs e)
		{
			lblEdit.Font = new Font(lblEdit.Font.Name, lblEdit.Font.Size, FontStyle.Bold);
		}

		private void lblEdit_MouseLeave(object sender, EventArgs e)
		{
			lblEdit.Font = new Font(lblEdit.Font.Name, lblEdit.Font.Size, FontStyle.Regular);
		}

		private void lblEdit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (this.PanelEditClicked != null)
			{
				this.PanelEditClicked(sender);
			}
		}

		private void lblHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Marks this panel current before raising the help event.
			ZalriRix.MasterBuilder.UIManagement.DashboardPanelManager.DefInstance.SetCurrentPanel(this.PanelGUID, false);
			if (this.PanelHelpClicked != null)
			{
				this.PanelHelpClicked(sender);
			}
		}

		/// <summary>
		/// Unlike the click events, this forwards both the sender and the original MouseEventArgs,
		/// after marking the panel current.
		/// </summary>
		private void DashboardPanelTitleBar_MouseDown(object sender, MouseEventArgs e)
		{
			ZalriRix.MasterBuilder.UIManagement.DashboardPanelManager.DefInstance.SetCurrentPanel(this.PanelGUID, false);
			if (this.TitleMouseDown != null)
			{
				this.TitleMouseDown(sender,e);
			}
		}

		/// <summary>
		/// Entering the title shows the move cursor and makes this panel current before any click.
		/// </summary>
		private void DashboardPanelTitleBar_MouseEnter(object sender, EventArgs e)
		{
			this.Cursor = System.Windows.Forms.Cursors.SizeAll;
			ZalriRix.MasterBuilder.UIManagement.DashboardPanelManager.DefInstance.SetCurrentPanel(this.PanelGUID, false); 
		}

		/// <summary>
		/// Routes the strip click through the same path as the X label.
		/// </summary>
		private void pnlClose_MouseClick(object sender, MouseEventArgs e)
		{
			RemovePanel(sender);
		}

		private void pnlClose_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (!IsPrinting)
			{
				using (Pen penRedBrush = new Pen(Color.Black))
				{
					penRedBrush.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;   
					penRedBrush.Width = 1;

					using (Font fontNormal = new Font("Tahoma", 12, FontStyle.Bold))
					{
					
						int top = (int) ((e.Graphics.MeasureString(this.TitleText, fontNormal).Height) - this.lblEdit.Height - _editLinkTopOffset);	
						e.Graphics.DrawRectangle(penRedBrush, 1, top, _closeRectangleWidth, _closeRectangleWidth);
						e.Graphics.DrawLine(penRedBrush, _closePosition, top + _closePosition - _closeOffSet, _closeRectangleWidth - _closeOffSet, top + _closeRectangleWidth - _closeOffSet);
						e.Graphics.DrawLine(penRedBrush, _closePosition, top + _closeRectangleWidth - _closeOffSet, _closeRectangleWidth - _closeOffSet, top + _closePosition - _closeOffSet);
					}
				}
			}
			else
			{
				e.Dispose();
			}

		}

		/// <summary>
		/// Raises the event without changing the current panel, as the Edit link does.
		/// </summary>
		private void lblOtherLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (this.PanelOtherLinkClicked != null)
			{
				this.PanelOtherLinkClicked(sender);
			}
		}

		private void lblOtherLink_MouseEnter(object sender, EventArgs e)
		{
			lblOtherLink.Font = new Font(lblOtherLink.Font.Name, lblOtherLink.Font.Size, FontStyle.Bold);
		}

		private void lblOtherLink_MouseLeave(object sender, EventArgs e)
		{
			lblOtherLink.Font = new Font(lblOtherLink.Font.Name, lblOtherLink.Font.Size, FontStyle.Regular);
		}

		private void lblCopy_MouseEnter(object sender, EventArgs e)
		{
			lblCopy.Font = new Font(lblCopy.Font.Name, lblCopy.Font.Size, FontStyle.Bold);
		}

		private void lblCopy_MouseLeave(object sender, EventArgs e)
		{
			lblCopy.Font = new Font(lblCopy.Font.Name, lblCopy.Font.Size, FontStyle.Regular);
		}

		private void lblHelp_MouseEnter(object sender, EventArgs e)
		{
			lblHelp.Font = new Font(lblHelp.Font.Name, lblHelp.Font.Size, FontStyle.Bold);
		}

		private void lblHelp_MouseLeave(object sender, EventArgs e)
		{
			lblHelp.Font = new Font(lblHelp.Font.Name, lblHelp.Font.Size, FontStyle.Regular);
		}

		private void lblClose_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			RemovePanel(sender);
		}

		/// <summary>
		/// Marks this panel current before raising the copy event.
		/// </summary>
		private void lblCopy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ZalriRix.MasterBuilder.UIManagement.DashboardPanelManager.DefInstance.SetCurrentPanel(this.PanelGUID, false);
			if (this.PanelCopyClicked != null)
			{
				this.PanelCopyClicked(sender);
			}
		}

		private void lblClose_MouseEnter(object sender, EventArgs e)
		{
			this.Cursor = Cursors.Hand;
			lblClose.Font = new Font(lblClose.Font.Name, lblClose.Font.Size, FontStyle.Bold);
		}

		private void lblClose_MouseLeave(object sender, EventArgs e)
		{
			lblClose.Font = new Font(lblClose.Font.Name, lblClose.Font.Size, FontStyle.Regular);
		}

		/// <summary>
		/// Every remove path goes through here: the strip click and the X label's LinkClicked
		/// (one click on the X raises both Click and LinkClicked, so only LinkClicked is wired).
		/// Each one marks this panel as current and then raises PanelCloseClicked.
		/// Nothing happens when there is no subscriber.
		/// </summary>
		private void RemovePanel(object sender)
		{
			ZalriRix.MasterBuilder.UIManagement.DashboardPanelManager.DefInstance.SetCurrentPanel(this.PanelGUID, false);
			if (this.PanelCloseClicked != null)
			{
				this.PanelCloseClicked(sender);
			}
		}

		/// <summary>
		/// Entering the strip shows a hand cursor and bolds the X, so the whole strip acts as the
		/// close button; leaving restores both.
		/// </summary>
		private void pnlClose_MouseEnter(object sender, EventArgs e)
		{
			this.Cursor = Cursors.Hand;
			lblClose.Font = new Font(lblClose.Font.Name, lblClose.Font.Size, FontStyle.Bold);
		}

		private void pnlClose_MouseLeave(object sender, EventArgs e)
		{
			this.Cursor = Cursors.Default;
			lblClose.Font = new Font(lblClose.Font.Name, lblClose.Font.Size, FontStyle.Regular);
		}

		private void lblClose_Click(object sender, EventArgs e)
		{
			RemovePanel(sender);
		}
		#endregion
		
		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container's components are disposed only when disposing is true, while
			// base.Dispose runs in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container(); 
			this.DashboardPanelTitleBar = new ZalriRix.MasterBuilder.CodePort.Controls.DoubleBufferPanel(this.components);
			this.pnlClose = new DoubleBufferPanel(this.components);
			this.lblClose = new System.Windows.Forms.LinkLabel();
			this.lblHelp = new System.Windows.Forms.LinkLabel();
			this.lblCopy = new System.Windows.Forms.LinkLabel();
			this.lblOtherLink = new System.Windows.Forms.LinkLabel();
			this.lblEdit = new System.Windows.Forms.LinkLabel();
			this.DashboardPanelTitleBar.SuspendLayout();
			this.pnlClose.SuspendLayout();
			this.SuspendLayout();

			this.DashboardPanelTitleBar.BackColor = System.Drawing.Color.White;
			this.DashboardPanelTitleBar.Controls.Add(this.pnlClose);
			this.DashboardPanelTitleBar.Controls.Add(this.lblHelp);
			this.DashboardPanelTitleBar.Controls.Add(this.lblCopy);
			this.DashboardPanelTitleBar.Controls.Add(this.lblOtherLink);
			this.DashboardPanelTitleBar.Controls.Add(this.lblEdit);
			this.DashboardPanelTitleBar.Location = new System.Drawing.Point(0, 0);
			this.DashboardPanelTitleBar.Margin = new System.Windows.Forms.Padding(0);
			this.DashboardPanelTitleBar.Name = "DashboardPanelTitleBar";
			this.DashboardPanelTitleBar.Size = new System.Drawing.Size(434, 27);
			this.DashboardPanelTitleBar.TabIndex = 161;
			this.DashboardPanelTitleBar.Paint += new System.Windows.Forms.PaintEventHandler(this.DashboardPanelTitleBar_Paint);
			this.DashboardPanelTitleBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DashboardPanelTitleBar_MouseDown);
			this.DashboardPanelTitleBar.MouseEnter += new System.EventHandler(this.DashboardPanelTitleBar_MouseEnter);
			this.DashboardPanelTitleBar.MouseLeave += new System.EventHandler(this.DashboardPanelTitleBar_MouseLeave);

			this.pnlClose.Controls.Add(this.lblClose);
			this.pnlClose.Location = new System.Drawing.Point(419, 0);
			this.pnlClose.Margin = new System.Windows.Forms.Padding(0);
			this.pnlClose.Name = "pnlClose";
			this.pnlClose.Size = new System.Drawing.Size(14, 27);
			this.pnlClose.TabIndex = 166;
			this.pnlClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlClose_MouseClick);
			this.pnlClose.MouseEnter += new System.EventHandler(this.pnlClose_MouseEnter);
			this.pnlClose.MouseLeave += new System.EventHandler(this.pnlClose_MouseLeave);

			this.lblClose.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblClose.BackColor = System.Drawing.Color.Transparent;
			this.lblClose.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblClose.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblClose.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblClose.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblClose.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lblClose.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblClose.Location = new System.Drawing.Point(2, 5);
			this.lblClose.Margin = new System.Windows.Forms.Padding(0);
			this.lblClose.Name = "lblClose";
			this.lblClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblClose.Size = new System.Drawing.Size(14, 13);
			this.lblClose.TabIndex = 163;
			this.lblClose.TabStop = true;
			this.lblClose.Text = "X";
			this.lblClose.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblClose.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblClose_LinkClicked);
			this.lblClose.MouseEnter += new System.EventHandler(this.lblClose_MouseEnter);
			this.lblClose.MouseLeave += new System.EventHandler(this.lblClose_MouseLeave);

			this.lblHelp.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblHelp.BackColor = System.Drawing.Color.Transparent;
			this.lblHelp.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblHelp.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblHelp.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblHelp.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lblHelp.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblHelp.Location = new System.Drawing.Point(405, 6);
			this.lblHelp.Margin = new System.Windows.Forms.Padding(0);
			this.lblHelp.Name = "lblHelp";
			this.lblHelp.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblHelp.Size = new System.Drawing.Size(12, 13);
			this.lblHelp.TabIndex = 165;
			this.lblHelp.TabStop = true;
			this.lblHelp.Text = "?";
			this.lblHelp.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHelp_LinkClicked);
			this.lblHelp.MouseEnter += new System.EventHandler(this.lblHelp_MouseEnter);
			this.lblHelp.MouseLeave += new System.EventHandler(this.lblHelp_MouseLeave);

			this.lblCopy.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblCopy.BackColor = System.Drawing.Color.Transparent;
			this.lblCopy.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblCopy.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblCopy.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblCopy.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblCopy.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lblCopy.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblCopy.Location = new System.Drawing.Point(373, 6);
			this.lblCopy.Margin = new System.Windows.Forms.Padding(0);
			this.lblCopy.Name = "lblCopy";
			this.lblCopy.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblCopy.Size = new System.Drawing.Size(35, 13);
			this.lblCopy.TabIndex = 164;
			this.lblCopy.TabStop = true;
			this.lblCopy.Text = "Copy";
			this.lblCopy.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblCopy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblCopy_LinkClicked);
			this.lblCopy.MouseEnter += new System.EventHandler(this.lblCopy_MouseEnter);
			this.lblCopy.MouseLeave += new System.EventHandler(this.lblCopy_MouseLeave);

			this.lblOtherLink.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblOtherLink.BackColor = System.Drawing.Color.Transparent;
			this.lblOtherLink.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblOtherLink.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblOtherLink.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblOtherLink.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblOtherLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lblOtherLink.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblOtherLink.Location = new System.Drawing.Point(232, 6);
			this.lblOtherLink.Name = "lblOtherLink";
			this.lblOtherLink.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblOtherLink.Size = new System.Drawing.Size(136, 13);
			this.lblOtherLink.TabIndex = 162;
			this.lblOtherLink.TabStop = true;
			this.lblOtherLink.Text = "Other Link";
			this.lblOtherLink.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblOtherLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblOtherLink_LinkClicked);
			this.lblOtherLink.MouseEnter += new System.EventHandler(this.lblOtherLink_MouseEnter);
			this.lblOtherLink.MouseLeave += new System.EventHandler(this.lblOtherLink_MouseLeave);

			this.lblEdit.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblEdit.BackColor = System.Drawing.Color.Transparent;
			this.lblEdit.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblEdit.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblEdit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblEdit.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblEdit.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lblEdit.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblEdit.Location = new System.Drawing.Point(199, 6);
			this.lblEdit.Name = "lblEdit";
			this.lblEdit.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblEdit.Size = new System.Drawing.Size(30, 13);
			this.lblEdit.TabIndex = 159;
			this.lblEdit.TabStop = true;
			this.lblEdit.Text = "Edit";
			this.lblEdit.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblEdit_LinkClicked);
			this.lblEdit.MouseEnter += new System.EventHandler(this.lblEdit_MouseEnter);
			this.lblEdit.MouseLeave += new System.EventHandler(this.lblEdit_MouseLeave);

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.DashboardPanelTitleBar);
			this.DoubleBuffered = true;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "DashboardTitleBar";
			this.Size = new System.Drawing.Size(434, 27);
			this.DashboardPanelTitleBar.ResumeLayout(false);
			this.pnlClose.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#endregion

	}
}
