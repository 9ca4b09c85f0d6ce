/*
 * Builds a deposit-slip grid of cheques for one cash account. The user enters an account and a
 * date or date range, and checkboxes choose which transaction sources to include. Btn_Click
 * queries the matching ledger lines, splits them by source number into CheckToDeposit rows, and
 * joins payor names from other tables. It then writes the rows as tab-separated text into
 * GlobalConstants and opens "GridForm" to show them. The other handlers route keystrokes and focus
 * to FormManager, check the account type when focus leaves the account box, and manage a lazily
 * created default instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	/// <summary>
	/// One-based control arrays (Text1, Check1) stand in for indexed controls, so slot 0 of each
	/// stays empty and the handlers find a control's slot with Array.IndexOf.
	/// </summary>
	class Frm1_10
          : VbxForm
	{

        /// <summary>
        /// Set once in Load from the product edition, and used to swap "check"/"checking" wording
        /// for "cheque"/"chequing" in messages, captions and grid headers.
        /// </summary>
        bool isCanada = false;

        /// <summary>
        /// Shared default instance handed out by DefInstance, and flag that lets the constructor
        /// know it is being built by that getter.
        /// </summary>
        private static Frm1_10 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;

        #region Buttons
        
        public System.Windows.Forms.Button[] Btn = new System.Windows.Forms.Button[3];
		
		/// <summary>
		/// Validates the account and start date, then builds one query whose source-number filter
		/// and date clause depend on the checkboxes and the end date. Each result row becomes one
		/// or more CheckToDeposit entries. Nothing is shown if either required box is empty.
		/// </summary>
		private void Btn_Click(Object eventSender, EventArgs eventArgs)
		{
			decimal AccountNumber = 0;
			string sqlSelectStatement = "";
			string srcnum = "";
			string dateFrom = "";
			string dateThrough = "";
			List<CheckToDeposit> CheckList = new List<CheckToDeposit>();
			var csvData = new System.Text.StringBuilder();

            if (Text1[1].Text == "")
            {
                string message = "You need to specify a checking account number.";
                if (isCanada)
                {
                    message = message.Replace("checking", "chequing"); 
                }
                MBMessageBox.mbMsgBox(message);
                FormManager.Frm_Set_Fcs(Text1[1]);
                return;
            }

            if (Text1[2].Text == "")
            {
                MBMessageBox.mbMsgBox("You need to specify a transaction date.");
                FormManager.Frm_Set_Fcs(Text1[2]);
                return; 
            }
			
			// Str_Num_Val turns the typed account text into a number, and that number is placed
			// straight into the SQL as lgtnln.lgract.
			AccountNumber = MBString.Str_Num_Val(Text1[1].Text);
			
			// Source 10 is always included. Check1[1] adds source 2 and Check1[2] adds source 22,
			// so with both ticked the filter reads " And (lgrtrn.srcnum = 10 Or lgrtrn.srcnum = 2
			// Or lgrtrn.srcnum = 22)".
			srcnum = " And (lgrtrn.srcnum = 10";
			if (Check1[1].Checked) srcnum = srcnum + " Or lgrtrn.srcnum = 2";
			if (Check1[2].Checked) srcnum = srcnum + " Or lgrtrn.srcnum = 22";
			srcnum = srcnum + ")";
			sqlSelectStatement = "Select lgrtrn.lgrrec,lgrtrn.srcnum,lgtnln.dbtamt,lgrtrn.trnnum,lgrtrn.dscrpt From lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum Where lgtnln.lgract =" + AccountNumber.ToString() + " And lgtnln.dbtamt <> 0 And lgrtrn.status < 3" + srcnum;
			// Removes # and ' so the typed date can sit inside the #...# date literals below
			// without closing them.
			dateFrom = Text1[2].Text.Replace("#", "").Replace("'", "");
			dateThrough = Text1[3].Text.Replace("#", "").Replace("'", "");
			// A blank end date, or one equal to the start date, gives an exact trndte match.
			// Otherwise the range is inclusive, e.g. start A and end B give "BETWEEN #A# AND #B#".
			if (dateFrom == dateThrough || dateThrough == "")
			{
				sqlSelectStatement = sqlSelectStatement + " And lgrtrn.trndte = #" + dateFrom + "#";
			}
			else
			{
				sqlSelectStatement = sqlSelectStatement + " And lgrtrn.trndte BETWEEN #" + dateFrom + "# AND #" + dateThrough + "#";
			}
			sqlSelectStatement = sqlSelectStatement + " order by lgrtrn.trndte";
			
			// One connection serves the main query and every per-row lookup inside the loop, and
			// is disposed after all rows are read.
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string[] arr = new string[6];
				RowData lasSQLResults = connection.ReadData(sqlSelectStatement);
				List<string> selectResults = lasSQLResults.GetFieldData();
				foreach (string srow in selectResults)
				{
					// Columns are read from index 1 in select-list order: 1 lgrrec, 2 srcnum, 3
					// dbtamt, 4 trnnum, 5 dscrpt.
					arr = MBString.ConvertToStringArray(srow);

					// Rows with a source number other than 10, 2 or 22 match no case and add
					// nothing.
					switch ((int)MBString.Str_Num_Val(arr[2]))
					{
						// Source 10 adds one entry per acrpmt payment on this ledger record,
						// naming the payor from actrec.jobnme by the invoice's job number. It then
						// also adds any service payments for the same record. Both branches below
						// call GetServicePayments, so that call happens whether or not receivable
						// payments exist.
						case 10:
							string arpSelectStatement = "Select acrpmt.chknum,acrpmt.amount,acrinv.jobnum from acrpmt,acrinv,acrpmt inner join acrinv on acrpmt.recnum = acrinv.recnum where acrpmt.lgrrec = " + MBString.Str_Num_Val(arr[1]);
							string[] arrArpRow = new string[4];
							RowData lasArpResults = connection.ReadData(arpSelectStatement);
							List<string> arpSelectResults = lasArpResults.GetFieldData();
							if (arpSelectResults.Count > 0)
							{
								foreach (string srowx in arpSelectResults)
								{
                                    arrArpRow = MBString.ConvertToStringArray(srowx);
									CheckToDeposit check = new CheckToDeposit()
									{
										CheckNumber = arrArpRow[1],
										Amount = MBString.Str_Num_Val(arrArpRow[2]),
										Payor = MiddleMan.GetField(connection, "actrec", "jobnme", MBString.Str_Num_Val(arrArpRow[3]).ToString(), "recnum"),
										DepositDescription = string.Empty,
									};
									CheckList.Add(check);
								}
								GetServicePayments(connection, MBString.Str_Num_Val(arr[1]), ref CheckList);
							}
							else
							{
								GetServicePayments(connection, MBString.Str_Num_Val(arr[1]), ref CheckList);
							}
							break;
						// Source 2 uses the ledger row itself: trnnum as the cheque number, the
						// debit amount, no payor, and the transaction description.
						case 2:
							CheckToDeposit gCheck = new CheckToDeposit()
							{
								CheckNumber = arr[4],
								Amount = MBString.Str_Num_Val(arr[3]),
								Payor = string.Empty,
								DepositDescription = arr[5],
							};
							CheckList.Add(gCheck);
							break;
						// Source 22 uses the ledger's trnnum and debit amount. The payor is the
						// client name from the first srvinv/reccln match only, and stays empty
						// when nothing matches.
						case 22:
							CheckToDeposit sCheck = new CheckToDeposit()
							{
								CheckNumber = arr[4],
								Amount = MBString.Str_Num_Val(arr[3]),
							};
							
							string srvSelectStatement = "Select reccln.clnnme From srvinv,reccln,srvinv inner join reccln on srvinv.clnnum = reccln.recnum Where srvinv.lgrrec = " + MBString.Str_Num_Val(arr[1]);
							string[] arrSrvRow = new string[2];
							RowData lasSRVResults = connection.ReadData(srvSelectStatement);
							List<string> srvSelectResults = lasSRVResults.GetFieldData();
							sCheck.Payor = string.Empty;
							if (srvSelectResults.Count > 0)
							{
								arrSrvRow = MBString.ConvertToStringArray(srvSelectResults[0]);
								sCheck.Payor = arrSrvRow[1];
							}
							sCheck.DepositDescription = string.Empty;
							
							CheckList.Add(sCheck);
							break;
					}
				}
			}
			
			// Each entry becomes one line with tab-separated fields ending in "\r". The
			// description column is added only when Check1[1] is ticked, which must match the
			// column layout chosen below.
			foreach (CheckToDeposit check in CheckList)
			{
				string row = string.Empty;
				if (Check1[1].Checked == true)
				{
					row = check.CheckNumber + "\t" + MBString.Str_Fmt_Num(check.Amount, 2) + "\t" + check.Payor + "\t" + check.DepositDescription +  "\r";
				}
				else
				{
					row = check.CheckNumber + "\t" + MBString.Str_Fmt_Num(check.Amount, 2) + "\t" + check.Payor + "\r";
				}
				csvData.Append(row);
			}

            // DlgTag and DlgFmt must list the same number of columns as each data line: four with
            // the 1-2 option, three without.
            if (Check1[1].Checked == true) 
            {
                GlobalConstants.DlgTag = "mscfld.chknum,mscfld.slpamt,mscfld.jobcln,mscfld.trndsc";
                GlobalConstants.DlgFmt = "Row    |<*Check Number        |>*Amount      |<Payer              |<GL Deposit Description";
            }
            else
            {
                GlobalConstants.DlgTag = "mscfld.chknum,mscfld.slpamt,mscfld.jobcln";
                GlobalConstants.DlgFmt = "Row    |<*Check Number        |>*Amount      |<Payer              ";
            }
            if (isCanada)
            {
                // Replacing "Check" turns the "Check Number" header into "Cheque Number".
                GlobalConstants.DlgFmt = GlobalConstants.DlgFmt.Replace("Check", "Cheque");
            }
            GlobalConstants.DlgTtl = "Deposit Slip for " + Text1[1].Text;
            GlobalConstants.DlgEdt = -1;
            GlobalConstants.DlgSav = 0;
            GlobalConstants.DlgTxt = string.Empty;
            GlobalConstants.QGrdDrill = 0;
            GlobalConstants.DlgGridDepositSlip = true;

            // The grid form reads these GlobalConstants values when it opens, so they must all be
            // set before Frm_Shw_Frm is called.
            GlobalConstants.DlgDta = csvData.ToString();
            GlobalConstants.gblnQGrdDisableSort = false;

            // Make cursor default for QGrid to display correctly
            Cursor.Current = Cursors.Default; 

            FormManager.Frm_Shw_Frm(null, 1, "GridForm");
		}

        /// <summary>
        /// Puts focus in the account box and sends an F5 keystroke to it. DoEvents lets the queued
        /// key be processed before the handler returns.
        /// </summary>
        private void Btn_Cmd1_Click(object sender, EventArgs e)
        {
            FormManager.Frm_Set_Fcs(Text1[1]);
            SendKeys.Send("{F5}");
            Application.DoEvents();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        
        #endregion

        #region Service Depoist

        /// <summary>
        /// Adds one entry per srvpmt payment posted to ledger record lgrrec, naming the payor from
        /// reccln.clnnme by the invoice's client number. It appends to the caller's list and uses
        /// the caller's open connection.
        /// </summary>
        private void GetServicePayments(Connection connection, decimal lgrrec, ref List<CheckToDeposit> checksToDeposit)
        {
            string srvpmtSelectStatement = "Select srvpmt.chknum,srvpmt.amount,srvinv.clnnum from srvpmt,srvinv,srvpmt inner join srvinv on srvpmt.recnum = srvinv.recnum where srvpmt.lgrrec = " + lgrrec.ToString();
            string[] arrServiceRow = new string[4];
            RowData lassrvResults = connection.ReadData(srvpmtSelectStatement);
            List<string> srvpmtSelectResults = lassrvResults.GetFieldData();
            foreach (string srowx in srvpmtSelectResults)
            {
                arrServiceRow = MBString.ConvertToStringArray(srowx);
                CheckToDeposit check = new CheckToDeposit()
                {
                    CheckNumber = arrServiceRow[1],
                    Amount = MBString.Str_Num_Val(arrServiceRow[2]),
                    Payor = MiddleMan.GetField(connection, "reccln", "clnnme", MBString.Str_Num_Val(arrServiceRow[3]).ToString(), "recnum"),
                    DepositDescription = string.Empty,
                };
                checksToDeposit.Add(check);
            }
        }

        #endregion 

        #region Form Events
        /// <summary>
        /// Edition and service availability are checked before FormManager loads the form's data,
        /// so the layout is final by then. Frm_Frm_Lod gets "mscfld", the table named in every
        /// bound control's DataField.
        /// </summary>
        private void Frm1_10_Load(Object eventSender, EventArgs eventArgs)
		{
            isCanada = GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada;
			int intRstFlg = 0;
			string strFyl = string.Empty;
			
			strFyl = "mscfld";

            if (isCanada)
            {
                btnSelectChecks.Text = "Select Cheques";
            }

            // Without the service module, the panel holding Check1[2] is hidden. The form and the
            // buttons below it move up by the panel's height, so no empty gap is left.
            if (!GateKeeper.Is_Service_Available())
            {
                Height -= pnlServiceDeposit.Height;
                pnlServiceDeposit.Visible = false;

                btnSelectChecks.Top -= pnlServiceDeposit.Height;
                Cancel.Top -= pnlServiceDeposit.Height;
            }

            // We will now open all windows with a generic name
			formBasicCaption = this.Text;
			
			FormManager.Frm_Frm_Lod(ref intRstFlg, strFyl, this, false);
		}
		
		private void Frm1_10_Closed(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Unl_Glb(this);
		}
        
        /// <summary>
        /// Rebuilds the title from the caption saved in Load and the form's current size and box
        /// settings, which is why Load must store formBasicCaption first.
        /// </summary>
        private void Frm1_10_Shown(object sender, EventArgs e)
        {
            // Fix so form has size and controlbox, etc... (seems to be a VS bug)
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
        }

		#endregion

        #region Text
        
        /// <summary>
        /// Five bound text boxes in slots 1–5. Slot 1 is the account, 2 the start date and 3 the
        /// end date, the three values Btn_Click reads.
        /// </summary>
        public VbxTextBox[] Text1 = new VbxTextBox[6];
        
        VbxTextBox _Text1_1;
		
		VbxTextBox _Text1_2;
		
		VbxTextBox _Text1_3;

        VbxTextBox _Text1_4;

        VbxTextBox _Text1_5;
        
		
		#region "Vbe6"
        /// <summary>
        /// Must run after InitializeComponent, because the _Text1_n fields are null until the
        /// designer code creates them.
        /// </summary>
        private void InitializeText1()
		{
			Text1[1] = _Text1_1;
			Text1[2] = _Text1_2;
			Text1[3] = _Text1_3;
            Text1[4] = _Text1_4;
            Text1[5] = _Text1_5;
		}
		#endregion

		private void Text1_Enter(Object eventSender, EventArgs eventArgs)
		{
			int intRstFlg = 0;
			FormManager.Frm_Txt_Gfc(ref intRstFlg, Text1[Array.IndexOf(Text1, eventSender)]);
		}

		private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyAscii = Convert.ToInt32(eventArgs.KeyCode);
			// The Keys modifier flags sit in the upper 16 bits, so dividing by 65536 gives
			// Shift=1, Ctrl=2, Alt=4, summed. For example, Ctrl+Shift+A is 0x30041, which gives 3.
			int Shift = Convert.ToInt32(eventArgs.KeyData) / 65536;
			int intRstFlg = 0;
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyAscii, Shift, ref intRstFlg);
		}

		private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
			int intRstFlg = 0;
			FormManager.Frm_Txt_Lng(ref intRstFlg, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
            // Frm_Txt_Lng sets KeyAscii to 0 to reject a character, so the key is marked handled
            // and never reaches the box.
            if (KeyAscii == 0) { eventArgs.Handled = true; }
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// When focus leaves the account box with text in it, the account's lgract.acttyp is looked
		/// up. Any type other than 1 brings up a message and puts focus back in the box.
		/// </summary>
		private void Text1_Leave(Object eventSender, EventArgs eventArgs)
		{
			int intRstFlg = 0;
			intRstFlg = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
            // The check runs only if the box's own form is still the active one. Moving focus to
            // another window therefore does not trigger the account lookup.
            if (Form.ActiveForm != null)
            {
                if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
                {
                    int Index = Array.IndexOf(Text1, eventSender);
                    if (Index == 1 && Text1[1].Text.Length > 0)
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Int32 acttype = (int)MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(connection, "lgract", "acttyp", MBString.Str_Num_Val(this.Text1[1].Text).ToString(), "Recnum"));
                            if (acttype != 1)
                            {
                                string message = "You need to specify a checking account in the Cash Accounts range.";
                                if (isCanada)
                                {
                                    message = message.Replace("checking", "chequing");
                                }
                                MBMessageBox.mbMsgBox(message, 64);
                                FormManager.Frm_Set_Fcs(Text1[1]);
                            }
                        }
                    }
                }
            }
		}
		#endregion

		#region Check
        /// <summary>
        /// Slot 1 is "Include 1-2 Deposits/Credits" and slot 2 is "Include Service Deposits". Slot
        /// 0 stays empty.
        /// </summary>
        public VbxCheckBox[] Check1 = new VbxCheckBox[3];
        
        VbxCheckBox _Check1_1;
		
		VbxCheckBox _Check1_2;
		#region "Vbe6"
		private void InitializeCheck1()
		{
			Check1[1] = _Check1_1;
			Check1[2] = _Check1_2;
		}
		#endregion
        
        private void Check1_Enter(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(Check1[Array.IndexOf(Check1, eventSender)]);
		}

		private void Check1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = Convert.ToInt32(eventArgs.KeyCode);
			FormManager.Frm_Chk_Dwn(Check1[Array.IndexOf(Check1, eventSender)], KeyCode);
		}

		private void Check1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
			// As with the text boxes, a returned KeyAscii of 0 swallows the key.
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0) { eventArgs.Handled = true; }
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
        #endregion

        #region Buttons2
        
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
        
        System.Windows.Forms.Button _Btn_Wnd_0;
		
		private void Btn_Wnd_Click(Object eventSender, EventArgs e)
		{
			int intRstFlg = 0;
			FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref intRstFlg);
		}
		#region "Vbe6"
		private void InitializeBtn_Wnd()
		{
			Btn_Wnd[0] = _Btn_Wnd_0;
		}
		#endregion
        #endregion

        #region Form Added Events
        /// <summary>
        /// Returns the shared form, creating a new one when none exists or the last one was
        /// disposed. The flag is set around construction so the constructor stores itself as the
        /// default.
        /// </summary>
        public static Frm1_10 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm1_10();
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

		/// <summary>
		/// A form built outside DefInstance becomes the default only when no default exists and
		/// this type declares the assembly's entry point. A failure while checking that is logged
		/// and ignored.
		/// </summary>
		public Frm1_10()
		{
			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					try
					{
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception Exc) // The entry point is unavailable when the form is show in the designer.
					{
                        Sage.Diagnostics.Log.Exception(Exc);
                    }
				}
			}
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			// The control arrays are filled only after InitializeComponent has created the
			// controls they point to.
			InitializeBtn_Wnd();
			InitializeText1();
			InitializeCheck1();
		}

        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if ((components != null))
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm1_10));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnSelectChecks = new System.Windows.Forms.Button();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Btn_Cmd1 = new System.Windows.Forms.Button();
            this._Check1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Check1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Label1_2 = new System.Windows.Forms.Label();
            this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.pnlServiceDeposit = new System.Windows.Forms.Panel();
            this.StatusBar1.SuspendLayout();
            this.pnlServiceDeposit.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSelectChecks
            // 
            this.btnSelectChecks.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectChecks.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSelectChecks.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSelectChecks.Location = new System.Drawing.Point(159, 205);
            this.btnSelectChecks.Name = "btnSelectChecks";
            this.btnSelectChecks.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSelectChecks.Size = new System.Drawing.Size(125, 25);
            this.btnSelectChecks.TabIndex = 8;
            this.btnSelectChecks.Text = "Select Checks";
            this.btnSelectChecks.UseVisualStyleBackColor = true;
            this.btnSelectChecks.Click += new System.EventHandler(this.Btn_Click);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = false;
            this._Text1_1.DataField = "mscfld.slpgnl";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(140, 21);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(230, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 1;
            this._Text1_1.Tag = "";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Btn_Cmd1
            // 
            this.Btn_Cmd1.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Cmd1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Cmd1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Btn_Cmd1.FlatAppearance.BorderSize = 0;
            this.Btn_Cmd1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Cmd1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Cmd1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Cmd1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Cmd1.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Cmd1.Image")));
            this.Btn_Cmd1.Location = new System.Drawing.Point(374, 21);
            this.Btn_Cmd1.Name = "Btn_Cmd1";
            this.Btn_Cmd1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Cmd1.Size = new System.Drawing.Size(20, 23);
            this.Btn_Cmd1.TabIndex = 57;
            this.Btn_Cmd1.TabStop = false;
            this.Btn_Cmd1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.Btn_Cmd1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ToolTip1.SetToolTip(this.Btn_Cmd1, "Display lookup window");
            this.Btn_Cmd1.UseVisualStyleBackColor = false;
            this.Btn_Cmd1.Click += new System.EventHandler(this.Btn_Cmd1_Click);
            // 
            // _Check1_1
            // 
            this._Check1_1.AutoSize = true;
            this._Check1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_1.DataChanged = false;
            this._Check1_1.DataField = "mscfld.slp12d";
            this._Check1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_1.HasChangeHistory = false;
            this._Check1_1.HasSecurity = false;
            this._Check1_1.Location = new System.Drawing.Point(140, 149);
            this._Check1_1.Name = "_Check1_1";
            this._Check1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_1.Size = new System.Drawing.Size(175, 19);
            this._Check1_1.TabIndex = 6;
            this._Check1_1.Tag = "";
            this._Check1_1.Text = "Include 1-2 Deposits/Credits";
            this._Check1_1.UseVisualStyleBackColor = false;
            this._Check1_1.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Check1_2
            // 
            this._Check1_2.AutoSize = true;
            this._Check1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_2.DataChanged = false;
            this._Check1_2.DataField = "mscfld.slp112";
            this._Check1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_2.HasChangeHistory = false;
            this._Check1_2.HasSecurity = false;
            this._Check1_2.Location = new System.Drawing.Point(140, 2);
            this._Check1_2.Name = "_Check1_2";
            this._Check1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_2.Size = new System.Drawing.Size(153, 19);
            this._Check1_2.TabIndex = 7;
            this._Check1_2.Tag = "";
            this._Check1_2.Text = "Include Service Deposits";
            this._Check1_2.UseVisualStyleBackColor = false;
            this._Check1_2.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Label1_2
            // 
            this._Label1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_2.Location = new System.Drawing.Point(3, 53);
            this._Label1_2.Name = "_Label1_2";
            this._Label1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_2.Size = new System.Drawing.Size(136, 18);
            this._Label1_2.TabIndex = 62;
            this._Label1_2.Text = "* Transaction Dates";
            this._Label1_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = false;
            this._Text1_3.DataField = "mscfld.slpend";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(270, 50);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(100, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 3;
            this._Text1_3.Tag = "ND";
            this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = false;
            this._Text1_2.DataField = "mscfld.slpstr";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(141, 50);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(100, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 2;
            this._Text1_2.Tag = "";
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 242);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(413, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 64;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(398, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _Btn_Wnd_0
            // 
            this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Wnd_0.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this._Btn_Wnd_0.Location = new System.Drawing.Point(0, -1);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 66;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display calendar");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            // 
            // Cancel
            // 
            this.Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.Cancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Cancel.Location = new System.Drawing.Point(290, 205);
            this.Cancel.Name = "Cancel";
            this.Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Cancel.Size = new System.Drawing.Size(80, 25);
            this.Cancel.TabIndex = 9;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // _Text1_4
            // 
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_4.DataChanged = false;
            this._Text1_4.DataField = "mscfld.slpcsh";
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HasSecurity = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(140, 79);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(230, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 4;
            this._Text1_4.Tag = "";
            this._Text1_4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_5
            // 
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_5.DataChanged = false;
            this._Text1_5.DataField = "mscfld.slpdte";
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HasSecurity = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(141, 108);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(230, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 5;
            this._Text1_5.Tag = "";
            this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // pnlServiceDeposit
            // 
            this.pnlServiceDeposit.Controls.Add(this._Check1_2);
            this.pnlServiceDeposit.Location = new System.Drawing.Point(0, 174);
            this.pnlServiceDeposit.Name = "pnlServiceDeposit";
            this.pnlServiceDeposit.Size = new System.Drawing.Size(413, 25);
            this.pnlServiceDeposit.TabIndex = 67;
            // 
            // Frm1_10
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(413, 264);
            this.Controls.Add(this.pnlServiceDeposit);
            this.Controls.Add(this._Text1_5);
            this.Controls.Add(this._Text1_4);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Label1_2);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this._Check1_1);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this.Btn_Cmd1);
            this.Controls.Add(this.btnSelectChecks);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpContextID = 4593;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(3, 22);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm1_10";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "1-10 Deposit Slips";
            this.Closed += new System.EventHandler(this.Frm1_10_Closed);
            this.Load += new System.EventHandler(this.Frm1_10_Load);
            this.Shown += new System.EventHandler(this.Frm1_10_Shown);
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.pnlServiceDeposit.ResumeLayout(false);
            this.pnlServiceDeposit.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		public System.Windows.Forms.StatusStrip StatusBar1;
		public System.Windows.Forms.Button Btn_Cmd1;
		private System.Windows.Forms.Label _Label1_2;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        public System.Windows.Forms.Button Cancel;
        #endregion
        /// <summary>
        /// Caption captured in Load and used by the Shown handler to build the dynamic window
        /// title.
        /// </summary>
        private string formBasicCaption = string.Empty;
        private Button btnSelectChecks;
        private Panel pnlServiceDeposit;
	}
}
