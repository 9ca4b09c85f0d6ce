/*
 * Shows a small dialog where the user edits the To, CC and BCC addresses for a document email, and
 * saves what they entered against a client, vendor or job. The caller sets the record numbers,
 * OwnerTableName and the starting addresses before showing the form, and the Load handler copies
 * those addresses into the boxes. Pressing F5 in a box, or clicking the button beside it, opens a
 * contact lookup whose picks are written into that box. Leaving a box checks each
 * semicolon-separated address. Update copies the boxes back into the public fields, stores them in
 * the database and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal class EmailClientDocumentRecipients : CodePort.Controls.VbxForm
	{

        /// <summary>
        /// Passed by ref to each FormManager helper this form calls, so load, focus, key and leave
        /// handling all share one value.
        /// </summary>
        private int Changes = 0;

        /// <summary>
        /// Only slots 1 (Cancel) and 2 (Update This Recipient) are filled; Btn_Cmd_Click chooses
        /// its action by the sender's index in this array.
        /// </summary>
        public System.Windows.Forms.Button[] Btn_Cmd = new System.Windows.Forms.Button[3];
        /// <summary>
        /// Only slots 1 (To), 3 (CC) and 4 (BCC) are filled, and the other slots stay null. The
        /// handlers find the sending box with Array.IndexOf and branch on that index.
        /// </summary>
        public CodePort.Controls.VbxTextBox[] Text1 = new CodePort.Controls.VbxTextBox[8];
        public System.Windows.Forms.RadioButton[] optPriority = new System.Windows.Forms.RadioButton[4];
        #pragma warning disable CS0414
        string formBasicCaption = string.Empty;
        #pragma warning restore CS0414

        /// <summary>
        /// Set by the caller before the form is shown. These select the contact table for the
        /// lookup and the table and key used by SaveLastUsedSettings.
        /// </summary>
        public decimal ClientRecord = 0.0M;
        public decimal JobRecord = 0.0M;
        public decimal VendorRecord = 0.0M;

        public string OwnerTableName = string.Empty;

        /// <summary>
        /// Copied into the boxes on load. They are overwritten when a box's addresses pass
        /// validation on leave, and again when Update is clicked.
        /// </summary>
        public string EmailTo = string.Empty;
        public string EmailCC = string.Empty;

        public string EmailBCC = string.Empty;

        private static EmailClientDocumentRecipients m_vb6FormDefInstance = null;

		/// <summary>
		/// Used by the Visual Basic 6 code ported to C#.
		/// </summary>
		public static EmailClientDocumentRecipients DefInstance
		{
			// Creates a new form when none exists or the last one was disposed. The flag set
			// around the constructor call makes that constructor register itself as the default
			// instance.
			get
			{
				
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;

					m_vb6FormDefInstance = new EmailClientDocumentRecipients();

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

		#region Default Instance

        static bool m_InitializingDefInstance;

		#endregion
		
		public EmailClientDocumentRecipients()
		{

			// Registers this form as the default instance only when none is set. That happens
			// either because DefInstance is creating it, or because this form's type declares the
			// assembly's entry point.
			if (m_vb6FormDefInstance is null)
			{

				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					// Any exception from the entry-point reflection check is logged and ignored,
					// so construction still continues.
					try
					{

						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception ex)
					{

                        Sage.Diagnostics.Log.Exception(ex, "", "");

					}

				}
			}

            // InitializeComponent must run before the two array fillers, because they copy the
            // controls it creates; in the other order the arrays would hold nulls.
            InitializeComponent();
			this.InitializeBtn_Cmd();
			this.InitializeText1();

		}
		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
                if (!(components is null))
                {
                    components.Dispose();
                }
			}
			base.Dispose(Disposing);
		}


		public System.Windows.Forms.ToolTip ToolTip1;
		System.Windows.Forms.Button _Btn_Cmd_1;
		public System.Windows.Forms.Button btnCmd3;
		public System.Windows.Forms.Button btnCmd2;
		public System.Windows.Forms.Button Btn_Cmd1;
		System.Windows.Forms.Button _Btn_Cmd_2;
		public CodePort.Controls.VbxTextBox _Text1_4;
		public System.Windows.Forms.Label label8;
		public CodePort.Controls.VbxTextBox _Text1_3;
		public System.Windows.Forms.Label label6;
		public CodePort.Controls.VbxTextBox _Text1_1;
		public System.Windows.Forms.Label label4;
        private System.ComponentModel.IContainer components;

        [System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailClientDocumentRecipients));
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnCmd3 = new System.Windows.Forms.Button();
			this.btnCmd2 = new System.Windows.Forms.Button();
			this.Btn_Cmd1 = new System.Windows.Forms.Button();
			this._Btn_Cmd_2 = new System.Windows.Forms.Button();
			this._Text1_4 = new CodePort.Controls.VbxTextBox();
			this.label8 = new System.Windows.Forms.Label();
			this._Text1_3 = new CodePort.Controls.VbxTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this._Text1_1 = new CodePort.Controls.VbxTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this._Btn_Cmd_1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//btnCmd3
			//
			this.btnCmd3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnCmd3.BackColor = System.Drawing.SystemColors.Control;
			this.btnCmd3.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCmd3.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.btnCmd3.FlatAppearance.BorderSize = 0;
			this.btnCmd3.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnCmd3.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnCmd3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCmd3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCmd3.Image = (System.Drawing.Image)resources.GetObject("btnCmd3.Image");
			this.btnCmd3.Location = new System.Drawing.Point(543, 87);
			this.btnCmd3.Name = "btnCmd3";
			this.btnCmd3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCmd3.Size = new System.Drawing.Size(20, 23);
			this.btnCmd3.TabIndex = 191;
			this.btnCmd3.TabStop = false;
			this.ToolTip1.SetToolTip(this.btnCmd3, "Display pick list window of contacts");
			this.btnCmd3.UseVisualStyleBackColor = false;
			this.btnCmd3.Click += new System.EventHandler(this.btnCmd3_Click);
			//
			//btnCmd2
			//
			this.btnCmd2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnCmd2.BackColor = System.Drawing.SystemColors.Control;
			this.btnCmd2.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCmd2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.btnCmd2.FlatAppearance.BorderSize = 0;
			this.btnCmd2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnCmd2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnCmd2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCmd2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCmd2.Image = (System.Drawing.Image)resources.GetObject("btnCmd2.Image");
			this.btnCmd2.Location = new System.Drawing.Point(542, 59);
			this.btnCmd2.Name = "btnCmd2";
			this.btnCmd2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCmd2.Size = new System.Drawing.Size(20, 23);
			this.btnCmd2.TabIndex = 190;
			this.btnCmd2.TabStop = false;
			this.ToolTip1.SetToolTip(this.btnCmd2, "Display pick list window of contacts");
			this.btnCmd2.UseVisualStyleBackColor = false;
			this.btnCmd2.Click += new System.EventHandler(this.btnCmd2_Click);
			//
			//Btn_Cmd1
			//
			this.Btn_Cmd1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.Btn_Cmd1.BackColor = System.Drawing.SystemColors.Control;
			this.Btn_Cmd1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Btn_Cmd1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.Btn_Cmd1.FlatAppearance.BorderSize = 0;
			this.Btn_Cmd1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.Btn_Cmd1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.Btn_Cmd1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Btn_Cmd1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Btn_Cmd1.Image = (System.Drawing.Image)resources.GetObject("Btn_Cmd1.Image");
			this.Btn_Cmd1.Location = new System.Drawing.Point(542, 30);
			this.Btn_Cmd1.Name = "Btn_Cmd1";
			this.Btn_Cmd1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Btn_Cmd1.Size = new System.Drawing.Size(20, 23);
			this.Btn_Cmd1.TabIndex = 189;
			this.Btn_Cmd1.TabStop = false;
			this.ToolTip1.SetToolTip(this.Btn_Cmd1, "Display pick list window of contacts");
			this.Btn_Cmd1.UseVisualStyleBackColor = false;
			this.Btn_Cmd1.Click += new System.EventHandler(this.Btn_Cmd1_Click);
			//
			//_Btn_Cmd_2
			//
			this._Btn_Cmd_2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this._Btn_Cmd_2.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd_2.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd_2.Location = new System.Drawing.Point(308, 139);
			this._Btn_Cmd_2.Name = "_Btn_Cmd_2";
			this._Btn_Cmd_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_2.Size = new System.Drawing.Size(148, 25);
			this._Btn_Cmd_2.TabIndex = 4;
			this._Btn_Cmd_2.Text = "Update This Recipient";
			this._Btn_Cmd_2.UseVisualStyleBackColor = true;
			this._Btn_Cmd_2.Click += new System.EventHandler(this.Btn_Cmd_Click);
			//
			//_Text1_4
			//
			this._Text1_4.AcceptsReturn = true;
			this._Text1_4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_4.DataChanged = false;
			this._Text1_4.DataField = "";
			this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_4.HasChangeHistory = false;
			this._Text1_4.HasSecurity = false;
			this._Text1_4.HideCaret = false;
			this._Text1_4.IsGridTextBox = false;
			this._Text1_4.KillF7Default = false;
			this._Text1_4.Location = new System.Drawing.Point(100, 87);
			this._Text1_4.MaxLength = 0;
			this._Text1_4.Name = "_Text1_4";
			this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_4.SelectTextOnEnter = true;
			this._Text1_4.Size = new System.Drawing.Size(438, 23);
			this._Text1_4.SuppressMessages = false;
			this._Text1_4.SuppressSelectOnFocus = false;
			this._Text1_4.TabIndex = 3;
			this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//label8
			//
			this.label8.BackColor = System.Drawing.SystemColors.Control;
			this.label8.Cursor = System.Windows.Forms.Cursors.Default;
			this.label8.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label8.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label8.Location = new System.Drawing.Point(9, 90);
			this.label8.Name = "label8";
			this.label8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label8.Size = new System.Drawing.Size(86, 15);
			this.label8.TabIndex = 186;
			this.label8.Text = "BCC";
			this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//_Text1_3
			//
			this._Text1_3.AcceptsReturn = true;
			this._Text1_3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_3.DataChanged = false;
			this._Text1_3.DataField = "";
			this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_3.HasChangeHistory = false;
			this._Text1_3.HasSecurity = false;
			this._Text1_3.HideCaret = false;
			this._Text1_3.IsGridTextBox = false;
			this._Text1_3.KillF7Default = false;
			this._Text1_3.Location = new System.Drawing.Point(100, 59);
			this._Text1_3.MaxLength = 0;
			this._Text1_3.Name = "_Text1_3";
			this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_3.SelectTextOnEnter = true;
			this._Text1_3.Size = new System.Drawing.Size(438, 23);
			this._Text1_3.SuppressMessages = false;
			this._Text1_3.SuppressSelectOnFocus = false;
			this._Text1_3.TabIndex = 2;
			this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//label6
			//
			this.label6.BackColor = System.Drawing.SystemColors.Control;
			this.label6.Cursor = System.Windows.Forms.Cursors.Default;
			this.label6.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label6.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label6.Location = new System.Drawing.Point(12, 63);
			this.label6.Name = "label6";
			this.label6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label6.Size = new System.Drawing.Size(83, 15);
			this.label6.TabIndex = 184;
			this.label6.Text = "CC";
			this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//_Text1_1
			//
			this._Text1_1.AcceptsReturn = true;
			this._Text1_1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_1.DataChanged = false;
			this._Text1_1.DataField = "";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HasSecurity = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(100, 30);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(438, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 1;
			this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
			//
			//label4
			//
			this.label4.BackColor = System.Drawing.SystemColors.Control;
			this.label4.Cursor = System.Windows.Forms.Cursors.Default;
			this.label4.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label4.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label4.Location = new System.Drawing.Point(15, 33);
			this.label4.Name = "label4";
			this.label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label4.Size = new System.Drawing.Size(80, 15);
			this.label4.TabIndex = 182;
			this.label4.Text = "* Email To";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//_Btn_Cmd_1
			//
			this._Btn_Cmd_1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this._Btn_Cmd_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Cmd_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Cmd_1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._Btn_Cmd_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Cmd_1.Location = new System.Drawing.Point(460, 139);
			this._Btn_Cmd_1.Name = "_Btn_Cmd_1";
			this._Btn_Cmd_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Cmd_1.Size = new System.Drawing.Size(80, 25);
			this._Btn_Cmd_1.TabIndex = 5;
			this._Btn_Cmd_1.Text = "Cancel";
			this._Btn_Cmd_1.UseVisualStyleBackColor = true;
			this._Btn_Cmd_1.Click += new System.EventHandler(this.Btn_Cmd_Click);
			//
			//EmailClientDocumentRecipients
			//
			this.AcceptButton = this._Btn_Cmd_2;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(584, 181);
			this.Controls.Add(this._Btn_Cmd_2);
			this.Controls.Add(this.btnCmd3);
			this.Controls.Add(this._Btn_Cmd_1);
			this.Controls.Add(this.btnCmd2);
			this.Controls.Add(this.Btn_Cmd1);
			this.Controls.Add(this._Text1_1);
			this.Controls.Add(this._Text1_4);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label6);
			this.Controls.Add(this._Text1_3);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.Icon = Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(3, 22);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(1200, 220);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 220);
			this.Name = "EmailClientDocumentRecipients";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "ND";
			this.Text = "Document Email Recipients";
			this.Load += new System.EventHandler(this.InvoiceEmailSettings_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

        private void InitializeBtn_Cmd()
		{
			Btn_Cmd[1] = _Btn_Cmd_1;
			Btn_Cmd[2] = _Btn_Cmd_2;
		}

        private void InitializeText1()
		{
			Text1[1] = _Text1_1;
			Text1[3] = _Text1_3;
			Text1[4] = _Text1_4;
		}


        #region Ported Code
        private void InvoiceEmailSettings_Load(System.Object eventSender, System.EventArgs eventArgs)
		{



            formBasicCaption = 
			Text;

			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod(ref Changes, string.Empty, this, false);

            // Places each pick-list button just to the right of its text box.
            Btn_Cmd1.Left = Convert.ToInt32(Text1[1].Right);

            btnCmd2.Left = Convert.ToInt32(Text1[3].Right);
            btnCmd3.Left = Convert.ToInt32(Text1[4].Right);

            // Right-aligns Cancel with the To box and puts Update to its left with a DPI-scaled
            // gap. With the designer sizes, Cancel.Left = 538 - 80 + 2 = 460, and at a factor of 1
            // Update.Left = 460 - 148 - 4 = 308.
            Btn_Cmd[1].Left = Convert.ToInt32(Text1[1].Right) - Btn_Cmd[1].Width + 2;
			Btn_Cmd[2].Left = 
				Btn_Cmd[1].Left - Btn_Cmd[2].Width - (int) (4.0 * GlobalConstants.dpiFactor);

            // Places both buttons below the BCC box with a margin equal to the To box's top: 110 +
            // 30 = 140 with the designer sizes.
            Btn_Cmd[1].Top = Convert.ToInt32(Text1[4].Bottom) + Text1[1].Top;
			Btn_Cmd[2].Top = Btn_Cmd[1].Top;

            // Capping the maximum height at the minimum height lets the dialog be resized only
            // horizontally.
            this.MaximumSize = new Size(this.MaximumSize.Width, this.MinimumSize.Height);

            Text1[1].Text = EmailTo;
            Text1[3].Text = EmailCC;
            Text1[4].Text = EmailBCC;

		}

		/// <summary>
		/// Does nothing when all three boxes are empty. Otherwise it updates the row whose recnum
		/// equals the key, or inserts a child row when none exists. Any database exception is
		/// logged and swallowed, so Update still closes the form.
		/// </summary>
		private void SaveLastUsedSettings()
		{

            // don't save if no email(s) were entered
            if (Text1[1].Text.Length > 0 || Text1[3].Text.Length > 0 || Text1[4].Text.Length > 0)
            {
                // get reference to most recent email for this screen
                string tablename = "clneml";
                string keyfield = "reccln";
                decimal keyvalue = ClientRecord;

                // A vendor record takes precedence. With no vendor and no client the job table is
                // used; otherwise the client table is kept.
                if (VendorRecord > 0)
                {
                    tablename = "vndeml";
                    keyfield = "actpay";
                    keyvalue = VendorRecord;
                }
                else if (ClientRecord == 0)
                {
                    tablename = "jobeml";
                    keyfield = "actrec";
                    keyvalue = JobRecord;
                }

		        try
			    {
					using (NorveTor.SQL.Connection db = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
					{
						// Both lookups run on the connection before the transaction begins. _idref
						// is used only when a new row is inserted.
						bool recordFound = DataAccess.MiddleMan.RecordExists(db, tablename, keyvalue.ToString(), "recnum");
						string _idref = DataAccess.MiddleMan.GetField(db, keyfield, "_idnum", keyvalue.ToString(), "recnum");
						using (NorveTor.SQL.Transaction transaction = db.BeginTransaction())
						{
							if (recordFound)
							{
								// The field list and value list are parallel tab-separated
								// strings, so the three values must stay in the order sentto,
								// sentcc, sntbcc.
								string fieldlist = "sentto\tsentcc\tsntbcc";
								string updatelist = Text1[1].Text + "\t" + Text1[3].Text + "\t" + Text1[4].Text;
								DataAccess.MiddleMan.IsUpdatedField(transaction, tablename, fieldlist, updatelist, keyvalue.ToString(), "recnum", false);
							}
							else
							{
								List<DataAccess.RecordDataInfo> data = new List<DataAccess.RecordDataInfo>();
								data.Add(new DataAccess.RecordDataInfo("_idref", _idref));
								data.Add(new DataAccess.RecordDataInfo("recnum", keyvalue.ToString()));
								data.Add(new DataAccess.RecordDataInfo("sentto", Text1[1].Text));
								data.Add(new DataAccess.RecordDataInfo("sentcc", Text1[3].Text));
								data.Add(new DataAccess.RecordDataInfo("sntbcc", Text1[4].Text));
								DataAccess.MiddleMan.AddNewChildRecord(transaction, tablename, data);
							}
							transaction.Commit();
						}
					}
				}
			    catch (Exception ex)
			    {
			        Sage.Diagnostics.Log.Exception(ex, "", "");
				}
			}
		}

        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			object[] argthis_controlArray = Btn_Cmd;
			// Index 1 is Cancel; every other sender, including Update, takes the default branch.
			switch (Array.IndexOf(argthis_controlArray, eventSender))
			{
				//Cancel
				case 1 :
					this.Close();
					break;
					//OK {Update}
				default:
                    // Reads the boxes directly rather than relying on the Leave handler, so the
                    // saved values match what is on screen when Update is clicked.
                    EmailTo = Text1[1].Text;
                    EmailCC = Text1[3].Text;
                    EmailBCC = Text1[4].Text;
                    SaveLastUsedSettings();
                    DialogResult = DialogResult.OK;
					this.Close();
	                break;
			}

        }




        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{



			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Gfc(ref  Changes, Text1[Array.IndexOf(Text1, eventSender)]);
		}

        private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{


			
			Boolean wndtest = false;
			int keyCode = ((int) eventArgs.KeyCode);
			// KeyData keeps the modifier keys above bit 16, so dividing by 65536 isolates them.
			// For example, Ctrl+F5 is 131072 + 116 = 131188, which gives 2.
			int shift = ((int) eventArgs.KeyData) / 65536;


			string St = string.Empty;





			// 116 is F5, which the pick-list buttons also send to reach this branch.
			if (keyCode == 5 || keyCode == 116)
					{ //Depending of the source, the lookup screen will provide various company contacts for a list of selectable items
				//Index == 1 {To:}
				//Index == 3 {CC:}
				//Index == 4 {BCC:}


				switch (Array.IndexOf(Text1, eventSender))
				{
					// The contact table and filter come from OwnerTableName, which is separate
					// from the table choice used when saving.
					case 1 : case 3 : case 4 : 
						 
						// Table choice depending on document type. 
						// Invoice to client. Vendor payment to a vendor. All other to a job
						if (OwnerTableName == "srvinv")
						{
							GlobalConstants.WndTbl = "clncnt";
							GlobalConstants.WndSql = "recnum =  " + ClientRecord.ToString() + " And LEN(e_mail) > 0";
						}
						else if (OwnerTableName == "actpay")
						{
							GlobalConstants.WndTbl = "vndcnt";
							GlobalConstants.WndSql = "recnum =  " + VendorRecord.ToString() + " And LEN(e_mail) > 0";
						}
						else
						{
							GlobalConstants.WndTbl = "jobcnt";
							GlobalConstants.WndSql = "recnum =  " + JobRecord.ToString() + " And LEN(e_mail) > 0";
						}
                        
                        GlobalConstants.WndSrc = 6;
						GlobalConstants.RptPck = -1;
						using (Lookup tempLookup = new Lookup() 
                        { 
                            callingDataField = GlobalConstants.WndTbl + ".e_mail",
                        })
						{
							tempLookup.ShowDialog(this);
						}
						// The lookup leaves its selection in DlgTxt. An empty result leaves the
						// box unchanged.
						St = GlobalConstants.DlgTxt;
						if (St.Length > 0)

						{
							// Turns comma-separated picks into the semicolon list that the Leave
							// validation splits on.
							St = St.Replace(",", "; ");
							Text1[Array.IndexOf(Text1, eventSender)].Text = St;
						}

						// Marks the key as handled so the generic key processing below is skipped.
						wndtest = true;
						break;
				}
			}

			//Evaluate the key code.

			if (wndtest == false)
					{
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], keyCode, shift, 
			ref Changes);
			}

		}
		
		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{


			// Escape goes through the Cancel path, and Enter becomes a Tab so focus moves on and
			// the Leave validation runs.
			int keyAscii = Convert.ToInt32(eventArgs.KeyChar);
			switch((long)(keyAscii))
			{
				
				case 27 : //Escape 
					keyAscii = 0; 
					Btn_Cmd_Click(Btn_Cmd[1], eventArgs);
					break;

				case 13 : //Enter 
					keyAscii = 0; 
					SendKeys.Send("{TAB}");
					break;
			}
		}
		
		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
            int Cancel = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
			if (System.Windows.Forms.Form.ActiveForm != null)
			{
				// Validation runs only when the active form has the same caption as this form.
				if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
				{
					if (Array.IndexOf(Text1, eventSender) == 1)
					{
						string Email = Text1[1].Text;
						// Str_Nxt_Stx shortens Email through its ref parameter, so the loop ends
						// once every segment has been taken. The first invalid address shows a
						// message, returns focus to the box and skips updating the field.
						while (Email.Length > 0)
						{
							string Address = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Email, ";").Trim();
							if (!ZalriRix.StringUtilities.MBString.Str_Valid_Email(Address))
							{
                                DisaplayInvalidEmail(Address);
								ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[1]);
								return;
							}
						}
                        EmailTo = Text1[1].Text;

                    }

					if (Array.IndexOf(Text1, eventSender) == 3)
					{
						// These locals hide the public fields of the same name, which is why the
						// field is assigned through this below.
						string EmailCC = Text1[3].Text;
						while (EmailCC.Length > 0)
						{
							string Address = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref EmailCC, ";").Trim();
							if (!ZalriRix.StringUtilities.MBString.Str_Valid_Email(Address))
							{
                                DisaplayInvalidEmail(Address);
                                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[3]);
								return;
							}
						}
						this.EmailCC = Text1[3].Text;
                    }

					if (Array.IndexOf(Text1, eventSender) == 4)
					{
						string EmailBCC = Text1[4].Text;
						while (EmailBCC.Length > 0)
						{
							string Address = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref EmailBCC, ";").Trim();
							if (!ZalriRix.StringUtilities.MBString.Str_Valid_Email(Address))
							{
                                DisaplayInvalidEmail(Address);
                                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[4]);
								return;
							}
						}
						this.EmailBCC = Text1[4].Text;
                    }

				}
			}

        }

		private void DisaplayInvalidEmail(string address)
		{
            string msg = "Unable to continue. " + address + " is not a valid email address.";
            if (address.IndexOf(',') >= 0 || address.IndexOf(' ') >= 0)
            {   // one of the recipients appears to be multiple addresses
                msg += "\n\nTo send to more than one recipient use a semicolon to separate the addresses.";
            }
            ZalriRix.Messaging.MBMessageBox.mbMsgBox(msg);
        }
        #endregion






        private void Btn_Wnd1_Click(object sender, EventArgs e)
        {


            int Cancel = 0;
            // Hands the To box to Frm_Wnd_Clk with a cancel flag that starts at 0.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Wnd_Clk(Text1[1], ref Cancel);
        }

        private void Btn_Cmd1_Click(object eventSender, EventArgs eventArgs)
        {

            // Focuses the To box, then sends F5 so that its KeyDown handler opens the lookup.
            // DoEvents processes the queued key before the handler returns.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[1]);

            SendKeys.Send("{F5}");
            Application.DoEvents();

        }

        private void btnCmd2_Click(object eventSender, EventArgs eventArgs)
        {
            // Same as the To button, but for the CC box.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[3]);

            SendKeys.Send("{F5}");
            Application.DoEvents();

        }

        private void btnCmd3_Click(object eventSender, EventArgs eventArgs)
        {

            // Same as the To button, but for the BCC box.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[4]);

            SendKeys.Send("{F5}");
            Application.DoEvents();

        }
    }
}
