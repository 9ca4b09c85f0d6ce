/*
 * Runs a dialog that lets the user choose which columns of a host grid (ViewGrid) are shown, and
 * optionally save that choice as a named view. The caller sets ViewGrid, EdtOpt and, if wanted,
 * ColLst before showing it. Load cleans up the grid's tag list with Check_Tag, and Config_Form
 * fills the checked list and sizes the form. The buttons then select or clear all, return a comma
 * list through GlobalConstants.DlgRtn, or run Save_View. Save_View merges one
 * CHR163/CHR165-delimited record into the "grdvew" row keyed by form name, grid name and current
 * user.
 */
#region Imported Namespaces

using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UserMessages;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.Properties;

#endregion

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Mode 0 shows or hides columns, mode 1 creates a view and mode 2 edits one; EdtOpt picks the
	/// mode and must be set before Load runs.
	/// </summary>
	internal class GridView
		: VbxForm
	{
		string formBasicCaption = String.Empty;

		/// <summary>
		/// Tab-separated column titles, read in step with the comma items of VewTag; if left empty
		/// it is filled from the grid in Load, and Config_Form consumes it through ref.
		/// </summary>
		public string ColLst = String.Empty;
		/// <summary>
		/// Host grid; it must be set before Load, which reads its Tag, UserTag1, column visibility
		/// and owning form.
		/// </summary>
		public MBGrid ViewGrid;
        public int EdtOpt;
        /// <summary>
        /// Copied from GlobalConstants.PmSave in Load and passed to Sec_Msg before any save.
        /// </summary>
        int FrmSave;
        /// <summary>
        /// 0 after Load or a save, -1 after any list change; passed to Frm_Ext_Msg when an editing
        /// dialog closes.
        /// </summary>
        int Changes;
        /// <summary>
        /// Maps each List1 row to the 1-based position of its column in the grid's Tag, so a row at
        /// index 2 can stand for column 5.
        /// </summary>
        int[] itemData;

		static GridView m_vb6FormDefInstance;
		static bool m_InitializingDefInstance;

		public static GridView DefInstance
		{
			// Creates a fresh instance when none exists or the old one was disposed; the
			// initializing flag lets the constructor register that instance itself.
			get
			{
				if ( m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed )
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new GridView();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}
		string VewTag = String.Empty;
		#region Windows Form Designer support code

		public GridView()
		{
			// Registers itself as the default instance only when none exists yet; the reflection
			// check is wrapped because EntryPoint can be null, and any failure is ignored.
			if ( m_vb6FormDefInstance == null )
			{
				if ( m_InitializingDefInstance )
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					try
					{
						//For the start-up form, the first instance created is the default instance.
						if ( System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == GetType() )
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch { }
				}
			}
			//This call is required by the designer.
			InitializeComponent();
			// Must follow InitializeComponent, because the buttons it places in cmd_Option are
			// created there.
			Initializecmd_Option();
		}

		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose( bool Disposing )
		{
			if ( Disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( Disposing );
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text1;
		public System.Windows.Forms.CheckedListBox List1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel pnlFooter;
		public System.Windows.Forms.Label Label1;
		public System.Windows.Forms.Button[] cmd_Option = new System.Windows.Forms.Button[5];
		private System.Windows.Forms.Button _cmd_Option_4;
		private System.Windows.Forms.Button _cmd_Option_3;
		private System.Windows.Forms.Button _cmd_Option_0;
		private System.Windows.Forms.Button _cmd_Option_1;
		private System.Windows.Forms.Button _cmd_Option_2;
		private System.Windows.Forms.Label label2;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel pnlName;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel pnlList;
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			StringFormat pnlListTextWidthStringFormat = new StringFormat();
			StringFormat pnlNameTextWidthStringFormat = new StringFormat();
			StringFormat pnlFooterTextWidthStringFormat = new StringFormat();
			ToolTip1 = new System.Windows.Forms.ToolTip( components );
			this.pnlList = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.List1 = new System.Windows.Forms.CheckedListBox();
			this.label2 = new System.Windows.Forms.Label();
			this._cmd_Option_0 = new System.Windows.Forms.Button();
			this._cmd_Option_1 = new System.Windows.Forms.Button();
			this.pnlName = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.pnlFooter = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this._cmd_Option_2 = new System.Windows.Forms.Button();
			this._cmd_Option_4 = new System.Windows.Forms.Button();
			this._cmd_Option_3 = new System.Windows.Forms.Button();
			this.pnlList.SuspendLayout();
			this.pnlName.SuspendLayout();
			this.pnlFooter.SuspendLayout();
			this.SuspendLayout();
			//
			//pnlList
			//
			this.pnlList.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.pnlList.Controls.Add( this.List1 );
			this.pnlList.Controls.Add( this.label2 );
			this.pnlList.Controls.Add( this._cmd_Option_0 );
			this.pnlList.Controls.Add( this._cmd_Option_1 );
			this.pnlList.CurrentX = 0;
			this.pnlList.CurrentY = 0;
			this.pnlList.DataField = "";
			this.pnlList.DrawMode = 0;
			this.pnlList.DrawStyle = 0;
			this.pnlList.DrawWidth = 1;
			this.pnlList.FillColor = System.Drawing.SystemColors.ControlText;
			this.pnlList.FillStyle = 0;
			this.pnlList.Location = new System.Drawing.Point( 0, 71 );
			this.pnlList.MouseIcon = null;
			this.pnlList.Name = "pnlList";
			this.pnlList.PaintBackground = true;
			this.pnlList.Redraw = true;
			this.pnlList.Size = new System.Drawing.Size( 240, 271 );
			this.pnlList.TabIndex = 11;
			this.pnlList.TextWidthStringFormat = pnlListTextWidthStringFormat;
			pnlListTextWidthStringFormat.Alignment = StringAlignment.Near;
			pnlListTextWidthStringFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
			pnlListTextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			pnlListTextWidthStringFormat.LineAlignment = StringAlignment.Near;
			pnlListTextWidthStringFormat.Trimming = StringTrimming.None;
			//
			//List1
			//
			this.List1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.List1.BackColor = System.Drawing.SystemColors.Window;
			this.List1.CheckOnClick = true;
			this.List1.Cursor = System.Windows.Forms.Cursors.Default;
			this.List1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.List1.IntegralHeight = false;
			this.List1.Location = new System.Drawing.Point( 29, 63 );
			this.List1.Name = "List1";
			this.List1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.List1.Size = new System.Drawing.Size( 183, 202 );
			this.List1.TabIndex = 8;
			this.List1.Click += new System.EventHandler( this.List1_Click );
			this.List1.SelectedIndexChanged += new System.EventHandler( this.List1_SelectedIndexChanged );
			//
			//label2
			//
			this.label2.AutoSize = true;
			this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label2.Location = new System.Drawing.Point( 27, 12 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 135, 15 );
			this.label2.TabIndex = 9;
			this.label2.Text = "Select columns to show:";
			//
			//_cmd_Option_0
			//
			this._cmd_Option_0.BackColor = System.Drawing.SystemColors.Control;
			this._cmd_Option_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._cmd_Option_0.ForeColor = System.Drawing.SystemColors.ControlText;
			this._cmd_Option_0.Location = new System.Drawing.Point( 28, 32 );
			this._cmd_Option_0.Name = "_cmd_Option_0";
			this._cmd_Option_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._cmd_Option_0.Size = new System.Drawing.Size( 90, 25 );
			this._cmd_Option_0.TabIndex = 4;
			this._cmd_Option_0.Text = "Select All";
			this._cmd_Option_0.UseVisualStyleBackColor = true;
			this._cmd_Option_0.Click += new System.EventHandler( this.cmd_Option_Click );
			//
			//_cmd_Option_1
			//
			this._cmd_Option_1.BackColor = System.Drawing.SystemColors.Control;
			this._cmd_Option_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._cmd_Option_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._cmd_Option_1.Location = new System.Drawing.Point( 122, 32 );
			this._cmd_Option_1.Name = "_cmd_Option_1";
			this._cmd_Option_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._cmd_Option_1.Size = new System.Drawing.Size( 90, 25 );
			this._cmd_Option_1.TabIndex = 3;
			this._cmd_Option_1.Text = "Clear All";
			this._cmd_Option_1.UseVisualStyleBackColor = true;
			this._cmd_Option_1.Click += new System.EventHandler( this.cmd_Option_Click );
			//
			//pnlName
			//
			this.pnlName.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.pnlName.Controls.Add( this.Text1 );
			this.pnlName.Controls.Add( this.Label1 );
			this.pnlName.CurrentX = 0;
			this.pnlName.CurrentY = 0;
			this.pnlName.DataField = "";
			this.pnlName.DrawMode = 0;
			this.pnlName.DrawStyle = 0;
			this.pnlName.DrawWidth = 1;
			this.pnlName.FillColor = System.Drawing.SystemColors.ControlText;
			this.pnlName.FillStyle = 0;
			this.pnlName.Location = new System.Drawing.Point( 0, 0 );
			this.pnlName.MouseIcon = null;
			this.pnlName.Name = "pnlName";
			this.pnlName.PaintBackground = true;
			this.pnlName.Redraw = true;
			this.pnlName.Size = new System.Drawing.Size( 240, 70 );
			this.pnlName.TabIndex = 10;
			this.pnlName.TextWidthStringFormat = pnlNameTextWidthStringFormat;
			pnlNameTextWidthStringFormat.Alignment = StringAlignment.Near;
			pnlNameTextWidthStringFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
			pnlNameTextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			pnlNameTextWidthStringFormat.LineAlignment = StringAlignment.Near;
			pnlNameTextWidthStringFormat.Trimming = StringTrimming.None;
			//
			//Text1
			//
			this.Text1.AcceptsReturn = true;
			this.Text1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.Text1.BackColor = System.Drawing.SystemColors.Window;
			this.Text1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.Text1.DataChanged = false;
			this.Text1.DataField = "";
			this.Text1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Text1.HasChangeHistory = false;
			this.Text1.HideCaret = false;
			this.Text1.IsGridTextBox = false;
			this.Text1.KillF7Default = false;
			this.Text1.Location = new System.Drawing.Point( 30, 42 );
			this.Text1.MaxLength = 0;
			this.Text1.Name = "Text1";
			this.Text1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text1.SelectTextOnEnter = true;
			this.Text1.Size = new System.Drawing.Size( 182, 23 );
			this.Text1.SuppressMessages = false;
			this.Text1.SuppressSelectOnFocus = false;
			this.Text1.TabIndex = 6;
			this.Text1.UnderlineColor = System.Drawing.Color.Red;
			//
			//Label1
			//
			this.Label1.AutoSize = true;
			this.Label1.BackColor = System.Drawing.SystemColors.Control;
			this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Label1.Location = new System.Drawing.Point( 29, 22 );
			this.Label1.Name = "Label1";
			this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label1.Size = new System.Drawing.Size( 68, 15 );
			this.Label1.TabIndex = 0;
			this.Label1.Text = "View name:";
			this.Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//pnlFooter
			//
			this.pnlFooter.BackColor = System.Drawing.SystemColors.Control;
			this.pnlFooter.Controls.Add( this._cmd_Option_2 );
			this.pnlFooter.Controls.Add( this._cmd_Option_4 );
			this.pnlFooter.Controls.Add( this._cmd_Option_3 );
			this.pnlFooter.CurrentX = 0;
			this.pnlFooter.CurrentY = 0;
			this.pnlFooter.Cursor = System.Windows.Forms.Cursors.Default;
			this.pnlFooter.DataField = "";
			this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlFooter.DrawMode = 0;
			this.pnlFooter.DrawStyle = 0;
			this.pnlFooter.DrawWidth = 1;
			this.pnlFooter.FillColor = System.Drawing.SystemColors.ControlText;
			this.pnlFooter.FillStyle = 0;
			this.pnlFooter.ForeColor = System.Drawing.SystemColors.ControlText;
			this.pnlFooter.Location = new System.Drawing.Point( 0, 339 );
			this.pnlFooter.MouseIcon = null;
			this.pnlFooter.Name = "pnlFooter";
			this.pnlFooter.PaintBackground = true;
			this.pnlFooter.Redraw = true;
			this.pnlFooter.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.pnlFooter.Size = new System.Drawing.Size( 239, 50 );
			this.pnlFooter.TabIndex = 1;
			this.pnlFooter.TextWidthStringFormat = pnlFooterTextWidthStringFormat;
			pnlFooterTextWidthStringFormat.Alignment = StringAlignment.Near;
			pnlFooterTextWidthStringFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
			pnlFooterTextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			pnlFooterTextWidthStringFormat.LineAlignment = StringAlignment.Near;
			pnlFooterTextWidthStringFormat.Trimming = StringTrimming.None;
			//
			//_cmd_Option_2
			//
			this._cmd_Option_2.BackColor = System.Drawing.SystemColors.Control;
			this._cmd_Option_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._cmd_Option_2.ForeColor = System.Drawing.SystemColors.ControlText;
			this._cmd_Option_2.Location = new System.Drawing.Point( 124, 10 );
			this._cmd_Option_2.Name = "_cmd_Option_2";
			this._cmd_Option_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._cmd_Option_2.Size = new System.Drawing.Size( 90, 25 );
			this._cmd_Option_2.TabIndex = 2;
			this._cmd_Option_2.Text = "Cancel";
			this._cmd_Option_2.UseVisualStyleBackColor = true;
			this._cmd_Option_2.Click += new System.EventHandler( this.cmd_Option_Click );
			//
			//_cmd_Option_4
			//
			this._cmd_Option_4.BackColor = System.Drawing.SystemColors.Control;
			this._cmd_Option_4.Cursor = System.Windows.Forms.Cursors.Default;
			this._cmd_Option_4.ForeColor = System.Drawing.SystemColors.ControlText;
			this._cmd_Option_4.Location = new System.Drawing.Point( 30, 10 );
			this._cmd_Option_4.Name = "_cmd_Option_4";
			this._cmd_Option_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._cmd_Option_4.Size = new System.Drawing.Size( 90, 25 );
			this._cmd_Option_4.TabIndex = 9;
			this._cmd_Option_4.Text = "OK";
			this._cmd_Option_4.UseVisualStyleBackColor = true;
			this._cmd_Option_4.Click += new System.EventHandler( this.cmd_Option_Click );
			//
			//_cmd_Option_3
			//
			this._cmd_Option_3.BackColor = System.Drawing.SystemColors.Control;
			this._cmd_Option_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._cmd_Option_3.ForeColor = System.Drawing.SystemColors.ControlText;
			this._cmd_Option_3.Location = new System.Drawing.Point( 30, 10 );
			this._cmd_Option_3.Name = "_cmd_Option_3";
			this._cmd_Option_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._cmd_Option_3.Size = new System.Drawing.Size( 90, 25 );
			this._cmd_Option_3.TabIndex = 7;
			this._cmd_Option_3.Text = "Save View";
			this._cmd_Option_3.UseVisualStyleBackColor = true;
			this._cmd_Option_3.Click += new System.EventHandler( this.cmd_Option_Click );
			//
			//GridView
			//
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size( 239, 389 );
			this.Controls.Add( this.pnlList );
			this.Controls.Add( this.pnlName );
			this.Controls.Add( this.pnlFooter );
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font( "Segoe UI", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point( 4, 24 );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GridView";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Grid Views";
			this.Closing += new System.ComponentModel.CancelEventHandler( this.GridView_Closing );
			this.Closed += new System.EventHandler( this.GridView_Closed );
			this.Load += new System.EventHandler( this.GridView_Load );
			this.Shown += new System.EventHandler(this.GridView_Shown);
			this.pnlList.ResumeLayout( false );
			this.pnlList.PerformLayout();
			this.pnlName.ResumeLayout( false );
			this.pnlName.PerformLayout();
			this.pnlFooter.ResumeLayout( false );
			this.ResumeLayout( false );
		}

		/// <summary>
		/// cmd_Option_Click tells buttons apart by their index here: 0 Select All, 1 Clear All, 2
		/// Cancel, 3 Save View, 4 OK.
		/// </summary>
		private void Initializecmd_Option()
		{
			this.cmd_Option[4] = this._cmd_Option_4;
			this.cmd_Option[3] = this._cmd_Option_3;
			this.cmd_Option[0] = this._cmd_Option_0;
			this.cmd_Option[1] = this._cmd_Option_1;
			this.cmd_Option[2] = this._cmd_Option_2;
		}
		#endregion

		/// <summary>
		/// Handles all five buttons by looking up the sender's index in cmd_Option.
		/// </summary>
		private void cmd_Option_Click( Object eventSender, EventArgs eventArgs )
		{
            // Indexes 0 and 1 set every row checked or unchecked; OK is enabled or disabled inside
            // the loop, so with an empty list its state stays as it was.
            if ( Array.IndexOf( this.cmd_Option, eventSender ) < 2 )
            {
                for ( int i = 0; i <= this.List1.Items.Count - 1; i++ )
                {
                    if ( Array.IndexOf( this.cmd_Option, eventSender ) == 0 )
                    {
                        this.List1.SetItemChecked( i, true );
                        this.cmd_Option[4].Enabled = true;
                    }
                    else
                    {
                        this.List1.SetItemChecked( i, false );
                        this.cmd_Option[4].Enabled = false;
                    }
                }
                this.Changes = -1;
            }
            else if ( Array.IndexOf( this.cmd_Option, eventSender ) == 2 )
            { //> "Cancel" button closes form
                GlobalConstants.DlgRtn = "";
                this.Close();
            }
            else if ( Array.IndexOf( this.cmd_Option, eventSender ) == 3 )
            { //> "Save View" button saves new or edited view
                this.Save_View();
            }
            else if ( Array.IndexOf( this.cmd_Option, eventSender ) == 4 )
            { //> "OK" button shows selected columns
                // Hands the checked columns back to the caller as a comma list, for example
                // "A,C,".
                GlobalConstants.DlgRtn = this.Column_List();
                this.Close();
            }
		}

		/// <summary>
		/// Runs in order: record the save permission and the base caption, lay out widths, fill
		/// ColLst if empty, clean the tags, set up the mode, then build the list.
		/// </summary>
		private void GridView_Load( Object eventSender, EventArgs eventArgs )
		{
            this.ViewGrid.Redraw = true;
            this.FrmSave = GlobalConstants.PmSave;

			this.formBasicCaption = this.Text;
            FormManager.Frm_Frm_Lod_Lite( this, false, false );

            // Stretches the name box from the list's left edge to the right edge of Clear All, and
            // gives the list the same width.
            this.Text1.Width = this.cmd_Option[1].Right - this.List1.Left - 1;
            this.pnlList.Height = this.pnlFooter.Top - this.pnlList.Top;
            this.List1.Width = this.Text1.Width;

            if ( this.ColLst.Length == 0 )
            {
                this.ColLst = GridManager.Grd_View_Hdr( this.ViewGrid );
            }

            // Tag must be non-null here; Check_Tag rewrites both VewTag and ColLst by ref.
            this.VewTag = this.ViewGrid.Tag.ToString();
            this.Check_Tag( ref this.VewTag, ref this.ColLst );

            // Save View (3) and OK (4) share one position, and each mode shows only one of them;
            // any EdtOpt other than 0 to 2 leaves the designer defaults.
            switch ( this.EdtOpt )
            {
                case 0: //> "Show/Hide Columns"
                    this.Text = "Show/Hide Columns";
                    this.pnlName.Visible = false;
                    this.cmd_Option[3].Visible = false;
                    this.cmd_Option[4].Visible = true;
                    break;
                case 1: //> "Create New View"
                    this.Text = "New Grid View";
                    this.pnlName.Visible = true;
                    this.Text1.Enabled = true;
                    this.cmd_Option[3].Visible = true;
                    this.cmd_Option[4].Visible = false;
                    break;
                case 2: //> "Edit Selected View"
                    this.Text = "Edit Grid View";
                    this.pnlName.Visible = true;
                    this.Text1.Enabled = false;
                    this.cmd_Option[3].Visible = true;
                    this.cmd_Option[4].Visible = false;
                    break;
            }

            this.Config_Form();
            // Reset after Config_Form so that building the list does not count as a user change.
            this.Changes = 0;
		}

		private void Config_Form()
		{
            string WrkTrm = string.Empty;
            string WrkItm = string.Empty;
            int i = 0;
            string Flgs = string.Empty;

            // In mode 0 the name panel is hidden, and the list panel moves up and grows by that
            // panel's height.
            if ( !this.pnlName.Visible )
            {
                this.pnlList.Top = this.pnlName.Top;
                this.pnlList.Height += this.pnlName.Height;
            }

            string Tag = this.ViewGrid.Tag.ToString();
            string Flag = Convert.ToString( this.ViewGrid.UserTag1 );
            // Walks the grid's Tag and UserTag1 flags in step; the loop ends only because
            // Str_Nxt_Str shortens Tag through ref, and i counts columns from 1.
            while ( Tag.Length > 0 )
            {
                i += 1;
                WrkItm = MBString.Str_Nxt_Str( 1, ref Tag, "," );
                Flgs = MBString.Str_Nxt_Str( 1, ref Flag, "," );
                // The match is a substring search in VewTag; a column title is taken from ColLst
                // only on a match, so the titles line up with the cleaned tag list.
                if ( this.VewTag.IndexOf( WrkItm ) >= 0 )
                {
                    WrkTrm = MBString.Str_Nxt_Str( 1, ref ColLst, "\t" );
                    // Columns listed in GlobalConstants.ScrLst and columns whose flag is -1 are
                    // left out of the list, but they still advance i.
                    if ( GlobalConstants.ScrLst.IndexOf( WrkItm ) + 1 == 0
                         && MBString.Str_Num_Val( Flgs ) != -1 ) // Skip ScrLst & Hidden columns
                    {
                        int idx = this.List1.Items.Add( WrkTrm );
                        Array.Resize( ref this.itemData, idx + 1 );
                        itemData[idx] = i;
                        if ( this.ViewGrid.GetColumnVisible( i ) )
                        {
                            this.List1.SetItemChecked( idx, true );
                        }
                    }
                }
            }

            this.cmd_Option[2].Left = this.List1.Left + this.List1.Width - this.cmd_Option[2].Width + 1;
            this.cmd_Option[3].Left = this.cmd_Option[2].Left - this.cmd_Option[3].Width - (int) ( 4 * GlobalConstants.dpiFactor );
            this.cmd_Option[4].Left = this.cmd_Option[3].Left;
            // One spare row of height: 5 items at ItemHeight 15 give 90 pixels.
            this.List1.Height = ( this.List1.Items.Count + 1 ) * this.List1.ItemHeight;
            // Form height is the non-client frame plus the list's bottom edge, the footer and an
            // 8-pixel margin scaled by dpiFactor.
            this.Height = this.Height - this.ClientSize.Height + this.pnlList.Top + this.List1.Top + this.List1.Height + this.pnlFooter.Height + (int) ( 8 * GlobalConstants.dpiFactor );
            // If that is taller than the primary screen's working area, the form is clamped and
            // the list shrinks to fit its panel, leaving the same scaled margin.
            if ( this.Height > Screen.PrimaryScreen.WorkingArea.Height )
            {
                this.Height = Screen.PrimaryScreen.WorkingArea.Height;
                this.List1.Height = this.pnlList.Height - this.List1.Top - (int) ( 8 * GlobalConstants.dpiFactor );
            }
            // If the bottom would fall below the working area, the form is centred vertically
            // instead.
            if ( this.Height + this.Top > Screen.PrimaryScreen.WorkingArea.Height )
            {
                this.Top = ( Screen.PrimaryScreen.WorkingArea.Height - this.Height ) / 2;
            }
		}

		/// <summary>
		/// Rebuilds both lists pair by pair; each tag item passes by ref through Dbs_Get_Prp_New
		/// and may come back changed, and titles beyond the number of tag items are dropped.
		/// </summary>
		private void Check_Tag( ref string VewTag, ref string ColLst )
		{
            MiddleMan.FldPrp Prop = default( MiddleMan.FldPrp );
            string WrkItm = string.Empty;
            string WrkTrm = string.Empty;
            string Lbl2 = string.Empty;
            string Lbl3 = string.Empty;

            string Tmp2 = VewTag;
            string Tmp3 = ColLst;

            VewTag = "";
            ColLst = "";

            while ( Tmp2.Length > 0 )
            {
                WrkItm = MBString.Str_Nxt_Str( 1, ref Tmp2, "," );
                WrkTrm = MBString.Str_Nxt_Str( 1, ref Tmp3, "\t" );

                MiddleMan.Dbs_Get_Prp_New( ref WrkItm, ref Prop );
                VewTag += Lbl2 + WrkItm;
                Lbl2 = ",";

                ColLst += Lbl3 + WrkTrm;
                Lbl3 = "\t";
            }
		}

		/// <summary>
		/// Only modes 1 and 2 ask about unsaved changes; Save_View itself calls Close, so this
		/// handler runs again after a save.
		/// </summary>
		private void GridView_Closing( Object eventSender, CancelEventArgs eventArgs )
		{
            if ( this.EdtOpt > 0 )
            {
                // A result of 6 saves; any other result turns the dialog into mode 0 and lets the
                // close go on.
                int chk = FormManager.Frm_Ext_Msg( this.Changes );
                if ( chk == 6 )
                {
                    this.Save_View();
                }
                else
                {
                    this.EdtOpt = 0;
                    eventArgs.Cancel = false;
                }
            }
		}

		/// <summary>
		/// Checks permission, then validates by mode: a new name must be non-empty and must not
		/// match a cmb_View entry, ignoring case, and an edit must be confirmed. Next it rebuilds
		/// the stored view text and writes it in a transaction. It closes only after the write
		/// succeeds.
		/// </summary>
		private void Save_View()
		{
            System.Text.StringBuilder str5 = new System.Text.StringBuilder();
            str5.Append( string.Empty );
            string str1 = string.Empty;
            string str2 = string.Empty;
            string[] array = new string[ 3 ];

            // When Sec_Msg returns true, nothing is validated or saved.
            if ( MessageStrings.Sec_Msg( GlobalConstants.CurUsr, this.FrmSave ) )
                return;
            switch ( this.EdtOpt )
            {
                case 1:
                    if ( this.Text1.Text.Length == 0 )
                    {
                        MBMessageBox.mbMsgBox( "Please enter a name for the grid view" );
                        FormManager.Frm_Set_Fcs( this.Text1 );
                        return;
                    }
                    // cmb_View is read by reflection from the grid's owning form, so that form
                    // must have a field of that name.
                    VbxComboBox Cmb_View = TypeResolver.GetReflectedFieldFromForm<VbxComboBox>( this.ViewGrid.FindForm(), "cmb_View" );
                    for ( int index = 0; index <= Cmb_View.Items.Count - 1; ++index )
                    {
                        if ( this.Text1.Text.ToUpper() == Cmb_View.Items[ index ].ToString().ToUpper() )
                        {
                            MBMessageBox.mbMsgBox( "This name already exists in the current grid view list. Please enter a different name and try again." );
                            FormManager.Frm_Set_Fcs(Text1);
                            return;
                        }
                    }
                    break;
                case 2:
                    if ( MBMessageBox.mbMsgBox( "This will overwrite the current settings for this grid view.\n\nDo you want to continue?", 4 ) == MBMessageBox.mbNo )
                    {
                        return;
                    }
                    break;
            }

            string str3 = this.Column_List();
            // This may be the form-level record when the user has none, so a user's first save
            // starts from the shared views.
            string src2 = this.Get_Grid_Data();

            switch ( this.EdtOpt )
            {
                case 1:
                    // A new view is appended as name, CHR163, columns, CHR165 after all existing
                    // records.
                    array[ 2 ] = src2 + this.Text1.Text + MBString.CHR163 + str3 + MBString.CHR165;
                    break;
                case 2:
                    // Copies records one by one until the name matches, then writes the new record
                    // followed by the untouched rest; if no name matches, the result is just the
                    // old records.
                    while ( src2.Length > 0 )
                    {
                        str1 = MBString.Str_Nxt_Str( 1, ref src2, MBString.CHR165 );
                        str2 = str1.Substring( 0, Math.Min( str1.Length, str1.IndexOf( MBString.CHR163 ) ) );
                        // A stored name may start with "|", which is stripped and trimmed before
                        // the comparison, which ignores case.
                        if ( str2.StartsWith( "|" ) )
                        {
                            str2 = str2.Substring( 1 ).Trim();
                        }
                        if ( str2.ToLower() == this.Text1.Text.ToLower() )
                        {
                            str5.Append( this.Text1.Text + MBString.CHR163 + str3 + MBString.CHR165 + src2 );
                            break;
                        }
                        str5.Append( str1 + MBString.CHR165 );
                    }
                    array[ 2 ] = str5.ToString();
                    break;
            }

            // The key is form name, grid name and current user, upper-cased, then passed to
            // Str_Pad_Wrd with 150: "frmA", "grd1", "usr" become "FRMAGRD1USR".
            array[ 1 ] = MBString.Str_Pad_Wrd( ( this.ViewGrid.FindForm().Name + this.ViewGrid.Name + GlobalConstants.CurUsr ).ToUpper(), 150, false );
            List<RecordDataInfo> columns = new List<RecordDataInfo>();
            columns.Add( new RecordDataInfo( "vewdta", array[ 2 ] ) );
            Dictionary<string, string> keys = new Dictionary<string, string>();
            keys.Add( "vewnme", array[ 1 ] );

            using ( NorveTor.SQL.Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection() )
            {
                try
                {
                    using ( NorveTor.SQL.Transaction trans = dbConn.BeginTransaction() )
                    {
                        // Writes vewdta for the vewnme key in "grdvew" and commits; a SQL error
                        // shows its message and returns, leaving the dialog open.
                        MiddleMan.IsUpdatedRecord( trans, "grdvew", columns, keys );
                        trans.Commit();
                    }
                }
                catch ( SQLException sqlEx )
                {
                    MessageStrings.ShowSQLErrorMessage( sqlEx.Message );
                    return;
                }
            }

            switch ( this.EdtOpt )
            {
                case 1:
                    // A new view's name goes back by reflection into the owning form's GrdVewRtn
                    // field; an edit returns the column list through DlgRtn instead.
                    TypeResolver.SetReflectedFieldOnForm( this.ViewGrid.FindForm(), "GrdVewRtn", this.Text1.Text );
                    break;
                case 2:
                    GlobalConstants.DlgRtn = str3;
                    break;
            }
            this.Changes = 0;
            this.Close();
		}

        /// <summary>
        /// Reads the user's saved views first and, if that comes back empty, the views saved for
        /// the form and grid without a user name, using the same padding as Save_View.
        /// </summary>
        public string Get_Grid_Data()
        {
            string Chr50 = MBString.Str_Pad_Wrd( ( this.ViewGrid.FindForm().Name + this.ViewGrid.Name + GlobalConstants.CurUsr ).ToUpper(), 150, false );

            string wTrm = string.Empty;
            using ( NorveTor.SQL.Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection() )
            {
                wTrm = MiddleMan.GetField( dbConn, "grdvew", "vewdta", Chr50, "vewnme" );

                // no user version, so check for calling form level version
                if ( wTrm.Length == 0 )
                {
                    Chr50 = MBString.Str_Pad_Wrd( ( this.ViewGrid.FindForm().Name + this.ViewGrid.Name ).ToUpper(), 150, false );
                    wTrm = MiddleMan.GetField( dbConn, "grdvew", "vewdta", Chr50, "vewnme" );
                }
            }

            return wTrm;
        }

		private void GridView_Closed( Object eventSender, EventArgs eventArgs )
		{
		}

		/// <summary>
		/// Enables OK only while at least one row is checked, and marks the dialog as changed.
		/// </summary>
		private void List1_Click( Object eventSender, EventArgs eventArgs )
		{
            bool Flag = false;
            for ( int i = 0; i <= this.List1.Items.Count - 1; i++ )
            {
                if ( this.List1.GetItemChecked( i ) )
                {
                    Flag = true;
                    break;
                }
            }

            this.cmd_Option[4].Enabled = Flag;
            this.Changes = -1;
		}

        /// <summary>
        /// Also runs the Click logic when the selection changes, so keyboard changes update OK and
        /// Changes too.
        /// </summary>
        private void List1_SelectedIndexChanged( Object eventSender, EventArgs eventArgs )
        {
            this.List1_Click( eventSender, eventArgs );
        }


		/// <summary>
		/// For each checked row, passes its itemData column number and VewTag to Str_Mid_Str with a
		/// comma separator and appends a comma. With nothing checked it returns an empty string.
		/// </summary>
		public string Column_List()
		{
            System.Text.StringBuilder str2 = new System.Text.StringBuilder();
            str2.Append( string.Empty );

            for ( int i = 0; i <= this.List1.Items.Count - 1; i++ )
            {
                if ( this.List1.GetItemChecked( i ) )
                {
                    str2.Append( MBString.Str_Mid_Str( this.itemData[i], this.VewTag, "," ) + "," );
                }
            }

            return str2.ToString();
		}

        /// <summary>
        /// Rebuilds the title from the caption saved at the start of Load, sized to the form's
        /// width and font and to its caption buttons.
        /// </summary>
        private void GridView_Shown( object sender, EventArgs e )
        {
            this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }
	}
} // ZalriRix.MasterBuilder.Forms.Common
