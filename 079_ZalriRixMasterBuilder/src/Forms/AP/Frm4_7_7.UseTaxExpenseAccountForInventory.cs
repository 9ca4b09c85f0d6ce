/*
 * Shows a dialog that loads, checks and saves one ledger expense account and optional subaccount,
 * kept as a single "account,subaccount" line in the MscDta row whose dtanme is a padded key; it
 * also holds part of Frm4_7_7 with a numbered grid-column list and control-array setup. On load,
 * the stored line is split, each number is looked up in lgract or lgrsub, and the fields are
 * filled with "number - short name". OK runs the account check, then the subaccount check, then
 * writes the line in a transaction. The handlers share the Changes counter passed by ref to
 * FormManager, the LstFcs flag and GlobalConstants.CtlAct. The control arrays must be filled after
 * InitializeComponent because every handler finds its control with Array.IndexOf.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.ErrorManagement.Exceptions;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.ErrorManagement;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.Messaging;
using Sage.Diagnostics;
using NorveTor.SQL;
using System.Collections.Generic;
using System.Linq;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_7_7 : VbxForm
    {
		/// <summary>
		/// Column numbers start at 1 and run without gaps up to 22.
		/// </summary>
		public enum GridColumn : int
		{
			CreditCardIssuerAccount = 1,

			CreditCardSubaccount = 2,

			AddToSage = 3,

			TransactionNumber = 4,

			Description = 5,

			Payee = 6,

			ChargeAmount = 7,

			CreditAmount = 8,

			PostedDate = 9,

			Notes = 10, 

			Account = 11,

			Subaccount = 12,

			TaxCode = 13,

			Job = 14,

			Phase = 15,

			WorkOrderNumber = 16,

			JCCostCode = 17,

			JCCostType = 18,

			Equipment = 19,

			EQCostCode = 20,

			EQCostType = 21,

			TransactionHash = 22
		}

		// Move Text1_1 into array at appropriate index
		private void InitializeText1() {
			Text1[1] = _Text1_1;
		}

		private void InitializeMnu_Pop()
		{
			Mnu_Pop[0] = _Mnu_Pop_0;
		}

		// Move Btn_Gtx_1 into array at appropriate index
		private void InitializeBtn_Gtx()
		{
			Btn_Gtx[1] = _Btn_Gtx_1;
		}

		// Move Btn_Wnd_0 into array at appropriate index
		private void InitializeBtn_Wnd()
		{
			Btn_Wnd[0] = _Btn_Wnd_0;
		}

		// Move Btn_Sht_0 into array at appropriate index
		private void InitializeBtn_Sht()
		{
			Btn_Sht[0] = _Btn_Sht_0;
		}

		// Move Btn_Grd_13 into array at appropriate index
		private void InitializeBtn_Grd()
		{
			// Only slots 12 and 13 are filled here; the other slots are not touched.
			Btn_Grd[13] = _Btn_Grd_13;
			Btn_Grd[12] = _Btn_Grd_12;
		}
	}
	
	internal class UseTaxExpenseAccountForInventory : VbxForm
    {
		#region Class Variables
        
        /// <summary>
        /// Edit counter shared by reference with every FormManager text and key helper this form
        /// calls.
        /// </summary>
        private int Changes = 0;
        /// <summary>
        /// Set to -1 while the pointer is over a lookup button and to 0 otherwise; Text1_Leave
        /// reads it to decide whether to validate.
        /// </summary>
        private int LstFcs = 0;
        private static UseTaxExpenseAccountForInventory m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		private System.ComponentModel.IContainer components;		
        public ToolTip ToolTip1;
        /// <summary>
        /// Caption as designed, saved at load so Shown can rebuild the title from it.
        /// </summary>
        private string formBasicCaption = string.Empty;

        #endregion

        #region Form Event Handler Methods

        private void Command1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Slot 1 is Cancel and slot 2 is OK, as set in InitializeCommand1.
			int Index = Array.IndexOf(Command1, eventSender);
			if (Index == 1)
			{
                Close();
			}
			else
			{
				using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					bool validExpenseAcct = IsValidExpenseAccount(conn);
					// The && stops the subaccount check when the account fails, so the user sees
					// only one message.
					bool validSubacct = validExpenseAcct && IsValidSubaccount(conn);

					if (validExpenseAcct && validSubacct)
					{
						string mscKey = "USETAXACCOUNTFORINVENTORY";
						// Padded to 150 characters and upper-cased exactly as in Load, so both use
						// the same row key.
						mscKey = StringUtilities.MBString.Str_Pad_Wrd(mscKey, 150).ToUpper();

						// After Load the fields read "number - name"; Str_Num_Val reduces each one
						// to its number, and the comma lets Load split the pair again.
						string newMscRecord = StringUtilities.MBString.Str_Num_Val(Text1[1].Text) + "," + StringUtilities.MBString.Str_Num_Val(Text1[2].Text);

						try
						{
							using (Transaction transaction = conn.BeginTransaction())
							{
								// The change is committed only if this update does not throw.
								MiddleMan.IsUpdatedRecord(transaction, "MscDta", "dtalin", newMscRecord, mscKey.ToUpper(), "dtanme");
								transaction.Commit();
							}
						}
						catch (NorveTor.SQL.Exceptions.SQLException exc)
						{
							// On a SQL error the dialog stays open with the user's entries, after
							// the error is logged and shown.
							Log.Exception(exc);
							UserMessages.MessageStrings.ShowSQLErrorMessage(exc.Message);
							return;
						}

						// Reached only after a commit; failed checks leave the form open with
						// focus on the bad field.
						Close();
					}
				}
			}
		}

		private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Index = Array.IndexOf(Btn_Wnd, eventSender);
			// CtlAct is refreshed from the account field so that a subaccount lookup is limited to
			// that account.
			GlobalConstants.CtlAct = StringUtilities.MBString.Str_Num_Val(Text1[1].Text).ToString();
			
			// Button 2 is the subaccount lookup, which needs an account first.
			if (Index == 2 && GlobalConstants.CtlAct == "0")
			{
				MBMessageBox.mbMsgBox("No controlling account specified.");
				FormManager.Frm_Set_Fcs(Text1[1]);
			}
			else
			{
				// Each button's index matches the text box it serves: button 1 serves Text1[1] and
				// button 2 serves Text1[2].
				FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
			}
        }
		
		private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Clicking a lookup button takes focus from the text box; -1 makes that Leave skip
			// validation.
			LstFcs = -1;
		}
        
		private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Entering the subaccount box sets the controlling account that the subaccount helpers
			// use.
			if (Array.IndexOf(Text1, eventSender) == 2)
            {
                GlobalConstants.CtlAct = StringUtilities.MBString.Str_Num_Val(Text1[1].Text).ToString();
            }
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
			LstFcs = 0;
		}
		
		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			// KeyData keeps the modifier flags above the low 16 bits, so dividing by 65536 moves
			// them down: Shift gives 1, Ctrl 2, Alt 4, and Ctrl+Shift 3.
			int Shift = (int) eventArgs.KeyData / 65536;
			LstFcs = 0;
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);

		}
		
		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			
			// 27 is Escape, which acts as Cancel; it is set to 0 so the key is not typed.
			if (KeyAscii == 27)
			{
				KeyAscii = 0;
				Command1_Click(Command1[1], eventArgs);
			}

			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);

            // A value of 0 means the key was swallowed, so the text box must not insert it.
            if (KeyAscii == 0)
            {
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
		
		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			int i = 0;
			
			// Skips validation once after a lookup-button click and resets the flag.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			if (LstFcs == 0)
			{
                i = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);

				// Check Expense if showing on form
				if (Form.ActiveForm != null && ((Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)))
				{
					// Only the account box is checked on leaving; the subaccount box is checked
					// only when OK is pressed.
					if (Array.IndexOf(Text1, eventSender) == 1)
					{
						using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
						{
							// The result is not needed here because the check itself shows the
							// message, clears the box and resets focus.
							IsValidExpenseAccount(conn);
						}
					}
				}
			}
		}

        #endregion
        
        #region Window Control Methods

        private void UseTaxExpenseAccountForInventory_Load(object sender, EventArgs e)
        {
            string mscKey = "USETAXACCOUNTFORINVENTORY";
			mscKey = StringUtilities.MBString.Str_Pad_Wrd(mscKey, 150).ToUpper();
			
			using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string mscvlu = MiddleMan.GetField(conn, "MscDta", "DtaLin", mscKey, "dtanme");

				// Str_Nxt_Stx takes the text before the first comma and leaves the rest in mscvlu,
				// so "5100,2" gives "5100" and "2".
				string sExpAcct = StringUtilities.MBString.Str_Nxt_Stx(ref mscvlu, ",");
				string sExpSub = mscvlu;
				decimal nExpAcct = StringUtilities.MBString.Str_Num_Val(sExpAcct);
				decimal nExpSub = StringUtilities.MBString.Str_Num_Val(sExpSub);

				// A zero account means nothing is stored, and the box stays empty.
				if (nExpAcct > 0)
				{
					string Shtnme = MiddleMan.GetField(conn, "lgract", "shtnme", nExpAcct.ToString(), "recnum");
					// Without a short name the box is left empty rather than showing a bare
					// number.
					if (Shtnme.Length > 0)
						Text1[1].Text = nExpAcct + " - " + Shtnme;
				}

				if (nExpSub > 0)
				{
					// The subaccount row is matched on both its number and its controlling
					// account.
					Dictionary<string, string> search = new Dictionary<string, string>();
					search.Add("recnum", nExpSub.ToString());
					search.Add("ctract", nExpAcct.ToString());
					string Shtnme = MiddleMan.GetField(conn, "lgrsub", "shtnme", search);
					if (Shtnme.Length > 0)
						Text1[2].Text = nExpSub + " - " + Shtnme;
				}

			}

            // Saved before Frm_Frm_Lod_Lite runs, for use by the Shown handler.
            formBasicCaption = Text;
            FormManager.Frm_Frm_Lod_Lite(this, false, false);
        }

		private bool IsValidExpenseAccount(Connection connection)
		{
			// An empty account returns false with no message.
			if (Text1[1].Text.Length > 0)
			{
				// Type 15 is the only type accepted; any other type clears the box and returns
				// focus to it.
				int acctType = (int)StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", StringUtilities.MBString.Str_Num_Val(Text1[1].Text).ToString(), "recnum"));
				// If the account type is 15 it is an expense account.
				if (acctType != 15)
				{
					MBMessageBox.mbMsgBox("The ledger account you entered is not valid. The ledger account needs to be in the Overhead Expense account range.");
					Text1[1].Text = string.Empty;
					FormManager.Frm_Set_Fcs(Text1[1]);
					return false;
				}
				else
				{
					return true;
				}
			}

			return false;
		}

		private bool IsValidSubaccount(Connection connection)
		{
			// Set again here so the lookup uses the account being saved, not the value from an
			// earlier Enter.
			GlobalConstants.CtlAct = StringUtilities.MBString.Str_Num_Val(Text1[1].Text).ToString();
			// Only need to validate subaccount if the account specified has subaccounts
			int lgrSub = (int)StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", GlobalConstants.CtlAct, "RecNum"));
			// A value of 0 accepts any subaccount text; values above 1 require text but do not
			// check that the row exists.
			if (lgrSub > 0)
			{
				if (Text1[2].Text.Length == 0)
				{
					MBMessageBox.mbMsgBox("Missing required Subaccount.");
					FormManager.Frm_Set_Fcs(Text1[2]);
					return false;
				}

				// If Subact = 1 then we know that it has subaccounting, something is wrong if we were unable to specify a valid subaccount.
				if (lgrSub == 1)
				{
					Dictionary<string, string> columnPairs = new Dictionary<string, string>();
					columnPairs.Add("recnum", StringUtilities.MBString.Str_Num_Val(Text1[2].Text).ToString());
					columnPairs.Add("ctract", GlobalConstants.CtlAct);
					if (!MiddleMan.RecordExists(connection, "lgrsub", columnPairs))
					{
						MBMessageBox.mbMsgBox("The ledger subaccount you entered is not valid.");
						Text1[2].Text = string.Empty;
						FormManager.Frm_Set_Fcs(Text1[2]);
						return false;
					}
				}
			}

			return true;
		}

        private void Text1_TextChanged(object sender, EventArgs e)
        {
            // Only the account box raises this event, so OK depends on that box alone.
            Command1[2].Enabled = (Text1[1].Text.Trim().Length > 0);
        }

        private void UseTaxExpenseAccountForInventory_Shown(object sender, EventArgs e)
        {
            // The title is rebuilt from the saved caption, the current width and the window
            // buttons.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        #endregion
        
        #region Constructor / Destructor

        /// <summary>
        /// Constructor initializes property "DefInstance" (for backward compatibility)
        /// and fills the control arrays
        /// </summary>
        public UseTaxExpenseAccountForInventory()
        {
            // Becomes the default instance when the DefInstance getter creates it, or when this
            // class holds the entry point.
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
                    catch (Exception exc)
                    {
                        Log.Exception(exc);
                    }
                }
            }

            //This call is required by the Windows Form Designer.
            InitializeComponent();

            //Add any initialization after the InitializeComponent() call
            InitializeCommand1(); // Move Command1 into array at appropriate index
            // Both calls must follow InitializeComponent, because the underscore fields are null
            // until it runs.
            InitializeText1(); // Move Text1 into array at appropriate index
            InitializeBtn_Wnd(); // Move Btn_Wnd into array at appropriate index
        }

		public static UseTaxExpenseAccountForInventory DefInstance
		{
			get
			{
				// A closed form is disposed, so a fresh instance replaces it.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new UseTaxExpenseAccountForInventory();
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
        /// Disposes of Windows Form window controls
        /// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (!(components == null))
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
				
        /// <summary>
        /// Required by the <see cref="Windows.Forms.Designer"/>
        /// </summary>
        private System.Windows.Forms.Button _Btn_Wnd_1;

        /// <summary>
        /// Required by the <see cref="Windows.Forms.Designer"/>
        /// </summary>
        public Button[] Btn_Wnd = new Button[3];
        private VbxTextBox _Text1_1;
        /// <summary>
        /// The arrays have 3 slots so that the 1-based indexes fit; slot 0 stays null.
        /// </summary>
        public Button[] Command1 = new Button[3];
        private Button _Command1_2;
        private Button _Command1_1;
        public Label Label1;
        public VbxTextBox[] Text1 = new VbxTextBox[3];
        public StatusStrip StatusBar1;
        private ToolStripStatusLabel StatuBar1;
        private VbxTextBox _Text1_2;
        public Label label2;
        public Label label3;
        private Button _Btn_Wnd_2;

        /// <summary>
        /// This procedure is required by the <see cref="Windows.Forms.Designer"/>
        /// </summary>
        /// <remarks>You can modify it using the <see cref="Windows.Forms.Designer"/>. Do not modify it using the code editor.</remarks>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UseTaxExpenseAccountForInventory));
			this.ToolTip1 = new ToolTip(this.components);
			this._Btn_Wnd_1 = new System.Windows.Forms.Button();
			this._Btn_Wnd_2 = new System.Windows.Forms.Button();
			this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Command1_2 = new System.Windows.Forms.Button();
			this._Command1_1 = new System.Windows.Forms.Button();
			this.Label1 = new System.Windows.Forms.Label();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.StatusBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _Btn_Wnd_1
			// 
			this._Btn_Wnd_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Wnd_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Wnd_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Wnd_1.FlatAppearance.BorderSize = 0;
			this._Btn_Wnd_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Wnd_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Wnd_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Wnd_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Wnd_1.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this._Btn_Wnd_1.Location = new System.Drawing.Point(380, 199);
			this._Btn_Wnd_1.Name = "_Btn_Wnd_1";
			this._Btn_Wnd_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Wnd_1.Size = new System.Drawing.Size(20, 23);
			this._Btn_Wnd_1.TabIndex = 5;
			this._Btn_Wnd_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Wnd_1, "Display lookup window");
			this._Btn_Wnd_1.UseVisualStyleBackColor = false;
			this._Btn_Wnd_1.Click += new System.EventHandler(this.Btn_Wnd_Click);
			this._Btn_Wnd_1.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
			this._Btn_Wnd_1.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
			// 
			// _Btn_Wnd_2
			// 
			this._Btn_Wnd_2.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Wnd_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Wnd_2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Wnd_2.FlatAppearance.BorderSize = 0;
			this._Btn_Wnd_2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Wnd_2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Wnd_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Wnd_2.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Wnd_2.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this._Btn_Wnd_2.Location = new System.Drawing.Point(380, 226);
			this._Btn_Wnd_2.Name = "_Btn_Wnd_2";
			this._Btn_Wnd_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Wnd_2.Size = new System.Drawing.Size(20, 23);
			this._Btn_Wnd_2.TabIndex = 61;
			this._Btn_Wnd_2.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Wnd_2, "Display lookup window");
			this._Btn_Wnd_2.UseVisualStyleBackColor = false;
			this._Btn_Wnd_2.Click += new System.EventHandler(this.Btn_Wnd_Click);
			this._Btn_Wnd_2.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
			this._Btn_Wnd_2.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
			// 
			// _Text1_1
			// 
			this._Text1_1.AcceptsReturn = true;
			this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_1.DataChanged = false;
			this._Text1_1.DataField = "mscfld.expact";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HasSecurity = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(131, 198);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(249, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 1;
			this._Text1_1.Tag = "ND";
			this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_1.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Command1_2
			// 
			this._Command1_2.BackColor = System.Drawing.SystemColors.Control;
			this._Command1_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Command1_2.Enabled = false;
			this._Command1_2.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Command1_2.Location = new System.Drawing.Point(234, 270);
			this._Command1_2.Name = "_Command1_2";
			this._Command1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Command1_2.Size = new System.Drawing.Size(80, 25);
			this._Command1_2.TabIndex = 3;
			this._Command1_2.Text = "OK";
			this._Command1_2.UseVisualStyleBackColor = true;
			this._Command1_2.Click += new System.EventHandler(this.Command1_Click);
			// 
			// _Command1_1
			// 
			this._Command1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Command1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Command1_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Command1_1.Location = new System.Drawing.Point(318, 270);
			this._Command1_1.Name = "_Command1_1";
			this._Command1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Command1_1.Size = new System.Drawing.Size(80, 25);
			this._Command1_1.TabIndex = 4;
			this._Command1_1.Text = "Cancel";
			this._Command1_1.UseVisualStyleBackColor = true;
			this._Command1_1.Click += new System.EventHandler(this.Command1_Click);
			// 
			// Label1
			// 
			this.Label1.AutoSize = true;
			this.Label1.BackColor = System.Drawing.SystemColors.Control;
			this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Label1.Location = new System.Drawing.Point(24, 201);
			this.Label1.Name = "Label1";
			this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label1.Size = new System.Drawing.Size(106, 15);
			this.Label1.TabIndex = 4;
			this.Label1.Text = "* Expense Account";
			this.Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// StatusBar1
			// 
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.StatuBar1});
			this.StatusBar1.Location = new System.Drawing.Point(0, 306);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(426, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 54;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(411, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _Text1_2
			// 
			this._Text1_2.AcceptsReturn = true;
			this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_2.DataChanged = false;
			this._Text1_2.DataField = "mscfld.expsub";
			this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_2.HasChangeHistory = false;
			this._Text1_2.HasSecurity = false;
			this._Text1_2.HideCaret = false;
			this._Text1_2.IsGridTextBox = false;
			this._Text1_2.KillF7Default = false;
			this._Text1_2.Location = new System.Drawing.Point(131, 225);
			this._Text1_2.MaxLength = 0;
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size(249, 23);
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 2;
			this._Text1_2.Tag = "ND";
			this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.SystemColors.Control;
			this.label2.Cursor = System.Windows.Forms.Cursors.Default;
			this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label2.Location = new System.Drawing.Point(59, 228);
			this.label2.Name = "label2";
			this.label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label2.Size = new System.Drawing.Size(70, 15);
			this.label2.TabIndex = 56;
			this.label2.Text = "Subaccount";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.LemonChiffon;
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label3.Cursor = System.Windows.Forms.Cursors.Default;
			this.label3.ForeColor = System.Drawing.Color.Black;
			this.label3.Location = new System.Drawing.Point(27, 24);
			this.label3.Name = "label3";
			this.label3.Padding = new System.Windows.Forms.Padding(12, 8, 8, 8);
			this.label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label3.Size = new System.Drawing.Size(369, 153);
			this.label3.TabIndex = 57;
			this.label3.Text = resources.GetString("label3.Text");
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// UseTaxExpenseAccountForInventory
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(426, 328);
			this.Controls.Add(this._Btn_Wnd_2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this._Text1_2);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this._Btn_Wnd_1);
			this.Controls.Add(this._Text1_1);
			this.Controls.Add(this._Command1_2);
			this.Controls.Add(this._Command1_1);
			this.Controls.Add(this.Label1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(170, 189);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UseTaxExpenseAccountForInventory";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Use Tax Expense Account for Inventory";
			this.Load += new System.EventHandler(this.UseTaxExpenseAccountForInventory_Load);
			this.Shown += new System.EventHandler(this.UseTaxExpenseAccountForInventory_Shown);
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		// Move Command1_2 into array at appropriate index
		private void InitializeCommand1()
		{
			// Slot 2 is OK and slot 1 is Cancel; Command1_Click and Text1_TextChanged depend on
			// this order.
			Command1[2] = _Command1_2;
			Command1[1] = _Command1_1;
		}

		// Move Text1_1 into array at appropriate index
		private void InitializeText1()
		{
			Text1[1] = _Text1_1;
			Text1[2] = _Text1_2;
		}

		// Move Btn_Wnd_1 into array at appropriate index
		private void InitializeBtn_Wnd()
		{
			Btn_Wnd[1] = _Btn_Wnd_1;
			Btn_Wnd[2] = _Btn_Wnd_2;
		}

        #endregion
	}
}
