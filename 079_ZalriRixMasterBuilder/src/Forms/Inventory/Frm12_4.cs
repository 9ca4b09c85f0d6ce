/*
 * Runs the purchase order receipt screen. The user types a purchase order number, and the screen
 * loads that order's vendor, terms, job, phase and open lines into Grid1. Saving then posts an A/P
 * invoice with its lines, ledger journal, job, equipment and inventory entries, and the order's
 * received quantities, all in one database transaction. Menu, toolbar and close handlers save
 * through Mnu_Save_Click, which refreshes totals with CalcTtl, may add a sales tax row with
 * Clc_Tax, prepares job costs and then calls Save6_6_6. The integer Changes is the dirty flag
 * shared by reference with the helper classes, and NumPOLines, taxablePOLines, POBal and PORec
 * carry order state from the lookup in Text1_Leave to the tax and save code.
 */
using System;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;


namespace ZalriRix.MasterBuilder.Forms.Inventory
{
    /// <summary>
    /// InitializeComponent creates the designer controls, and the Initialize helpers called from
    /// the constructor copy them into public index arrays. DefInstance keeps one shared form until
    /// that form is disposed.
    /// </summary>
    internal class Frm12_4
        : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        #region Fields

        /// <summary>
        /// Container for designer components; Dispose releases it only when disposing is true and
        /// it was created.
        /// </summary>
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_New665;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
        public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
        /// <summary>
        /// Frm12_4_Load removes this menu's View entry for users who are not supervisors, which
        /// also hides the security view toggle.
        /// </summary>
        public System.Windows.Forms.MenuStrip MainMenu1;
        private System.Windows.Forms.Button _Btn_Gtx_1;
        /// <summary>
        /// Borderless editor floated over the current Grid1 cell. Save6_6_6 moves any text still in
        /// it into the grid through CtlText before validating.
        /// </summary>
        public VbxTextBox Text2;
        /// <summary>
        /// Receipt lines, one row per purchase order line, with columns numbered by GridColumn. Row
        /// 0 and column 0 are fixed headers, so every loop over the grid starts at 1.
        /// </summary>
        public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
        /// <summary>
        /// Fields named _Text1_N become Text1[N] in InitializeText1. All other code reaches them
        /// only through that array, so the number in the name is the index used everywhere else.
        /// </summary>
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_0;
        private VbxTextBox _Text1_25;
        private VbxComboBox _StatComb_1;
        private VbxCheckBox _Check1_3;
        private VbxTextBox _Text1_33;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_5;
        private VbxTextBox _Text1_18;
        private VbxTextBox _Text1_17;
        private VbxTextBox _Text1_12;
        private VbxTextBox _Text1_11;
        private VbxTextBox _Text1_7;
        private VbxTextBox _Text1_8;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        private VbxTextBox _Text1_3;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_1;
        /// <summary>
        /// Items[0] holds the field prompt that StatComb_Enter rewrites; Items[1] holds the sum of
        /// selected grid cells, set by the grid selection handlers.
        /// </summary>
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private System.Windows.Forms.ToolStripMenuItem Mnu_Attachments;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        /// <summary>
        /// ConfigureToolBar trims this toolbar to the save, new, attachments and notes buttons.
        /// Btn_Cmd_Click routes each of them to the matching menu handler.
        /// </summary>
        public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
        public VbxTextBox _Text1_34;
        public VbxTextBox _Text1_35;
        private VbxTextBox _Text1_36;
        public VbxTextBox _Text1_37;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private System.Windows.Forms.ToolStripMenuItem Mnu_View;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
        /// <summary>
        /// Pop-up for the important part of the notes. DisplayImportantNote decides whether it
        /// shows, and ProcessCmdKey hides it on Return or Escape.
        /// </summary>
        public AlertNotes ImportantNotes;


        /// <summary>
        /// Table name for this screen, set to acpinv in Frm12_4_Load and passed to Frm_Frm_Lod and
        /// to the drop manager in Frm12_4_Shown.
        /// </summary>
        private string ThsFle = String.Empty;
        /// <summary>
        /// Background job cost form tied to this one. Lgr_Cst_Pch fills it before a save, Save6_6_6
        /// verifies and posts its grid, and Frm12_4_Closed closes it and sets the field to null.
        /// </summary>
        private Common.JobCosts PoRcJb = new Common.JobCosts();
        /// <summary>
        /// Background equipment cost form, verified by Lgr_Vfy_Eqc and posted by Lgr_Eqp_Cst during
        /// a save. It is closed and nulled together with PoRcJb when the form closes.
        /// </summary>
        private Common.EquipmentCosts PoRcEq = new Common.EquipmentCosts();

        /// <summary>
        /// Holds dropped or attached files for the receipt. Save6_6_6 binds them to the new invoice
        /// number and saves them inside the same transaction.
        /// </summary>
        private MasterBuilder.UIManagement.DropManager _dropMan = new MasterBuilder.UIManagement.DropManager();
        /// <summary>
        /// Context menu passed by reference to GridManager on each grid mouse-down; disposed in
        /// Frm12_4_Closed.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip popup = new System.Windows.Forms.ContextMenuStrip();


        /// <summary>
        /// Flag filled by reference by the grid and editor mouse-down helpers and read by
        /// Grd_Pop_Fcs after a pop-up menu choice.
        /// </summary>
        private bool TextPop;
        /// <summary>
        /// Sum of the Total column over the purchase order rows, set by Clc_Tax. Save6_6_6 uses it
        /// as the base for the vendor discount, and Mnu_New665_Click resets it to zero.
        /// </summary>
        private decimal GrsAmt;
        /// <summary>
        /// Focus guard: -1 while the pointer is over a toolbar or lookup button, 0 otherwise.
        /// Text1_Leave returns early and resets it to 0 when it is -1, so clicking a command does
        /// not set off the purchase order lookup.
        /// </summary>
        private int LstFcs;
        /// <summary>
        /// Caption captured at load so Resize and Shown can rebuild a title that fits the current
        /// width.
        /// </summary>
        private string formBasicCaption = String.Empty;
        /// <summary>
        /// Dirty flag shared by reference with the FormManager and GridManager helpers: 0 means
        /// nothing to save, -1 means the user changed something. Save6_6_6 does nothing while it is
        /// 0 and sets it back to 0 after a commit.
        /// </summary>
        private int Changes;
        /// <summary>
        /// Set to -1 once the user accepts the job status reminder, so Save6_6_6 asks only once per
        /// record; Mnu_New665_Click clears it.
        /// </summary>
        private int StsMsg;
        /// <summary>
        /// Open balance (pchbal) of the loaded purchase order, read in Text1_Leave and compared
        /// with the pre-tax grid total when saving.
        /// </summary>
        private decimal POBal;
        /// <summary>
        /// Pre-tax total at which the over-PO warning was last shown and passed. A second save with
        /// the same total skips InvoiceAmountOverPO, while a different total checks again. Reset to
        /// 0 on New.
        /// </summary>
        decimal invoiceTotalAtLastPOWarningMessageIgrnored = 0;



        /// <summary>
        /// Count of grid rows loaded from purchase order lines in Text1_Leave. Clc_Tax sums only
        /// rows 1 to this number, so rows the user adds below them are not taxed.
        /// </summary>
        private int NumPOLines;
        /// <summary>
        /// Permission value copied from GlobalConstants.PmSave at load and checked through Sec_Msg
        /// before each save.
        /// </summary>
        private int FrmSave;
        /// <summary>
        /// Filled by Fnd_Ord in Vfy_Pch and before each over-PO check. PostPurchaseOrderChanges
        /// updates the pcorln lines and the pchord row that carry this record number.
        /// </summary>
        private decimal PORec;  //the current PO we are receiving against

        /// <summary>
        /// One-based grid row numbers of purchase order lines whose taxabl flag was Y. Clc_Tax adds
        /// only these rows' totals to the taxable base.
        /// </summary>
        System.Collections.Generic.List<int> taxablePOLines = new System.Collections.Generic.List<int>();


        #endregion
        #region Enums
        /// <summary>
        /// Grid1 column numbers. Column 0 is the fixed header, so Part is 1 and HSTAmount is 20.
        /// The order matches the 20 field names stored in Grid1.Tag in Frm12_4_Load, so the two
        /// must change together.
        /// </summary>
        public enum GridColumn
        {
            Part = 1,
            Description,
            AlphaPart,
            Unit,
            Quantity,
            Location,
            SerialNumber,
            UserDefined,
            Price,
            CostCode,
            CostType,
            Account,
            Subaccount,
            Total,
            IsSubjectToGST,
            GSTAmount,
            IsSubjectToPST,
            PSTAmount,
            IsSubjectToHST,
            HSTAmount
        }
        #endregion
        public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[] Check1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[4];
        public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[] StatComb = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[2];
        /// <summary>
        /// Indexes follow the _Text1_N names. For example, Text1[3] is the purchase order box,
        /// Text1[5] the vendor, Text1[6] the job, Text1[8] the phase and Text1[25] the box CalcTtl
        /// fills with the grid subtotal.
        /// </summary>
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[38];

        #region Convenience Methods
        /// <summary>
        /// Recomputes each row's Total as Quantity times Price. In the Accounting edition it also
        /// computes each row's GST, PST and HST amounts from the vendor's rates. It writes the
        /// subtotal to Text1[25] and, for Accounting, the tax and invoice totals to Text1[34], [35]
        /// and [37]. Mnu_Save_Click calls it before anything else, so Clc_Tax and Save6_6_6 read
        /// fresh totals.
        /// </summary>
        private void CalcTtl(NorveTor.SQL.Connection connection)
        {
            // Computes the Grid Subtotal and the Invoice Total
            decimal decTtl = 0;  // Set grid subtotal to zero
            decimal decSub = 0;  // Set line subtotal to zero

            // Vendor rates in percent, filled only for the Accounting edition. In other editions
            // they stay 0 and only the Total column is computed.
            decimal vendorPST = 0;
            decimal vendorQST = 0;
            decimal vendorGST = 0;
            // When the rate lookup sets this, PST is charged on the line amount plus its GST
            // instead of on the bare amount.
            bool qstApplicable = false;

            //capture HST amount rather than GST amount
            decimal hstAmt = 0;
            // Running sum that is subtracted from the PST column total below, and shown in
            // Text1[36] when it is not zero.
            decimal hstTotal = 0;

            //catch the canada ledger taxes
            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Accounting)
            {
                //import GST/PST/HST/QST related stuff
                decimal taxCode;
                // The vendor box's numeric value is the key passed to
                // GetVendorCanadaSalesTaxRates.
                taxCode = MBString.Str_Num_Val(Text1[5].Text);
                BusinessLogic.CanadaSalesTax.GetVendorCanadaSalesTaxRates(connection, taxCode, out vendorGST, out vendorPST, out vendorQST, out qstApplicable);
            }
                
                // Calculate Subtotal, Item Taxes and Grid Subtotal
            for (int i = 1; i <= Grid1.Rows - 1; i++)
            {

                //Add sub taxable amount, GST, PST together and put into amount
                decSub = (MBString.Str_Num_Val(Grid1.get_TextMatrix(i, (int)GridColumn.Quantity)) * MBString.Str_Num_Val(Grid1.get_TextMatrix(i, (int)GridColumn.Price)));
                // Products under half a cent count as empty: the row's Total is cleared and adds
                // nothing to the subtotal. Example: quantity 1 at price 0.004 gives 0.004, which
                // fails the test.
                if (Math.Abs(decSub) > 0.004M)
                {
                    // The formatted Total written here is read back at the end of the loop, so the
                    // subtotal sums the formatted value rather than the raw product.
                    Grid1.set_TextMatrix(i, (int)GridColumn.Total, MBString.Str_Fmt_Cur(decSub));

                    if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Accounting)
                    {
                        // A row is taxed for a given tax only when its subject-to cell starts with
                        // Y. Any other text, blank included, leaves that tax column untouched.
                        bool gstSubjectTo = Grid1.get_TextMatrix(i, (int)GridColumn.IsSubjectToGST).StartsWith("Y");
                        bool pstSubjectTo = Grid1.get_TextMatrix(i, (int)GridColumn.IsSubjectToPST).StartsWith("Y");
                        bool hstSubjectTo = Grid1.get_TextMatrix(i, (int)GridColumn.IsSubjectToHST).StartsWith("Y");

                        decimal strGSTAmt = 0;
                       
                        if (gstSubjectTo)
                        {
                            // Rounded to cents with midpoints away from zero. Example: 3 x 12.50 =
                            // 37.50 at a 5% GST rate gives 1.875, stored as 1.88.
                            strGSTAmt = Math.Round((decSub * vendorGST) / 100, 2, MidpointRounding.AwayFromZero); // this number is now rounded.

                            Grid1.set_TextMatrix(i, (int)GridColumn.GSTAmount, strGSTAmt.ToString());
                        }

                        if (pstSubjectTo)
                        {
                            decimal strPSTAmt = 0;

                            // With QST, PST is charged on the line plus its rounded GST, and
                            // strGSTAmt is 0 when the row has no GST. Example: (37.50 + 1.88) x
                            // 9.975 / 100 = 3.928, stored as 3.93. Without QST, 37.50 x 7 / 100 =
                            // 2.625, stored as 2.63.
                            if (qstApplicable)
                            {
                                //PST combination product
                                strPSTAmt = Math.Round((decSub + strGSTAmt) * vendorPST / 100, 2, MidpointRounding.AwayFromZero); // this number is now rounded.
                            }
                            else
                            {
                                strPSTAmt = Math.Round(decSub * vendorPST / 100, 2, MidpointRounding.AwayFromZero); // this number is now rounded.
                            }

                            Grid1.set_TextMatrix(i, (int)GridColumn.PSTAmount, strPSTAmt.ToString());
                        }

                       if (hstSubjectTo)
                        {
                            decimal strHSTAmt = Math.Round(decSub * vendorQST / 100, 2, MidpointRounding.AwayFromZero);
                            Grid1.set_TextMatrix(i, (int)GridColumn.HSTAmount, strHSTAmt.ToString());

                            if (strHSTAmt != 0)
                            {
                                decimal hstRegAmt = Math.Round(decSub * hstAmt / 100, 2, MidpointRounding.AwayFromZero);

                                if (hstRegAmt != 0)
                                {
                                    Grid1.set_TextMatrix(i, (int)GridColumn.PSTAmount, MBString.Str_Fmt_Cur(hstRegAmt));
                                    hstTotal = hstTotal + hstRegAmt;
                                }
                            }
                        }
                    }

                }
                else
                {
                    // Clear value
                    Grid1.set_TextMatrix(i, (int)GridColumn.Total, "");
                }

                // Add line total to grid subtotal 
                decTtl = decTtl + MBString.Str_Num_Val(Grid1.get_TextMatrix(i, (int)GridColumn.Total));
            }


            //Calculate and display Invoice Total
            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Accounting)
            {
                // Grd_Ttl sums whole grid columns; invoice tax is the GST column plus the HST
                // column, and PST is kept apart as PSTCalc.
                decimal invoiceTaxTotal = GridManager.Grd_Ttl(Grid1, (int)GridColumn.GSTAmount) + GridManager.Grd_Ttl(Grid1, (int)GridColumn.HSTAmount);


                // The PST shown in Text1[37] is the PST column total less hstTotal. Save6_6_6
                // makes the same deduction with Text1[36] when it stores pstamt or qstamt.
                decimal PSTCalc = GridManager.Grd_Ttl(Grid1, (int)GridColumn.PSTAmount) - hstTotal;


                Text1[34].Text = MBString.Str_Fmt_Cur(invoiceTaxTotal);
                // Invoice total = subtotal + GST/HST + PST. Example: subtotal 37.50, GST 1.88 and
                // PST 2.63 give 42.01.
                Text1[35].Text = MBString.Str_Fmt_Cur(decTtl + invoiceTaxTotal + PSTCalc);
                Text1[37].Text = MBString.Str_Fmt_Cur(PSTCalc);

                if (hstTotal != 0)
                {
                    Text1[36].Text = MBString.Str_Fmt_Cur(hstTotal);
                }
                else
                {
                    Text1[36].Text = String.Empty;
                }
            }

            // Written in every edition. Clc_Tax and Save6_6_6 both read Text1[25] as the subtotal.
            Text1[25].Text = MBString.Str_Fmt_Cur(decTtl);  // Display grid subtotal
        }

        /// <summary>
        /// Reduces the shared toolbar to save, new, attachments and notes plus two separators. It
        /// then hooks click and hover handlers to each remaining ToolStripButton; separators are
        /// not buttons and get no handlers. Frm12_4_Load calls it once, since each call adds the
        /// handlers again.
        /// </summary>
        private void ConfigureToolBar()
        {
            mbToolBar1.RemoveAllCommandButtonsExcept(new string[]{"btnSave",
                "btnSaveSeparator",
                "btnNew",
                "btnFindSeparator",
                "btnAttachments",
                "btnNotes"});

            //Add handler for other buttons
            foreach (System.Windows.Forms.ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (item is System.Windows.Forms.ToolStripButton)
                {
                    item.Click += Btn_Cmd_Click;
                    item.MouseEnter += Btn_Cmd_MouseEnter;
                    item.MouseLeave += Btn_Cmd_MouseLeave;
                }
            }
        }

        /// <summary>
        /// Routes a toolbar button by its Name to the same handler its menu item uses, so toolbar
        /// and menu share one code path. Frm_Nxt_Tab runs first on every click, and a name not
        /// listed does nothing.
        /// </summary>
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);

            //Map to the old VB6 code...



            switch (((System.Windows.Forms.ToolStripButton)eventSender).Name)
            {
                case "btnSave":
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    break;
                case "btnNew":
                    Mnu_New665_Click(Mnu_New665, eventArgs);
                    break;
                case "btnAttachments":
                    Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
                    break;
                case "btnNotes":
                    Mnu_Notes_Click(Mnu_Notes, eventArgs);
                    break;
            }
        }

        /// <summary>
        /// Marks the pointer as over a toolbar button, so the focused text box's Leave handler
        /// skips its lookup when the click takes focus away.
        /// </summary>
        private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        /// <summary>
        /// The pointer left the button, so normal leave handling resumes.
        /// </summary>
        private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }
        #endregion
        /// <summary>
        /// Empties GlobalConstants.WndSql, then opens the grid lookup window through Grd_Wnd, which
        /// can mark the form changed through Changes.
        /// </summary>
        private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.WndSql = "";
            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
        }

        /// <summary>
        /// Finds the clicked button's position in Btn_Wnd and opens the lookup for the Text1 box at
        /// the same index; for example, Btn_Wnd[0] targets Text1[0].
        /// </summary>
        private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] arrayOfControls = Text1;
            System.Windows.Forms.Control[] arrayOfFormControls = Btn_Wnd;

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Wnd_Clk(arrayOfControls[Array.IndexOf(arrayOfFormControls, eventSender)], ref Changes);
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
        /// Any click on the hotlist check box marks the record changed. CheckStateChanged also
        /// calls this, so keyboard toggles count as edits too.
        /// </summary>
        private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Changes = -1;
        }

        private void Check1_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            Check1_Click(eventSender, eventArgs);
        }

        /// <summary>
        /// Frm_Cmb_Prs may rewrite or zero the key code. Zero marks the key handled so the box
        /// ignores it; otherwise the possibly changed character replaces the typed one.
        /// </summary>
        private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }


        /// <summary>
        /// Sets up the screen in a fixed order: status choices, the grid field map, the table name,
        /// the toolbar, the shared Frm_Frm_Lod setup, the default invoice date, the background cost
        /// forms, the supervisor-only menu, hidden columns and an empty grid. Changes is zeroed
        /// last so none of this setup counts as an edit.
        /// </summary>
        private void Frm12_4_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            int IX = 0;
            FrmSave = GlobalConstants.PmSave;



            // Only review and dispute are offered. Save6_6_6 stores Str_Num_Val of the chosen text
            // as the invoice status.
            StatComb[1].Items.Add("2 - Review");
            StatComb[1].Items.Add("3 - Dispute");

            //Tag is required for Find Functions

            Grid1.Tag = "mscfld.tkfprt,mscfld.dsc666,mscfld.alpnum,mscfld.unt666,mscfld.linqty,mscfld.invloc,mscfld.sernum,apivln.usrdf1,pcorln.linprc,pcorln.cstcde,pcorln.csttyp,pcorln.lgract,pcorln.subact,apivln.extttl,pcorln.gstsbj,apivln.gstamt,pcorln.pstsbj,apivln.pstamt,pcorln.hstsbj,apivln.hstamt";



            // acpinv is the table Save6_6_6 writes the invoice header to, and the one
            // IsDuplicateShippingNumber searches.
            ThsFle = "acpinv";

            // Captured before anything changes Text, so every later dynamic title starts from the
            // designer caption.
            formBasicCaption = this.Text;

            ConfigureToolBar();

            // Frm_Frm_Lod receives Changes by reference; this handler forces it back to 0 at the
            // end anyway.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
            // Redraw stays off while columns are collapsed and the grid cleared, and comes back on
            // after Grd_Clr_New.
            Grid1.Redraw = false;
            
            ImportantNotes.SetFonts();
            
            // The invoice date defaults to today, and its back colour is reset to the form colour.
            Text1[2].Text = ZalriRix.DateUtilities.MBDate.CurDte();
            Text1[2].BackColor = BackColor;



            // Vendor, job, phase, due date and discount date get the form colour, the same colour
            // Mnu_New665_Click restores when a field has no security.
            Text1[5].BackColor = BackColor;
            Text1[6].BackColor = BackColor;
            Text1[8].BackColor = BackColor;
            Text1[11].BackColor = BackColor;
            Text1[12].BackColor = BackColor;



            Btn_Wnd[5].Visible = false;
            Btn_Wnd[6].Visible = false;
            Btn_Wnd[8].Visible = false;
            Btn_Wnd[11].Visible = false;
            Btn_Wnd[12].Visible = false;

            // Each cost form is given this form's window handle and name and loaded in the
            // background before any save needs its grid. The captions name the receipt screen they
            // belong to.
            PoRcJb.mlngParentHandle = Handle.ToInt32();
            PoRcJb.mstrParentName = Name;
            PoRcJb.BackgroundLoad();
            PoRcJb.Text = "Purchase Order Receipts Job Costs";

            PoRcEq.mlngParentHandle = Handle.ToInt32();
            PoRcEq.mstrParentName = Name;
            PoRcEq.BackgroundLoad();
            PoRcEq.Text = "Purchase Order Receipts Equipment Costs";

            // Users who are not supervisors lose the View menu, and with it the security view
            // toggle.
            if (!BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            // Columns from 9 (Price) to the last are collapsed to zero width, and each column
            // number is recorded through Grd_View_Upd into UserTag1.
            for (IX = 9; IX <= Grid1.Cols - 1; IX++)
            {
                Grid1.set_ColWidth(IX, 0);
                Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, IX.ToString(), "-1");   // Set Mouse 'Re-Size' allowed
            }


            // Puts the current column on Part before Grd_Clr_New empties the grid and positions
            // the lookup button.
            Grid1.Col = 1;
            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
            // Clears the grid-sum label until cells are selected.
            StatusBar1.Items[1].Text = string.Empty;

            Grid1.Redraw = true;

            // Zeroed after every default is filled, so opening the screen never counts as an
            // unsaved change.
            Changes = 0;

            WindowState = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDefaultWindowState(this);
        }

        /// <summary>
        /// Convenience overload: runs the transaction overload in its own transaction on the given
        /// connection, commits it, and returns the same record number (0 when none).
        /// </summary>
        public decimal Fnd_Ord(NorveTor.SQL.Connection connection, int Sts)
        {
            decimal functionReturnValue = 0;

            using (RENBEREN.SQL.Transaction transaction = connection.BeginTransaction())
            {
                functionReturnValue = Fnd_Ord(transaction, Sts);
                transaction.Commit();
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Looks up the pchord record for the number in Text1[3] whose status is below Sts and
        /// returns its recnum. It returns 0 when the box is empty or nothing matches. Callers pass
        /// 5, so orders with status 5 or above, which Text1_Leave names Void and Master, are never
        /// found.
        /// </summary>
        public decimal Fnd_Ord(NorveTor.SQL.Transaction transaction, int Sts)
        {
            // Find purchase order to receive against
            decimal functionReturnValue = 0;
            //
            string Get_P_O_Num = String.Empty;
            string SelStt = String.Empty;
            string PO_Prs = String.Empty;
            // Get PO from invoice number if specified
            if (Text1[3].Text != "")
            {
                //Pad the number to ensure that it is right justified.
                PO_Prs = Text1[3].Text.Trim().Substring(0, System.Math.Min(Text1[3].Text.Trim().Length, 20)).ToUpper();
                PO_Prs = MBString.Str_Pad_Wrd(PO_Prs, 20, false);

                // Single quotes in the number are doubled so it can sit inside the quoted SQL
                // literal.
                SelStt = "Select recnum From pchord Where Ucase$(OrdNum) = '" + PO_Prs.Replace("'", "''") + " ' And Status < " + Sts.ToString();

                string[] SqlResult = new string[2];
                ZalriRix.DataAccess.RowData rowData = DataAccess.MiddleMan.ReadData(transaction, SelStt);
                System.Collections.Generic.List<string> allRecords = rowData.GetFieldData();

                // Only the first matching row is used. ConvertToStringArray yields fields from
                // index 1, so SqlResult[1] is recnum.
                if (allRecords.Count > 0)
                {
                    SqlResult = MBString.ConvertToStringArray(allRecords[0]);
                    functionReturnValue = MBString.Str_Num_Val(SqlResult[1]);
                }
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Adds sales tax in the SBE edition. It reads the order's tax district, totals the rates
        /// of up to five tax entities, taxes the flagged purchase order rows and appends a "Sales
        /// Tax" row to Grid1. It returns 0 on success or when no tax applies, -1 when ledger
        /// account LgrDed[22] is missing, and -2 after showing an error. AddLine becomes -1 when a
        /// row is appended, so Save6_6_6 can remove it if the save stops.
        /// </summary>
        public int Clc_Tax(NorveTor.SQL.Connection connection, ref int AddLine)
        {
            int function_return_value = 0;
            //Compute sales tax
            decimal TxbSbt = 0;
            int LnNum = 0;
            string SqlSrt = String.Empty;
            double PctRte = 0;
            decimal DrtEnt = 0;
            string EntLst = String.Empty;
            decimal T1ID = 0;
            decimal T2ID = 0;
            decimal T3ID = 0;
            decimal T4ID = 0;
            decimal T5ID = 0;

            //create new string
            string ChgOrd = String.Empty;

            try
            {
                // The order number is normalised as in Fnd_Ord and used as the pchord key for its
                // tax district.
                ChgOrd = Text1[3].Text.Trim().Substring(0, System.Math.Min(Text1[3].Text.Trim().Length, 20)).ToUpper();
                ChgOrd = MBString.Str_Pad_Wrd(ChgOrd, 20, false);

                decimal taxCode = (MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(connection, "pchord", "taxdst", ChgOrd, "ordnum")));


                // Text1[4] keeps the tax district. Text1[0] and GrsAmt are cleared so a repeated
                // save does not build on an earlier run's figures.
                Text1[4].Text = taxCode.ToString();
                Text1[0].Text = "";
                GrsAmt = 0;
                PctRte = 0;
                if (taxCode > 0)
                {
                    // A taxed order needs posting account LgrDed[22] to exist. Without it the
                    // method returns -1 before touching the grid, and Mnu_Save_Click explains why.
                    if (!DataAccess.MiddleMan.RecordExists(connection, "lgract", BusinessLogic.LedgerProps.LgrDed[22].ToString(), "recnum"))
                    {
                        function_return_value = -1;
                        return function_return_value;
                    }

                    // Determine tax types and total rate as summary of all types
                    EntLst = DataAccess.MiddleMan.GetField(connection, "taxdst", "entty1,entty2,entty3,entty4,entty5", taxCode.ToString(), "recnum");

                    // Each Str_Nxt_Str call on the ref EntLst yields the next tab-separated entity
                    // id, so the five reads walk entty1 to entty5 in order, and an id of 0 adds
                    // nothing. Example: entities with rates 5 and 2.5 give PctRte 7.5.
                    T1ID = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref EntLst, "\t"));
                    if (T1ID > 0) PctRte += (double)MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(connection, "taxent", "taxrt1", T1ID.ToString(), "recnum"));


                    T2ID = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref EntLst, "\t"));
                    if (T2ID > 0) PctRte += (double)MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(connection, "taxent", "taxrt1", T2ID.ToString(), "recnum"));

                    T3ID = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref EntLst, "\t"));
                    if (T3ID > 0) PctRte += (double)MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(connection, "taxent", "taxrt1", T3ID.ToString(), "recnum"));

                    T4ID = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref EntLst, "\t"));
                    if (T4ID > 0) PctRte += (double)MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(connection, "taxent", "taxrt1", T4ID.ToString(), "recnum"));

                    T5ID = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref EntLst, "\t"));
                    if (T5ID > 0) PctRte += (double)MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(connection, "taxent", "taxrt1", T5ID.ToString(), "recnum"));
                }

                // A total rate of zero, including when the order has no tax district, skips the
                // tax row and only refreshes the subtotal from the purchase order rows.
                if (PctRte != 0)
                {
                    // Only the first NumPOLines rows are summed. GrsAmt takes every row's Total,
                    // while TxbSbt takes only the rows listed in taxablePOLines.
                    while (LnNum < NumPOLines)
                    {
                        LnNum = LnNum + 1;
                        decimal subAmt = (MBString.Str_Num_Val(Grid1.get_TextMatrix(LnNum, (int)GridColumn.Total)));
                        GrsAmt = GrsAmt + subAmt;

                        if (taxablePOLines.Contains(LnNum))
                        {
                            TxbSbt = TxbSbt + subAmt;
                        }
                    }
                    //  Add tax to PO price
                    DrtEnt = MBNumber.Rnd_Num(Convert.ToDecimal(PctRte) * TxbSbt / 100, 2);

                    Text1[0].Text = DrtEnt.ToString();
                    // Text1[25] now holds the rows plus tax; for example, 200.00 of rows and 10.50
                    // of tax show 210.50.
                    Text1[25].Text = MBString.Str_Fmt_Cur(GrsAmt + DrtEnt);

                    //Set the new line to a new row 
                    var LstRcd = GridManager.Fnd_Lst(Grid1);
                    // The tax row goes right after the last used row. When that row is the grid's
                    // last, a new row is added first.
                    if (LstRcd == Grid1.Rows - 1) Grid1.AddItem("");

                    //We have found that sometimes we need to load the ledger values as the tax calc is looking at the WRONG posting accounts
                    //we need to review this code and be more descriptive with account numbers and load these values if necessary
                    ZalriRix.BusinessLogic.LedgerSetup.GetLedgerSetUp(connection,
                        ref ZalriRix.BusinessLogic.LedgerProps.LgrDed,
                        ref ZalriRix.BusinessLogic.LedgerProps.FiscalYearEnd,
                        ref ZalriRix.BusinessLogic.LedgerProps.DefaultPeriod,
                        ref ZalriRix.BusinessLogic.LedgerProps.VerifyPeriod,
                        ref ZalriRix.BusinessLogic.LedgerProps.LgrLow,
                        ref ZalriRix.BusinessLogic.LedgerProps.LgrHgh,
                        ref ZalriRix.BusinessLogic.LedgerProps.LowLgr,
                        ref ZalriRix.BusinessLogic.LedgerProps.HghLgr,
                        ref ZalriRix.BusinessLogic.LedgerProps.POTaxSub,
                        ref ZalriRix.BusinessLogic.LedgerProps.DirCostSub,
                        ref ZalriRix.BusinessLogic.LedgerProps.OvrCstSub,
                        ref ZalriRix.BusinessLogic.LedgerProps.RequireCostTypeOnExpenseAccount,
                        ref ZalriRix.BusinessLogic.LedgerProps.UseTaxPayable,
                        ref ZalriRix.BusinessLogic.LedgerProps.UseTaxWIP,
                        ref ZalriRix.BusinessLogic.LedgerProps.UseTaxDirectCost,
                        ref ZalriRix.BusinessLogic.LedgerProps.UseTaxOverheadCost,
                        ref ZalriRix.BusinessLogic.LedgerProps.UseTaxEquipmentCost,
                        ref ZalriRix.BusinessLogic.LedgerProps.RequireUseTaxExpensePostingAccounts );

                    // Builds one GridValue for every column of the new row. Columns without a
                    // case, such as the GST, PST and HST ones, get no CellText assigned.
                    MasterBuilder.UIManagement.GridManager.GridColumnValues values = null;
                    values = new MasterBuilder.UIManagement.GridManager.GridColumnValues();
                    values.GridValues = new System.Collections.Generic.List<MasterBuilder.UIManagement.GridManager.GridColumnValues.GridValue>();

                    for (int IX = 1; IX <= Grid1.Cols - 1; IX++)
                    {
                        MasterBuilder.UIManagement.GridManager.GridColumnValues.GridValue gridValue = new MasterBuilder.UIManagement.GridManager.GridColumnValues.GridValue();
                        gridValue.Column = IX;
                        gridValue.Row = LstRcd + 1;

                        switch (IX)
                        {
                            case (int)GridColumn.Part:
                                gridValue.CellText = string.Empty;
                                break;
                            case (int)GridColumn.Description:
                                gridValue.CellText = "Sales Tax";
                                break;
                            case (int)GridColumn.AlphaPart:
                                gridValue.CellText = string.Empty;
                                break;
                            case (int)GridColumn.Unit:
                                gridValue.CellText = string.Empty;
                                break;
                            // A negative tax gives quantity -1 with a positive price, so Quantity
                            // x Price still equals the signed tax in Total. Example: a tax of
                            // -3.25 becomes -1.0000 x 3.25.
                            case (int)GridColumn.Quantity:
                                if (DrtEnt < 0)
                                {
                                    gridValue.CellText = "-1.0000";
                                }
                                else 
                                {
                                    gridValue.CellText = "1.0000";
                                }
                                break;
                            case (int)GridColumn.Location:
                                gridValue.CellText = string.Empty;
                                break;
                            case (int)GridColumn.SerialNumber:
                                gridValue.CellText = string.Empty;
                                break;
                            case (int)GridColumn.UserDefined:
                                gridValue.CellText = string.Empty;
                                break;
                            case (int)GridColumn.Price:
                                gridValue.CellText = System.Math.Abs(DrtEnt).ToString();
                                break;             
                            case (int)GridColumn.CostCode:
                                gridValue.CellText = string.Empty;
                                break;
                            case (int)GridColumn.CostType:
                                gridValue.CellText = string.Empty;
                                break;
                            case (int)GridColumn.Account:
                                //If line being added has an expense account. Set it to the tax payable
                                //if line has any other account pass it along.
                                if (MBString.Str_Num_Val(Grid1.get_TextMatrix(1, (int)GridColumn.Account)) == BusinessLogic.LedgerProps.LgrDed[ 3 ])
                                {
                                    gridValue.CellText = BusinessLogic.LedgerProps.LgrDed[ 22 ].ToString();
                                }
                                else
                                {
                                    gridValue.CellText = Grid1.get_TextMatrix(1, (int)GridColumn.Account);
                                }
                                break;                     
                            case (int)GridColumn.Subaccount:
                                if (MBString.Str_Num_Val(Grid1.get_TextMatrix(1, (int)GridColumn.Account)) == BusinessLogic.LedgerProps.LgrDed[ 3 ])
                                {
                                    gridValue.CellText = BusinessLogic.LedgerProps.POTaxSub.ToString();
                                }
                                else
                                {
                                    //Pass expense subaccount along
                                    gridValue.CellText = Grid1.get_TextMatrix(1, (int)GridColumn.Subaccount);
                                }
                                break;                     
                            case (int)GridColumn.Total:
                                gridValue.CellText = DrtEnt.ToString();
                                break;
                        }

                        values.GridValues.Add(gridValue);
                    }

                    // Writes the collected cells into the row after the last used one.
                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Put(Grid1, LstRcd + 1, values, false);

                    // Tells the caller a row was appended. Save6_6_6's exit path then removes the
                    // last used row and resets this to 0.
                    AddLine = -1;
                }
                else
                {
                    // Without tax, the subtotal is just the sum of the purchase order rows'
                    // Totals.
                    while (LnNum < NumPOLines)
                    {
                        LnNum = LnNum + 1;
                        decimal subAmt = (MBString.Str_Num_Val(Grid1.get_TextMatrix(LnNum, (int)GridColumn.Total)));
                        GrsAmt = GrsAmt + subAmt;
                    }

                    Text1[25].Text = MBString.Str_Fmt_Cur(GrsAmt);
                }
            }
            catch (Exception ex)
            {
                // Any exception while reading rates or building the row is shown here and reported
                // as -2. Mnu_Save_Click then stops without a further message.
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to calculate the tax. Error information: " + ex.Message);
                function_return_value = -2;
                return function_return_value;
            }
            return 0;
        }

        /// <summary>
        /// Compares the open purchase order's lines with the grid before saving. It returns false
        /// when no open order is found or the user declines a warning. purchaseOrderMatchesInvoice
        /// turns false when any line's part or description differs, and Save6_6_6 then skips
        /// updating the order.
        /// </summary>
        private bool Vfy_Pch(NorveTor.SQL.Connection connection, ref bool purchaseOrderMatchesInvoice)
        {
            string GetFld = string.Empty;
            string PrtSct = string.Empty;
            string SqlSrt = string.Empty;
            string entrysPONumberTrimmed = string.Empty;
            string RitCst = string.Empty;
            string GrdSct = string.Empty;
            string Mgs1 = string.Empty;

            purchaseOrderMatchesInvoice = true;

            decimal Bln = 0;
            int IX = 0;
            string sqlResult = string.Empty;

            // Verifies the PO against the Grid
            PORec = Fnd_Ord(connection, 5);

            if (PORec > 0)
            {
                // Check matching lines
                SqlSrt = "Select linnum,prtnum,prtdsc,linqty,rcvdte,cancel From pcorln Where RecNum = " + PORec + " Order By pcorln.linnum";

                string[] Array_Renamed = new string[7];

                ZalriRix.DataAccess.RowData rowData = DataAccess.MiddleMan_Extensions.ReadData(connection, SqlSrt);
                System.Collections.Generic.List<string> allRecords = rowData.GetFieldData();

                // Each order line is matched to the grid row with the same line number; lines
                // beyond the grid's row count are skipped.
                foreach (string record in allRecords)
                {
                    Array_Renamed = MBString.ConvertToStringArray(record);
                    IX = (int)MBString.Str_Num_Val(Array_Renamed[1]);
                    if (IX <= Grid1.Rows - 1)
                    {
                        // Part numbers are compared as numbers and descriptions after trimming.
                        // Accepting the reminder moves on to the next line without the quantity
                        // check for this one.
                        if (MBString.Str_Num_Val(Grid1.get_TextMatrix(IX, (int)GridColumn.Part)) != MBString.Str_Num_Val(Array_Renamed[2]) || Grid1.get_TextMatrix(IX, (int)GridColumn.Description).Trim() != Array_Renamed[3].Trim())
                        {

                            //Record that the PO differ
                            purchaseOrderMatchesInvoice = false;

                            if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: Purchase order doesn't match invoice on line#" + IX + ". Do you want to save anyway? (Purchase order will NOT be updated!)", 36, "") == MBMessageBox.mbYes)
                            {
                                continue;
                            }
                            return false;
                        }

                        // Open balance = ordered - received - cancelled. Example: 10 ordered, 4
                        // received and 1 cancelled leave 5, so a grid quantity of 6 prompts.
                        Bln = MBString.Str_Num_Val(Array_Renamed[4]) - MBString.Str_Num_Val(Array_Renamed[5]) - MBString.Str_Num_Val(Array_Renamed[6]);
                        if (Bln < MBString.Str_Num_Val(Grid1.get_TextMatrix(IX, (int)GridColumn.Quantity)))
                        {
                            if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: Line#" + IX + " quantity exceeds PO balance.\n\nDo you want to save anyway?", 36, "") != MBMessageBox.mbYes)
                            {
                                return false;
                            }
                        }
                    }
                }
                return true; //successfully validated purchase order
            }
            return false;  //purchase order not found
        }


        /// <summary>
        /// Runs inside the save transaction. It adds the grid quantities to each matching pcorln
        /// line's received amount, writes the order's received value and remaining balance to
        /// pchord, and may set the order's status to 4, which Text1_Leave calls Closed. Save6_6_6
        /// calls it only when Vfy_Pch found every line matching.
        /// </summary>
        private void PostPurchaseOrderChanges(NorveTor.SQL.Transaction transaction)
        {
            string JobFld = "recnum,linnum,rcvdte,linprc,cancel,linqty";

            // Update Qty received and check for record cancellation
            // Check matching lines
            string SelStt;
            // Fields come back from index 1: [1] recnum, [2] linnum, [3] rcvdte, [4] linprc, [5]
            // cancel, [6] linqty.
            SelStt = "Select " + JobFld + " From pcorln Where RecNum = " + PORec + " Order By pcorln.linnum";



            string[] Array_Renamed = new string[7];
            ZalriRix.DataAccess.RowData rowData = DataAccess.MiddleMan_Extensions.ReadData(DataAccess.DatabaseConnection.singleton.Database, SelStt);
            System.Collections.Generic.List<string> allRecords = rowData.GetFieldData();

            bool records = false;

            int IX = 0;
            decimal ChgOrd = 0;
            decimal Bls = 0;
            decimal Amt = 0;

            bool funnyQuantity = false;

            string Fld = string.Empty;
            string PrtSct = string.Empty;
            string GrdSct = string.Empty;
            string RitCst = string.Empty;

            if (allRecords.Count > 0)
            {
                records = true;

                foreach (string record in allRecords)
                {
                    Array_Renamed = MBString.ConvertToStringArray(record);
                    IX = (int)MBString.Str_Num_Val(Array_Renamed[2]);
                    if (IX <= Grid1.Rows - 1)
                    {
                        // New received total = already received + quantity on this receipt.
                        // Example: 4 received and 6 entered give 10.
                        ChgOrd = MBString.Str_Num_Val(Array_Renamed[3]) + MBString.Str_Num_Val(Grid1.get_TextMatrix(IX, (int)GridColumn.Quantity));
                        //Check if the quantity received makes sense
                        if (MBString.Str_Num_Val(Array_Renamed[6]) - ChgOrd - MBString.Str_Num_Val(Array_Renamed[5]) != 0)
                        {
                            funnyQuantity = true;
                        }
                        // Amt accumulates the value received at the order's line price; Bls
                        // accumulates the value still open at the grid price. Each line is rounded
                        // to cents; for example, 10 x 2.50 adds 25.00 to Amt.
                        Amt = Amt + MBNumber.Rnd_Num(ChgOrd * MBString.Str_Num_Val(Array_Renamed[4]), 2);
                        Bls = Bls + MBNumber.Rnd_Num((MBString.Str_Num_Val(Array_Renamed[6]) - ChgOrd - MBString.Str_Num_Val(Array_Renamed[5])) * MBString.Str_Num_Val(Grid1.get_TextMatrix(IX, (int)GridColumn.Price)), 2);

                        // Dbs_Upd_Qry gets a query selecting this line's rcvdte, together with the
                        // new received total.
                        Fld = "Select rcvdte from pcorln where recnum = " + MBString.Str_Num_Val(Array_Renamed[1]) + " and linnum = " + MBString.Str_Num_Val(Array_Renamed[2]);
                        DataAccess.MiddleMan.Dbs_Upd_Qry(transaction, Fld, "rcvdte", ChgOrd.ToString());
                    }
                }
            }

            //Check if PO balance is less than 0
            if (Bls < 0)
            {
                Bls = 0;
            }

            //Update 'Received' and 'To Receive' quantities
            string maskedData = Amt.ToString() + "\t" + Bls.ToString();
            JobFld = "rcvdte\tpchbal";

            // pchord is updated only when the order had lines.
            if (records)
            {
                DataAccess.MiddleMan.IsUpdatedField(transaction, "pchord", JobFld, maskedData, PORec.ToString(), "Recnum", false);
            }

            // A balance under half a cent sets the order's status to 4, but only when the MscTbl
            // setting looked up here reads exactly True.
            if (Bls < 0.005M)
            {
                PrtSct = "M6M6M1AutCls";
                // The setting name is padded to 150 characters and upper-cased to form the dtanme
                // key.
                PrtSct = MBString.Str_Pad_Wrd(PrtSct, 150, false).ToUpper();
           
                GrdSct = DataAccess.MiddleMan.GetField(transaction, "MscTbl", "DtaLin", PrtSct, "dtanme");

                if (GrdSct == "True")
                {
                    DataAccess.MiddleMan.IsUpdatedField(transaction, "pchord", "status", "4", PORec.ToString(), "Recnum", false);
                }
            }

            // A second MscTbl setting sets status 4 when no matched line has anything left open,
            // whatever the money balance.
            if (!funnyQuantity)
            {
                PrtSct = "M6M6M1AutClsQuantitiesEqualZero";
                PrtSct = MBString.Str_Pad_Wrd(PrtSct, 150, false).ToUpper();

                RitCst = DataAccess.MiddleMan.GetField(transaction, "MscTbl", "DtaLin", PrtSct, "dtanme");

                if (RitCst == "True")
                {
                    DataAccess.MiddleMan.IsUpdatedField(transaction, "pchord", "status", "4", PORec.ToString(), "Recnum", false);
                }
            }
        }

        /// <summary>
        /// Verifies to make sure that the specified ShippingNumber does not conflict with
        /// and existing AP invoice ShippingNumber for the specified Vendor.
        /// </summary>
        /// <param name="Vnd"></param>
        /// <param name="shipNum"></param>
        /// <returns>Returns true if the ShippingNumber should be disallowed, false if it passes validation.</returns>
        private bool IsDuplicateShippingNumber(decimal Vnd, string shipNum)
        {
            bool retVal = false; //default to false, can save
            string sqlString = string.Empty;
            string findPayable = string.Empty;
            string[] Array_Renamed = new string[2];

            // Quotes in the shipping number are doubled for the SQL literal.
            sqlString = "Select recnum From acpinv Where vndnum = " + Vnd + " and Ucase$(shpnum) = '" + shipNum.ToUpper().Replace("'", "''") + " ' and status <> 5";

            ZalriRix.DataAccess.RowData rowData = DataAccess.MiddleMan_Extensions.ReadData(DataAccess.DatabaseConnection.singleton.Database, sqlString);
            System.Collections.Generic.List<string> allRecords = rowData.GetFieldData();

            if (allRecords.Count > 0)
            {
                Array_Renamed = MBString.ConvertToStringArray(allRecords[0]);
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. Matching shipping# on record " + Array_Renamed[1]);
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Validates and posts the receipt. Every failed check jumps to Save6_6_6_Exit, which
        /// resets the cursor and removes a sales tax row added by Clc_Tax. Only after all checks
        /// pass does one transaction write the order changes, ledger journal, job and equipment
        /// costs, acpinv header and apivln lines, vendor activity, inventory, attachments and
        /// alerts. After a commit the user may print a receipt, the form is cleared, and control
        /// returns before the exit label.
        /// </summary>
        public void Save6_6_6(ref int AddLine)
        {


            //When saving the PO invoice/receipt, open a new connection. This is both because we need a transaction, but also because we are commiting on this connection and it 
            //leads to some awkward errors if the commit happens somewhere in the FormMain connection. It seems to work better to tell SQL at the start that we are starting a transaction
            //instead of trying to join progressive transactions after they are already started.
            using (NorveTor.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string GetFld = string.Empty;
                string Act = string.Empty;
                decimal NumLgrRcd = 0;
                decimal LgrRec = 0;
                int JrnEdt = 0;
                string Swich = string.Empty;
                string Subact = string.Empty;
                decimal itmRec = 0;
                decimal jrnRec = 0;
                decimal jrnNum = 0;
                decimal EqpRec = 0;
                decimal JbRec = 0;
                string Mgs1 = String.Empty;
                int lastLine = 0;
                int idx = 0;

                decimal[] hiArray = new decimal[10];

                // There is nothing to post while the form is clean, so control falls through to
                // the exit label.
                if (Changes != 0)
                {
                    // Confirm data
                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;


                    GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[6].Text).ToString();


                    // Text still open in the in-cell editor is moved into the grid so the checks
                    // below see it.
                    if (Text2.Text != "")
                    {
                        string sAbcGrd = string.Empty;
                        sAbcGrd = Text2.Text;
                        Text2.Text = "";
                        Grid1.CtlText = sAbcGrd;
                    }

                    // A result of 0 from Frm_Vfy_Txt stops the save.
                    if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this, 0) == 0)
                    {
                        goto Save6_6_6_Exit;
                    }

                    // The A/P ledger account LgrDed[6] must exist; without it nothing is written.
                    if (!DataAccess.MiddleMan.RecordExists(connection, "lgract", BusinessLogic.LedgerProps.LgrDed[6].ToString(), "recnum"))
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save invoice. No ledger account found for A/P!");
                        goto Save6_6_6_Exit;
                    }

                    //only display warning msg if the invoice total (before taxes) is different from the last warning that was displayed & dismissed (ignored)
                    decimal invoiceGridTotalNoTaxes = GridManager.Grd_Ttl(Grid1, (int)GridColumn.Total) - MBString.Str_Num_Val(Text1[0].Text);
                    // Pre-tax total = grid Total column minus the sales tax in Text1[0]. Example:
                    // with POBal 1000, entering 1200 warns. Saving again at 1200 after passing the
                    // warning skips it, while 1250 checks again.
                    if (invoiceGridTotalNoTaxes > POBal && this.invoiceTotalAtLastPOWarningMessageIgrnored != invoiceGridTotalNoTaxes)
                    {
                        //this is like the case that they went past the PO, clicked Ok to go beyond it, then hit save & came up to this function, want to up them
                        string message = string.Empty;
                        // PORec is looked up again so the over-PO check uses the order number now
                        // in the box.
                        PORec = Fnd_Ord(connection, 5);
                        if (ZalriRix.MasterBuilder.Data.DBFunctions.InvoiceAmountOverPO(connection, MBString.Str_Num_Val(Text1[5].Text), false, invoiceGridTotalNoTaxes, PORec, POBal, out message, Text1[6].Text, Text1[8].Text))
                        {
                            //cancel the save, went too far over PO (considered "blocked")
                            goto Save6_6_6_Exit;
                        }
                        else
                        {
                            // A false result with a non-empty message means the user was warned
                            // but allowed through.
                            if (message.Length > 0)
                            {
                                //user has been warned already
                                invoiceTotalAtLastPOWarningMessageIgrnored = invoiceGridTotalNoTaxes;
                            }
                        }
                    }


                    // lastLine is the last used grid row; the line checks, the child records and
                    // the exit path all use it.
                    lastLine = GridManager.Fnd_Lst(Grid1);

                    // Verify lines for part number/serial number/location combo
                    for (idx = 1; idx <= lastLine; idx++)
                    {
                        // Rows without a part may not carry a serial number or a location.
                        if (Grid1.get_TextMatrix(idx, (int)GridColumn.Part) == "")
                        {
                            if (Grid1.get_TextMatrix(idx, (int)GridColumn.SerialNumber) != "")
                            {
                                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. Serial number not allowed on line#" + idx);
                                goto Save6_6_6_Exit;
                            }
                            else if (Grid1.get_TextMatrix(idx, (int)GridColumn.Location) != "")
                            {
                                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. Location not allowed on line#" + idx);
                                goto Save6_6_6_Exit;
                            }
                        }
                    }

                    // Discount available = GrsAmt x the vendor's dscrte / 100, rounded to cents;
                    // for example, 500.00 at 2% gives 10.00. Only Clc_Tax sets GrsAmt.
                    decimal recordDiscountPercentage = MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(connection, "actpay", "dscrte", MBString.Str_Num_Val(Text1[5].Text).ToString(), "recnum"));
                    decimal discountAvailable = MBNumber.Rnd_Num(GrsAmt * recordDiscountPercentage / 100, 2);

                    // A zero subtotal in Text1[25] cannot be saved.
                    if (System.Math.Abs(MBString.Str_Num_Val(Text1[25].Text)) == 0)
                    {

                        Mgs1 = "Unable to save receipt with no amount.";
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox(Mgs1, 64, "");
                        goto Save6_6_6_Exit;
                    }

                    int jobStatus = BusinessLogic.JobWarnings.GetJobSystemStatus(connection, MBString.Str_Num_Val(Text1[6].Text));
                    Mgs1 = "";
                    // Job statuses 1, 2, 5 and 6 prompt; any other status saves without asking.
                    switch (jobStatus)
                    {
                        case 1:
                            Mgs1 = "Reminder: This job has a bid system status.\n\n" + "Do you want to save this receipt anyway?";
                            break;
                        case 2:
                            Mgs1 = "Reminder: This job has a refused system status.\n\n" + "Do you want to save this receipt anyway?";
                            break;
                        case 5:
                            Mgs1 = "Reminder: This job has a completed system status.\n\n" + "Do you want to save this receipt anyway?";
                            break;
                        case 6:
                            Mgs1 = "Reminder: This job has a closed system status.\n\n" + "Do you want to save this receipt anyway?";
                            break;
                    }

                    // StsMsg suppresses the prompt after the first acceptance on this record.
                    if (Mgs1 != "" && StsMsg == 0)
                    {
                        if (ZalriRix.Messaging.MBMessageBox.mbMsgBox(Mgs1, 36, "") != MBMessageBox.mbYes)
                        {
                            goto Save6_6_6_Exit;
                        }
                        StsMsg = -1;
                    }

                    // Fld carries the shipping number, invoice date and source 13 into job and
                    // equipment cost posting and inventory history; the other slots stay null.
                    string[] Fld = new string[19];
                    Fld[2] = Text1[1].Text;
                    Fld[3] = Text1[2].Text;
                    Fld[7] = "13";

                    // Create ledger records
                    if (MasterBuilder.Posting.LedgerProcessor.Lgr_Mak_Grd(0, 13, 0, ref JbRec, ref EqpRec, ref jrnNum, ref jrnRec, ref itmRec, ref Subact, Grid1, ref Swich, JrnEdt, ref hiArray) != 0)
                    {
                        goto Save6_6_6_Exit;
                    }

                    //Verify costs
                    string shipNum = Text1[1].Text.Trim();

                    // The checks run left to right and stop at the first failure: duplicate
                    // shipping number, then job costs, then equipment costs.
                    if (IsDuplicateShippingNumber(MBString.Str_Num_Val(Text1[5].Text), shipNum)
                        || MasterBuilder.Posting.LedgerProcessor.Lgr_Vfy_Cst(connection, JbRec, jrnNum, itmRec, PoRcJb, -1, hiArray) != 0 
                        || MasterBuilder.Posting.LedgerProcessor.Lgr_Vfy_Eqc(connection, EqpRec, jrnRec, PoRcEq) != 0)
                    {
                        goto Save6_6_6_Exit;
                    }


                    bool purchaseOrderMatchesInvoice = false;
                    // Vfy_Pch decides both whether the save continues and whether the purchase
                    // order gets updated.
                    bool authorized = Vfy_Pch(connection, ref purchaseOrderMatchesInvoice);

                    if (!authorized)
                    {
                        goto Save6_6_6_Exit;
                    }

                    //Default for Period and Year
                    int Prd = ZalriRix.BusinessLogic.LedgerProps.DefaultPeriod;
                    int Yer = ZalriRix.BusinessLogic.PeriodHelper.GetCurrentFiscalYear(connection);

                    //option for changing ledger posting year/period dependant on date entered
                    if (GlobalConstants.UsePeriodSetFromDate)
                    {
                        // When the option is on, CanSetPostingPeriodFromDate may move the period
                        // and year to those of the invoice date; a false result stops the save.
                        int tmpPeriod = -1;
                        int tmpYear = -1;
                        bool postingFlag = false;
                        bool postingResult1 = false;
                        bool postingResult2 = false;
                        if (ZalriRix.MasterBuilder.UIManagement.FormManager.CanSetPostingPeriodFromDate(connection, Prd, Yer, Text1[2].Text, out tmpPeriod, out tmpYear, postingFlag, out postingResult1, out postingResult2))
                        {
                            if (tmpPeriod != Prd || tmpYear != Yer)
                            {
                                Prd = tmpPeriod;
                                Yer = tmpYear;
                            }
                        }
                        else
                        {
                            goto Save6_6_6_Exit;
                        }                        
                    }

                    // Every write below shares one transaction. An SQLException shows a message
                    // and jumps to the exit, leaving the transaction uncommitted.
                    try
                    {
                        //Save data - no undo possible
                        using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                        {

                            // The purchase order is updated only when every line matched; a
                            // mismatch the user accepted still saves the invoice.
                            if (purchaseOrderMatchesInvoice)
                            {
                                //Update PO Qty and PO-Update amounts accrued
                                PostPurchaseOrderChanges(transaction);
                            }

                            // Create ledger journal
                            GetFld = "trnnum" + "\t" + Text1[1].Text + "\t";
                            // The journal header is a tab-separated list of field-name and value
                            // pairs: transaction number from the shipping number, date,
                            // description, status 1, source 13, period, year, entry date, notes
                            // and user.
                            GetFld = GetFld + "trndte" + "\t" + Text1[2].Text + "\t";
                            GetFld = GetFld + "dscrpt" + "\t" + Text1[7].Text + "\t";
                            GetFld = GetFld + "status" + "\t" + "1" + "\t";
                            GetFld = GetFld + "srcnum" + "\t" + "13" + "\t";
                            GetFld = GetFld + "actprd" + "\t" + Prd + "\t";
                            GetFld = GetFld + "postyr" + "\t" + Yer + "\t";
                            GetFld = GetFld + "entdte" + "\t" + ZalriRix.DateUtilities.MBDate.CurDte() + "\t";
                            GetFld = GetFld + "ntetxt" + "\t" + Text1[33].Text + "\t";
                            GetFld = GetFld + "usrnme" + "\t" + GlobalConstants.CurUsr + "\t";

                            //prevMsg string is set by Dbs_Lgr_Rcd so we need to make sure it is a copy we create here.
                            string prevMsgCopy = String.Empty;


                            // Dbs_Lgr_Rcd returns the count that Dbs_Lgr_Grd uses and sets LgrRec.
                            // LgrRec is the journal record number later stored on the invoice and
                            // used in cost, inventory and alert posting.
                            NumLgrRcd = BusinessLogic.GL.Dbs_Lgr_Rcd(transaction, GetFld, ref LgrRec, out prevMsgCopy);
                            BusinessLogic.GL.Dbs_Lgr_Grd(transaction, prevMsgCopy, Subact, NumLgrRcd, Int32.Parse(Prd.ToString()), Int32.Parse(Yer.ToString()), BusinessLogic.LedgerProps.LgrDed);
                            Act = Text1[5].Text;

                            decimal vendorID = MBString.Str_Num_Val(Act);

                            // Update job costs
                            //Create the lgract, lgrexp, lgrinv, invloc, pcohst, and pcowip table updates.
                            ZalriRix.MasterBuilder.UIManagement.MBGrid jobGrid = ZalriRix.MasterBuilder.UIManagement.FormManager.GetMBGridFromForm(PoRcJb);
                            // Job cost lines come from the grid of PoRcJb, which Lgr_Cst_Pch
                            // prepared and Lgr_Vfy_Cst checked.
                            MasterBuilder.Posting.LedgerProcessor.Lgr_Job_Cst(transaction, 1, LgrRec, vendorID, Fld, jobGrid, Int32.Parse(Prd.ToString()), Int32.Parse(Yer.ToString()));

                            // Update equipment costs
                            //Create the eqpwip and eqphst equipment table updates.
                            ZalriRix.MasterBuilder.UIManagement.MBGrid eqpGrid = ZalriRix.MasterBuilder.UIManagement.FormManager.GetMBGridFromForm(PoRcEq);
                            // Equipment cost lines come from PoRcEq's grid, which Lgr_Vfy_Eqc
                            // checked before the transaction.
                            MasterBuilder.Posting.LedgerProcessor.Lgr_Eqp_Cst(transaction, 1, LgrRec, vendorID, Fld, eqpGrid, Int32.Parse(Prd.ToString()), Int32.Parse(Yer.ToString()));

                            // The vendor's tax code decides below whether PST totals are stored as
                            // pstamt or qstamt. QST needs a code above 0 that has a QST paid
                            // account.
                            int taxCode = ZalriRix.BusinessLogic.CanadaSalesTax.GetVendorTaxCode(transaction, MBString.Str_Num_Val(Text1[5].Text));
                            bool qstApplicable = false;
                            if (taxCode > 0)
                            {
                                qstApplicable = ZalriRix.BusinessLogic.CanadaSalesTax.CanadaTaxCodeHasQSTPaidAccount(transaction, taxCode);
                            }

                            // Header fields for acpinv. Values are stored as the text shown on the
                            // form unless passed through Str_Num_Val first.
                            System.Collections.Generic.List<ZalriRix.DataAccess.RecordDataInfo> recordValues = new System.Collections.Generic.List<ZalriRix.DataAccess.RecordDataInfo>();
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("invnum", Text1[1].Text));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("pchord", Text1[3].Text));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("vndnum", MBString.Str_Num_Val(Text1[5].Text).ToString()));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("jobnum", MBString.Str_Num_Val(Text1[6].Text).ToString()));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("phsnum", MBString.Str_Num_Val(Text1[8].Text).ToString()));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("dscrpt", Text1[7].Text));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("invdte", Text1[2].Text));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("duedte", Text1[11].Text));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("dscdte", Text1[12].Text));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("invtyp", "1"));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("status", MBString.Str_Num_Val(this.StatComb[1].Text).ToString()));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("usrdf1", Text1[17].Text));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("usrdf2", Text1[18].Text));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("dscavl", discountAvailable.ToString()));
                            //Add amounts as invoice total
                            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.SBE)
                            {
                                recordValues.Add(new SMB.DataAccess.RecordDataInfo("invttl", Text1[25].Text));
                                recordValues.Add(new SMB.DataAccess.RecordDataInfo("invbal", Text1[25].Text));
                                recordValues.Add(new SMB.DataAccess.RecordDataInfo("invnet", Text1[25].Text));
                            }
                            else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Accounting)
                            {
                                recordValues.Add(new SMB.DataAccess.RecordDataInfo("invttl", Text1[35].Text));
                                recordValues.Add(new SMB.DataAccess.RecordDataInfo("invbal", Text1[35].Text));
                            }
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("actper", Prd.ToString()));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("entdte", ZalriRix.DateUtilities.MBDate.CurDte()));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("lgrrec", LgrRec.ToString()));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("usrnme", GlobalConstants.CurUsr));
                            // CheckState converts to 0 for unchecked, 1 for checked and 2 for
                            // indeterminate.
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("hotlst", System.Convert.ToInt32(this.Check1[3].CheckState).ToString()));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("shpnum", Text1[1].Text));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("ntetxt", Text1[33].Text));
                            decimal recordGSTTotal = GridManager.Grd_Ttl(Grid1, (int)GridColumn.GSTAmount);
                            decimal recordPSTTotal = GridManager.Grd_Ttl(Grid1, (int)GridColumn.PSTAmount);
                            decimal recordHSTTotal = GridManager.Grd_Ttl(Grid1, (int)GridColumn.HSTAmount);
                            decimal recordPurchaseHSTTotal = MBString.Str_Num_Val(Text1[36].Text);
                            // PST is stored net of Text1[36], matching the PST that CalcTtl
                            // showed.
                            recordPSTTotal = recordPSTTotal - recordPurchaseHSTTotal;
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("subttl", Text1[25].Text));

                            // Without QST: pstamt = PST, invamt = subtotal + PST, slstax =
                            // GST/HST. With QST: qstamt = PST, invamt = subtotal, slstax = GST/HST
                            // + PST. Example with subtotal 100, GST 5 and PST 7: invamt 107 and
                            // slstax 5 without QST, or 100 and 12 with it.
                            if (!qstApplicable)
                            {
                                recordValues.Add(new SMB.DataAccess.RecordDataInfo("pstamt", recordPSTTotal.ToString()));
                                recordValues.Add(new SMB.DataAccess.RecordDataInfo("invamt", (MBString.Str_Num_Val(Text1[25].Text) + recordPSTTotal).ToString()));
                                recordValues.Add(new SMB.DataAccess.RecordDataInfo("slstax", Text1[34].Text));
                            }
                            else
                            {
                                recordValues.Add(new SMB.DataAccess.RecordDataInfo("qstamt", recordPSTTotal.ToString()));
                                recordValues.Add(new SMB.DataAccess.RecordDataInfo("invamt", MBString.Str_Num_Val(Text1[25].Text).ToString()));
                                recordValues.Add(new SMB.DataAccess.RecordDataInfo("slstax", (MBString.Str_Num_Val(Text1[34].Text) + recordPSTTotal).ToString()));
                            }

                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("gstamt", recordGSTTotal.ToString()));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("hstamt", recordHSTTotal.ToString()));

                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("postyr", Yer.ToString()));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("taxcde", taxCode.ToString()));
                            recordValues.Add(new SMB.DataAccess.RecordDataInfo("rcpamt", recordPurchaseHSTTotal.ToString()));
                            string parentIdRef = string.Empty;
                            // AddNewParentRecord returns the new invoice number and an id
                            // reference that each child line must carry to link back to it.
                            decimal recNum = DataAccess.MiddleMan.AddNewParentRecord(transaction, "acpinv", recordValues, out parentIdRef);

                            // Update PO
                            string NewTxt = recNum.ToString();


                            // One apivln child per row from 1 to lastLine, so blank rows inside
                            // that range are saved too.
                            for (int Idx = 1; Idx <= lastLine; Idx++)
                            {
                                //We are committing different records to different tables. As such, we need to pass a record from these tables that are 'related' so that they can be 
                                //relinked when committed to the sql database. this is done through the ID_REF associated with each item. We build a table of these references for 'child' records. 

                                System.Collections.Generic.List<ZalriRix.DataAccess.RecordDataInfo> childRecordValues = new System.Collections.Generic.List<ZalriRix.DataAccess.RecordDataInfo>();
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("_idref", parentIdRef));
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("recnum", NewTxt));
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("linnum", Idx.ToString()));
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("prtnum", Grid1.get_TextMatrix(Idx, (int)GridColumn.Part)));
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("prtdsc", Grid1.get_TextMatrix(Idx, (int)GridColumn.Description)));
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("alpnum", Grid1.get_TextMatrix(Idx, (int)GridColumn.AlphaPart)));
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("untdsc", Grid1.get_TextMatrix(Idx, (int)GridColumn.Unit)));
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("linqty", Grid1.get_TextMatrix(Idx,  (int)GridColumn.Quantity)));
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("linprc", Grid1.get_TextMatrix(Idx, (int)GridColumn.Price)));
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("extttl", Grid1.get_TextMatrix(Idx, (int)GridColumn.Total)));
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("invamt", Grid1.get_TextMatrix(Idx, (int)GridColumn.Total)));
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("taxcde", taxCode.ToString()));
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("gstamt", Grid1.get_TextMatrix(Idx, (int)GridColumn.GSTAmount)));
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("pstamt", Grid1.get_TextMatrix(Idx, (int)GridColumn.PSTAmount)));
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("hstamt", Grid1.get_TextMatrix(Idx, (int)GridColumn.HSTAmount)));

                                // Account, subaccount and location are saved only for part lines
                                // or for lines not posted to LgrDed[3]; a partless LgrDed[3] line
                                // is saved without them.
                                if (MBString.Str_Num_Val(Grid1.get_TextMatrix(Idx, (int)GridColumn.Part)) != 0 || 
                                    MBString.Str_Num_Val(Grid1.get_TextMatrix(Idx, (int)GridColumn.Account)) != BusinessLogic.LedgerProps.LgrDed[3])

                                {
                                    childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("actnum", Grid1.get_TextMatrix(Idx, (int)GridColumn.Account)));
                                    childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("subact", Grid1.get_TextMatrix(Idx, (int)GridColumn.Subaccount)));
                                    childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("invloc", Grid1.get_TextMatrix(Idx, (int)GridColumn.Location)));
                                }

                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("sernum", Grid1.get_TextMatrix(Idx, (int)GridColumn.SerialNumber)));
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("usrdf1", Grid1.get_TextMatrix(Idx, (int)GridColumn.UserDefined)));
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("gstsbj", Grid1.get_TextMatrix(Idx, (int)GridColumn.IsSubjectToGST)));
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("pstsbj", Grid1.get_TextMatrix(Idx, (int)GridColumn.IsSubjectToPST)));
                                childRecordValues.Add(new SMB.DataAccess.RecordDataInfo("hstsbj", Grid1.get_TextMatrix(Idx, (int)GridColumn.IsSubjectToHST)));
                                
                                DataAccess.MiddleMan.AddNewChildRecord(transaction, "apivln", childRecordValues);
                               
                            }

                            // Update vendor activity
                            BusinessLogic.GL.Upd_Vnd_Act(transaction, MBString.Str_Num_Val(Text1[5].Text), MBString.Str_Num_Val(Text1[25].Text), Yer);

                            // Inventory moves and history use Swich from Lgr_Mak_Grd with the new
                            // LgrRec and invoice number; Fld[2] and Fld[3] supply the shipping
                            // number and date.
                            BusinessLogic.InventoryProcessor.Mov_Inv(transaction, false, 13, LgrRec, Swich, Text1[2].Text, Int32.Parse(Prd.ToString()));
                            BusinessLogic.InventoryProcessor.Inv_Hst(transaction, Swich, recNum, LgrRec, 13, Fld[2], Fld[3], Int32.Parse(Prd.ToString()), Int32.Parse(Yer.ToString()));



                            // Attachments are bound to the vendor and the new invoice number and
                            // saved in the same transaction, so they commit or fail with the
                            // invoice.
                            _dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[5].Text), recNum);
                            _dropMan.Save(transaction);
                           


                            System.Collections.Generic.Dictionary<int, string> badJobCosts, badPhases;


                            badJobCosts = new System.Collections.Generic.Dictionary<int, string>();
                            badPhases = new System.Collections.Generic.Dictionary<int, string>();


                            //recompile the newly posted bad costs



                            PoRcJb._parentHasPOSubcontract = true;
                            // The budget check and the over-PO alert run only when someone
                            // subscribes to those alerts.
                            if (ZalriRix.ReportManager.ProgramAlertManager.JobCostVerificationSubscribersExist(transaction))
                            {
                                PoRcJb.JobCostBudgetVerification(transaction, LgrRec, ref badJobCosts, ref badPhases);
                            }

                            string message = string.Empty;
                            if (ZalriRix.ReportManager.ProgramAlertManager.InvoiceOverPOSubscribersExist(transaction))
                            {
                                // Here InvoiceAmountOverPO runs with true as its third argument,
                                // and its message fills APInvoiceOverPOInfo on the alert.
                                PORec = Fnd_Ord(transaction, 5);
                                ZalriRix.MasterBuilder.Data.DBFunctions.InvoiceAmountOverPO(transaction, MBString.Str_Num_Val(Text1[5].Text), true, invoiceGridTotalNoTaxes, PORec, POBal, out message, Text1[6].Text, Text1[8].Text);
                            }

                            // One alert covers both findings, keyed to the new invoice number and
                            // source 13.
                            if (badPhases.Count > 0 || message.Length > 0)
                            {

                                ZalriRix.ReportManager.ProgramAlertManager.ProgramAlert alert = 
                                    ZalriRix.ReportManager.ProgramAlertManager.InitializeAlert();
                                alert.RecordNumber = recNum;
                                alert.TransactionSource = 13;
                                alert.TransactionEnteredBy = GlobalConstants.CurUsr;
                                alert.DrillTable = "acpinv";
                                alert.JobCostNoBudget = badPhases.Count > 0;
                                alert.JobCostNoBudgetList = badPhases;
                                alert.APInvoiceOverPOInfo = message;
                                alert.APInvoiceVendor = MBString.Str_Num_Val(Text1[5].Text);
                                alert.APInvoiceJob = MBString.Str_Num_Val(Text1[6].Text);
                                ZalriRix.ReportManager.ProgramAlertManager.SendProgamAlerts(transaction, alert);                                
                            }
                            
                            // After Commit the form is marked clean, and any messages gathered on
                            // the transaction are shown in a scrolling box.
                            transaction.Commit();

                            // The form is marked clean once the transaction is committed.
                            Changes = 0;

                            if (transaction.HasMessages()) 
                            {
                                //Display any messages (ProgramAlerts, etc) that have built up in the transaction
                                using (ZalriRix.Messaging.ScrollableMessage mb = new ZalriRix.Messaging.ScrollableMessage(
                                    ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                {
                                    mb.Show(transaction.CreateConcatenatedMessage(), 
                                        ZalriRix.Messaging.ScrollableMessage.MsgBoxIcon.Information, 
                                        ZalriRix.Messaging.ScrollableMessage.MsgBoxButtons.YesNo, 
                                        ZalriRix.Messaging.ScrollableMessage.MsgBoxDefaultButton.Ok);
                                }
                            }
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException Exc)
                    {
                        ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(Exc.Message);
                        goto Save6_6_6_Exit;
                    }


                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    //Ask whether to print or not

                    if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("The record has been saved.\n\nDo you want to print a receipt?", 36, "") == MBMessageBox.mbYes)
                    {
                        //Set receipt data string
                        ZalriRix.ReportManager.GlobalValues.PORcptDta = Text1[1].Text + "\t";
                        // The receipt data holds the header fields, tab-separated (shipping
                        // number, due date, order, vendor, job), then each used grid row as six
                        // tab-separated fields ending in a carriage return. It is built before
                        // Mnu_New665_Click clears the fields it reads.
                        ZalriRix.ReportManager.GlobalValues.PORcptDta = ZalriRix.ReportManager.GlobalValues.PORcptDta + Text1[11].Text + "\t";
                        ZalriRix.ReportManager.GlobalValues.PORcptDta = ZalriRix.ReportManager.GlobalValues.PORcptDta + Text1[3].Text + "\t";
                        ZalriRix.ReportManager.GlobalValues.PORcptDta = ZalriRix.ReportManager.GlobalValues.PORcptDta + Text1[5].Text + "\t";
                        ZalriRix.ReportManager.GlobalValues.PORcptDta = ZalriRix.ReportManager.GlobalValues.PORcptDta + Text1[6].Text + "\t";

                        for (int Idx = 1; Idx <= GridManager.Fnd_Lst(Grid1); Idx++)
                        {
                            ZalriRix.ReportManager.GlobalValues.PORcptDta = ZalriRix.ReportManager.GlobalValues.PORcptDta + Grid1.get_TextMatrix(Idx, (int)GridColumn.Part) + "\t" + Grid1.get_TextMatrix(Idx, (int)GridColumn.Description) + "\t" + Grid1.get_TextMatrix(Idx, (int)GridColumn.Unit) + "\t" + Grid1.get_TextMatrix(Idx, (int)GridColumn.Quantity) + "\t" + Grid1.get_TextMatrix(Idx, (int)GridColumn.Location) + "\t" + Grid1.get_TextMatrix(Idx, (int)GridColumn.SerialNumber) + "\r";
                        }

                        // The form is cleared before the report form opens modally, with Changes
                        // already 0.
                        Mnu_New665_Click(Mnu_New665, new System.EventArgs());

                        //Print interface
                        GlobalConstants.RptMn1 = 12;
                        GlobalConstants.RptMn2 = 4;
                        GlobalConstants.RptMn3 = 0;

                        MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(MasterBuilder.Forms.Common.ReportPrinting.DefInstance, System.Convert.ToInt32(Modal));
                        //If no, return to clear form
                    }
                    else
                    {
                        Mnu_New665_Click(Mnu_New665, new System.EventArgs());
                    }
                    return;
                }

            // Every failed check lands here. The cursor is restored, and when Clc_Tax appended a
            // tax row, the last used row is removed and Grd_Ren is called, so the next save
            // recomputes tax from the order rows alone.
            Save6_6_6_Exit:
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                //Remove the sales tax line that was added for this save attempt
                if (AddLine == -1)
                {
                    lastLine = GridManager.Fnd_Lst(Grid1);
                    Grid1.RemoveItem(lastLine);
                    GridManager.Grd_Ren(Grid1, 1);
                    AddLine = 0;
                }
            }
        }

        /// <summary>
        /// Only user, shutdown and task manager closes prompt. Cancel keeps the form open; Yes
        /// saves and keeps the form open if Changes is still non-zero afterwards; any other answer
        /// closes without saving.
        /// </summary>
        private void Frm12_4_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {
            System.Windows.Forms.CloseReason UnloadMode = eventArgs.CloseReason;

            switch (UnloadMode)
            {
                case System.Windows.Forms.CloseReason.WindowsShutDown:
                case System.Windows.Forms.CloseReason.UserClosing:
                case System.Windows.Forms.CloseReason.TaskManagerClosing:

                    switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes))
                    {
                        case (int)System.Windows.Forms.DialogResult.Cancel:
                            eventArgs.Cancel = true;
                            break;
                        case (int)System.Windows.Forms.DialogResult.Yes:
                            Mnu_Save_Click(Mnu_Save, eventArgs);
                            if (Changes == 0)
                            {
                                return;
                            }
                            eventArgs.Cancel = true;
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Grid redraw is paused while the editor and lookup button are repositioned, and the title
        /// is rebuilt from formBasicCaption for the new width.
        /// </summary>
        private void Frm12_4_Resize(System.Object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Redraw = false;
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            Grid1.Redraw = true;
            Text = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        /// <summary>
        /// Releases the context menu and drop manager and closes both background cost forms.
        /// Nulling them makes Mnu_New665_Click skip clearing them.
        /// </summary>
        private void Frm12_4_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            popup.Dispose();
            _dropMan.Dispose();

            //ensure that these are closed and disposed, sometimes the grcoll form is a passive background event handler
            //so they need to be verified to be closed / disposed.
            PoRcJb.Close();
            PoRcEq.Close();
            PoRcJb = null;
            PoRcEq = null;

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Unl_Glb(this);
        }

        /// <summary>
        /// Sorts on the double-clicked header, then clears any multi-cell selection and repaints
        /// the current row and header.
        /// </summary>
        private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            bool sorted = false;
            GridManager.Grd_Srt(Grid1, false, ref sorted);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        /// <summary>
        /// Double-click on a cell is handed to Grd_Dbc with the in-cell editor.
        /// </summary>
        private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid1, Text2);
        }



        /// <summary>
        /// After a column resize, the lookup button and editor are realigned with the current cell.
        /// </summary>
        private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }

        /// <summary>
        /// Mouse-down is handed to Grd_Mse_Dwn, which may show the pop-up menu; TextPop and popup
        /// are updated by reference.
        /// </summary>
        private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, "4,6,8,9,10", ref TextPop, new System.Drawing.Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        /// <summary>
        /// Shows the sum of the selected cells in the second status label.
        /// </summary>
        private void Grid1_MultiCellSelectionChanged(System.Object Sender, System.EventArgs e)
        {
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        /// <summary>
        /// Scrolling keeps the editor and lookup button over the current cell.
        /// </summary>
        private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }

        private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Gfc(Grid1);
        }

        /// <summary>
        /// Delete beeps before the key reaches Grd_Dwn, which can set Changes. In security view the
        /// indicator then follows the current cell.
        /// </summary>
        private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int Nxt = 0;

            if (eventArgs.KeyData == System.Windows.Forms.Keys.Delete)
            {
                System.Media.SystemSounds.Beep.Play();
            }

            GridManager.Grd_Dwn(ref Nxt, -1, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);

            if (IsShowingSecurity)
                MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(Grid1);

        }
        /// <summary>
        /// Typing in the grid goes to Grd_Prs, which can mark the form changed through Changes.
        /// </summary>
        private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
        }

        /// <summary>
        /// Leaving a cell is finished by Grd_Lvc.
        /// </summary>
        private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Lvc(Grid1);
        }

        private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
        }

        /// <summary>
        /// After the current cell moves, the editor and lookup button follow it and the
        /// selected-cell sum is refreshed.
        /// </summary>
        private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, true);
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        /// <summary>
        /// Maps the sender back to its Check1 slot for Frm_Cmb_Gfc.
        /// </summary>
        private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[] arrayOfControls = Check1;
            System.Windows.Forms.Control[] arrayOfFormControls = Check1;

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(arrayOfControls[Array.IndexOf(arrayOfFormControls, eventSender)]);
        }

        /// <summary>
        /// Key handling for the check box goes to Frm_Chk_Dwn; in security view the indicator
        /// follows the box.
        /// </summary>
        private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[] arrayOfControls = Check1;
            System.Windows.Forms.Control[] arrayOfFormControls = Check1;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Chk_Dwn(arrayOfControls[Array.IndexOf(arrayOfFormControls, eventSender)], KeyCode);
            if (IsShowingSecurity)
            {
                ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[] arrayOfControlsTemp = Check1;
                System.Windows.Forms.Control[] arrayOfFormControlsTemp = Check1;

                ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(arrayOfControlsTemp[Array.IndexOf(arrayOfFormControlsTemp, eventSender)]);
            }
        }

        /// <summary>
        /// Opens the help topic given by the form's HelpContextID through a HelpManager disposed
        /// straight afterwards.
        /// </summary>
        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (HelpViewer.HelpManager _pluginManager = new HelpViewer.HelpManager(HelpViewer.HelpSystem.RalviZo, MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            {
                _pluginManager.ShowHelp(HelpContextID);
            }
        }

        /// <summary>
        /// The chosen item's index in Mnu_Pop picks the action: 0 opens the lookup, 1 sends F6, and
        /// any other goes to Grd_Btn. Focus is then restored using TextPop.
        /// </summary>
        public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Refresh();
            int Index = Array.IndexOf(Mnu_Pop, eventSender);
            switch (Index)
            {
                case 0:
                    GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;
                case 1:
                    System.Windows.Forms.SendKeys.Send("{F6}");
                    break;
                default:
                    GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    break;
            }
            GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
        }

        /// <summary>
        /// When the in-cell editor has focus, undo goes through Grd_Ctl; anywhere else Ctrl+Z is
        /// sent to the focused control.
        /// </summary>
        public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (this.ActiveControl.Name.ToUpper() == "TEXT2")
            {
                GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
            }
            else
            {
                System.Windows.Forms.SendKeys.Send("^Z");
            }
        }

        /// <summary>
        /// Same save prompt as closing. Cancel stays; Yes saves and stays when the save did not
        /// finish; any other answer closes the form.
        /// </summary>
        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes))
            {
                case (int)System.Windows.Forms.DialogResult.Cancel:
                    return;
                case (int)System.Windows.Forms.DialogResult.Yes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }

            Close();
        }

        /// <summary>
        /// Prompts to save like Exit, then clears the form, attachments, notes pop-up and grid,
        /// restores today's date and field colours, clears the background cost forms and resets the
        /// per-record state. Focus ends in the purchase order box.
        /// </summary>
        public void Mnu_New665_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes))
            {
                case (int)System.Windows.Forms.DialogResult.Cancel:
                    return;
                case (int)System.Windows.Forms.DialogResult.Yes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }

            Grid1.Redraw = false;
            MasterBuilder.UIManagement.FormManager.Frm_Clr_Frm(this, ref Changes);
            _dropMan.ClearAll();
            this.ImportantNotes.Visible = false;
            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
            Grid1.Redraw = true;
            Text1[2].Text = ZalriRix.DateUtilities.MBDate.CurDte();
            // A field with security gets the security colour; otherwise it gets the form colour.
            Text1[2].BackColor = Text1[2].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[2].FindForm().BackColor;
            Text1[5].Text = "";
            Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[5].FindForm().BackColor;
            Text1[6].Text = "";
            Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[6].FindForm().BackColor;
            Text1[8].Text = "";
            Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[8].FindForm().BackColor;
            Text1[11].Text = "";
            Text1[11].BackColor = Text1[11].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[11].FindForm().BackColor;
            Text1[12].Text = "";
            Text1[12].BackColor = Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[12].FindForm().BackColor;

            // PoRcJb is null after the form has closed; both cost forms are cleared together.
            if (this.PoRcJb != null)
            {
                MasterBuilder.UIManagement.FormManager.Frm_Clr_Frm(this.PoRcJb, ref Changes);
                MasterBuilder.UIManagement.FormManager.Frm_Clr_Frm(this.PoRcEq, ref Changes);
            }
            
       


            // Per-record state: over-PO memory, job status prompt, dirty flag, order row count,
            // gross amount and taxable rows.
            invoiceTotalAtLastPOWarningMessageIgrnored = 0;
            StsMsg = 0;
            Changes = 0;
            NumPOLines = 0;
            GrsAmt = 0;
            this.taxablePOLines.Clear();
            MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[3]);
        }

        /// <summary>
        /// Keeps the notes as they were before editing, so DisplayImportantNote can compare the old
        /// and new text.
        /// </summary>
        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            var existingNotes = Text1[33].Text;
            MasterBuilder.UIManagement.FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(existingNotes);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        /// <summary>
        /// Entry point for every save. It stops at once when Sec_Msg reports true for this user and
        /// FrmSave. Otherwise it refreshes totals, adds SBE sales tax, prepares job costs when
        /// edits are pending and a job is entered, and then calls Save6_6_6 with AddLine.
        /// </summary>
        public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal id = 0;
                decimal ord = 0;
                int AddLine = 0;

                if (MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
                {
                    return;
                }

                // CalcTtl runs first so Clc_Tax and Save6_6_6 read current row totals.
                CalcTtl(connection);
                AddLine = 0;


                if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.SBE)
                {
                    // Tax is added only for SBE. Results -1 and -2 stop before Save6_6_6; only -1
                    // needs a message here, because Clc_Tax already showed its error for -2.
                    int rtn = Clc_Tax(connection, ref AddLine);
                    if (rtn == -1)
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save invoice. No ledger account found for posting PO sales tax.\n\nSolution: Have a company administrator add PO Sales Tax account to option 1-8.");
                        return;
                    }
                    else if (rtn == -2)
                    {
                        return;
                    }
                }

                // Job costs are prepared only when something changed and a job is entered; ord and
                // id are passed as 0.
                if (Changes == -1 && Text1[6].Text != "")
                {
                    if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.SBE)
                    {
                        MasterBuilder.Posting.LedgerProcessor.Lgr_Cst_Pch(connection, Grid1, PoRcJb, Text1[8].Text, Text1[7].Text, Text1[3].Text, Text1[6].Text, ord, id, (int)GridColumn.Account, (int)GridColumn.Total, 0);
                    }
                    else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Accounting)
                    {
                        int taxCode = ZalriRix.BusinessLogic.CanadaSalesTax.GetVendorTaxCode(connection, MBString.Str_Num_Val(Text1[5].Text));
                        bool has_QST_Tax_Account = false;
                        if (taxCode > 0)
                        {
                            has_QST_Tax_Account = ZalriRix.BusinessLogic.CanadaSalesTax.CanadaTaxCodeHasQSTPaidAccount(connection, taxCode);
                        }

                        // With a QST paid account, 0 is passed as the last argument, as in SBE;
                        // without one, the PST column number is passed.
                        if (has_QST_Tax_Account)  //Canada product edition
                        {
                            MasterBuilder.Posting.LedgerProcessor.Lgr_Cst_Pch(connection, Grid1, PoRcJb, Text1[8].Text, Text1[7].Text, Text1[3].Text, Text1[6].Text, ord, id, (int)GridColumn.Account, (int)GridColumn.Total, 0);
                        }
                        else
                        {
                            MasterBuilder.Posting.LedgerProcessor.Lgr_Cst_Pch(connection, Grid1, PoRcJb, Text1[8].Text, Text1[7].Text, Text1[3].Text, Text1[6].Text, ord, id, (int)GridColumn.Account, (int)GridColumn.Total, (int)GridColumn.PSTAmount);
                        }
                    }
                }

                // AddLine tells Save6_6_6 whether a tax row was appended, so a failed save can
                // remove it.
                Save6_6_6(ref AddLine);
            }


        }

        #region StatComb
        /// <summary>
        /// Any click or selection change on the status box marks the record changed.
        /// </summary>
        private void StatComb_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Changes = -1;
        }

        private void StatComb_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            StatComb_Click(eventSender, eventArgs);
        }

        /// <summary>
        /// Entering the status box rewrites the first status label: the text between its
        /// parentheses is replaced by the choices, with " - " shortened to "-". Example: "Status
        /// (x)" becomes "Status (2-Review, 3-Dispute)".
        /// </summary>
        private void StatComb_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[] arrayOfControls = StatComb;
            System.Windows.Forms.Control[] arrayOfFormControls = StatComb;

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(arrayOfControls[Array.IndexOf(arrayOfFormControls, eventSender)]);

            arrayOfFormControls = StatComb;

            if (Array.IndexOf(arrayOfFormControls, eventSender) == 1)
            {
                var existingText = StatusBar1.Items[0].Text;
                var start = existingText.Substring(0, existingText.IndexOf("(") + 1);
                var end = existingText.Substring(existingText.IndexOf(")"));

                var replacedText = string.Empty;

                for (var i = 0; i < StatComb[1].Items.Count; i++)
                {
                    replacedText += StatComb[1].Items[i].ToString().Replace(" - ", "-");
                    if (i < StatComb[1].Items.Count - 1)
                    {
                        replacedText += ", ";
                    }
                }

                StatusBar1.Items[0].Text = start + replacedText + end;
            }
        }

        /// <summary>
        /// In security view every key except F7 is swallowed. Otherwise Frm_Cmb_Dwn handles the
        /// key, and the security indicator follows the box.
        /// </summary>
        private void StatComb_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            if (IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
            ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[] arrayOfControls = StatComb;
            System.Windows.Forms.Control[] arrayOfFormControls = StatComb;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Dwn(arrayOfControls[Array.IndexOf(arrayOfFormControls, eventSender)], ref KeyCode);
            if (IsShowingSecurity)
            {
                ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[] arrayOfControlsTemp = StatComb;
                System.Windows.Forms.Control[] arrayOfFormControlsTemp = StatComb;

                ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(arrayOfControlsTemp[Array.IndexOf(arrayOfFormControlsTemp, eventSender)]);
            }
        }

        /// <summary>
        /// Frm_Cmb_Prs may rewrite or zero the key; zero marks it handled.
        /// </summary>
        private void StatComb_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
        #endregion


        #region Text1

        /// <summary>
        /// WndSrc is 1 while the purchase order box has focus and 0 for the other boxes. LstFcs
        /// resets, and Frm_Txt_Gfc updates Changes through a ref local that aliases the field.
        /// </summary>
        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            System.Windows.Forms.Control[] arrayOfFormControls = Text1;
            if (Array.IndexOf(arrayOfFormControls, eventSender) == 3)
            {
                GlobalConstants.WndSrc = 1;
            }
            else
            {
                GlobalConstants.WndSrc = 0;
            }
            LstFcs = 0;

            ref int localChanges = ref Changes;

            ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] arrayOfControls = Text1;
            arrayOfFormControls = Text1;

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Gfc(ref localChanges, arrayOfControls[Array.IndexOf(arrayOfFormControls, eventSender)]);
        }
        /// <summary>
        /// Shift is KeyData's modifier bits divided down: 1 for Shift, 2 for Control, 4 for Alt.
        /// Example: Ctrl+S is 0x20053, which gives 2.
        /// </summary>
        private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            var KeyCode = (int)eventArgs.KeyCode;
            var Shift = (int)eventArgs.KeyData / 0x10000;

            // In security view every key except F7 is swallowed before any field handling.
            if (IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            LstFcs = 0;

            ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] arrayOfControls = Text1;
            System.Windows.Forms.Control[] arrayOfFormControls = Text1;

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Key_Dwn(arrayOfControls[Array.IndexOf(arrayOfFormControls, eventSender)], KeyCode, Shift, ref Changes);
            if (IsShowingSecurity)
            {
                ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] arrayOfControlsTemp = Text1;
                System.Windows.Forms.Control[] arrayOfFormControlsTemp = Text1;

                ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(arrayOfControlsTemp[Array.IndexOf(arrayOfFormControlsTemp, eventSender)]);
            }
        }

        /// <summary>
        /// Frm_Txt_Lng may change or zero the key and set Changes; zero marks the key handled.
        /// </summary>
        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            ref int localChanges = ref Changes;

            ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] arrayOfControls = Text1;
            System.Windows.Forms.Control[] arrayOfFormControls = Text1;

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lng(ref localChanges, ref KeyAscii, arrayOfControls[Array.IndexOf(arrayOfFormControls, eventSender)]);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Runs when any Text1 box loses focus. It skips everything after a toolbar or lookup
        /// button click (LstFcs -1), updates JobAct when the phase box is left, and lets
        /// Frm_Txt_Lfc finish the field. When the purchase order box is left holding a number, it
        /// loads the order: header, vendor terms, job, phase, open lines and default accounts. The
        /// form-specific parts act only when this form is the active window.
        /// </summary>
        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            int TxtIdx = 0;

            // Index of leaved data on the form
            string Lks = String.Empty;
            string Vnd = String.Empty;
            decimal openQty = 0;
            decimal ord = 0;
            int AddLine = 0;
            string BilCst = String.Empty;

            string TrmDte = String.Empty;
            string DueDte = String.Empty;
            string DscDte = String.Empty;
            string PayTrm = String.Empty;
            string JbeNme = String.Empty;
            string PhsTrm = String.Empty;
            string PhsVht = String.Empty;
            string LocNme = String.Empty;

            string SelStt = string.Empty;


            // Toolbar and lookup buttons set -1 on MouseEnter; it is used up once here.
            if (LstFcs == -1)
            {
                LstFcs = 0;
                return;
            }

            if (LstFcs == 0)
            {
                if (System.Windows.Forms.Form.ActiveForm != null)
                {
                    ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] arrayOfControlsTemp = Text1;
                    System.Windows.Forms.Control[] arrayOfFormControlsTemp = Text1;

                    // This check compares window captions, so it holds only when this form is the
                    // active window.
                    if (arrayOfControlsTemp[Array.IndexOf(arrayOfFormControlsTemp, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
                    {
                        arrayOfFormControlsTemp = Text1;

                        // Leaving the phase box publishes the job number from Text1[6].
                        if (Array.IndexOf(arrayOfFormControlsTemp, eventSender) == 8)
                        {
                            GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[6].Text).ToString();
                        }
                    }
                }

                System.Windows.Forms.Control[] arrayOfFormControls = Text1;

                ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] arrayOfControls = Text1;
                arrayOfFormControls = Text1;

                TxtIdx = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lfc(arrayOfControls[Array.IndexOf(arrayOfFormControls, eventSender)]);

                if (System.Windows.Forms.Form.ActiveForm != null)
                {
                    ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] arrayOfControlsTemp = Text1;
                    System.Windows.Forms.Control[] arrayOfFormControlsTemp = Text1;

                    if (arrayOfControlsTemp[Array.IndexOf(arrayOfFormControlsTemp, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
                    {
                        arrayOfFormControlsTemp = Text1;

                        if (Array.IndexOf(arrayOfFormControlsTemp, eventSender) == 3 && Text1[3].Text != "")
                        {

                            // The lookup runs only while the box's colour differs from the form's.
                            // Once an order loads, the colour is set back below, so leaving the
                            // box again does not reload it.
                            if (!Text1[3].BackColor.Equals(Text1[3].FindForm().BackColor))
                            {

                                using (RENBEREN.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    //Pad the string as needed to ensure that it is right justified.
                                    string ordNum = MBString.Str_Pad_Wrd(Text1[3].Text, 20, false);

                                    //Has to be a purchase order and not a quote or change order
                                    SelStt = DataAccess.MiddleMan.GetField(connection, "pchord", "recnum,status", ordNum, "OrdNum");
                                    // A record number of 0 means no order: the user is told and
                                    // focus returns to the box.
                                    ord = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref SelStt, "\t"));
                                    if (ord == 0)
                                    {
                                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Purchase order not found.");
                                        MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[3]);
                                        return;
                                    }

                                    //Check Status
                                    int Status = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref SelStt, "\t"));

                                    // Statuses 4 (Closed), 5 (Void) and 6 (Master) cannot be
                                    // received against, so the box is emptied and refocused;
                                    // statuses up to 3 continue. A status above 6 shows no name.
                                    if (Status > 3)
                                    {
                                        string statusAsText = String.Empty;
                                        switch (Status)
                                        {
                                            case 4:
                                                statusAsText = "Closed";
                                                break;
                                            case 5:
                                                statusAsText = "Void";
                                                break;
                                            case 6:
                                                statusAsText = "Master";
                                                break;
                                        }
                                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("The Status on the Purchase Order you selected is " + statusAsText + " and cannot be received against.");
                                        Text1[3].Text = "";
                                        MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[3]);
                                        return;
                                    }

                                    Text1[3].BackColor = Text1[3].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[3].FindForm().BackColor;

                                    // Get PO data
                                    BilCst = DataAccess.MiddleMan.GetField(connection, "pchord", "vndnum,jobnum,phsnum,dscrpt,pchbal", ord.ToString(), "recnum");
                                    // Values arrive tab-separated in field order: vendor, job,
                                    // phase, description and balance.
                                    Vnd = MBString.Str_Nxt_Str(1, ref BilCst, "\t");
                                    Lks = MBString.Str_Nxt_Str(1, ref BilCst, "\t");
                                    PhsVht = MBString.Str_Nxt_Str(1, ref BilCst, "\t");
                                    Text1[7].Text = MBString.Str_Nxt_Str(1, ref BilCst, "\t");
                                    POBal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref BilCst, "\t"));

                                    if (Vnd != "")
                                    {
                                        //Get vendor payment terms
                                        BilCst = DataAccess.MiddleMan.GetField(connection, "actpay", "vndnme", Vnd, "recnum");
                                        // The vendor box shows "number - name"; later code passes
                                        // this text to Str_Num_Val.
                                        Text1[5].Text = Vnd + " - " + BilCst;

                                        TrmDte = Text1[2].Text;
                                        PayTrm = DataAccess.MiddleMan.GetField(connection, "actpay", "duedte,dscdte", Vnd, "recnum");

                                        // Due and discount terms are read in pairs until PayTrm is
                                        // empty, so the last pair wins.
                                        while (PayTrm.Length > 0)
                                        {
                                            DueDte = MBString.Str_Nxt_Str(1, ref PayTrm, "\t");
                                            DscDte = MBString.Str_Nxt_Str(1, ref PayTrm, "\t");
                                        }

                                        //Use PO payment terms if any
                                        JbeNme = DataAccess.MiddleMan.GetField(connection, "pchord", "ordtrm", ord.ToString(), "recnum");

                                        // The order's own term replaces the vendor's due term; the
                                        // discount term stays the vendor's.
                                        if (JbeNme != "")
                                        {
                                            DueDte = JbeNme;
                                        }

                                        // Due and discount dates are computed from the invoice
                                        // date and the terms; an empty result falls back to today.
                                        Text1[11].Text = MBDate.Dte_New_Trm(TrmDte, DueDte);
                                        Text1[12].Text = MBDate.Dte_New_Trm(TrmDte, DscDte);

                                        if (Text1[11].Text.Trim() == "")
                                        {
                                            Text1[11].Text = ZalriRix.DateUtilities.MBDate.CurDte();
                                        }
                                        if (Text1[12].Text.Trim() == "")
                                        {
                                            Text1[12].Text = ZalriRix.DateUtilities.MBDate.CurDte();
                                        }

                                        // Loading an order counts as an edit.
                                        Changes = -1;

                                        if (Lks != "")
                                        {
                                            //Check job
                                            JbeNme = DataAccess.MiddleMan.GetField(connection, "actrec", "jobnme", Lks, "recnum");
                                            Text1[6].Text = Lks + " - " + JbeNme;
                                        }

                                        if (PhsVht != "")
                                        {
                                            // Phase names are looked up by phase number and job
                                            // number together.
                                            System.Collections.Generic.Dictionary<string, string> where = new System.Collections.Generic.Dictionary<string, string>();
                                            where.Add("phsnum", PhsVht);
                                            where.Add("recnum", Lks);
                                            PhsTrm = DataAccess.MiddleMan.GetField(connection, "jobphs", "phsnme", where);

                                            Text1[8].Text = PhsVht.Trim() + " - " + PhsTrm;
                                        }
                                    }

                                    //Retrieve PO lines

                                    string QryStr = "Select prtnum,prtdsc,alpnum,untdsc,linqty,rcvdte,cancel,invloc,linprc,cstcde,csttyp,lgract,subact,gstsbj,pstsbj,hstsbj,taxabl From pcorln Where RecNum = " + ord.ToString() + " Order By pcorln.linnum";
                                    // Fields 1-17: prtnum, prtdsc, alpnum, untdsc, linqty, rcvdte,
                                    // cancel, invloc, linprc, cstcde, csttyp, lgract, subact,
                                    // gstsbj, pstsbj, hstsbj, taxabl.
                                    string[] SqlResult = new string[18];

                                    ZalriRix.DataAccess.RowData rowData = DataAccess.MiddleMan_Extensions.ReadData(connection, QryStr);
                                    System.Collections.Generic.List<string> allRecords = rowData.GetFieldData();

                                    // State left from any earlier order is dropped before the new
                                    // lines are counted.
                                    taxablePOLines.Clear();
                                    NumPOLines = 0;
                                    MasterBuilder.UIManagement.GridManager.GridColumnValues values = null;
                                    if (allRecords.Count > 0)
                                    {
                                        values = new MasterBuilder.UIManagement.GridManager.GridColumnValues();
                                        values.GridValues = new System.Collections.Generic.List<MasterBuilder.UIManagement.GridManager.GridColumnValues.GridValue>();
                                    }

                                    int count = 0;
                                    foreach(string record in allRecords)
                                    {
                                        SqlResult = MBString.ConvertToStringArray(record);

                                        count = count + 1;
                                        // Row numbers start at 1 and follow the query's linnum
                                        // order, so grid row N holds the Nth order line.
                                        ZalriRix.MasterBuilder.UIManagement.GridManager.AddBlankRowToList(Grid1, count, ref values.GridValues);
                                        ZalriRix.MasterBuilder.UIManagement.GridManager.SetGridCellText(count, (int)GridColumn.Part, SqlResult[1], ref values.GridValues);
                                        ZalriRix.MasterBuilder.UIManagement.GridManager.SetGridCellText(count, (int)GridColumn.Description, SqlResult[2], ref values.GridValues);
                                        ZalriRix.MasterBuilder.UIManagement.GridManager.SetGridCellText(count, (int)GridColumn.AlphaPart, SqlResult[3], ref values.GridValues);

                                        ZalriRix.MasterBuilder.UIManagement.GridManager.SetGridCellText(count, (int)GridColumn.Unit, SqlResult[4], ref values.GridValues);

                                        // Quantity offered = ordered - received - cancelled, shown
                                        // with four decimals and thousands separators. Example:
                                        // 1234.5 shows as 1,234.5000; a fully received line leaves
                                        // Quantity blank.
                                        openQty = MBString.Str_Num_Val(SqlResult[5]) - MBString.Str_Num_Val(SqlResult[6]) - MBString.Str_Num_Val(SqlResult[7]);
                                        if (openQty != 0)
                                        {
                                            ZalriRix.MasterBuilder.UIManagement.GridManager.SetGridCellText(count, (int)GridColumn.Quantity, openQty.ToString("###,###,##0.0000"), ref values.GridValues);
                                        }

                                        // A location number gets its name appended, as in "3 -
                                        // name".
                                        if (SqlResult[8] != "")
                                        {
                                            LocNme = DataAccess.MiddleMan.GetField(connection, "invloc", "locnme", SqlResult[8], "recnum");
                                            ZalriRix.MasterBuilder.UIManagement.GridManager.SetGridCellText(count, (int)GridColumn.Location, SqlResult[8] + " - " + LocNme, ref values.GridValues);
                                        }

                                        ZalriRix.MasterBuilder.UIManagement.GridManager.SetGridCellText(count, (int)GridColumn.Price, SqlResult[9], ref values.GridValues);
                                        ZalriRix.MasterBuilder.UIManagement.GridManager.SetGridCellText(count, (int)GridColumn.IsSubjectToGST, SqlResult[14], ref values.GridValues);
                                        ZalriRix.MasterBuilder.UIManagement.GridManager.SetGridCellText(count, (int)GridColumn.IsSubjectToPST, SqlResult[15], ref values.GridValues);
                                        ZalriRix.MasterBuilder.UIManagement.GridManager.SetGridCellText(count, (int)GridColumn.IsSubjectToHST, SqlResult[16], ref values.GridValues);

                                        ZalriRix.MasterBuilder.UIManagement.GridManager.SetGridCellText(count, (int)GridColumn.CostCode, SqlResult[10], ref values.GridValues); 
                                        ZalriRix.MasterBuilder.UIManagement.GridManager.SetGridCellText(count, (int)GridColumn.CostType, SqlResult[11], ref values.GridValues);
                                        ZalriRix.MasterBuilder.UIManagement.GridManager.SetGridCellText(count, (int)GridColumn.Account, SqlResult[12], ref values.GridValues);
                                        ZalriRix.MasterBuilder.UIManagement.GridManager.SetGridCellText(count, (int)GridColumn.Subaccount, SqlResult[13], ref values.GridValues);
                                        NumPOLines = NumPOLines + 1;
                                        // A taxabl value of Y records this line's row number for
                                        // Clc_Tax.
                                        if (SqlResult[17].ToUpper() == "Y")
                                        {
                                            taxablePOLines.Add(NumPOLines);
                                        }
                                    }

                                    // All loaded cells are put into the grid from row 1 in one
                                    // call.
                                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Put(Grid1, 1, values, true);
                                    values = null;



                                    // Populate Payable Codes (PO Codes are different Codes)
                                    BilCst = DataAccess.MiddleMan.GetField(connection, "actpay", "lgrdft", Vnd, "recnum");

                                    // Rows with a description but no account take the vendor's
                                    // default account lgrdft. When the vendor has no default,
                                    // AddLine -1 leads to the warning and the clearing below.
                                    for (int IX = 1; IX <= MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1); IX++)
                                    {
                                        if (Grid1.get_TextMatrix(IX, (int)GridColumn.Account) == "" && Grid1.get_TextMatrix(IX, (int)GridColumn.Description).Length > 0)
                                        {
                                            // Populate Default Ledger Account
                                            if (BilCst == "")
                                            {
                                                AddLine = -1;

                                            }
                                            else
                                            {
                                                // Keep Default
                                                Grid1.set_TextMatrix(IX, (int)GridColumn.Account, BilCst);
                                            }
                                        }

                                        // An equipment account on any row stops the load. Changes
                                        // is zeroed before Mnu_New665_Click, whose save prompt
                                        // depends on Changes.
                                        if (Grid1.get_TextMatrix(IX, (int)GridColumn.Account).Trim() != "")
                                        {
                                            //Get account type -> 14 is Equipment
                                            int acctType = (int)MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(connection, "lgract", "acttyp", MBString.Str_Num_Val(Grid1.get_TextMatrix(IX, (int)GridColumn.Account)).ToString(), "recnum"));
                                            if (acctType == 14)
                                            {
                                                //Equipment is not allowed on this screen.
                                                LocNme = MasterBuilder.UIManagement.FormManager.Frm_Get_Field_Description(Text1[3].DataField);
                                                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to continue. This " + LocNme + " contains equipment expense accounts. Enter this Purchase Order Receipt on screen 4-2 Payable " + "Invoices/Credits.");
                                                Changes = 0;
                                                Mnu_New665_Click(Mnu_New665, eventArgs);
                                                return;
                                            }
                                        }
                                    }

                                    // Any text left in the in-cell editor is dropped after the
                                    // grid reload.
                                    Text2.Text = "";

                                    if (AddLine == -1)
                                    {
                                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Warning: You will be unable to continue. No default" + " ledger account found for the vendor!");
                                        Changes = 0;
                                        Mnu_New665_Click(Mnu_New665, eventArgs);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Each change in the in-cell editor is passed on to Grd_Tbc.
            GridManager.Grd_Tbc(Grid1, Text2);
        }

        private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Entering the editor hands focus handling to Grd_Fcs.
            GridManager.Grd_Fcs(Grid1, Text2);
        }

        private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Editor keys go to Grt_Dwn, which may set Changes.
            GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
        }

        /// <summary>
        /// Each keypress in the in-cell editor opens its own connection for Grd_Prt, which may
        /// rewrite or cancel the key and set Changes; zero marks the key handled.
        /// </summary>
        private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                int KeyAscii = eventArgs.KeyChar;
                GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
        }

        /// <summary>
        /// While this form is still the active window, leaving the editor also runs the grid's
        /// cell-leave logic. Grt_Lfc then finishes, and the editor is hidden.
        /// </summary>
        private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Change grid cell
            if (System.Windows.Forms.Form.ActiveForm != null && Text == System.Windows.Forms.Form.ActiveForm.Text)
            {
                Grid1_LeaveCell(Grid1, eventArgs);
            }
            GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
            Text2.Visible = false;
        }

        private void Text2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            // MouseButtons values 0x100000, 0x200000 and 0x400000 divided by 0x100000 give 1, 2
            // and 4 for left, right and middle.
            int Button = (int)eventArgs.Button / 0x100000;
            GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, "4,6,8,9,10", ref TextPop);
        }

        /// <summary>
        /// Files accepted by the drop manager light up the attachments button and mark the record
        /// changed.
        /// </summary>
        private void Frm12_4_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (_dropMan.StoreFiles(e))
            {
                MasterBuilder.UIManagement.FormManager.Frm_Load_Attachment_Button(true, this);
                Changes = -1;
            }
        }

        private void Frm12_4_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // The drop manager decides the drag effect shown while files hover over the form.
            _dropMan.SetEffect(ref e);
        }

        /// <summary>
        /// Opens the shared attachments form on this form's drop manager. Changes made there mark
        /// the record dirty, and the button shows whether any undeleted attachments remain.
        /// </summary>
        private void Mnu_Attachments_Click(object sender, EventArgs e)
        {
            bool attachmentsFound = false;
            _dropMan.UpdateParentOwner(0, 0, "");
            ZalriRix.MasterBuilder.Forms.Common.Attachments.DefInstance.SetDropManager(_dropMan);
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Attachments.DefInstance, 1);
            if (_dropMan.Changes)
            {
                Changes = -1;
            }

            if (_dropMan.HasUndeletedItems())
            {
                attachmentsFound = true;
            }

            MasterBuilder.UIManagement.FormManager.Frm_Load_Attachment_Button(attachmentsFound, this);
        }

        /// <summary>
        /// Sets the fitted title and loads attachments for actpay with record 0 and the shipping
        /// number in Text1[1].
        /// </summary>
        private void Frm12_4_Shown(object sender, EventArgs e)
        {
            Text = MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
            _dropMan.Populate("actpay", 0, ThsFle, 0, Text1[1].Text, "PO Receipt");
        }

        /// <summary>
        /// When the notes pop-up closes while it had focus, focus moves on to the next control.
        /// </summary>
        private void ImportantNotes_VisibleChanged(object sender, System.EventArgs e)
        {
            if (!this.ImportantNotes.Visible && this.focusOnImportantNotes)
            {
                MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
            }
        }


        /// <summary>
        /// Hides the pop-up when there are no notes, or when GetImportantNotes finds nothing in the
        /// current and earlier notes; otherwise it sets the pop-up's text.
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "")
        {
            if (String.IsNullOrEmpty(this.Text1[33].Text))
            {
                this.ImportantNotes.Visible = false;
                return;
            }
            var noteText = MBString.GetImportantNotes(Text1[33].Text, existingNotes);

            if (!String.IsNullOrEmpty(noteText))
            {
                this.ImportantNotes.SetText(noteText);
            }
            else
            {
                this.ImportantNotes.Visible = false;
            }
        }

        /// <summary>
        /// Set by ProcessCmdKey on each command key: true when the notes pop-up is the active
        /// control.
        /// </summary>
        private bool focusOnImportantNotes = false;


        /// <summary>
        /// Return or Escape while the notes pop-up shows hides it and consumes the key; every other
        /// key goes to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            this.focusOnImportantNotes = this.ActiveControl == this.ImportantNotes;

            if (this.ImportantNotes.Visible)
            {
                if (keyData == System.Windows.Forms.Keys.Return || keyData == System.Windows.Forms.Keys.Escape)
                {
                    this.ImportantNotes.Visible = false;
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// A Checked value of true means security view is being turned on. Unsaved changes must
        /// first be saved (and stay saved) or discarded; otherwise the toggle is undone. Then the
        /// indicators are set. Turning the view off clears the indicators and starts a new record.
        /// </summary>
        private void Mnu_ViewSecurity_Click(object sender, System.EventArgs eventArgs)
        {
            if (Mnu_ViewSecurity.Checked)
            {
                //if there are changes on this form we need to prompt the user to save.
                if (Changes != 0)
                {
                    char chrBullet = Convert.ToChar(8226);
                    var message = "This record contains unsaved changes. Do you want to save" +
                        " these changes before viewing security?\n\n" +
                        "   " + chrBullet + " Click Yes to save your changes.\n   " +
                        chrBullet + " Click No to discard your changes.\n   " +
                        chrBullet + " Click Cancel to return to the record without viewing security.";

                    DialogResult saveChangesResult = (DialogResult)ZalriRix.Messaging.MBMessageBox.mbMsgBox(message, 3);

                    if (saveChangesResult == DialogResult.Yes)
                    { //save the changes first
                        Mnu_Save.PerformClick();
                        // A save that leaves Changes non-zero cancels the switch to security view.
                        if (Changes != 0)
                        {
                            //error occurred during save (or its a new record) and we shouldn't view security, return to clear state.
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                    }
                    else if (saveChangesResult == DialogResult.No)
                    {//discard the changes
                        Changes = 0;
                        Mnu_New665.PerformClick();
                    }
                    else
                    {//cancel and return to clear state.
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }

                }

                //set the indicator
                this.IsShowingSecurity = true;
                MasterBuilder.UIManagement.FormManager.SetSecurityIndicators(this, this.MainMenu1);

            }
            else
            {
                this.IsShowingSecurity = false;
                MasterBuilder.UIManagement.FormManager.ClearSecurityIndicators(this, this.MainMenu1);

                //return to normal data entry mode.
                Mnu_New665.PerformClick();
            }
        }

        /// <summary>
        /// Wired to KeyUp. Space is tested without a message, so in security view it is blocked
        /// quietly.
        /// </summary>
        private void Frm12_4_KeyDown(object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == System.Windows.Forms.Keys.Space)
            {
                eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
            }
        }

        /// <summary>
        /// Every character typed on the form is blocked in security view, and the user is asked
        /// whether to leave that view.
        /// </summary>
        private void Frm12_4_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
        }

        /// <summary>
        /// Returns true to block the key when security view is on and KeyAscii is not 'v'. With
        /// showMessage, a Yes answer turns security view off through the menu item.
        /// </summary>
        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            if (IsShowingSecurity && KeyAscii != 'v') //allow the v char or ctrl+v through for the view security toggle
            {
                if (showMessage && ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want "
                    + "to exit this mode and return to normal entry mode?", 4) == MBMessageBox.mbYes)
                {
                    Mnu_ViewSecurity.PerformClick();
                }
                return true;
            }
            return false;
        }

        #region Definition Instance Standard Code Port and VB6 Translation 

        /// <summary>
        /// Shared default instance. m_InitializingDefInstance tells the constructor that
        /// DefInstance is building it.
        /// </summary>
        private static Frm12_4 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;

        /// <summary>
        /// Returns the shared form, creating a new one when none exists or the last one was
        /// disposed, and flags it with mHasDefInstance.
        /// </summary>
        public static Frm12_4 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm12_4();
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
        /// Claims the default instance slot when created by DefInstance, or when this form type
        /// declares the program's entry point; the empty catch ignores a failure of that check. The
        /// control arrays are filled after InitializeComponent because they copy controls it
        /// creates.
        /// </summary>
        public Frm12_4()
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
                    catch
                    {
                    }
                }
            }
            InitializeComponent();
            InitializeStatComb();
            InitializeCheck1();
            InitializeBtn_Wnd();
            InitializeText1();
            InitializeBtn_Gtx();
            InitializeMnu_Pop();
        }

        /// <summary>
        /// Disposes the designer components before the base form.
        /// </summary>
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. Grid1 gets 40 columns and 20 rows (MaxRows 5000), most summary boxes
        /// start hidden, and the form's KeyUp event is wired to Frm12_4_KeyDown. The events of
        /// every _Text1_N box except _Text1_36 go to the shared Text1 handlers, which find the
        /// index through the Text1 array.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm12_4));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Gtx_1 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_New665 = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Attachments = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_25 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._StatComb_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Check1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Text1_33 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this._Text1_34 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_35 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_36 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_37 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
            this.MainMenu1.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Btn_Gtx_1
            // 
            this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Gtx_1.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Gtx_1.Image")));
            this._Btn_Gtx_1.Location = new System.Drawing.Point(303, 254);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 25;
            this._Btn_Gtx_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
            this._Btn_Gtx_1.UseVisualStyleBackColor = false;
            this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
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
            this._Btn_Wnd_0.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Wnd_0.Image")));
            this._Btn_Wnd_0.Location = new System.Drawing.Point(25, 170);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 18;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_View,
            this.Mnu_Help,
            this.Mnu_PopUp});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(718, 24);
            this.MainMenu1.TabIndex = 26;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New665,
            this.Mnu_Save,
            this.toolStripSeparator1,
            this.Mnu_Exit});
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            // 
            // Mnu_New665
            // 
            this.Mnu_New665.Name = "Mnu_New665";
            this.Mnu_New665.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N);
            this.Mnu_New665.Size = new System.Drawing.Size(141, 22);
            this.Mnu_New665.Text = "&New";
            this.Mnu_New665.Click += new System.EventHandler(this.Mnu_New665_Click);
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S);
            this.Mnu_Save.Size = new System.Drawing.Size(141, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(138, 6);
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(141, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Edit
            // 
            this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Notes,
            this.Mnu_Attachments,
            this.Mnu_EditSep,
            this.Mnu_Undo});
            this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
            this.Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Notes
            // 
            this.Mnu_Notes.Name = "Mnu_Notes";
            this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Notes.Text = "Invoice &Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            // 
            // Mnu_Attachments
            // 
            this.Mnu_Attachments.Name = "Mnu_Attachments";
            this.Mnu_Attachments.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Attachments.Text = "&Attachments";
            this.Mnu_Attachments.Click += new System.EventHandler(this.Mnu_Attachments_Click);
            // 
            // Mnu_EditSep
            // 
            this.Mnu_EditSep.Name = "Mnu_EditSep";
            this.Mnu_EditSep.Size = new System.Drawing.Size(179, 6);
            // 
            // Mnu_Undo
            // 
            this.Mnu_Undo.Name = "Mnu_Undo";
            this.Mnu_Undo.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z);
            this.Mnu_Undo.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Undo.Text = "&Undo Typing";
            this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
            // 
            // Mnu_View
            // 
            this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ViewSecurity});
            this.Mnu_View.Name = "Mnu_View";
            this.Mnu_View.Size = new System.Drawing.Size(44, 20);
            this.Mnu_View.Text = "&View";
            // 
            // Mnu_ViewSecurity
            // 
            this.Mnu_ViewSecurity.CheckOnClick = true;
            this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
            this.Mnu_ViewSecurity.Size = new System.Drawing.Size(116, 22);
            this.Mnu_ViewSecurity.Text = "&Security";
            this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
            // 
            // Mnu_Help
            // 
            this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Context});
            this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Help.Name = "Mnu_Help";
            this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
            this.Mnu_Help.Text = "&Help";
            // 
            // Mnu_Context
            // 
            this.Mnu_Context.Name = "Mnu_Context";
            this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Context.Text = "&About this Window";
            this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
            // 
            // Mnu_PopUp
            // 
            this.Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._Mnu_Pop_0});
            this.Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_PopUp.Name = "Mnu_PopUp";
            this.Mnu_PopUp.Size = new System.Drawing.Size(85, 20);
            this.Mnu_PopUp.Text = "Mnu_PopUp";
            this.Mnu_PopUp.Visible = false;
            // 
            // _Mnu_Pop_0
            // 
            this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
            this._Mnu_Pop_0.Size = new System.Drawing.Size(202, 22);
            this._Mnu_Pop_0.Text = "Display Lookup Window";
            this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
            // 
            // Text2
            // 
            this.Text2.AcceptsReturn = true;
            this.Text2.BackColor = System.Drawing.SystemColors.Window;
            this.Text2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text2.DataChanged = true;
            this.Text2.DataField = "";
            this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text2.HasChangeHistory = false;
            this.Text2.HasSecurity = false;
            this.Text2.HideCaret = false;
            this.Text2.IsGridTextBox = true;
            this.Text2.KillF7Default = false;
            this.Text2.Location = new System.Drawing.Point(63, 258);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new System.Drawing.Size(216, 16);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 24;
            this.Text2.Text = "Text2";
            this.Text2.UnderlineColor = System.Drawing.Color.Red;
            this.Text2.Visible = false;
            this.Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
            this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
            this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
            this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
            this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
            this.Text2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text2_MouseDown);
            // 
            // Grid1
            // 
            this.Grid1.AllowBigSelection = false;
            this.Grid1.AllowColumnAccessToHiddenRows = false;
            this.Grid1.AllowUserToResizeColumns = true;
            this.Grid1.AllowUserToResizeRows = false;
            this.Grid1.AlternateGridColors = true;
            this.Grid1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.Grid1.BackColor = System.Drawing.SystemColors.Window;
            this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
            this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
            this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(51, 153, 255);
            this.Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Grid1.Calendar = false;
            this.Grid1.CellAlignment = 1;
            this.Grid1.CellBackColor = System.Drawing.Color.White;
            this.Grid1.CellFontBold = false;
            this.Grid1.CellFontItalic = false;
            this.Grid1.CellFontName = "Segoe UI";
            this.Grid1.CellFontSize = 9F;
            this.Grid1.CellFontStrikeThrough = false;
            this.Grid1.CellFontUnderline = false;
            this.Grid1.CellFontWidth = 9F;
            this.Grid1.CellForeColor = System.Drawing.Color.Black;
            this.Grid1.CellHeaderPicture = null;
            this.Grid1.CellPicture = null;
            this.Grid1.CellPictureAlignment = 0;
            this.Grid1.Clip = "";
            this.Grid1.Col = 1;
            this.Grid1.Cols = 40;
            this.Grid1.ColSel = 1;
            this.Grid1.ColumnHeaderBackColor = System.Drawing.Color.Empty;
            this.Grid1.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.Grid1.ColumnHeadersVisible = true;
            this.Grid1.ColumnHeaderText = "";
            this.Grid1.CtlBackColor = System.Drawing.SystemColors.Control;
            this.Grid1.CtlEnabled = true;
            this.Grid1.CtlForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid1.CtlText = "";
            this.Grid1.CurrentCellEnabled = true;
            this.Grid1.CurrentCellHasChangeHistory = false;
            this.Grid1.CurrentCellOverridden = false;
            this.Grid1.CursorDirection = 0;
            this.Grid1.FillRepeat = true;
            this.Grid1.FixedCols = 1;
            this.Grid1.FixedRows = 1;
            this.Grid1.FocusRect = false;
            this.Grid1.FontWidth = 9F;
            this.Grid1.ForeColorFixed = System.Drawing.SystemColors.ControlText;
            this.Grid1.ForeColorSel = System.Drawing.Color.White;
            this.Grid1.FormatString = "";
            this.Grid1.GridColor = System.Drawing.Color.Silver;
            this.Grid1.GridColorFixed = System.Drawing.Color.Black;
            this.Grid1.GridLinesVisible = true;
            this.Grid1.GridLineWidth = 1;
            this.Grid1.HorisontalGridLinesVisibleOnly = true;
            this.Grid1.IsGridWorkingControl = false;
            this.Grid1.IsShowingChangeHistory = false;
            this.Grid1.KeepLineGuidsWithRowContent = false;
            this.Grid1.KillHighlight = false;
            this.Grid1.LeftCol = 1;
            this.Grid1.Location = new System.Drawing.Point(0, 224);
            this.Grid1.Lookup = false;
            this.Grid1.MaxRows = 5000;
            this.Grid1.MouseIcon = null;
            this.Grid1.Name = "Grid1";
            this.Grid1.NoEditFlag = false;
            this.Grid1.Outlook = false;
            this.Grid1.Picklist = false;
            this.Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
            this.Grid1.PictureType = 0;
            this.Grid1.Quicklist = false;
            this.Grid1.Redraw = false;
            this.Grid1.Row = 1;
            this.Grid1.RowHeadersVisible = true;
            this.Grid1.RowHeightMin = 0;
            this.Grid1.Rows = 20;
            this.Grid1.RowSel = 1;
            this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Grid1.ScrollTrack = false;
            this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.Grid1.Shortcut = false;
            this.Grid1.Size = new System.Drawing.Size(718, 158);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 11;
            this.Grid1.Tag = "ND";
            this.Grid1.TextDefault = "";
            this.Grid1.TextDisplay = true;
            this.Grid1.TextOffset = 0;
            this.Grid1.TopRow = 1;
            this.Grid1.UserTag1 = "";
            this.Grid1.WordWrap = false;
            this.Grid1.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid1_ColResize);
            this.Grid1.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid1_DblClick);
            this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid1_KeyDownEvent);
            this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
            this.Grid1.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
            this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
            this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
            this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
            this.Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
            this.Grid1.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
            this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
            this.Grid1.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
            // 
            // _Text1_4
            // 
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_4.DataChanged = true;
            this._Text1_4.DataField = "";
            this._Text1_4.Enabled = false;
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HasSecurity = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(360, 136);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(31, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 23;
            this._Text1_4.TabStop = false;
            this._Text1_4.Tag = "ND";
            this._Text1_4.Text = "Tax District";
            this._Text1_4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.Visible = false;
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_0
            // 
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_0.DataChanged = true;
            this._Text1_0.DataField = "";
            this._Text1_0.Enabled = false;
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HasSecurity = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(357, 99);
            this._Text1_0.MaxLength = 0;
            this._Text1_0.Name = "_Text1_0";
            this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_0.SelectTextOnEnter = true;
            this._Text1_0.Size = new System.Drawing.Size(25, 23);
            this._Text1_0.SuppressMessages = false;
            this._Text1_0.SuppressSelectOnFocus = false;
            this._Text1_0.TabIndex = 22;
            this._Text1_0.TabStop = false;
            this._Text1_0.Tag = "ND";
            this._Text1_0.Text = "Sales Tax";
            this._Text1_0.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_0.Visible = false;
            this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_25
            // 
            this._Text1_25.AcceptsReturn = true;
            this._Text1_25.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_25.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_25.DataChanged = true;
            this._Text1_25.DataField = "acpinv.invttl";
            this._Text1_25.Enabled = false;
            this._Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_25.HasChangeHistory = false;
            this._Text1_25.HasSecurity = false;
            this._Text1_25.HideCaret = false;
            this._Text1_25.IsGridTextBox = false;
            this._Text1_25.KillF7Default = false;
            this._Text1_25.Location = new System.Drawing.Point(409, 141);
            this._Text1_25.MaxLength = 0;
            this._Text1_25.Name = "_Text1_25";
            this._Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_25.SelectTextOnEnter = true;
            this._Text1_25.Size = new System.Drawing.Size(30, 23);
            this._Text1_25.SuppressMessages = false;
            this._Text1_25.SuppressSelectOnFocus = false;
            this._Text1_25.TabIndex = 21;
            this._Text1_25.TabStop = false;
            this._Text1_25.Tag = "ND";
            this._Text1_25.Text = "Invoice Total";
            this._Text1_25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_25.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_25.Visible = false;
            this._Text1_25.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_25.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _StatComb_1
            // 
            this._StatComb_1.BackColor = System.Drawing.SystemColors.Window;
            this._StatComb_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._StatComb_1.DataChanged = false;
            this._StatComb_1.DataField = "acpinv.status";
            this._StatComb_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._StatComb_1.DropDownStyleIsDropDown = false;
            this._StatComb_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._StatComb_1.HasChangeHistory = false;
            this._StatComb_1.HasSecurity = false;
            this._StatComb_1.Location = new System.Drawing.Point(457, 59);
            this._StatComb_1.Name = "_StatComb_1";
            this._StatComb_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._StatComb_1.Size = new System.Drawing.Size(200, 23);
            this._StatComb_1.TabIndex = 6;
            this._StatComb_1.Tag = "";
            this._StatComb_1.SelectedIndexChanged += new System.EventHandler(this.StatComb_SelectedIndexChanged);
            this._StatComb_1.Click += new System.EventHandler(this.StatComb_Click);
            this._StatComb_1.Enter += new System.EventHandler(this.StatComb_Enter);
            this._StatComb_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StatComb_KeyDown);
            this._StatComb_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.StatComb_KeyPress);
            // 
            // _Check1_3
            // 
            this._Check1_3.AutoSize = true;
            this._Check1_3.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_3.DataChanged = false;
            this._Check1_3.DataField = "acpinv.hotlst";
            this._Check1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_3.HasChangeHistory = false;
            this._Check1_3.HasSecurity = false;
            this._Check1_3.Location = new System.Drawing.Point(458, 197);
            this._Check1_3.Name = "_Check1_3";
            this._Check1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_3.Size = new System.Drawing.Size(101, 19);
            this._Check1_3.TabIndex = 10;
            this._Check1_3.Tag = "";
            this._Check1_3.Text = "Project Hotlist";
            this._Check1_3.UseVisualStyleBackColor = false;
            this._Check1_3.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_3.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_3.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_33
            // 
            this._Text1_33.AcceptsReturn = true;
            this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_33.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_33.DataChanged = true;
            this._Text1_33.DataField = "acpinv.ntetxt";
            this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_33.HasChangeHistory = false;
            this._Text1_33.HasSecurity = false;
            this._Text1_33.HideCaret = false;
            this._Text1_33.IsGridTextBox = false;
            this._Text1_33.KillF7Default = false;
            this._Text1_33.Location = new System.Drawing.Point(402, 105);
            this._Text1_33.MaxLength = 0;
            this._Text1_33.Multiline = true;
            this._Text1_33.Name = "_Text1_33";
            this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_33.SelectTextOnEnter = true;
            this._Text1_33.Size = new System.Drawing.Size(37, 17);
            this._Text1_33.SuppressMessages = false;
            this._Text1_33.SuppressSelectOnFocus = false;
            this._Text1_33.TabIndex = 19;
            this._Text1_33.Tag = "ND";
            this._Text1_33.Text = "Notes (Not visible)";
            this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_33.Visible = false;
            this._Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_33.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_6
            // 
            this._Text1_6.AcceptsReturn = true;
            this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_6.DataChanged = true;
            this._Text1_6.DataField = "acpinv.jobnum";
            this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_6.HasChangeHistory = false;
            this._Text1_6.HasSecurity = false;
            this._Text1_6.HideCaret = false;
            this._Text1_6.IsGridTextBox = false;
            this._Text1_6.KillF7Default = false;
            this._Text1_6.Location = new System.Drawing.Point(110, 168);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new System.Drawing.Size(200, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 4;
            this._Text1_6.TabStop = false;
            this._Text1_6.Tag = " ";
            this._Text1_6.Text = "Job";
            this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_5
            // 
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_5.DataChanged = true;
            this._Text1_5.DataField = "acpinv.vndnum";
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HasSecurity = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(110, 141);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(200, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 3;
            this._Text1_5.TabStop = false;
            this._Text1_5.Tag = " ";
            this._Text1_5.Text = "Vendor";
            this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_18
            // 
            this._Text1_18.AcceptsReturn = true;
            this._Text1_18.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_18.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_18.DataChanged = true;
            this._Text1_18.DataField = "acpinv.usrdf2";
            this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_18.HasChangeHistory = false;
            this._Text1_18.HasSecurity = false;
            this._Text1_18.HideCaret = false;
            this._Text1_18.IsGridTextBox = false;
            this._Text1_18.KillF7Default = false;
            this._Text1_18.Location = new System.Drawing.Point(457, 141);
            this._Text1_18.MaxLength = 0;
            this._Text1_18.Name = "_Text1_18";
            this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_18.SelectTextOnEnter = true;
            this._Text1_18.Size = new System.Drawing.Size(200, 23);
            this._Text1_18.SuppressMessages = false;
            this._Text1_18.SuppressSelectOnFocus = false;
            this._Text1_18.TabIndex = 9;
            this._Text1_18.Tag = " ";
            this._Text1_18.Text = "User Defined #2";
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
            this._Text1_17.DataField = "acpinv.usrdf1";
            this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_17.HasChangeHistory = false;
            this._Text1_17.HasSecurity = false;
            this._Text1_17.HideCaret = false;
            this._Text1_17.IsGridTextBox = false;
            this._Text1_17.KillF7Default = false;
            this._Text1_17.Location = new System.Drawing.Point(457, 114);
            this._Text1_17.MaxLength = 0;
            this._Text1_17.Name = "_Text1_17";
            this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_17.SelectTextOnEnter = true;
            this._Text1_17.Size = new System.Drawing.Size(200, 23);
            this._Text1_17.SuppressMessages = false;
            this._Text1_17.SuppressSelectOnFocus = false;
            this._Text1_17.TabIndex = 8;
            this._Text1_17.Tag = " ";
            this._Text1_17.Text = "User Defined #1";
            this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_17.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_17.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_12
            // 
            this._Text1_12.AcceptsReturn = true;
            this._Text1_12.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_12.DataChanged = true;
            this._Text1_12.DataField = "acpinv.dscdte";
            this._Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_12.HasChangeHistory = false;
            this._Text1_12.HasSecurity = false;
            this._Text1_12.HideCaret = false;
            this._Text1_12.IsGridTextBox = false;
            this._Text1_12.KillF7Default = false;
            this._Text1_12.Location = new System.Drawing.Point(347, 60);
            this._Text1_12.MaxLength = 0;
            this._Text1_12.Name = "_Text1_12";
            this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_12.SelectTextOnEnter = true;
            this._Text1_12.Size = new System.Drawing.Size(44, 23);
            this._Text1_12.SuppressMessages = false;
            this._Text1_12.SuppressSelectOnFocus = false;
            this._Text1_12.TabIndex = 13;
            this._Text1_12.Tag = "ND ";
            this._Text1_12.Text = "Dsc Date";
            this._Text1_12.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_12.Visible = false;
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
            this._Text1_11.DataField = "acpinv.duedte";
            this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_11.HasChangeHistory = false;
            this._Text1_11.HasSecurity = false;
            this._Text1_11.HideCaret = false;
            this._Text1_11.IsGridTextBox = false;
            this._Text1_11.KillF7Default = false;
            this._Text1_11.Location = new System.Drawing.Point(360, 168);
            this._Text1_11.MaxLength = 0;
            this._Text1_11.Name = "_Text1_11";
            this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_11.SelectTextOnEnter = true;
            this._Text1_11.Size = new System.Drawing.Size(42, 23);
            this._Text1_11.SuppressMessages = false;
            this._Text1_11.SuppressSelectOnFocus = false;
            this._Text1_11.TabIndex = 12;
            this._Text1_11.Tag = "ND ";
            this._Text1_11.Text = "Due Date";
            this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_11.Visible = false;
            this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_7
            // 
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_7.DataChanged = true;
            this._Text1_7.DataField = "acpinv.dscrpt";
            this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HasSecurity = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new System.Drawing.Point(457, 87);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new System.Drawing.Size(200, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 7;
            this._Text1_7.Tag = " ";
            this._Text1_7.Text = "Description";
            this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_8
            // 
            this._Text1_8.AcceptsReturn = true;
            this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_8.DataChanged = true;
            this._Text1_8.DataField = "acpinv.phsnum";
            this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_8.HasChangeHistory = false;
            this._Text1_8.HasSecurity = false;
            this._Text1_8.HideCaret = false;
            this._Text1_8.IsGridTextBox = false;
            this._Text1_8.KillF7Default = false;
            this._Text1_8.Location = new System.Drawing.Point(110, 195);
            this._Text1_8.MaxLength = 0;
            this._Text1_8.Name = "_Text1_8";
            this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_8.SelectTextOnEnter = true;
            this._Text1_8.Size = new System.Drawing.Size(200, 23);
            this._Text1_8.SuppressMessages = false;
            this._Text1_8.SuppressSelectOnFocus = false;
            this._Text1_8.TabIndex = 5;
            this._Text1_8.TabStop = false;
            this._Text1_8.Tag = " ";
            this._Text1_8.Text = "Phase";
            this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = true;
            this._Text1_3.DataField = "acpinv.pchord";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(110, 60);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(200, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 0;
            this._Text1_3.Tag = " ";
            this._Text1_3.Text = "Puchase Order";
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
            this._Text1_2.DataField = "acpinv.invdte";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(110, 114);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(200, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 2;
            this._Text1_2.TabStop = false;
            this._Text1_2.Tag = " ";
            this._Text1_2.Text = "Invoice Date";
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
            this._Text1_1.DataField = "mscfld.shpnum";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(110, 87);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(200, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 1;
            this._Text1_1.Tag = " ";
            this._Text1_1.Text = "Shipping#";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
            this.StatusBar1.Location = new System.Drawing.Point(0, 389);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(718, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(647, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel_GridSum
            // 
            this.toolStripStatusLabel_GridSum.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_GridSum.ForeColor = System.Drawing.SystemColors.GrayText;
            this.toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
            this.toolStripStatusLabel_GridSum.Size = new System.Drawing.Size(56, 17);
            this.toolStripStatusLabel_GridSum.Text = "Grid Sum";
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(718, 27);
            this.mbToolBar1.TabIndex = 55;
            this.mbToolBar1.TabStop = false;
            // 
            // _Text1_34
            // 
            this._Text1_34.AcceptsReturn = true;
            this._Text1_34.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_34.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_34.DataChanged = true;
            this._Text1_34.DataField = "";
            this._Text1_34.Enabled = false;
            this._Text1_34.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_34.HasChangeHistory = false;
            this._Text1_34.HasSecurity = false;
            this._Text1_34.HideCaret = false;
            this._Text1_34.IsGridTextBox = false;
            this._Text1_34.KillF7Default = false;
            this._Text1_34.Location = new System.Drawing.Point(357, 195);
            this._Text1_34.MaxLength = 0;
            this._Text1_34.Name = "_Text1_34";
            this._Text1_34.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_34.SelectTextOnEnter = true;
            this._Text1_34.Size = new System.Drawing.Size(45, 23);
            this._Text1_34.SuppressMessages = false;
            this._Text1_34.SuppressSelectOnFocus = false;
            this._Text1_34.TabIndex = 56;
            this._Text1_34.TabStop = false;
            this._Text1_34.Tag = "ND";
            this._Text1_34.Text = "GST/HST";
            this._Text1_34.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_34.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_34.Visible = false;
            this._Text1_34.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_34.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_34.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_34.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_35
            // 
            this._Text1_35.AcceptsReturn = true;
            this._Text1_35.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_35.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_35.DataChanged = true;
            this._Text1_35.DataField = "";
            this._Text1_35.Enabled = false;
            this._Text1_35.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_35.HasChangeHistory = false;
            this._Text1_35.HasSecurity = false;
            this._Text1_35.HideCaret = false;
            this._Text1_35.IsGridTextBox = false;
            this._Text1_35.KillF7Default = false;
            this._Text1_35.Location = new System.Drawing.Point(409, 170);
            this._Text1_35.MaxLength = 0;
            this._Text1_35.Name = "_Text1_35";
            this._Text1_35.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_35.SelectTextOnEnter = true;
            this._Text1_35.Size = new System.Drawing.Size(30, 23);
            this._Text1_35.SuppressMessages = false;
            this._Text1_35.SuppressSelectOnFocus = false;
            this._Text1_35.TabIndex = 57;
            this._Text1_35.TabStop = false;
            this._Text1_35.Tag = "ND";
            this._Text1_35.Text = "Canada  Invoice Total";
            this._Text1_35.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_35.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_35.Visible = false;
            this._Text1_35.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_35.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_35.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_35.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_36
            // 
            this._Text1_36.AcceptsReturn = true;
            this._Text1_36.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_36.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_36.DataChanged = true;
            this._Text1_36.DataField = "acpinv.rcpamt";
            this._Text1_36.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_36.HasChangeHistory = false;
            this._Text1_36.HasSecurity = false;
            this._Text1_36.HideCaret = false;
            this._Text1_36.IsGridTextBox = false;
            this._Text1_36.KillF7Default = false;
            this._Text1_36.Location = new System.Drawing.Point(402, 80);
            this._Text1_36.MaxLength = 0;
            this._Text1_36.Multiline = true;
            this._Text1_36.Name = "_Text1_36";
            this._Text1_36.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_36.SelectTextOnEnter = true;
            this._Text1_36.Size = new System.Drawing.Size(40, 19);
            this._Text1_36.SuppressMessages = false;
            this._Text1_36.SuppressSelectOnFocus = false;
            this._Text1_36.TabIndex = 101;
            this._Text1_36.TabStop = false;
            this._Text1_36.Tag = "ND";
            this._Text1_36.Text = "RITC(Not visible)";
            this._Text1_36.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_36.Visible = false;
            // 
            // _Text1_37
            // 
            this._Text1_37.AcceptsReturn = true;
            this._Text1_37.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_37.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_37.DataChanged = true;
            this._Text1_37.DataField = "";
            this._Text1_37.Enabled = false;
            this._Text1_37.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_37.HasChangeHistory = false;
            this._Text1_37.HasSecurity = false;
            this._Text1_37.HideCaret = false;
            this._Text1_37.IsGridTextBox = false;
            this._Text1_37.KillF7Default = false;
            this._Text1_37.Location = new System.Drawing.Point(409, 195);
            this._Text1_37.MaxLength = 0;
            this._Text1_37.Name = "_Text1_37";
            this._Text1_37.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_37.SelectTextOnEnter = true;
            this._Text1_37.Size = new System.Drawing.Size(30, 23);
            this._Text1_37.SuppressMessages = false;
            this._Text1_37.SuppressSelectOnFocus = false;
            this._Text1_37.TabIndex = 102;
            this._Text1_37.TabStop = false;
            this._Text1_37.Tag = "ND";
            this._Text1_37.Text = "QST";
            this._Text1_37.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_37.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_37.Visible = false;
            this._Text1_37.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_37.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_37.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_37.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // ImportantNotes
            // 
            this.ImportantNotes.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new System.Drawing.Point(462, 59);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
            this.ImportantNotes.TabIndex = 188;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
            // 
            // Frm12_4
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(718, 411);
            this.Controls.Add(this.ImportantNotes);
            this.Controls.Add(this._Text1_37);
            this.Controls.Add(this._Text1_36);
            this.Controls.Add(this._Text1_35);
            this.Controls.Add(this._Text1_34);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this._Btn_Gtx_1);
            this.Controls.Add(this.Text2);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this.Grid1);
            this.Controls.Add(this._Text1_4);
            this.Controls.Add(this._Text1_0);
            this.Controls.Add(this._Text1_25);
            this.Controls.Add(this._StatComb_1);
            this.Controls.Add(this._Check1_3);
            this.Controls.Add(this._Text1_33);
            this.Controls.Add(this._Text1_12);
            this.Controls.Add(this._Text1_11);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this._Text1_8);
            this.Controls.Add(this._Text1_6);
            this.Controls.Add(this._Text1_5);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this._Text1_18);
            this.Controls.Add(this._Text1_17);
            this.Controls.Add(this._Text1_7);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.HelpContextID = 6052;
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(9, 47);
            this.MinimumSize = new System.Drawing.Size(720, 396);
            this.Name = "Frm12_4";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm12_4";
            this.Text = "12-4 Purchase Order Receipts";
            this.Closed += new System.EventHandler(this.Frm12_4_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm12_4_FormClosing);
            this.Load += new System.EventHandler(this.Frm12_4_Load);
            this.Shown += new System.EventHandler(this.Frm12_4_Shown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Frm12_4_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Frm12_4_DragEnter);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm12_4_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Frm12_4_KeyDown);
            this.Resize += new System.EventHandler(this.Frm12_4_Resize);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Puts the designer's status combo in slot 1, the only slot used.
        /// </summary>
        private void InitializeStatComb()
        {
            this.StatComb[1] = _StatComb_1;
        }

        /// <summary>
        /// Puts the hotlist check box in slot 3, the only slot used.
        /// </summary>
        private void InitializeCheck1()
        {
            this.Check1[3] = _Check1_3;
        }

        /// <summary>
        /// Puts the lookup button in slot 0, which Btn_Wnd_Click pairs with Text1[0].
        /// </summary>
        private void InitializeBtn_Wnd()
        {
            this.Btn_Wnd[0] = _Btn_Wnd_0;
        }

        /// <summary>
        /// Maps each _Text1_N field to Text1[N]; indexes not listed stay null.
        /// </summary>
        private void InitializeText1()
        {
            this.Text1[4] = _Text1_4;
            this.Text1[0] = _Text1_0;
            this.Text1[25] = _Text1_25;
            this.Text1[33] = _Text1_33;
            this.Text1[6] = _Text1_6;
            this.Text1[5] = _Text1_5;
            this.Text1[18] = _Text1_18;
            this.Text1[17] = _Text1_17;
            this.Text1[12] = _Text1_12;
            this.Text1[11] = _Text1_11;
            this.Text1[7] = _Text1_7;
            this.Text1[8] = _Text1_8;
            this.Text1[3] = _Text1_3;
            this.Text1[2] = _Text1_2;
            this.Text1[1] = _Text1_1;
            this.Text1[34] = _Text1_34;
            this.Text1[35] = _Text1_35;
            this.Text1[36] = _Text1_36;
            this.Text1[37] = _Text1_37;
        }

        /// <summary>
        /// Puts the grid lookup button in slot 1, the slot every GridManager call uses.
        /// </summary>
        private void InitializeBtn_Gtx()
        {
            this.Btn_Gtx[1] = _Btn_Gtx_1;
        }

        /// <summary>
        /// Puts the lookup menu item in slot 0, the index Mnu_Pop_Click treats as opening the
        /// lookup.
        /// </summary>
        private void InitializeMnu_Pop()
        {
            this.Mnu_Pop[0] = _Mnu_Pop_0;
        }
        #endregion
    }
}
