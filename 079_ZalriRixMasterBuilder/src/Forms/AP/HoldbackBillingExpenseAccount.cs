/*
 * A modal dialog lets the user pick an expense ledger account and an optional subaccount for an AP
 * holdback billing line. It is prefilled from the pair last saved in MscTbl. On OK, the account
 * must have lgract account type 15, 16 or 17, and the subaccount must satisfy the account's subact
 * setting. The pair is then stored in GlobalConstants.DlgRtn and written back, tab-separated, to
 * the same MscTbl row. Text boxes and buttons are reached through index arrays filled after
 * InitializeComponent. LstFcs stops focus-leave validation from firing when the user heads for a
 * lookup button.
 */
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Diagnostics = Sage.Diagnostics;

namespace ZalriRix.MasterBuilder.Forms.AP
{

  internal class HoldbackBillingExpenseAccount : VbxForm
  {

    #region Default Instance

    private static HoldbackBillingExpenseAccount m_vb6FormDefInstance;
    private static bool m_InitializingDefInstance;
    /// <summary>
    /// Lazily creates a new form when none exists or the current one is disposed;
    /// m_InitializingDefInstance tells the constructor it is being built here. The setter replaces
    /// the reference without disposing the old form.
    /// </summary>
    public static HoldbackBillingExpenseAccount DefInstance
    {
      get
      {
        if ((m_vb6FormDefInstance == null) || (m_vb6FormDefInstance.IsDisposed))
        {
          m_InitializingDefInstance = true;
          m_vb6FormDefInstance = new HoldbackBillingExpenseAccount();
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

    #region Constructor

    /// <summary>
    /// With no default instance yet, the form registers itself if DefInstance is building it or if
    /// it is the entry assembly's entry-point type. Assembly.EntryPoint is null when the executing
    /// assembly has no entry point, so that check can throw; the exception is only logged.
    /// </summary>
    public HoldbackBillingExpenseAccount()
    {
      if (m_vb6FormDefInstance is null)
      {
        if (m_InitializingDefInstance)
        {
          m_vb6FormDefInstance = this;
        }
        else
        {
          try
          {
            if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
              m_vb6FormDefInstance = this;
          }
          catch (Exception exc)
          {
            Diagnostics.Log.Exception(exc);
          }
        }
      }

      //This call is required by the Windows Form Designer.
      InitializeComponent();
      // Must run after InitializeComponent, because it copies the designer-created controls into
      // the Text1, Command1 and Btn_Wnd arrays.
      InitializeControlArrays();
    }

    #endregion

    #region Static Constants, Enums
    #endregion

    #region Declarations, enumerators, constructor
    /// <summary>
    /// Set by the caller before Load, which copies it into lblAPRecord.
    /// </summary>
    public string APInvoiceHoldbackBillGridDescription = string.Empty;

    // If there has been any changes on the form
    private int Changes;

    /// <summary>
    /// Set to -1 while the mouse is over a lookup button, so Text1_Leave skips validation when
    /// focus moves to that button; 0 otherwise.
    /// </summary>
    private int LstFcs;

    public decimal APInvoiceRecord;  // needed for the global.contracts to work. Just load this with a value from the primary form to make the Drill to Record button work

    /// <summary>
    /// Captured in Load and used in Shown to build the dynamic window title.
    /// </summary>
    private string formBasicCaption = string.Empty;

    #endregion

    #region Methods and Event Handlers

    /// <summary>
    /// Command1 index 1 is Cancel and index 2 is OK. Both validators share one connection; each
    /// shows its own message and moves focus, so a failure just leaves the dialog open. If
    /// Str_Num_Val yields 5100 and 0 for the two boxes, DlgRtn becomes "5100\t0".
    /// </summary>
    private void Command1_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
      var Index = Array.IndexOf((Array)Command1, eventSender);
      if (Index == 1)
      {
        //DlgRtn to the main window = cancel
        GlobalConstants.DlgRtn = "-1";
        this.Close();
      }
      else
      {
        using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
        {
          // Make sure account is valid and matches class type
          if (IsValidExpenseAccount(connection))
          {
            // Make sure subaccount is valid if needed
            if (IsValidSubaccount(connection))
            {
              // If the account is valid let's continue
              GlobalConstants.DlgRtn = Text1[1].Text.Str_Num_Val().ToString() + "\t" + Text1[2].Text.Str_Num_Val().ToString();	// to let the primary form know what the selected key value is
              // Built the same way as in Load, so the write below targets the row that Load reads.
              string dialogField = "LastAPHoldbackPSTAccounts";
              dialogField = dialogField.Str_Pad_Wrd(150, false).ToUpper();
              string newValue = Text1[1].Text.Str_Num_Val().ToString() + "\t" + Text1[2].Text.Str_Num_Val().ToString();
              try
              {
                using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                {
                  // Stores the pair in dtalin of the MscTbl row whose dtanme matches. DlgRtn is
                  // already set before this write; on an SQL error the dialog logs it, shows it
                  // and returns without closing.
                  MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", newValue, dialogField.ToUpper(), "dtanme");
                  transaction.Commit();
                }
              }
              catch (NorveTor.SQL.Exceptions.SQLException sqlEx)
              {
                Diagnostics.Log.Exception(sqlEx);
                MessageStrings.ShowSQLErrorMessage(sqlEx.Message);
                return;
              }
              // Reached only after the commit succeeded.
              this.Close();
            }
          }
        }
      }
    }


    /// <summary>
    /// Both lookups first copy the account number into CtlAct. Index 2, the subaccount lookup, is
    /// refused when the account converts to "0", and focus returns to the account box.
    /// </summary>
    private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
      GlobalConstants.CtlAct = Text1[1].Text.Str_Num_Val().ToString();
      var Index = Array.IndexOf((Array)Btn_Wnd, eventSender);
      if (Index == 2 && GlobalConstants.CtlAct == "0")
      {
        MBMessageBox.mbMsgBox(@"No controlling account specified.");
        FormManager.Frm_Set_Fcs(Text1[1]);
        return;
      }
      // Opens the lookup for the text box with the same index as the button.
      FormManager.Frm_Wnd_Clk(Text1[Index], ref Changes);
    }

    private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
    {
      LstFcs = -1;
    }

    private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
    {
      LstFcs = 0;
    }

    /// <summary>
    /// Entering the subaccount box refreshes CtlAct from the account box.
    /// </summary>
    private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
    {
      var Index = Array.IndexOf((Array)Text1, eventSender);
      if (Index == 2)
      {
        GlobalConstants.CtlAct = Text1[1].Text.Str_Num_Val().ToString();
      }
      // clear text boxes in preparation for key presses
      FormManager.Frm_Txt_Gfc(ref Changes, Text1[Index]);
      LstFcs = 0;
    }


    private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
    {
      var Index = Array.IndexOf((Array)Text1, eventSender);
      int KeyCode = (int)eventArgs.KeyCode;
      // The modifier flags sit in KeyData's high word (Shift 0x10000, Control 0x20000, Alt
      // 0x40000), so integer division gives a 1/2/4 bitmask. For example, Ctrl+Shift gives 3.
      int Shift = (int)eventArgs.KeyData / 0x10000;
      LstFcs = 0;
      FormManager.Frm_Key_Dwn(Text1[Index], KeyCode, Shift, ref Changes);
    }


    private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
    {
      var Index = Array.IndexOf((Array)Text1, eventSender);
      int KeyAscii = eventArgs.KeyChar;
      // Escape behaves like the Cancel button and is zeroed so it is not typed.
      if (KeyAscii == (int)Keys.Escape)
      {
        KeyAscii = 0;
        Command1_Click(Command1[1], eventArgs);
      }
      FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Index]);
      // Frm_Txt_Lng may also zero the key; a zero key is marked handled so the box ignores it.
      if (KeyAscii == 0)
      {
        eventArgs.Handled = true;
      }
      eventArgs.KeyChar = Convert.ToChar(KeyAscii);
    }

    /// <summary>
    /// When the mouse is on a lookup button, the flag is reset and nothing else happens. Otherwise
    /// Frm_Txt_Lfc runs. The account box is validated only while this form is the active one,
    /// compared by caption; the subaccount is checked only on OK.
    /// </summary>
    private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
    {
      int ReturnValue = 0;
      if (LstFcs == -1)
      {
        LstFcs = 0;
        return;
      }
      if (LstFcs == 0)
      {
        var Index = Array.IndexOf(Text1, eventSender);
        ReturnValue = FormManager.Frm_Txt_Lfc(Text1[Index]);
        if ((Form.ActiveForm != null) && Text1[Index].FindForm().Text == Form.ActiveForm.Text)
        {
          if (Index == 1) // Expense Account
          {
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
              IsValidExpenseAccount(connection);
            }
          }
        }
      }
    }

    private void HoldbackBillingExpenseAccount_Load(System.Object sender, System.EventArgs e)
    {
      // Get a the last Holdback Billing Expense Account and Subaccount
      string dialogField = "LastAPHoldbackPSTAccounts";
      dialogField = dialogField.Str_Pad_Wrd(150, false).ToUpper();
      using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
      {
        // Reads the saved "account\tsubaccount" text. Each Str_Nxt_Stx call takes the next
        // tab-separated piece from getField, passed by ref.
        string getField = MiddleMan.GetField(connection, "MscTbl", "DtaLin", dialogField, "dtanme");
        decimal lastAccount = MBString.Str_Nxt_Stx(ref getField, "\t").Str_Num_Val();
        decimal lastSubaccount = MBString.Str_Nxt_Stx(ref getField, "\t").Str_Num_Val();
        if (lastAccount > 0)
        {
          // A box is filled only when its short name is found. The account shows as "number -name"
          // and the subaccount as "number - name"; the subaccount lookup needs both recnum and
          // ctract to match.
          string shortName = MiddleMan.GetField(connection, "lgract", "shtnme", lastAccount.ToString(), "recnum");
          if (shortName.Length > 0)
            this.Text1[1].Text = lastAccount.ToString() + " -" + shortName;
        }

        if (lastSubaccount > 0)
        {
          Dictionary<string, string> criteria = new Dictionary<string, string>();
          criteria.Add("recnum", lastSubaccount.ToString());
          criteria.Add("ctract", lastAccount.ToString());
          string shortName = MiddleMan.GetField(connection, "lgrsub", "shtnme", criteria);
          if (shortName.Length > 0)
            this.Text1[2].Text = lastSubaccount.ToString() + " - " + shortName;
        }
      }
      //Drillto info
      this.lblAPRecord.Text = this.APInvoiceHoldbackBillGridDescription;

      // Saved before Frm_Frm_Lod_Lite runs, for use in Shown.
      this.formBasicCaption = this.Text;
      FormManager.Frm_Frm_Lod_Lite(this, false, false);
    }

    /// <summary>
    /// Returns false silently when the box is empty. It looks up acttyp by recnum using the box
    /// text unchanged. Any other type shows a message, clears the box and refocuses it.
    /// </summary>
    private bool IsValidExpenseAccount(NorveTor.SQL.Connection connection) // validates the Expense Account type: 15 = Overhead, 16 = Admin, 17 = After Tax
    {
      if (this.Text1[1].Text.Length > 0)  // make sure the field is filled in
      {
        // Validate that this ledger account is in the correct account type screen
        // 15 overhead; 16 admin expense; 17 after-tax
        int laccttyp = (int)MiddleMan.GetField(connection, "lgract", "acttyp", this.Text1[1].Text.ToString(), "recnum").Str_Num_Val();

        if (laccttyp != 15 && laccttyp != 16 && laccttyp != 17) // valid 15 overhead; 16 admin expense; 17 after-tax
        {
          // show validation error
          MBMessageBox.mbMsgBox(@"The Account you entered is not valid. The ledger account needs to be in the Overhead, Admin or After Tax expense account range.");
          this.Text1[1].Text = string.Empty;
          FormManager.Frm_Set_Fcs(this.Text1[1]);
          return false;
        }
        return true;
      }
      else return false;
    }

    // validate subaccount is valid if used
    private bool IsValidSubaccount(NorveTor.SQL.Connection connection)
    {

      // subact 0 needs no subaccount, and any positive value requires the box to be filled. Only
      // value 1 also requires a matching lgrsub row on recnum and ctract; other positive values
      // accept any non-empty text.
      GlobalConstants.CtlAct = Text1[1].Text.Str_Num_Val().ToString();

      // get subaccount
      int subaccount = (int)MiddleMan.GetField(connection, "lgract", "subact", GlobalConstants.CtlAct, "RecNum").Str_Num_Val();
      // check subaccount config
      if (subaccount > 0)
      {
        // we need subaccounts for this one
        if (this.Text1[2].Text.Length == 0)
        {
          MBMessageBox.mbMsgBox(@"Missing required Subaccount.");
          FormManager.Frm_Set_Fcs(this.Text1[2]);
          return false;
        }
        //If subaccount type = 1; Enter each Ledger Account and Subaccount set; we need to check
        if (subaccount == 1)
        {
          Dictionary<string, string> criteria = new Dictionary<string, string>();
          criteria.Add("recnum", Text1[2].Text.Str_Num_Val().ToString());
          criteria.Add("ctract", GlobalConstants.CtlAct);
          if (!MiddleMan.RecordExists(connection, "lgrsub", criteria))
          {
            MBMessageBox.mbMsgBox(@"The ledger subaccount you entered is not valid.");
            FormManager.Frm_Set_Fcs(this.Text1[2]);
            return false;
          }
        }
      }
      return true;
    }
    /// <summary>
    /// Passes the invoice record through GlobalConstants.DlgDrl and opens the acpinv table screen.
    /// </summary>
    private void btnDrill_Click(Object sender, EventArgs e)
    {
      GlobalConstants.DlgDrl = this.APInvoiceRecord.ToString();
      FormManager.Frm_Shw_Tbl("acpinv");
    }

    /// <summary>
    /// Any close by the user, Windows shutdown or Task Manager sets DlgRtn to "-1".
    /// </summary>
    private void HoldbackBillingExpenseAccount_FormClosing(object sender, FormClosingEventArgs eventArgs)
    {
      CloseReason UnloadMode = eventArgs.CloseReason;

      // This is what happens if we close with the windows Shut Down, Task Manager or a user close
      if (UnloadMode == CloseReason.WindowsShutDown | UnloadMode == CloseReason.UserClosing | UnloadMode == CloseReason.TaskManagerClosing)
      {
        GlobalConstants.DlgRtn = "-1";
      }

    }

    private void Text1_TextChanged(object sender, EventArgs e)
    {
      // Attached only to the account box, so OK is enabled exactly when that box holds non-blank
      // text.
      Command1[2].Enabled = this.Text1[1].Text.Trim().Length > 0;
    }

    private void HoldbackBillingExpenseAccount_Shown(object sender, EventArgs e)
    {
      // Recomputed once shown, from the saved caption plus the current width, font and title-bar
      // buttons.
      this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
    }
    #endregion Methods and Event Handlers

    #region Designer Related Members
    public ToolTip ToolTip1;
    /// <summary>
    /// The arrays have three slots so indices 1 and 2 match the control numbers; slot 0 stays null,
    /// and Array.IndexOf on the sender returns 1 or 2.
    /// </summary>
    public Button[] Btn_Wnd = new Button[3];
    public Button[] Command1 = new Button[3];
    private Button _Btn_Wnd_1;
    private VbxTextBox _Text1_1;
    private Button _Command1_2;
    private Button _Command1_1;
    public Label Label1;
    public StatusStrip StatusBar1;
    private ToolStripStatusLabel StatuBar1;
    private VbxTextBox _Text1_2;
    public VbxTextBox[] Text1 = new VbxTextBox[3];
    public Label label2;
    public Label label3;
    public Label label4;
    public System.Windows.Forms.Label lblAPRecord;
    private System.Windows.Forms.Button btnDrill;
    private Button _Btn_Wnd_2;
    private System.ComponentModel.IContainer components;

    //Form overrides dispose to clean up the component list.
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void Dispose(bool Disposing)
    {
      // Releases the container that owns the tooltip, then lets the base form dispose its
      // controls.
      if (Disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(Disposing);
    }

    //NOTE: The following procedure is required by the Windows Form Designer
    //It can be modified using the Windows Form Designer.
    //Do not modify it using the code editor.
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HoldbackBillingExpenseAccount));
      this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this._Btn_Wnd_1 = new System.Windows.Forms.Button();
      this._Btn_Wnd_2 = new System.Windows.Forms.Button();
      this._Text1_1 = new VbxTextBox();
      this._Command1_2 = new System.Windows.Forms.Button();
      this._Command1_1 = new System.Windows.Forms.Button();
      this.Label1 = new System.Windows.Forms.Label();
      this.StatusBar1 = new System.Windows.Forms.StatusStrip();
      this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
      this._Text1_2 = new VbxTextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.lblAPRecord = new System.Windows.Forms.Label();
      this.btnDrill = new System.Windows.Forms.Button();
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
      this._Btn_Wnd_1.Location = new System.Drawing.Point(379, 170);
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
      this._Btn_Wnd_2.Location = new System.Drawing.Point(379, 197);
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
      this._Text1_1.HideCaret = false;
      this._Text1_1.IsGridTextBox = false;
      this._Text1_1.KillF7Default = false;
      this._Text1_1.Location = new System.Drawing.Point(131, 169);
      this._Text1_1.MaxLength = 0;
      this._Text1_1.Name = "_Text1_1";
      this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._Text1_1.SelectTextOnEnter = true;
      this._Text1_1.Size = new System.Drawing.Size(250, 23);
      this._Text1_1.SuppressMessages = false;
      this._Text1_1.SuppressSelectOnFocus = false;
      this._Text1_1.TabIndex = 0;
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
      this._Command1_2.Location = new System.Drawing.Point(234, 241);
      this._Command1_2.Name = "_Command1_2";
      this._Command1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._Command1_2.Size = new System.Drawing.Size(80, 25);
      this._Command1_2.TabIndex = 2;
      this._Command1_2.Text = "OK";
      this._Command1_2.UseVisualStyleBackColor = true;
      this._Command1_2.Click += new System.EventHandler(this.Command1_Click);
      // 
      // _Command1_1
      // 
      this._Command1_1.BackColor = System.Drawing.SystemColors.Control;
      this._Command1_1.Cursor = System.Windows.Forms.Cursors.Default;
      this._Command1_1.ForeColor = System.Drawing.SystemColors.ControlText;
      this._Command1_1.Location = new System.Drawing.Point(318, 241);
      this._Command1_1.Name = "_Command1_1";
      this._Command1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._Command1_1.Size = new System.Drawing.Size(80, 25);
      this._Command1_1.TabIndex = 3;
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
      this.Label1.Location = new System.Drawing.Point(24, 172);
      this.Label1.Name = "Label1";
      this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.Label1.Size = new System.Drawing.Size(105, 15);
      this.Label1.TabIndex = 4;
      this.Label1.Text = "* Expense Account";
      this.Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // StatusBar1
      // 
      this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
      this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.StatuBar1 });
      this.StatusBar1.Location = new System.Drawing.Point(0, 290);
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
      this._Text1_2.HideCaret = false;
      this._Text1_2.IsGridTextBox = false;
      this._Text1_2.KillF7Default = false;
      this._Text1_2.Location = new System.Drawing.Point(131, 196);
      this._Text1_2.MaxLength = 0;
      this._Text1_2.Name = "_Text1_2";
      this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._Text1_2.SelectTextOnEnter = true;
      this._Text1_2.Size = new System.Drawing.Size(250, 23);
      this._Text1_2.SuppressMessages = false;
      this._Text1_2.SuppressSelectOnFocus = false;
      this._Text1_2.TabIndex = 1;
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
      this.label2.Location = new System.Drawing.Point(59, 199);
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
      this.label3.Location = new System.Drawing.Point(62, 12);
      this.label3.Name = "label3";
      this.label3.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
      this.label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.label3.Size = new System.Drawing.Size(311, 115);
      this.label3.TabIndex = 57;
      this.label3.Text = resources.GetString("label3.Text");
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.BackColor = System.Drawing.SystemColors.Control;
      this.label4.Cursor = System.Windows.Forms.Cursors.Default;
      this.label4.ForeColor = System.Drawing.SystemColors.WindowText;
      this.label4.Location = new System.Drawing.Point(82, 145);
      this.label4.Name = "label4";
      this.label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.label4.Size = new System.Drawing.Size(47, 15);
      this.label4.TabIndex = 58;
      this.label4.Text = "AP Line";
      this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // lblAPRecord
      // 
      this.lblAPRecord.BackColor = System.Drawing.SystemColors.Control;
      this.lblAPRecord.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.lblAPRecord.Cursor = System.Windows.Forms.Cursors.Default;
      this.lblAPRecord.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lblAPRecord.Location = new System.Drawing.Point(131, 141);
      this.lblAPRecord.Name = "lblAPRecord";
      this.lblAPRecord.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.lblAPRecord.Size = new System.Drawing.Size(250, 23);
      this.lblAPRecord.TabIndex = 59;
      this.lblAPRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // btnDrill
      // 
      this.btnDrill.BackColor = System.Drawing.SystemColors.Control;
      this.btnDrill.Cursor = System.Windows.Forms.Cursors.Default;
      this.btnDrill.ForeColor = System.Drawing.SystemColors.ControlText;
      this.btnDrill.Location = new System.Drawing.Point(18, 241);
      this.btnDrill.Name = "btnDrill";
      this.btnDrill.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.btnDrill.Size = new System.Drawing.Size(111, 25);
      this.btnDrill.TabIndex = 4;
      this.btnDrill.Text = "Drill to Invoice";
      this.btnDrill.UseVisualStyleBackColor = true;
      this.btnDrill.Click += new System.EventHandler(this.btnDrill_Click);
      // 
      // HoldbackBillingExpenseAccount
      // 
      this.BackColor = System.Drawing.SystemColors.Control;
      this.ClientSize = new System.Drawing.Size(426, 312);
      this.Controls.Add(this._Btn_Wnd_2);
      this.Controls.Add(this.btnDrill);
      this.Controls.Add(this.lblAPRecord);
      this.Controls.Add(this.label4);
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
      this.Name = "HoldbackBillingExpenseAccount";
      this.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Holdback Billing Expense Account";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HoldbackBillingExpenseAccount_FormClosing);
      this.Load += new System.EventHandler(this.HoldbackBillingExpenseAccount_Load);
      this.Shown += new System.EventHandler(this.HoldbackBillingExpenseAccount_Shown);
      this.StatusBar1.ResumeLayout(false);
      this.StatusBar1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #region ControlArray Functions

    /// <summary>
    /// Maps each designer control to its index: Cancel is Command1[1] and OK is Command1[2].
    /// </summary>
    private void InitializeControlArrays()
    {
      this.Command1[2] = this._Command1_2;
      this.Command1[1] = this._Command1_1;
      this.Text1[1] = this._Text1_1;
      this.Text1[2] = this._Text1_2;
      this.Btn_Wnd[1] = this._Btn_Wnd_1;
      this.Btn_Wnd[2] = this._Btn_Wnd_2;
    }
    #endregion
    #endregion Designer Related Members
  }
}
