/*
 * Edits one job record's overhead and profit percentages for nine cost types, with one overhead
 * box and one profit box per type. Load reads the cost-type names and the eighteen percentages
 * into the Text1 array, and Sav_Upd writes them back in one transaction keyed by mstrJobNumber.
 * The Update and hidden Import buttons also put the eighteen values, tab-joined, into
 * GlobalConstants.DlgRtn for the caller. Textbox events pass the shared Changes counter by
 * reference to FormManager helpers, and Cancel uses that counter to decide whether to close, stay
 * open or save first.
 */
namespace ZalriRix.MasterBuilder.Forms.Common
{
    using ZalriRix.DataAccess;
    using ZalriRix.MasterBuilder.CodePort.Controls;
    using ZalriRix.MasterBuilder.UIManagement;
    using ZalriRix.MasterBuilder.UserMessages;
    using ZalriRix.StringUtilities;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Forms;

    internal class CostTypeOverheadProfit : VbxForm
    {
        #region LOCAL VARIABLES
        string SqlQry = string.Empty;
        /// <summary>
        /// Field list for the job record: comma-separated when Load reads it, replaced by a
        /// tab-separated list in Sav_Upd before the write.
        /// </summary>
        string FldStr = string.Empty;
        string FldDta = string.Empty;
        public string mstrJobNumber = string.Empty;
        /// <summary>
        /// Set to 0 on Enter and KeyDown; Leave skips its helper call only when this holds -1.
        /// </summary>
        private int LstFcs;
        /// <summary>
        /// Edit counter shared by reference with the FormManager helpers; Sav_Upd resets it to 0
        /// after a successful commit.
        /// </summary>
        private int Changes;

        private string formBasicCaption = string.Empty;
        #endregion

        #region VB6 CONTROLS
        public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[11];
        public System.Windows.Forms.Label[] Label2 = new System.Windows.Forms.Label[2];
        /// <summary>
        /// Indexed by the numeric suffix of the _Text1_ fields; slots 19 to 27 are never filled, so
        /// loops over this array must stay within 0 to 18, 28 and 29.
        /// </summary>
        public VbxTextBox[] Text1 = new VbxTextBox[30];
        #endregion

        #region VB6 BUILT-IN CONTROLS
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.Button Btn_Cancel2;
        public System.Windows.Forms.Button Btn_OK;
        public System.Windows.Forms.Button Btn_Update;
        public System.Windows.Forms.Button Btn_Cancel;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private VbxTextBox _Text1_0;
        private VbxTextBox _Text1_1;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_3;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_5;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_7;
        private VbxTextBox _Text1_8;
        private VbxTextBox _Text1_9;
        private VbxTextBox _Text1_10;
        private VbxTextBox _Text1_11;
        private VbxTextBox _Text1_12;
        private VbxTextBox _Text1_13;
        private VbxTextBox _Text1_14;
        private VbxTextBox _Text1_15;
        private VbxTextBox _Text1_16;
        private VbxTextBox _Text1_17;
        private VbxTextBox _Text1_18;
        private VbxTextBox _Text1_28;
        private VbxTextBox _Text1_29;
        private System.Windows.Forms.Label _Label1_0;
        private System.Windows.Forms.Label _Label1_1;
        private System.Windows.Forms.Label _Label1_2;
        private System.Windows.Forms.Label _Label1_3;
        private System.Windows.Forms.Label _Label1_4;
        private System.Windows.Forms.Label _Label1_5;
        private System.Windows.Forms.Label _Label1_6;
        private System.Windows.Forms.Label _Label1_7;
        private System.Windows.Forms.Label _Label1_8;
        private System.Windows.Forms.Label _Label1_9;
        private System.Windows.Forms.Label _Label1_10;
        private System.Windows.Forms.Label _Label2_0;
        private System.Windows.Forms.Label _Label2_1;
        #endregion

        #region CONSTRUCTOR
        public CostTypeOverheadProfit()
        {
            // Registers this object as the default instance only when none exists yet and either
            // DefInstance is building it or this form's type declares the assembly entry point;
            // any exception from that entry point lookup is ignored.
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
                        if (Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // The control fields must exist before the InitializeLabel1, InitializeLabel2 and
            // InitializeText1 calls copy them into the arrays.
            InitializeComponent();
            InitializeLabel1();
            InitializeLabel2();
            InitializeText1();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }
        #endregion

        #region Navigation and Other events
        private void Btn_Cancel_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // A helper result of 2 leaves the form open, 6 runs Sav_Upd, and any other value
            // closes the form.
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case 2:
                    return;
                case 6:
                    Sav_Upd();
                    break;
                default:
                    Close();
                    break;
            }
        }

        private void Btn_Cancel2_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.DlgRtn = "CANCEL";
            Close();
        }

        private void Btn_OK_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Unlike Update, Import hands back the values without writing them to the database.
            GlobalConstants.DlgRtn = BuildReturnString();
            Close();
        }

        private void Btn_Update_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string strMsg = string.Empty;

            // DlgOpt changes only the wording of the warning; the work done afterwards is the
            // same.
            if (GlobalConstants.DlgOpt == 1)
            {
                strMsg = "Reminder: This will update the current grid in the takeoff.\n\nDo you want to continue?";
            }
            else
            {
                strMsg = "Reminder: This will update the entire takeoff.\n\nDo you want to continue?";
            }

            if (Messaging.MBMessageBox.mbMsgBox(strMsg, 4) == System.Windows.Forms.DialogResult.Yes)
            {
                // DlgRtn is set before the save is attempted, so the caller receives the values
                // even when Sav_Upd returns early.
                GlobalConstants.DlgRtn = BuildReturnString();
                Sav_Upd();
            }
        }

        /// <summary>
        /// Returns boxes 1 to 18 in index order, every overhead before every profit, each followed
        /// by a tab, so "5", "5", ... "10" gives "5\t5\t...\t10\t" with a trailing tab.
        /// </summary>
        private string BuildReturnString()
        {
            string s = string.Empty;
            for (int index = 1; index <= 18; index++)
            {
                s = s + Text1[index].Text + "\t";
            }
            return s;
        }

        private void CostTypeOverheadProfit_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Saved before Shown replaces the caption, so the dynamic title is always built from
            // the designer caption.
            formBasicCaption = this.Text;

            FormManager.Frm_Frm_Lod(ref Changes, "ptotkf", this, false);

            using (var dbConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {

                // Fills the nine row labels with typnme from csttyp records 1 to 9; labels 9 and
                // 10 keep their designer text.
                for (int I = 0; I <= 8; I++)
                {
                    Label1[I].Text = MiddleMan.GetField(dbConnection, "csttyp", "typnme", (I + 1).ToString(), "recnum");
                }
                FldStr = "matovh,matpft,labovh,labpft,eqpovh,eqppft,subovh,subpft,otrovh,otrpft,cs6ovh,cs6pft,cs7ovh,cs7pft,cs8ovh,cs8pft,cs9ovh,cs9pft";
                FldDta = MiddleMan.GetField(dbConnection, "ptotkf", FldStr, mstrJobNumber, "recnum");
                // The field list alternates overhead and profit, so each pass takes two values:
                // pass 2 puts labovh in Text1[2] and labpft in Text1[11].
                for (int I = 1; I <= 9; I++)
                {
                    Text1[I].Text = MBString.Str_Nxt_Str(1, ref FldDta, "\t");
                    Text1[I + 9].Text = MBString.Str_Nxt_Str(1, ref FldDta, "\t");
                }
                Text1[28].Text = MiddleMan.GetField(dbConnection, "ptotkf", "edtdte", mstrJobNumber, "recnum");
                Text1[29].Text = MiddleMan.GetField(dbConnection, "ptotkf", "usrnme", mstrJobNumber, "recnum");
            }

            // A record with no edit date or user shows today's date and the current user instead.
            if (Text1[28].Text.Length == 0)
            {
                Text1[28].Text = DateUtilities.MBDate.CurDte();
            }

            if (Text1[29].Text.Length == 0)
            {
                Text1[29].Text = GlobalConstants.CurUsr;
            }

            // Date and user are shown for reference only, and Sav_Upd does not write them.
            Text1[28].Enabled = false;
            Text1[29].Enabled = false;
        }

        private void Sav_Upd()
        {
            string FldDta = string.Empty;
            // When the security message result converts to true, the method returns without
            // saving.
            bool Upd = System.Convert.ToBoolean(MessageStrings.Sec_Msg(GlobalConstants.CurUsr, GlobalConstants.PmSave));

            if (Upd)
            {
                return;
            }
            decimal JobNum = MBString.Str_Num_Val(mstrJobNumber);

            // A result of 0 from the text check stops the save before anything is written.
            if (FormManager.Frm_Vfy_Txt(this, JobNum) == 0)
            {
                return;
            }

            // Rebuilds the interleaved overhead/profit order that Load read, so each value lines
            // up with its field name in FldStr.
            for (int I = 1; I <= 9; I++)
            {
                FldDta = FldDta + Text1[I].Text + "\t" + Text1[I + 9].Text + "\t";
            }
            FldStr = "matovh\tmatpft\tlabovh\tlabpft\teqpovh\teqppft\tsubovh\tsubpft\totrovh\totrpft\tcs6ovh\tcs6pft\tcs7ovh\tcs7pft\tcs8ovh\tcs8pft\tcs9ovh\tcs9pft";

            using (var dbConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (NorveTor.SQL.Transaction DBTransaction = dbConnection.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedRecord(DBTransaction, "ptotkf", FldStr, FldDta, mstrJobNumber, "recnum");
                        DBTransaction.Commit();
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException Ex)
                {
                    MessageStrings.ShowSQLErrorMessage(Ex.Message);
                    return;
                }
            }
            // Clearing Changes before calling the Cancel handler lets it take its close path
            // instead of asking about unsaved edits again.
            Changes = 0;
            Btn_Cancel_Click(Btn_Cancel, new System.EventArgs());
        }

        private void CostTypeOverheadProfit_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {

            FormManager.Frm_Unl_Glb(this);
        }
        #endregion

        #region TEXTBOX EVENTS

        #region TEXTBOX ENTER EVENT
        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // One handler serves every box; the sender's position in Text1 is its logical index.
            int Index = Array.IndexOf(Text1, eventSender);

            LstFcs = 0;

            // An empty box copies the box above it in the same column; boxes 1 and 10 start the
            // overhead and profit columns and so receive no copy.
            if (Text1[Index].Text == "")
            {
                if (Index > 1 && Index != 10)
                {
                    Text1[Index].Text = Text1[Index - 1].Text;
                }
            }
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Index]);
        }
        #endregion

        #region TEXTBOX KEYDOWN EVENT
        private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // KeyData carries modifier flags above the key code, so dividing by 0x10000 gives
            // Shift as 1, Control as 2 and Alt as 4; Ctrl+Shift yields 3.
            int Shift = (int)eventArgs.KeyData / 0x10000;
            int Index = Array.IndexOf(Text1, eventSender);

            LstFcs = 0;

            // Escape goes through the same path as the Cancel button, including the
            // unsaved-changes prompt.
            if (KeyCode == (int)Keys.Escape)
            {
                Btn_Cancel_Click(Btn_Cancel, eventArgs);
                return;
            }

            FormManager.Frm_Key_Dwn(Text1[Index], KeyCode, Shift, ref Changes);
        }
        #endregion

        #region TEXTBOX KEYPRESS EVENT
        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            int Index = Array.IndexOf(Text1, eventSender);
           
            // The helper may rewrite KeyAscii; a value of 0 means the keystroke is discarded.
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Index]);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = (char)KeyAscii;
        }
        #endregion

        #region TEXTBOX LEAVE EVENT
        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            int Index = Array.IndexOf(Text1, eventSender);

            if (LstFcs == -1)
            {
                LstFcs = 0;
                return;
            }
            else if (LstFcs == 0)
            {
                FormManager.Frm_Txt_Lfc(Text1[Index]);
            }

        }
        #endregion

        #endregion

        private void CostTypeOverheadProfit_Shown(object sender, EventArgs e)
        {
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        #region DEFINSTANCE
        private static CostTypeOverheadProfit m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        /// <summary>
        /// Builds a new form on first use or after the previous one is disposed; the initializing
        /// flag makes the constructor register the new object.
        /// </summary>
        public static CostTypeOverheadProfit DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new CostTypeOverheadProfit();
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
        #endregion

        #region FORM LAYOUT
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Btn_Cancel2 = new System.Windows.Forms.Button();
            this.Btn_OK = new System.Windows.Forms.Button();
            this._Text1_28 = new VbxTextBox();
            this._Text1_29 = new VbxTextBox();
            this.Btn_Update = new System.Windows.Forms.Button();
            this.Btn_Cancel = new System.Windows.Forms.Button();
            this._Text1_0 = new VbxTextBox();
            this._Text1_18 = new VbxTextBox();
            this._Text1_17 = new VbxTextBox();
            this._Text1_16 = new VbxTextBox();
            this._Text1_15 = new VbxTextBox();
            this._Text1_9 = new VbxTextBox();
            this._Text1_8 = new VbxTextBox();
            this._Text1_7 = new VbxTextBox();
            this._Text1_6 = new VbxTextBox();
            this._Text1_14 = new VbxTextBox();
            this._Text1_13 = new VbxTextBox();
            this._Text1_12 = new VbxTextBox();
            this._Text1_11 = new VbxTextBox();
            this._Text1_10 = new VbxTextBox();
            this._Text1_5 = new VbxTextBox();
            this._Text1_4 = new VbxTextBox();
            this._Text1_3 = new VbxTextBox();
            this._Text1_2 = new VbxTextBox();
            this._Text1_1 = new VbxTextBox();
            this._Label1_10 = new System.Windows.Forms.Label();
            this._Label1_9 = new System.Windows.Forms.Label();
            this._Label1_8 = new System.Windows.Forms.Label();
            this._Label1_7 = new System.Windows.Forms.Label();
            this._Label1_6 = new System.Windows.Forms.Label();
            this._Label1_5 = new System.Windows.Forms.Label();
            this._Label1_4 = new System.Windows.Forms.Label();
            this._Label1_3 = new System.Windows.Forms.Label();
            this._Label1_2 = new System.Windows.Forms.Label();
            this._Label1_1 = new System.Windows.Forms.Label();
            this._Label1_0 = new System.Windows.Forms.Label();
            this._Label2_1 = new System.Windows.Forms.Label();
            this._Label2_0 = new System.Windows.Forms.Label();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Btn_Cancel2
            // 
            this.Btn_Cancel2.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Cancel2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Cancel2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Cancel2.Location = new System.Drawing.Point(48, 363);
            this.Btn_Cancel2.Name = "Btn_Cancel2";
            this.Btn_Cancel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Cancel2.Size = new System.Drawing.Size(90, 25);
            this.Btn_Cancel2.TabIndex = 38;
            this.Btn_Cancel2.Text = "Cancel";
            this.Btn_Cancel2.UseVisualStyleBackColor = true;
            this.Btn_Cancel2.Visible = false;
            this.Btn_Cancel2.Click += new System.EventHandler(this.Btn_Cancel2_Click);
            // 
            // Btn_OK
            // 
            this.Btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_OK.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_OK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_OK.Location = new System.Drawing.Point(16, 363);
            this.Btn_OK.Name = "Btn_OK";
            this.Btn_OK.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_OK.Size = new System.Drawing.Size(90, 25);
            this.Btn_OK.TabIndex = 18;
            this.Btn_OK.Text = "Import";
            this.Btn_OK.UseVisualStyleBackColor = true;
            this.Btn_OK.Visible = false;
            this.Btn_OK.Click += new System.EventHandler(this.Btn_OK_Click);
            // 
            // _Text1_28
            // 
            this._Text1_28.AcceptsReturn = true;
            this._Text1_28.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_28.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_28.DataChanged = true;
            this._Text1_28.DataField = "ptotkf.edtdte";
            this._Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_28.HasChangeHistory = false;
            this._Text1_28.HasSecurity = false;
            this._Text1_28.HideCaret = false;
            this._Text1_28.IsGridTextBox = false;
            this._Text1_28.KillF7Default = false;
            this._Text1_28.Location = new System.Drawing.Point(140, 323);
            this._Text1_28.MaxLength = 0;
            this._Text1_28.Name = "_Text1_28";
            this._Text1_28.ReadOnly = true;
            this._Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_28.SelectTextOnEnter = true;
            this._Text1_28.Size = new System.Drawing.Size(90, 23);
            this._Text1_28.SuppressMessages = false;
            this._Text1_28.SuppressSelectOnFocus = false;
            this._Text1_28.TabIndex = 21;
            this._Text1_28.TabStop = false;
            this._Text1_28.Tag = "ND";
            this._Text1_28.Text = "Edit Date";
            this._Text1_28.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_28.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_28.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_28.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_28.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_29
            // 
            this._Text1_29.AcceptsReturn = true;
            this._Text1_29.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_29.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_29.DataChanged = true;
            this._Text1_29.DataField = "ptotkf.usrnme";
            this._Text1_29.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_29.HasChangeHistory = false;
            this._Text1_29.HasSecurity = false;
            this._Text1_29.HideCaret = false;
            this._Text1_29.IsGridTextBox = false;
            this._Text1_29.KillF7Default = false;
            this._Text1_29.Location = new System.Drawing.Point(235, 323);
            this._Text1_29.MaxLength = 0;
            this._Text1_29.Name = "_Text1_29";
            this._Text1_29.ReadOnly = true;
            this._Text1_29.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_29.SelectTextOnEnter = true;
            this._Text1_29.Size = new System.Drawing.Size(90, 23);
            this._Text1_29.SuppressMessages = false;
            this._Text1_29.SuppressSelectOnFocus = false;
            this._Text1_29.TabIndex = 22;
            this._Text1_29.TabStop = false;
            this._Text1_29.Tag = "ND";
            this._Text1_29.Text = "User Name";
            this._Text1_29.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_29.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_29.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_29.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_29.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Btn_Update
            // 
            this.Btn_Update.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Update.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Update.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Update.Location = new System.Drawing.Point(139, 363);
            this.Btn_Update.Name = "Btn_Update";
            this.Btn_Update.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Update.Size = new System.Drawing.Size(92, 25);
            this.Btn_Update.TabIndex = 19;
            this.Btn_Update.Text = "Update";
            this.Btn_Update.UseVisualStyleBackColor = true;
            this.Btn_Update.Click += new System.EventHandler(this.Btn_Update_Click);
            // 
            // Btn_Cancel
            // 
            this.Btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Cancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Cancel.Location = new System.Drawing.Point(234, 363);
            this.Btn_Cancel.Name = "Btn_Cancel";
            this.Btn_Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Cancel.Size = new System.Drawing.Size(92, 25);
            this.Btn_Cancel.TabIndex = 20;
            this.Btn_Cancel.Text = "Cancel";
            this.Btn_Cancel.UseVisualStyleBackColor = true;
            this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
            // 
            // _Text1_0
            // 
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_0.DataChanged = true;
            this._Text1_0.DataField = "";
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HasSecurity = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(12, 42);
            this._Text1_0.MaxLength = 0;
            this._Text1_0.Name = "_Text1_0";
            this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_0.SelectTextOnEnter = true;
            this._Text1_0.Size = new System.Drawing.Size(39, 23);
            this._Text1_0.SuppressMessages = false;
            this._Text1_0.SuppressSelectOnFocus = false;
            this._Text1_0.TabIndex = 35;
            this._Text1_0.Text = "Text1";
            this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_0.Visible = false;
            this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_18
            // 
            this._Text1_18.AcceptsReturn = true;
            this._Text1_18.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_18.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_18.DataChanged = true;
            this._Text1_18.DataField = "ptotkf.cs9pft";
            this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_18.HasChangeHistory = false;
            this._Text1_18.HasSecurity = false;
            this._Text1_18.HideCaret = false;
            this._Text1_18.IsGridTextBox = false;
            this._Text1_18.KillF7Default = false;
            this._Text1_18.Location = new System.Drawing.Point(235, 262);
            this._Text1_18.MaxLength = 0;
            this._Text1_18.Name = "_Text1_18";
            this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_18.SelectTextOnEnter = true;
            this._Text1_18.Size = new System.Drawing.Size(90, 23);
            this._Text1_18.SuppressMessages = false;
            this._Text1_18.SuppressSelectOnFocus = false;
            this._Text1_18.TabIndex = 17;
            this._Text1_18.Tag = "ND";
            this._Text1_18.Text = "Usr 9 Profit";
            this._Text1_18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_18.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_18.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_18.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_17
            // 
            this._Text1_17.AcceptsReturn = true;
            this._Text1_17.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_17.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_17.DataChanged = true;
            this._Text1_17.DataField = "ptotkf.cs8pft";
            this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_17.HasChangeHistory = false;
            this._Text1_17.HasSecurity = false;
            this._Text1_17.HideCaret = false;
            this._Text1_17.IsGridTextBox = false;
            this._Text1_17.KillF7Default = false;
            this._Text1_17.Location = new System.Drawing.Point(235, 235);
            this._Text1_17.MaxLength = 0;
            this._Text1_17.Name = "_Text1_17";
            this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_17.SelectTextOnEnter = true;
            this._Text1_17.Size = new System.Drawing.Size(90, 23);
            this._Text1_17.SuppressMessages = false;
            this._Text1_17.SuppressSelectOnFocus = false;
            this._Text1_17.TabIndex = 16;
            this._Text1_17.Tag = "ND";
            this._Text1_17.Text = "Usr 8 Profit";
            this._Text1_17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_17.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_17.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_16
            // 
            this._Text1_16.AcceptsReturn = true;
            this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_16.DataChanged = true;
            this._Text1_16.DataField = "ptotkf.cs7pft";
            this._Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_16.HasChangeHistory = false;
            this._Text1_16.HasSecurity = false;
            this._Text1_16.HideCaret = false;
            this._Text1_16.IsGridTextBox = false;
            this._Text1_16.KillF7Default = false;
            this._Text1_16.Location = new System.Drawing.Point(235, 208);
            this._Text1_16.MaxLength = 0;
            this._Text1_16.Name = "_Text1_16";
            this._Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_16.SelectTextOnEnter = true;
            this._Text1_16.Size = new System.Drawing.Size(90, 23);
            this._Text1_16.SuppressMessages = false;
            this._Text1_16.SuppressSelectOnFocus = false;
            this._Text1_16.TabIndex = 15;
            this._Text1_16.Tag = "ND";
            this._Text1_16.Text = "Usr 7 Profit";
            this._Text1_16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_16.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_16.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_16.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_15
            // 
            this._Text1_15.AcceptsReturn = true;
            this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_15.DataChanged = true;
            this._Text1_15.DataField = "ptotkf.cs6pft";
            this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_15.HasChangeHistory = false;
            this._Text1_15.HasSecurity = false;
            this._Text1_15.HideCaret = false;
            this._Text1_15.IsGridTextBox = false;
            this._Text1_15.KillF7Default = false;
            this._Text1_15.Location = new System.Drawing.Point(235, 181);
            this._Text1_15.MaxLength = 0;
            this._Text1_15.Name = "_Text1_15";
            this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_15.SelectTextOnEnter = true;
            this._Text1_15.Size = new System.Drawing.Size(90, 23);
            this._Text1_15.SuppressMessages = false;
            this._Text1_15.SuppressSelectOnFocus = false;
            this._Text1_15.TabIndex = 14;
            this._Text1_15.Tag = "ND";
            this._Text1_15.Text = "Usr 6 Profit";
            this._Text1_15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_9
            // 
            this._Text1_9.AcceptsReturn = true;
            this._Text1_9.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_9.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_9.DataChanged = true;
            this._Text1_9.DataField = "ptotkf.cs9ovh";
            this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_9.HasChangeHistory = false;
            this._Text1_9.HasSecurity = false;
            this._Text1_9.HideCaret = false;
            this._Text1_9.IsGridTextBox = false;
            this._Text1_9.KillF7Default = false;
            this._Text1_9.Location = new System.Drawing.Point(140, 262);
            this._Text1_9.MaxLength = 0;
            this._Text1_9.Name = "_Text1_9";
            this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_9.SelectTextOnEnter = true;
            this._Text1_9.Size = new System.Drawing.Size(90, 23);
            this._Text1_9.SuppressMessages = false;
            this._Text1_9.SuppressSelectOnFocus = false;
            this._Text1_9.TabIndex = 8;
            this._Text1_9.Tag = "ND";
            this._Text1_9.Text = "Usr 9 Overhead";
            this._Text1_9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_9.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_9.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_9.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_8
            // 
            this._Text1_8.AcceptsReturn = true;
            this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_8.DataChanged = true;
            this._Text1_8.DataField = "ptotkf.cs8ovh";
            this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_8.HasChangeHistory = false;
            this._Text1_8.HasSecurity = false;
            this._Text1_8.HideCaret = false;
            this._Text1_8.IsGridTextBox = false;
            this._Text1_8.KillF7Default = false;
            this._Text1_8.Location = new System.Drawing.Point(140, 235);
            this._Text1_8.MaxLength = 0;
            this._Text1_8.Name = "_Text1_8";
            this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_8.SelectTextOnEnter = true;
            this._Text1_8.Size = new System.Drawing.Size(90, 23);
            this._Text1_8.SuppressMessages = false;
            this._Text1_8.SuppressSelectOnFocus = false;
            this._Text1_8.TabIndex = 7;
            this._Text1_8.Tag = "ND";
            this._Text1_8.Text = "Usr 8 Overhead";
            this._Text1_8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_7
            // 
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_7.DataChanged = true;
            this._Text1_7.DataField = "ptotkf.cs7ovh";
            this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HasSecurity = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new System.Drawing.Point(140, 208);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new System.Drawing.Size(90, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 6;
            this._Text1_7.Tag = "ND";
            this._Text1_7.Text = "Usr 7 Overhead";
            this._Text1_7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_6
            // 
            this._Text1_6.AcceptsReturn = true;
            this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_6.DataChanged = true;
            this._Text1_6.DataField = "ptotkf.cs6ovh";
            this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_6.HasChangeHistory = false;
            this._Text1_6.HasSecurity = false;
            this._Text1_6.HideCaret = false;
            this._Text1_6.IsGridTextBox = false;
            this._Text1_6.KillF7Default = false;
            this._Text1_6.Location = new System.Drawing.Point(140, 181);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new System.Drawing.Size(90, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 5;
            this._Text1_6.Tag = "ND";
            this._Text1_6.Text = "Usr 6 Overhead";
            this._Text1_6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_14
            // 
            this._Text1_14.AcceptsReturn = true;
            this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_14.DataChanged = true;
            this._Text1_14.DataField = "ptotkf.otrpft";
            this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_14.HasChangeHistory = false;
            this._Text1_14.HasSecurity = false;
            this._Text1_14.HideCaret = false;
            this._Text1_14.IsGridTextBox = false;
            this._Text1_14.KillF7Default = false;
            this._Text1_14.Location = new System.Drawing.Point(235, 154);
            this._Text1_14.MaxLength = 0;
            this._Text1_14.Name = "_Text1_14";
            this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_14.SelectTextOnEnter = true;
            this._Text1_14.Size = new System.Drawing.Size(90, 23);
            this._Text1_14.SuppressMessages = false;
            this._Text1_14.SuppressSelectOnFocus = false;
            this._Text1_14.TabIndex = 13;
            this._Text1_14.Tag = "ND";
            this._Text1_14.Text = "Other Profit";
            this._Text1_14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_13
            // 
            this._Text1_13.AcceptsReturn = true;
            this._Text1_13.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_13.DataChanged = true;
            this._Text1_13.DataField = "ptotkf.subpft";
            this._Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_13.HasChangeHistory = false;
            this._Text1_13.HasSecurity = false;
            this._Text1_13.HideCaret = false;
            this._Text1_13.IsGridTextBox = false;
            this._Text1_13.KillF7Default = false;
            this._Text1_13.Location = new System.Drawing.Point(235, 127);
            this._Text1_13.MaxLength = 0;
            this._Text1_13.Name = "_Text1_13";
            this._Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_13.SelectTextOnEnter = true;
            this._Text1_13.Size = new System.Drawing.Size(90, 23);
            this._Text1_13.SuppressMessages = false;
            this._Text1_13.SuppressSelectOnFocus = false;
            this._Text1_13.TabIndex = 12;
            this._Text1_13.Tag = "ND";
            this._Text1_13.Text = "Sub Profit";
            this._Text1_13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_13.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_13.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_13.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_12
            // 
            this._Text1_12.AcceptsReturn = true;
            this._Text1_12.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_12.DataChanged = true;
            this._Text1_12.DataField = "ptotkf.eqppft";
            this._Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_12.HasChangeHistory = false;
            this._Text1_12.HasSecurity = false;
            this._Text1_12.HideCaret = false;
            this._Text1_12.IsGridTextBox = false;
            this._Text1_12.KillF7Default = false;
            this._Text1_12.Location = new System.Drawing.Point(235, 100);
            this._Text1_12.MaxLength = 0;
            this._Text1_12.Name = "_Text1_12";
            this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_12.SelectTextOnEnter = true;
            this._Text1_12.Size = new System.Drawing.Size(90, 23);
            this._Text1_12.SuppressMessages = false;
            this._Text1_12.SuppressSelectOnFocus = false;
            this._Text1_12.TabIndex = 11;
            this._Text1_12.Tag = "ND";
            this._Text1_12.Text = "Eqp Profit";
            this._Text1_12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_12.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_12.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_12.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_11
            // 
            this._Text1_11.AcceptsReturn = true;
            this._Text1_11.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_11.DataChanged = true;
            this._Text1_11.DataField = "ptotkf.labpft";
            this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_11.HasChangeHistory = false;
            this._Text1_11.HasSecurity = false;
            this._Text1_11.HideCaret = false;
            this._Text1_11.IsGridTextBox = false;
            this._Text1_11.KillF7Default = false;
            this._Text1_11.Location = new System.Drawing.Point(235, 73);
            this._Text1_11.MaxLength = 0;
            this._Text1_11.Name = "_Text1_11";
            this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_11.SelectTextOnEnter = true;
            this._Text1_11.Size = new System.Drawing.Size(90, 23);
            this._Text1_11.SuppressMessages = false;
            this._Text1_11.SuppressSelectOnFocus = false;
            this._Text1_11.TabIndex = 10;
            this._Text1_11.Tag = "ND";
            this._Text1_11.Text = "Lab Profit";
            this._Text1_11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_10
            // 
            this._Text1_10.AcceptsReturn = true;
            this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_10.DataChanged = true;
            this._Text1_10.DataField = "ptotkf.matpft";
            this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_10.HasChangeHistory = false;
            this._Text1_10.HasSecurity = false;
            this._Text1_10.HideCaret = false;
            this._Text1_10.IsGridTextBox = false;
            this._Text1_10.KillF7Default = false;
            this._Text1_10.Location = new System.Drawing.Point(235, 46);
            this._Text1_10.MaxLength = 0;
            this._Text1_10.Name = "_Text1_10";
            this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_10.SelectTextOnEnter = true;
            this._Text1_10.Size = new System.Drawing.Size(90, 23);
            this._Text1_10.SuppressMessages = false;
            this._Text1_10.SuppressSelectOnFocus = false;
            this._Text1_10.TabIndex = 9;
            this._Text1_10.Tag = "ND";
            this._Text1_10.Text = "Mat Profit";
            this._Text1_10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_5
            // 
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_5.DataChanged = true;
            this._Text1_5.DataField = "ptotkf.otrovh";
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HasSecurity = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(140, 154);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(90, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 4;
            this._Text1_5.Tag = "ND";
            this._Text1_5.Text = "Other Overhead";
            this._Text1_5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_4
            // 
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_4.DataChanged = true;
            this._Text1_4.DataField = "ptotkf.subovh";
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HasSecurity = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(140, 127);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(90, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 3;
            this._Text1_4.Tag = "ND";
            this._Text1_4.Text = "Sub Overhead";
            this._Text1_4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = true;
            this._Text1_3.DataField = "ptotkf.eqpovh";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(140, 100);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(90, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 2;
            this._Text1_3.Tag = "ND";
            this._Text1_3.Text = "Eqp Overhead";
            this._Text1_3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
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
            this._Text1_2.DataChanged = true;
            this._Text1_2.DataField = "ptotkf.labovh";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(140, 73);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(90, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 1;
            this._Text1_2.Tag = "ND";
            this._Text1_2.Text = "Lab Overhead";
            this._Text1_2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "ptotkf.matovh";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(140, 46);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(90, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 0;
            this._Text1_1.Tag = "ND";
            this._Text1_1.Text = "Mat Overhead";
            this._Text1_1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Label1_10
            // 
            this._Label1_10.AutoSize = true;
            this._Label1_10.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_10.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_10.Location = new System.Drawing.Point(233, 306);
            this._Label1_10.Name = "_Label1_10";
            this._Label1_10.Size = new System.Drawing.Size(30, 15);
            this._Label1_10.TabIndex = 56;
            this._Label1_10.Text = "User";
            // 
            // _Label1_9
            // 
            this._Label1_9.AutoSize = true;
            this._Label1_9.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_9.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_9.Location = new System.Drawing.Point(138, 306);
            this._Label1_9.Name = "_Label1_9";
            this._Label1_9.Size = new System.Drawing.Size(64, 15);
            this._Label1_9.TabIndex = 55;
            this._Label1_9.Text = "Last Edited";
            // 
            // _Label1_8
            // 
            this._Label1_8.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_8.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_8.Location = new System.Drawing.Point(0, 265);
            this._Label1_8.Name = "_Label1_8";
            this._Label1_8.Size = new System.Drawing.Size(138, 15);
            this._Label1_8.TabIndex = 34;
            this._Label1_8.Text = "Label1";
            this._Label1_8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_7
            // 
            this._Label1_7.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_7.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_7.Location = new System.Drawing.Point(0, 238);
            this._Label1_7.Name = "_Label1_7";
            this._Label1_7.Size = new System.Drawing.Size(138, 15);
            this._Label1_7.TabIndex = 33;
            this._Label1_7.Text = "Label1";
            this._Label1_7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_6
            // 
            this._Label1_6.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_6.Location = new System.Drawing.Point(0, 211);
            this._Label1_6.Name = "_Label1_6";
            this._Label1_6.Size = new System.Drawing.Size(138, 15);
            this._Label1_6.TabIndex = 32;
            this._Label1_6.Text = "Label1";
            this._Label1_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_5
            // 
            this._Label1_5.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_5.Location = new System.Drawing.Point(0, 184);
            this._Label1_5.Name = "_Label1_5";
            this._Label1_5.Size = new System.Drawing.Size(138, 15);
            this._Label1_5.TabIndex = 31;
            this._Label1_5.Text = "Label1";
            this._Label1_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_4
            // 
            this._Label1_4.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_4.Location = new System.Drawing.Point(0, 157);
            this._Label1_4.Name = "_Label1_4";
            this._Label1_4.Size = new System.Drawing.Size(138, 15);
            this._Label1_4.TabIndex = 30;
            this._Label1_4.Text = "Label1";
            this._Label1_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_3
            // 
            this._Label1_3.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_3.Location = new System.Drawing.Point(0, 130);
            this._Label1_3.Name = "_Label1_3";
            this._Label1_3.Size = new System.Drawing.Size(138, 15);
            this._Label1_3.TabIndex = 29;
            this._Label1_3.Text = "Label1";
            this._Label1_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_2
            // 
            this._Label1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_2.Location = new System.Drawing.Point(0, 103);
            this._Label1_2.Name = "_Label1_2";
            this._Label1_2.Size = new System.Drawing.Size(138, 15);
            this._Label1_2.TabIndex = 28;
            this._Label1_2.Text = "Label1";
            this._Label1_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_1
            // 
            this._Label1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_1.Location = new System.Drawing.Point(0, 76);
            this._Label1_1.Name = "_Label1_1";
            this._Label1_1.Size = new System.Drawing.Size(138, 15);
            this._Label1_1.TabIndex = 27;
            this._Label1_1.Text = "Label1";
            this._Label1_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_0
            // 
            this._Label1_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_0.Location = new System.Drawing.Point(0, 49);
            this._Label1_0.Name = "_Label1_0";
            this._Label1_0.Size = new System.Drawing.Size(138, 15);
            this._Label1_0.TabIndex = 26;
            this._Label1_0.Text = "Label1";
            this._Label1_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label2_1
            // 
            this._Label2_1.AutoSize = true;
            this._Label2_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label2_1.Location = new System.Drawing.Point(278, 27);
            this._Label2_1.Name = "_Label2_1";
            this._Label2_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_1.Size = new System.Drawing.Size(49, 15);
            this._Label2_1.TabIndex = 25;
            this._Label2_1.Text = "Profit %";
            this._Label2_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label2_0
            // 
            this._Label2_0.AutoSize = true;
            this._Label2_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label2_0.Location = new System.Drawing.Point(161, 27);
            this._Label2_0.Name = "_Label2_0";
            this._Label2_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_0.Size = new System.Drawing.Size(71, 15);
            this._Label2_0.TabIndex = 24;
            this._Label2_0.Text = "Overhead %";
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.StatuBar1 });
            this.StatusBar1.Location = new System.Drawing.Point(0, 400);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(354, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(118, 17);
            this.StatuBar1.Text = "toolStripStatusLabel1";
            // 
            // CostTypeOverheadProfit
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(354, 422);
            this.Controls.Add(this.Btn_OK);
            this.Controls.Add(this._Label1_10);
            this.Controls.Add(this._Label1_9);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this.Btn_Cancel2);
            this.Controls.Add(this._Text1_28);
            this.Controls.Add(this._Text1_29);
            this.Controls.Add(this.Btn_Update);
            this.Controls.Add(this.Btn_Cancel);
            this.Controls.Add(this._Text1_0);
            this.Controls.Add(this._Text1_18);
            this.Controls.Add(this._Text1_17);
            this.Controls.Add(this._Text1_16);
            this.Controls.Add(this._Text1_15);
            this.Controls.Add(this._Text1_9);
            this.Controls.Add(this._Text1_8);
            this.Controls.Add(this._Text1_7);
            this.Controls.Add(this._Text1_6);
            this.Controls.Add(this._Text1_14);
            this.Controls.Add(this._Text1_13);
            this.Controls.Add(this._Text1_12);
            this.Controls.Add(this._Text1_11);
            this.Controls.Add(this._Text1_10);
            this.Controls.Add(this._Text1_5);
            this.Controls.Add(this._Text1_4);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this._Label1_8);
            this.Controls.Add(this._Label1_7);
            this.Controls.Add(this._Label1_6);
            this.Controls.Add(this._Label1_5);
            this.Controls.Add(this._Label1_4);
            this.Controls.Add(this._Label1_3);
            this.Controls.Add(this._Label1_2);
            this.Controls.Add(this._Label1_1);
            this.Controls.Add(this._Label1_0);
            this.Controls.Add(this._Label2_1);
            this.Controls.Add(this._Label2_0);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(27, 98);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CostTypeOverheadProfit";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm8_4";
            this.Text = "Update Overhead/Profit by Cost Type";
            this.Closed += new System.EventHandler(this.CostTypeOverheadProfit_Closed);
            this.Load += new System.EventHandler(this.CostTypeOverheadProfit_Load);
            this.Shown += new System.EventHandler(this.CostTypeOverheadProfit_Shown);
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Maps each designer label into Label1 by its name suffix; Load relies on slots 0 to 8
        /// lining up with csttyp record numbers 1 to 9.
        /// </summary>
        private void InitializeLabel1()
        {
            this.Label1[10] = _Label1_10;
            this.Label1[9] = _Label1_9;
            this.Label1[8] = _Label1_8;
            this.Label1[7] = _Label1_7;
            this.Label1[6] = _Label1_6;
            this.Label1[5] = _Label1_5;
            this.Label1[4] = _Label1_4;
            this.Label1[3] = _Label1_3;
            this.Label1[2] = _Label1_2;
            this.Label1[1] = _Label1_1;
            this.Label1[0] = _Label1_0;
        }

        private void InitializeLabel2()
        {
            this.Label2[1] = _Label2_1;
            this.Label2[0] = _Label2_0;
        }

        private void InitializeText1()
        {
            this.Text1[28] = _Text1_28;
            this.Text1[29] = _Text1_29;
            this.Text1[0] = _Text1_0;
            this.Text1[18] = _Text1_18;
            this.Text1[17] = _Text1_17;
            this.Text1[16] = _Text1_16;
            this.Text1[15] = _Text1_15;
            this.Text1[9] = _Text1_9;
            this.Text1[8] = _Text1_8;
            this.Text1[7] = _Text1_7;
            this.Text1[6] = _Text1_6;
            this.Text1[14] = _Text1_14;
            this.Text1[13] = _Text1_13;
            this.Text1[12] = _Text1_12;
            this.Text1[11] = _Text1_11;
            this.Text1[10] = _Text1_10;
            this.Text1[5] = _Text1_5;
            this.Text1[4] = _Text1_4;
            this.Text1[3] = _Text1_3;
            this.Text1[2] = _Text1_2;
            this.Text1[1] = _Text1_1;
        }
        #endregion

    }
}
