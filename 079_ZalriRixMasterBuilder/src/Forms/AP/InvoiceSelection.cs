/*
 * Lets the user choose filters, sort order and pay options for accounts payable invoices, then
 * builds one SQL query from them. It reads the matching acpinv rows and turns each into a
 * tab-separated grid line, handing the result back through GlobalConstants.GrdClp43, or "CANCEL"
 * when the user backs out. For each invoice, secondary payees are read from scdpay and their
 * totals are taken off the primary line's amounts; a "Two-Party" line follows for every payee with
 * a positive amount. Vendor certificate checks and subcontract hold-pay lookups can drop rows and
 * record warnings in GlobalConstants.WrnLst43. Sav_Slc stores the form's position and choices per
 * user in MscTbl and restores them on load, before the edition-specific layout changes run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.HelpViewer;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    partial class InvoiceSelection : VbxForm
    {
        /// <summary>
        /// This instance becomes the shared default instance only when the DefInstance getter is
        /// building it, or when the form is the assembly's entry-point type. Any exception from
        /// that check is logged and construction goes on.
        /// </summary>
        public InvoiceSelection()
        {
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                    m_vb6FormDefInstance = this;
                else
                {
                    try
                    {
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception err)
                    {
                        Sage.Diagnostics.Log.Exception(err);
                    }
                }
            }

            // The Initialize* calls copy the designer-created controls into the indexed arrays, so
            // they must run after InitializeComponent. Slots with no control, such as PayOpt 0, 1
            // and 5, stay null.
            InitializeComponent();
            InitializeLabel1();
            InitializePayOpt();
            InitializeDisplay();
            InitializeCommand1();
            InitializeDspOpt();
            InitializeText1();
            InitializeSrtNme();
            InitializeOption1();
            InitializeStsChk();
        }

        #region "Upgrade Support "

        /// <summary>
        /// Shared instance returned by DefInstance; it is set by the constructor or by the setter.
        /// </summary>
        private static InvoiceSelection m_vb6FormDefInstance;

        /// <summary>
        /// True only while the DefInstance getter is constructing, which tells the constructor to
        /// take the new form as the default instance.
        /// </summary>
        private static bool m_InitializingDefInstance;

        public static InvoiceSelection DefInstance
        {
            get
            {
                // A disposed form cannot be shown again, so a closed default instance is replaced
                // with a fresh one instead of being returned.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new InvoiceSelection();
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

        /// <summary>
        /// Window caption captured at load, before the other load work runs, and used by the Shown
        /// handler as the base of the sized title.
        /// </summary>
        private string formBasicCaption = string.Empty;

        /// <summary>
        /// Set to -1 while the mouse is over a picker button so that Text1_Leave skips its
        /// focus-leave call; it is 0 otherwise.
        /// </summary>
        private int LstFcs;

        /// <summary>
        /// Sums the amount, balance and set-to-pay fields of a list built by Get_Secondary_Payee,
        /// where each CHR13-ended record holds name, amount, balance and setpay. The three totals
        /// are reset first, so values from the previous invoice never carry over. Example: records
        /// A/100/40/10 and B/50/50/0 give 150, 90 and 10.
        /// </summary>
        private void Calc_Secondary_Payee_Total(string strSecondaryPayee, ref decimal curSecondaryAmountTtl, ref decimal curSecondaryBalanceTtl, ref decimal curSecondarySetToPayTtl)
        {
            string strSecondaryRecord = string.Empty;
            curSecondaryAmountTtl = 0;
            curSecondaryBalanceTtl = 0;
            curSecondarySetToPayTtl = 0;

            // Works on a copy so the caller's list stays whole for Create_Secondary_Payee_Lines.
            // The loop ends only because each Str_Nxt_Str call shortens the buffer.
            string bufSecondaryPayee = strSecondaryPayee;
            while (bufSecondaryPayee.Length > 0)
            {
                strSecondaryRecord = MBString.Str_Nxt_Str(1, ref bufSecondaryPayee, MBString.CHR13);
                // Position 2 skips the name and takes the amount; the next two calls then take
                // balance and set-to-pay from what is left of the record.
                curSecondaryAmountTtl = curSecondaryAmountTtl + MBString.Str_Num_Val(MBString.Str_Nxt_Str(2, ref strSecondaryRecord, MBString.CHR9));
                curSecondaryBalanceTtl = curSecondaryBalanceTtl + MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strSecondaryRecord, MBString.CHR9));
                curSecondarySetToPayTtl = curSecondarySetToPayTtl + MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strSecondaryRecord, MBString.CHR9));

            }

        }


        /// <summary>
        /// This function will parse out all secondary payees in the strSecondPayees string and return a string with them all in addition to the existing data in the strLineData string (strLineData is from payables invoice table.  strSecondPayees is the data from the Secondary Pay table)
        /// </summary>
        /// <param name="strLineData"></param>
        /// <param name="strSecondPayees"></param>
        /// <returns></returns>
        private string Create_Secondary_Payee_Lines(string strLineData, ref string strSecondPayees)
        {
            string secPayeeLine1Data = string.Empty;
            string strSecondPayeeLines = string.Empty;
            string strName = string.Empty;
            string nSetPay = string.Empty;
            string strSetpay = string.Empty;
            string strBalance = string.Empty;
            string strTicket = string.Empty;
            int f = 0;
            var curSecondaryPayeeLine = new System.Text.StringBuilder();
            curSecondaryPayeeLine.Append("");

            // Consumes strSecondPayees through the ref parameter, so the caller's string is empty
            // afterwards.
            while (strSecondPayees.Length > 0)
            {
                strSecondPayeeLines = MBString.Str_Nxt_Str(1, ref strSecondPayees, MBString.CHR13);
                // Each record here has Get_Secondary_Payee's layout. So nSetPay receives the
                // amount field, strSetpay the currency-formatted balance and strBalance the
                // set-to-pay field. The appends below put them in the grid's invoice-amount,
                // balance and set-to-pay columns.
                strName = MBString.Str_Nxt_Str(1, ref strSecondPayeeLines, MBString.CHR9);
                nSetPay = MBString.Str_Nxt_Str(1, ref strSecondPayeeLines, MBString.CHR9);
                strSetpay = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strSecondPayeeLines, MBString.CHR9)));
                strBalance = MBString.Str_Nxt_Str(1, ref strSecondPayeeLines, MBString.CHR9);

                // only include the secondary payee in the grid if its amount is greater than $0.00
                if (MBString.Str_Num_Val(nSetPay) > 0)
                {

                    // A fresh copy of the primary line is taken for each payee, because the
                    // Str_Nxt_Str calls below eat it field by field.
                    secPayeeLine1Data = strLineData;

                    // first position is copied from the primary line
                    curSecondaryPayeeLine.Append(MBString.Str_Nxt_Str(1, ref secPayeeLine1Data, MBString.CHR9) + MBString.CHR9);

                    // separate ticket prefix from ticket numbers using the not in function
                    strTicket = MBString.Str_Nxt_Str(1, ref secPayeeLine1Data, MBString.CHR9);
                    // tempInt, the position Str_Not_Ins reports against the digit set, sets the
                    // padding width as f = tempInt * 2 + 3. A position of 4 gives 11 spaces
                    // between the CHR165 marker and the payee name.
                    int tempInt = 0;
                    bool tempBool = MBString.Str_Not_Ins(0, strTicket, "0123456789", out tempInt);
                    f = tempInt * 2 + 3;
                    curSecondaryPayeeLine.Append(strTicket + " And" + MBString.CHR165 + "".PadLeft(f) + strName + MBString.CHR9);

                    // next four positions are copied from the primary line
                    curSecondaryPayeeLine.Append(MBString.Str_Nxt_Str(1, ref secPayeeLine1Data, MBString.CHR9) + MBString.CHR9);
                    curSecondaryPayeeLine.Append(MBString.Str_Nxt_Str(1, ref secPayeeLine1Data, MBString.CHR9) + MBString.CHR9);
                    curSecondaryPayeeLine.Append(MBString.Str_Nxt_Str(1, ref secPayeeLine1Data, MBString.CHR9) + MBString.CHR9);
                    curSecondaryPayeeLine.Append(MBString.Str_Nxt_Str(1, ref secPayeeLine1Data, MBString.CHR9) + MBString.CHR9);

                    // blank position
                    curSecondaryPayeeLine.Append("" + MBString.CHR9);

                    // set status
                    curSecondaryPayeeLine.Append("Two-Party" + MBString.CHR9);

                    // amount
                    curSecondaryPayeeLine.Append(nSetPay + MBString.CHR9);

                    // formatted balance
                    curSecondaryPayeeLine.Append(strSetpay + MBString.CHR9);

                    // blank position
                    curSecondaryPayeeLine.Append("" + MBString.CHR9);

                    // set to pay
                    curSecondaryPayeeLine.Append(strBalance + MBString.CHR9);

                    // payee name
                    curSecondaryPayeeLine.Append(strName + MBString.CHR13);
                }  // Secondary payment amount is > 0

            }  // End loop while gettings secondary payees

            // Returns an empty string when no payee has a positive amount. Otherwise it returns
            // one CHR13-ended line per payee, ready to follow the primary line in the grid text.
            return curSecondaryPayeeLine.ToString();

        }

        /// <summary>
        /// Returns a list of secondary payee names and amounts for an invoice
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="curInvRcdNum"></param>
        /// <returns></returns>
        private string Get_Secondary_Payee(Connection connection, decimal curInvRcdNum)
        {
            var strSecondaryPayeeVendorList = new System.Text.StringBuilder();
            strSecondaryPayeeVendorList.Append("");

            string sfields = "scdpay.paynme,scdpay.amount,scdpay.balnce,scdpay.setpay";
            // The record number is written straight into the SQL text. Rows come back in linnum
            // order, so the payee lines keep their stored order.
            string strSQL = "Select " + sfields + "  from scdpay where scdpay.recnum = " + curInvRcdNum.ToString() + " Order By scdpay.linnum";
            string[] strSecondaryPayeeArray = new string[5];

            RowData secondaryPayees = MiddleMan_Extensions.ReadData(connection, strSQL);
            var records = secondaryPayees.GetFieldData();
            
            foreach (string fields in records)
            {

                // Fields are numbered from 1 in select order, so positions 1 to 4 are paynme,
                // amount, balnce and setpay.
                strSecondaryPayeeArray = MBString.ConvertToStringArray(fields);
                strSecondaryPayeeVendorList.Append(strSecondaryPayeeArray[1] + MBString.CHR9 + // payee name
                                                   strSecondaryPayeeArray[2] + MBString.CHR9 + // amount
                                                   strSecondaryPayeeArray[3] + MBString.CHR9 + // balance
                                                   strSecondaryPayeeArray[4] + MBString.CHR13);   // setpay    
            }   // For All secondary Payees for given invoice

            return strSecondaryPayeeVendorList.ToString();
        }

        /// <summary>
        /// Puts focus on the vendor list box Text1[3] and queues an F5 key for it, which reaches
        /// that box's key handling through Frm_Key_Dwn. DoEvents lets the queued key be processed
        /// before the click handler returns.
        /// </summary>
        private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
        {

            // Open the vendor pick list for the vendor list field
            FormManager.Frm_Set_Fcs(Text1[3]);
            System.Windows.Forms.SendKeys.Send("{F5}");  // Simulate the F5 Key
            System.Windows.Forms.Application.DoEvents(); //Force the control to get repainted...


        }

        /// <summary>
        /// The mouse is on a picker button, so the next Text1_Leave, caused by the click taking
        /// focus, skips Frm_Txt_Lfc.
        /// </summary>
        private void Btn_Cmd_MouseEnter(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        /// <summary>
        /// Restores normal leave handling when the pointer leaves the button without a click.
        /// </summary>
        private void Btn_Cmd_MouseLeave(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Follows the same pattern as Btn_Cmd_Click, aimed at the job list box Text1[6].
        /// </summary>
        private void Btn_Cmd2_Click(Object eventSender, EventArgs eventArgs)
        {

            // Open the job pick list for the job list field
            FormManager.Frm_Set_Fcs(Text1[6]);
            System.Windows.Forms.SendKeys.Send("{F5}");  // Simulate the F5 Key
            System.Windows.Forms.Application.DoEvents(); //Force the control to get repainted...
        }

        /// <summary>
        /// Builds the SELECT in a fixed order: FROM clause by sort mode, WHERE filters joined
        /// through strWhrChr, status filter, then ORDER BY. It then reads each row, applies per-row
        /// exclusions and writes grid lines into GlobalConstants.GrdClp43. No qualifying rows
        /// leaves that global as an empty string, which differs from the "CANCEL" set on cancel.
        /// </summary>
        public void Crt_Qry(Connection connection)
        {

            // Build the invoice list from all filters on the form...

            string list43 = string.Empty;
            string strFicalDrivers = string.Empty;
            decimal setToPay = 0;
            decimal invoiceTotal = 0;
            decimal invoiceTotalAndRetainage = 0;
            string invoiceVendorName = string.Empty;
            decimal invoiceVendorNameRecordNumber = 0;
            string invoiceJobName = string.Empty;
            decimal invoiceJobNameRecordNumber = 0;
            // Used for every money column: 1234567.5 becomes 1,234,567.50, and 0 becomes 0.00,
            // though zero amounts are mostly left blank below.
            string numberFormat = "###,###,###,###,##0.00";
            int sortOption = 1;

            // Status of each invoice:  1 = Open, 2 = Review, 3 = Dispute, 4 = Paid, 5 = Void
            string[] invoiceStatus = new string[6];
            // Index 0 stays null; rows are mapped by their numeric status, so the values 1 to 5
            // select these captions.
            invoiceStatus[1] = "Open";
            invoiceStatus[2] = "Review";
            invoiceStatus[3] = "Dispute";
            invoiceStatus[4] = "Paid";
            invoiceStatus[5] = "Void";

            var clchsSortPicked = new System.Text.StringBuilder();
            clchsSortPicked.Append("");
            string mlvqSlct = string.Empty;
            string strWhrChr = string.Empty;
            string strStatusChr = string.Empty;
            string curVndNme = string.Empty;
            string inSQLString = string.Empty;
            string strSecondaryPayeeList = string.Empty;
            decimal curSecondaryAmtTotal = 0;
            decimal curSecondaryBalTotal = 0;
            decimal curSecondarySetTotal = 0;

            // Build main headline of select and from clauses for the SQL Query
            mlvqSlct = "acpinv.vndnum,acpinv.ctcnum,acpinv.invttl,acpinv.amtpad,acpinv.dsctkn,acpinv.retain,acpinv.recnum,acpinv.jobnum,acpinv.invnum,acpinv.duedte,acpinv.dscdte,acpinv.status,acpinv.dscavl,acpinv.setpay,acpinv.invdte";

            // Finds the first checked sort button. Option1[1] is Record#, 2 Vendor, 3 Job, 4
            // Vendor then Job, 5 Job then Vendor, and 6 Vendor then Invoice#.
            for (sortOption = 1; sortOption <= 6; sortOption++)
            {
                if (Option1[sortOption].Checked)
                {
                    break;
                }
            }

            // Sorting by name needs the name tables in FROM. Vendor sorts 2 and 6 need actpay, and
            // the job sorts 3, 4 and 5 need actrec as well, because the ORDER BY below uses
            // actpay.vndnme and actrec.jobnme. Record# uses no name, so it takes the else branch.
            if (SrtNme[2].Checked && sortOption > 1)
            {
                switch (sortOption)
                {
                    case 2:
                    case 6:
                        strFicalDrivers = "SELECT " + mlvqSlct + " FROM acpinv,actpay,acpinv Inner Join actpay On acpinv.vndnum = actpay.recnum";
                        break;
                    case 3:
                        strFicalDrivers = "SELECT " + mlvqSlct + " FROM acpinv,actrec,actpay,acpinv Inner Join actrec On acpinv.jobnum = actrec.recnum, acpinv Inner Join actpay On acpinv.vndnum = actpay.recnum";
                        break;
                    case 4:
                    case 5:
                        strFicalDrivers = "SELECT " + mlvqSlct + " FROM acpinv,actpay,actrec,acpinv Inner Join actpay On acpinv.vndnum = actpay.recnum, acpinv Inner Join actrec on acpinv.jobnum = actrec.recnum";
                        break;
                }
            }
            else
            {
                // actpay is joined even when not sorting by name, because the ACH/EFT filter below
                // refers to actpay columns.
                strFicalDrivers = "SELECT " + mlvqSlct + " FROM acpinv,actpay,acpinv Inner Join actpay On acpinv.vndnum = actpay.recnum";
            }

            // strWhrChr is " Where " until the first condition is added and " And " after it, so
            // the filters can be appended in any combination.
            strWhrChr = " Where ";

            // Done with main file...now build filters for invoice selection
            //
            if (DspOpt[2].Checked)
            {
                // Job-related invoices have a job number above zero; non-job invoices carry zero.
                strFicalDrivers = strFicalDrivers + strWhrChr + "acpinv.jobnum > 0";
                strWhrChr = " And ";
            }
            else if (DspOpt[3].Checked)
            {
                strFicalDrivers = strFicalDrivers + strWhrChr + "acpinv.jobnum = 0";
                strWhrChr = " And ";
            }

            if (Display[1].CheckState == CheckState.Checked)
            {
                // Keeps only invoices with a nonzero set-to-pay amount.
                strFicalDrivers = strFicalDrivers + strWhrChr + "acpinv.setpay <> 0";
                strWhrChr = " And ";
            }

            // Only invoices with a discount available
            if (Display[2].CheckState == CheckState.Checked)
            {
                strFicalDrivers = strFicalDrivers + strWhrChr + "acpInv.dscAvl > 0";
                strWhrChr = " And ";
            }

            // Pay Retainage
            if (PayOpt[2].CheckState == CheckState.Unchecked)
            {
                // With Pay retentions unchecked, invoices whose invnet is zero are left out, and
                // the row loop also takes retainage off the balance. In the BCA edition, load
                // unchecks and hides this box, so this filter always applies there.
                strFicalDrivers = strFicalDrivers + strWhrChr + "acpinv.invnet <> 0";
                strWhrChr = " And ";
            }

            if (chkOnlyACHEnabledVendors.CheckState == CheckState.Checked)
            {
                // The BCA edition tests actpay.eftpay and other editions test actpay.dirdep. Load
                // relabels the checkbox to EFT for BCA to match.
                if (GateKeeper.GetProductEdition() == ProductEdition.BCA)
                {
                    strFicalDrivers = strFicalDrivers + strWhrChr + "actpay.eftpay = 1";                                      
                }
                else
                {
                    strFicalDrivers = strFicalDrivers + strWhrChr + "actpay.dirdep = 1";                    
                }

                strWhrChr = " And ";
            }

            // Clean-up Job/Vendor selection list
            decimal vend43F = MBString.Str_Num_Val(Text1[1].Text);
            decimal vend43L = MBString.Str_Num_Val(Text1[2].Text);
            string vndlst = Text1[3].Text.Trim().Replace(",", ", ").ToString();
            decimal job43F = MBString.Str_Num_Val(Text1[4].Text);
            decimal job43L = MBString.Str_Num_Val(Text1[5].Text);
            string joblst = Text1[6].Text.Trim().Replace(",", ", ").ToString();

            // A list is used only when its text reads as a number above zero. Otherwise mode 3 is
            // passed with the empty curVndNme and only the from/to range. Str_Sql_Adl takes
            // strFicalDrivers and strWhrChr by ref, so it can append a clause and move the
            // connector on.
            if (MBString.Str_Num_Val(vndlst) > 0)
            {
                MBString.Str_Sql_Adl(0, ref strFicalDrivers, "acpinv.vndnum", ref strWhrChr, ref vndlst, vend43F, vend43L);
            }
            else
            {
                MBString.Str_Sql_Adl(3, ref strFicalDrivers, "acpinv.vndnum", ref strWhrChr, ref curVndNme, vend43F, vend43L);
            }
            if (MBString.Str_Num_Val(joblst) > 0)
            {
                MBString.Str_Sql_Adl(0, ref strFicalDrivers, "acpinv.jobnum", ref strWhrChr, ref joblst, job43F, job43L);
            }
            else
            {
                MBString.Str_Sql_Adl(3, ref strFicalDrivers, "acpinv.jobnum", ref strWhrChr, ref curVndNme, job43F, job43L);
            }

            // Due Date Filter

            if (Text1[7].Text.Length > 0 && Text1[8].Text.Length > 0)
            {
                // With both dates given, an invoice qualifies when its due date or its discount
                // date is on or before the matching entry. Any # the user typed is removed before
                // the # delimiters are added.
                strFicalDrivers = strFicalDrivers + strWhrChr +
                                    "(acpinv.duedte <= #" + Text1[7].Text.Replace("#", "") + "#" +
                                    " Or acpinv.dscdte <= #" + Text1[8].Text.Replace("#", "") + "#)";
                strWhrChr = " And ";
            }
            else
            {
                // With only one date given, a single condition on that date is added.
                if (Text1[7].Text.Length > 0)
                {
                    strFicalDrivers = strFicalDrivers + strWhrChr + " acpinv.duedte <= #" + Text1[7].Text.Replace("#", "") + "#";
                    strWhrChr = " And ";
                }
                if (Text1[8].Text.Length > 0)
                {
                    strFicalDrivers = strFicalDrivers + strWhrChr + " acpinv.dscdte <= #" + Text1[8].Text.Replace("#", "") + "#";
                    strWhrChr = " And ";
                }
            }

            // Status 
            for (int nChk = 1; nChk <= 3; nChk++)
            {
                // Builds an OR list of the checked statuses. Open plus Dispute gives "
                // acpinv.status = 1 Or  acpinv.status = 3", which the next step wraps in
                // parentheses so it binds as one term among the And conditions.
                if (StsChk[nChk].CheckState == CheckState.Checked)
                {
                    clchsSortPicked.Append(strStatusChr + " acpinv.status = " + nChk.ToString());
                    strStatusChr = " Or ";
                }
            }

            if (clchsSortPicked.ToString().Length > 0)
            {
                if (clchsSortPicked.ToString().IndexOf("Or") >= 0)
                {
                    clchsSortPicked = new StringBuilder(" (" + clchsSortPicked.ToString() + ")");
                }
                strFicalDrivers = strFicalDrivers + strWhrChr + clchsSortPicked.ToString();
                strWhrChr = " And ";
            }
            else
            {
                // With no status box checked, the filter falls back to statuses below 4, which are
                // Open, Review and Dispute in the table above.
                strFicalDrivers = strFicalDrivers + strWhrChr + " acpinv.status < 4";
            }

            // Build Sort including SortName string if selected
            // They always followed by invoice record #'s for multiple invoices per vendor or job
            if (SrtNme[2].Checked)
            {
                // Name sorting orders by actpay.vndnme and actrec.jobnme from the joined tables.
                // acpinv.recnum comes last, so several invoices of one vendor or job keep a stable
                // order.
                if (Option1[1].Checked)
                {
                    strFicalDrivers = strFicalDrivers + " Order By acpinv.recnum";
                }
                else if (Option1[2].Checked)
                {
                    strFicalDrivers = strFicalDrivers + " Order By actpay.vndnme, acpinv.recnum";
                }
                else if (Option1[3].Checked)
                {
                    strFicalDrivers = strFicalDrivers + " Order By actrec.jobnme, acpinv.recnum";
                }
                else if (Option1[4].Checked)
                {
                    strFicalDrivers = strFicalDrivers + " Order By actpay.vndnme, actrec.jobnme, acpinv.recnum";
                }
                else if (Option1[5].Checked)
                {
                    strFicalDrivers = strFicalDrivers + " Order By actrec.jobnme, actpay.vndnme, acpinv.recnum";
                }
                else if (Option1[6].Checked)
                {
                    strFicalDrivers = strFicalDrivers + " Order By actpay.vndnme, acpinv.invnum";
                }
            }
            else
            {
                // Without name sorting, the same choices order by vendor and job numbers instead
                // of names.
                if (Option1[1].Checked)
                {
                    strFicalDrivers = strFicalDrivers + " Order By acpinv.recnum";
                }
                else if (Option1[2].Checked)
                {
                    strFicalDrivers = strFicalDrivers + " Order By acpinv.vndnum, acpinv.recnum";
                }
                else if (Option1[3].Checked)
                {
                    strFicalDrivers = strFicalDrivers + " Order By acpinv.jobnum, acpinv.recnum";
                }
                else if (Option1[4].Checked)
                {
                    strFicalDrivers = strFicalDrivers + " Order By acpinv.vndnum, acpinv.jobnum, acpinv.recnum";
                }
                else if (Option1[5].Checked)
                {
                    strFicalDrivers = strFicalDrivers + " Order By acpinv.jobnum, acpinv.vndnum, acpinv.recnum";
                }
                else if (Option1[6].Checked)
                {
                    strFicalDrivers = strFicalDrivers + " Order By acpinv.vndnum, acpinv.invnum";
                }
            }
            // Build pick list from qualifying invoices

            string[] strInvDetRecrd = new string[16];

            // Row fields are numbered from 1 in mlvqSlct order: 1 vndnum, 2 ctcnum, 3 invttl, 4
            // amtpad, 5 dsctkn, 6 retain, 7 recnum, 8 jobnum, 9 invnum, 10 duedte, 11 dscdte, 12
            // status, 13 dscavl, 14 setpay, 15 invdte.
            RowData queryResultSet = MiddleMan_Extensions.ReadData(connection, strFicalDrivers);
            var recs = queryResultSet.GetFieldData();

            foreach (string row in recs)
            {

                var miscFields = new StringBuilder();

                // parse current record into fields
                strInvDetRecrd = MBString.ConvertToStringArray(row);

                // Exclusion flags
                int apSecretFilter = 0;
                // Either flag set to -1 drops the row: apSecretFilter for certificate exclusion,
                // and apSecretFilterJob for hold-pay subcontracts.
                int apSecretFilterJob = 0;

                // Vendor certificate warnings and exclusions
                if (PayOpt[3].CheckState == CheckState.Checked || PayOpt[4].CheckState == CheckState.Checked)
                {
                    // Certificates are looked up only when Exclude or Warn on overdue certificates
                    // is ticked, which saves a lookup per row otherwise.
                    var vendorRecordNumber = MBString.Str_Num_Val(strInvDetRecrd[1]);

                    var jobRecordNumber = MBString.Str_Num_Val(strInvDetRecrd[8]);
                    var joborVendor = string.Empty;
                    bool hasStopWorkIfExpired = false;
                    bool hasWarnIfExpired = false;
                    bool isVendor = false;
                    bool hasWarning = false;

                    // hasWarning is reported by the lookup itself, while the returned list holds
                    // the expired certificates that apply to this vendor and job.
                    List<VendorCertificate> expiredList = VendorCertificates.GetApplicableExpiredVendorCertificates(connection, vendorRecordNumber, jobRecordNumber, isVendor, out hasWarning);

                    hasStopWorkIfExpired = expiredList.Find(x => x.IsStopPayIfExpired.HasValue && x.IsStopPayIfExpired.Value) != null;
                    hasWarnIfExpired = expiredList.Find(x => x.IsWarnIfExpired.HasValue && x.IsWarnIfExpired.Value) != null;

                    // A row counts as stopped-or-warned only when at least one expired certificate
                    // has its stop-pay or warn flag set to true. Certificates with neither flag,
                    // or with null flags, do not count.
                    bool hasWarnOrStop = expiredList.Count > 0 && (hasStopWorkIfExpired || hasWarnIfExpired);

                    // Warnings are collected only with Warn ticked. Each WrnLst43 entry is kind,
                    // vendor and job separated by commas and ended by a semicolon. It is appended
                    // only when that exact text is absent, so repeated invoices for one vendor add
                    // it once.
                    if ((hasWarnOrStop || hasWarning) && PayOpt[4].CheckState == CheckState.Checked)
                    {
                        
                        // Vendor cert warnings
                        if (hasWarning)
                        {
                            joborVendor = "C";

                            // IndexOf plus one equals zero only when IndexOf returned -1, which
                            // means the entry is missing.
                            if (GlobalConstants.WrnLst43.IndexOf(joborVendor + "," + vendorRecordNumber + "," + jobRecordNumber + ";") + 1 == 0)
                            {
                                GlobalConstants.WrnLst43 += joborVendor + "," + vendorRecordNumber + "," + jobRecordNumber + ";";
                            }
                        }
                        // Job and vendor cert warnings

                        foreach (VendorCertificate cert in expiredList)
                        { 
                            // Kind B marks a job certificate and keeps the invoice's job number.
                            // Kind A marks a vendor certificate and writes job 0 into the key, so
                            // one vendor-level entry covers all of that vendor's jobs.
                            if (cert.JobNumber > 0)
                            {
                                //job cert
                                joborVendor = "B";
                            }
                            else
                            {
                                //vendor cert
                                joborVendor = "A";
                                jobRecordNumber = 0;
                            }
                            if (GlobalConstants.WrnLst43.IndexOf(joborVendor + "," + vendorRecordNumber + "," + jobRecordNumber + ";") + 1 == 0)
                            {
                                GlobalConstants.WrnLst43 += joborVendor + "," + vendorRecordNumber + "," + jobRecordNumber + ";";
                            }
                        }
                    }

                    // Vendor certificates exclusions
                    if (hasWarnOrStop && PayOpt[3].CheckState == CheckState.Checked)
                    {
                        // Exclusion needs an expired stop or warn certificate; hasWarning alone
                        // never excludes a row.
                        apSecretFilter = -1;
                    }
                }

                // Exclude invoices for 'Hold Pay' subcontracts
                if (PayOpt[6].CheckState == CheckState.Checked && strInvDetRecrd[2] != "")
                {
                    // The contract number is padded to 20 characters before being used as the
                    // subcon key. A paysts value of 1 drops the row, and rows with an empty ctcnum
                    // skip the lookup.
                    string pay_status_key = MBString.Str_Pad_Wrd(strInvDetRecrd[2], 20, false);

                    if (MBString.Str_Num_Val(MiddleMan.GetField(connection, "subcon", "paysts", pay_status_key, "ctcnum")) == 1)
                    {
                        apSecretFilterJob = -1;
                    }
                }

                if (apSecretFilterJob == 0 && apSecretFilter == 0)
                {
                    // Balance due is the invoice total less amount paid and discount taken.
                    // Retainage also comes off when Pay retentions is unchecked, and below the
                    // secondary payees' balances are subtracted. Example: 1000 - 200 - 10 = 790,
                    // minus 100 retainage = 690, minus 90 secondary balance = 600.
                    invoiceTotal = MBString.Str_Num_Val(strInvDetRecrd[3]) - MBString.Str_Num_Val(strInvDetRecrd[4]) - MBString.Str_Num_Val(strInvDetRecrd[5]);

                    if (PayOpt[2].CheckState == CheckState.Unchecked)
                    {
                        invoiceTotal = invoiceTotal - MBString.Str_Num_Val(strInvDetRecrd[6]);
                    }

                    // Get Secondary payee string and calculate totals
                    strSecondaryPayeeList = Get_Secondary_Payee(connection, MBString.Str_Num_Val(strInvDetRecrd[7]));
                    // The totals are overwritten for every row, and the payee list string is kept
                    // for Create_Secondary_Payee_Lines below.
                    Calc_Secondary_Payee_Total(strSecondaryPayeeList, ref curSecondaryAmtTotal, ref curSecondaryBalTotal, ref curSecondarySetTotal);
                    invoiceTotal = invoiceTotal - curSecondaryBalTotal;   // Reduce balance due

                    // Grid columns in order: record#, vendor, job, invoice#, invoice date, due
                    // date, discount date, status, invoice amount, balance due, discount, set to
                    // pay, then an empty field before the CHR13 line end.
                    miscFields.Append(strInvDetRecrd[7].Trim() + MBString.CHR9);

                    // Get Vendor Name
                    if (MBString.Str_Num_Val(strInvDetRecrd[1]) == invoiceVendorNameRecordNumber)
                    {
                        miscFields.Append(strInvDetRecrd[1].Trim() + " - " + invoiceVendorName + MBString.CHR9);
                    }
                    else
                    {
                        // On a cache miss, the new vendor number is stored and its name fetched
                        // once. Only the most recent vendor is cached, so consecutive rows of one
                        // vendor, as in vendor sorts, skip the lookup; the cell reads "number -
                        // name".
                        invoiceVendorNameRecordNumber = MBString.Str_Num_Val(strInvDetRecrd[1]);
                        invoiceVendorName = MiddleMan.GetField(connection, "actpay", "vndnme", strInvDetRecrd[1], "recnum");
                        miscFields.Append(strInvDetRecrd[1].Trim() + " - " + invoiceVendorName + MBString.CHR9);
                    }

                    // Job 0 marks a non-job invoice and leaves the job cell empty. Job names use
                    // the same one-entry cache as vendor names.
                    if (MBString.Str_Num_Val(strInvDetRecrd[8]) > 0)
                    {
                        // Get Job Info
                        if (MBString.Str_Num_Val(strInvDetRecrd[8]) == invoiceJobNameRecordNumber)
                        {
                            miscFields.Append(strInvDetRecrd[8].Trim() + " - " + invoiceJobName + MBString.CHR9);
                        }
                        else
                        {
                            invoiceJobNameRecordNumber = MBString.Str_Num_Val(strInvDetRecrd[8]);
                            invoiceJobName = MiddleMan.GetField(connection, "actrec", "jobnme", strInvDetRecrd[8], "recnum");
                            miscFields.Append(strInvDetRecrd[8].Trim() + " - " + invoiceJobName + MBString.CHR9);
                        }
                    }
                    else
                    {
                        miscFields.Append(MBString.CHR9);
                    }

                    miscFields.Append(strInvDetRecrd[9] + MBString.CHR9); // Invoice Number

                    miscFields.Append(strInvDetRecrd[15] + MBString.CHR9); // Invoice date

                    // Due and discount dates go through MBDate.FormatDate, while the invoice date
                    // is shown as read.
                    miscFields.Append(MBDate.FormatDate(strInvDetRecrd[10]) + MBString.CHR9); // Due date

                    miscFields.Append(MBDate.FormatDate(strInvDetRecrd[11]) + MBString.CHR9); // Discount date

                    // The numeric status picks its caption from invoiceStatus, so 3 shows Dispute.
                    miscFields.Append(invoiceStatus[(int)MBString.Str_Num_Val(strInvDetRecrd[12])] + MBString.CHR9); // Status

                    // The invoice amount column is the invoice total less the secondary payees'
                    // amounts, so 1000 - 150 = 850. It is blank when the result is zero.
                    invoiceTotalAndRetainage = MBString.Str_Num_Val(strInvDetRecrd[3]) - curSecondaryAmtTotal;

                    if (invoiceTotalAndRetainage != 0)
                    {
                        miscFields.Append(invoiceTotalAndRetainage.ToString(numberFormat) + MBString.CHR9); // Invoice amt
                    }
                    else
                    {
                        miscFields.Append(MBString.CHR9);
                    }

                    miscFields.Append(invoiceTotal.ToString(numberFormat) + MBString.CHR9); // Balance due

                    // With no discount date the discount cell is empty. With a date on or after
                    // today it shows the available discount. Once the date has passed, the amount
                    // is prefixed, as in Past25.00, and a zero discount leaves the cell blank
                    // either way.
                    if (strInvDetRecrd[11] != "")
                    {
                        if (MBDate.Date2Num(strInvDetRecrd[11]) >= MBDate.Date2Num(MBDate.CurDte()))
                        {
                            if (MBString.Str_Num_Val(strInvDetRecrd[13]) != 0)
                            {
                                miscFields.Append(MBString.Str_Num_Val(strInvDetRecrd[13]).ToString(numberFormat) + MBString.CHR9); // Discount amt
                            }
                            else
                            {
                                miscFields.Append(MBString.CHR9);
                            }
                        }
                        else
                        {
                            if (MBString.Str_Num_Val(strInvDetRecrd[13]) != 0)
                            {
                                miscFields.Append("Past" + MBString.Str_Num_Val(strInvDetRecrd[13]).ToString(numberFormat) + MBString.CHR9); // Discount amt
                            }
                            else
                            {
                                miscFields.Append(MBString.CHR9);
                            }
                        }
                    }
                    else
                    {
                        miscFields.Append(MBString.CHR9);
                    }

                    // Set to pay, less the secondary payees' set to pay
                    setToPay = MBString.Str_Num_Val(strInvDetRecrd[14]) - curSecondarySetTotal;

                    // Set to pay is the invoice's setpay less the secondary payees' set-to-pay,
                    // blank when the result is zero. Every line ends with an extra tab before
                    // CHR13.
                    if (setToPay != 0)
                    {
                        miscFields.Append(setToPay.ToString(numberFormat) + MBString.CHR9 + MBString.CHR13);
                    }
                    else
                    {
                        miscFields.Append(MBString.CHR9 + MBString.CHR13);
                    }

                    // The primary line is added before its secondary lines, so the payees follow
                    // their invoice in the grid text.
                    list43 += miscFields.ToString();

                    // Get 2nd Payee Lines
                    inSQLString = Create_Secondary_Payee_Lines(miscFields.ToString(), ref strSecondaryPayeeList);
                    // Create_Secondary_Payee_Lines copies columns from the finished primary line,
                    // so it must be called only after miscFields is complete.
                    list43 += inSQLString; // Add the 2nd Payees to the string

                } // End of exclusion check
            } // End of Table processing

            // The result is left in the global for the caller; nothing is returned.
            GlobalConstants.GrdClp43 = list43;

        }
        
        /// <summary>
        /// Both buttons share this handler, and the sender's position in Command1 picks the action.
        /// Position 0 (Display Invoices) builds the list, and any other position stores CANCEL. The
        /// form closes in both cases, after Crt_Qry has finished with the connection opened here.
        /// </summary>
        private void Command1_Click(Object eventSender, EventArgs eventArgs)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                var selectedButton = Command1;


                if (Array.IndexOf(selectedButton, eventSender) == 0)
                {
                    // Shows the wait cursor while the query runs.
                    Cursor.Current = Cursors.WaitCursor;


                    Crt_Qry(connection);
                    
                }
                else
                {
                    GlobalConstants.GrdClp43 = "CANCEL";
                }

                Close();
            }
        }

        /// <summary>
        /// Order matters here. The caption is stored before Frm_Frm_Lod_Lite, saved choices are
        /// restored by Sav_Slc mode 2, and only then does the BCA layout run, so it overrides any
        /// restored Pay retentions state.
        /// </summary>
        private void Frm4_3_1_Load(Object eventSender, EventArgs eventArgs)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {

                formBasicCaption = this.Text;
                FormManager.Frm_Frm_Lod_Lite(this, false, false);
                Sav_Slc(connection, 2);

                if ((GateKeeper.GetProductEdition() == ProductEdition.BCA))
                {
                    // The old tops of PayOpt 3 and 4 are kept first, because those controls move
                    // before their slots are reused. With the designer positions 32, 58, 84 and
                    // 109, boxes 3, 4 and 6 end at 32, 58 and 84, and the frame loses one row's
                    // height.
                    int payOpt3Top = PayOpt[3].Top;
                    int payOpt4Top = PayOpt[4].Top;

                    // Unchecking the hidden Pay retentions box means Crt_Qry always filters on
                    // invnet and subtracts retainage in this edition.
                    PayOpt[2].Checked = false;
                    PayOpt[2].Visible = false;
                    PayOpt[3].Top = PayOpt[2].Top;
                    PayOpt[4].Top = payOpt3Top;
                    PayOpt[6].Top = payOpt4Top;
                    Frame2.Height -= PayOpt[2].Height;
                    this.chkOnlyACHEnabledVendors.Text = "Only vendors with EFT";
                }
            }
        }

        /// <summary>
        /// Opr 1 writes the current position and choices to MscTbl under a per-user key, and Opr 2
        /// reads them back into the form. Any other value does nothing.
        /// </summary>
        public void Sav_Slc(Connection connection, int Opr)
        {
            string S = string.Empty;
            string sv = string.Empty;
            string sn = string.Empty;
            int S2 = 0;
            bool isPixels = false;

            var strCurSlcs = new System.Text.StringBuilder();
            strCurSlcs.Append(string.Empty);

            switch (Opr)
            {
                case 1:
                    // Each checked Option1 button restarts the string with its index. Radio
                    // buttons in one group allow at most one checked, so the string begins with
                    // the sort choice.
                    for (int i = 1; i <= 6; i++)
                    {
                        if (Option1[i].Checked)
                        {
                            strCurSlcs = new StringBuilder(i.ToString() + MBString.CHR9);
                        }
                    }
                    for (int i = 1; i <= 3; i++)
                    {
                        strCurSlcs.Append(Convert.ToInt32(StsChk[i].CheckState).ToString() + MBString.CHR9);
                    }
                    // PayOpt 2 to 4 are stored, then 6; slot 5 holds no control.
                    for (int i = 2; i <= 4; i++)
                    {
                        strCurSlcs.Append(Convert.ToInt32(PayOpt[i].CheckState).ToString() + MBString.CHR9);
                    }
                    strCurSlcs.Append(Convert.ToInt32(PayOpt[6].CheckState).ToString() + MBString.CHR9);
                    S2 = 1;
                    // The first checked display option is saved as 1 to 3, defaulting to 1. The
                    // doubled tab after it leaves an empty field that the restore side skips.
                    for (int i = 1; i <= 3; i++)
                    {
                        if (DspOpt[i].Checked)
                        {
                            S2 = i;
                            break;
                        }
                    }
                    strCurSlcs.Append(S2.ToString() + MBString.CHR9 + MBString.CHR9);
                    strCurSlcs.Append(Convert.ToInt32(Display[1].CheckState).ToString() + MBString.CHR9);
                    strCurSlcs.Append(Convert.ToInt32(Display[2].CheckState).ToString() + MBString.CHR9);
                    // The eight text boxes' contents are stored as typed, in index order.
                    for (int i = 1; i <= 8; i++)
                    {
                        strCurSlcs.Append(Text1[i].Text + MBString.CHR9);
                    }
                    // Saves 1 when sorting by number and 0 when sorting by name; the restore side
                    // reads "1" as SrtNme[1].
                    strCurSlcs.Append(Convert.ToInt32(SrtNme[1].Checked).ToString() + MBString.CHR9);
                    strCurSlcs.Append(Convert.ToInt32(this.chkOnlyACHEnabledVendors.CheckState).ToString() + MBString.CHR9);
                    string strLineData = string.Empty;

                    // The key is the form tag plus the current user, padded to 150 characters as
                    // the dtanme value.
                    sn = "4-3-Slc " + GlobalConstants.CurUsr;
                    sn = MBString.Str_Pad_Wrd(sn, 150, false);

                    try
                    {
                        // Record layout: WindowState, Top, Left, Width, Height, then the
                        // selections, an extra tab and the PIXELS marker. Tabs are then swapped
                        // for CHR165 before storing.
                        strLineData = Convert.ToInt32(WindowState).ToString() + MBString.CHR9 + this.Top.ToString() + MBString.CHR9 + this.Left.ToString() + MBString.CHR9 + this.Width.ToString() + MBString.CHR9 + this.Height.ToString() + MBString.CHR9;
                        strLineData = strLineData + strCurSlcs.ToString() + MBString.CHR9 + "PIXELS";
                        strLineData = strLineData.Replace(MBString.CHR9, MBString.CHR165);
                    }
                    catch (Exception err)
                    {
                        Sage.Diagnostics.Log.Exception(err);
                    }

                    try
                    {
                        using (var trn = connection.BeginTransaction())
                        {
                            // Runs inside its own transaction. On an SQL exception the error is
                            // logged and shown, and the using block disposes the transaction
                            // without reaching Commit.
                            MiddleMan.IsUpdatedRecord(trn, "MscTbl", "dtalin", strLineData, sn, "dtanme");
                            trn.Commit();
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException sqlErr)
                    {
                        Sage.Diagnostics.Log.Exception(sqlErr);
                        MessageStrings.ShowSQLErrorMessage(sqlErr.Message);
                    }
                    break;


                case 2:
                    // Uses the same key form as saving, so each user reads back only their own
                    // record.
                    sn = "4-3-Slc " + GlobalConstants.CurUsr;

                    // Pad with blanks
                    sn = MBString.Str_Pad_Wrd(sn, 150, false);

                    // Get 4/03 config data (sort string contains sort criteria and pick list)
                    sv = MiddleMan.GetField(connection, "MscTbl", "DtaLin", sn, "dtanme");
                    // Undoes the CHR165 swap so the record splits on tabs again. An empty result
                    // means no saved defaults and leaves the designer settings in place.
                    sv = sv.Replace(MBString.CHR165, MBString.CHR9);

                    if (sv.Length > 0)
                    {
                        // The PIXELS suffix marks a record stored in pixels; without it, Top and
                        // Left are taken as twips and converted. WindowState, Width and Height are
                        // read and discarded in both cases.
                        if (sv.EndsWith("PIXELS"))
                        {
                            isPixels = true;
                            sv = sv.Substring(0, sv.Length - 6);
                        }

                        if (isPixels)
                        {
                            MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9);
                            this.Top = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9));
                            this.Left = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9));
                            MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9);
                            MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9);
                        }
                        else
                        {
                            MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9);
                            this.Top = (int)(MBNumber.TwipsToPixelsY((float)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9))));
                            this.Left = (int)(MBNumber.TwipsToPixelsX((float)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9))));
                            MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9);
                            MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9);
                        }

                        S = MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9);
                        // Each value is read in the order Sav_Slc mode 1 wrote it, and the stored
                        // index picks the radio button directly.
                        Option1[(int)MBString.Str_Num_Val(S)].Checked = true;

                        for (int i = 1; i <= 3; i++)
                        {
                            S = MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9);
                            StsChk[i].CheckState = (CheckState)(int)MBString.Str_Num_Val(S);
                        }

                        for (int i = 2; i <= 4; i++)
                        {
                            S = MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9);
                            PayOpt[i].CheckState = (CheckState)(int)MBString.Str_Num_Val(S);
                        }
                        S = MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9);
                        PayOpt[6].CheckState = (CheckState)(int)MBString.Str_Num_Val(S);

                        S = MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9);
                        // A stored display option below 1 falls back to All invoices.
                        if (MBString.Str_Num_Val(S) < 1)
                            S = "1";
                        DspOpt[(int)MBString.Str_Num_Val(S)].Checked = true;

                        // Skip
                        S = MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9);

                        S = MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9);
                        Display[1].CheckState = (CheckState)(int)MBString.Str_Num_Val(S);
                        S = MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9);
                        Display[2].CheckState = (CheckState)(int)MBString.Str_Num_Val(S);
                        for (int i = 1; i <= 8; i++)
                        {
                            S = MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9);
                            Text1[i].Text = S;
                        }

                        // Sort option
                        S = MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9);
                        // ToUpper has no effect on a digit. Only the text 1 selects Number, and
                        // anything else selects Name.
                        if (S.ToUpper() == "1")
                        {

                            SrtNme[1].Checked = true;
                        }
                        else
                        {

                            SrtNme[2].Checked = true;
                        }

                        S = MBString.Str_Nxt_Str(1, ref sv, MBString.CHR9);
                        this.chkOnlyACHEnabledVendors.CheckState = (System.Windows.Forms.CheckState)(int)MBString.Str_Num_Val(S);
                    }
                    break;
            }
        }

        /// <summary>
        /// Opens help at this form's HelpContextID, set in the designer, for the current product
        /// edition. The helper is disposed after ShowHelp returns.
        /// </summary>
        public void Mnu_About_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var hlp = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                hlp.ShowHelp(this.HelpContextID);
            }
        }

        /// <summary>
        /// Deletes this user's saved defaults. The key is the first space-separated word of the tag
        /// plus the user, cut to 30 characters and padded to 150 like the saved key. When
        /// DeleteRecord reports nothing deleted, the transaction is rolled back and the user is
        /// told no defaults exist.
        /// </summary>
        public void Mnu_CancelDefaults_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string Fld = string.Empty;
            string sn = string.Empty;

            sn = "4-3-Slc";

            // Pad with blanks
            Fld = MBString.Str_Nxt_Str(1, ref sn, " ");
            Fld = Fld + " " + GlobalConstants.CurUsr;
            sn = Fld.Substring(0, Math.Min(Fld.Length, 30));
            sn = MBString.Str_Pad_Wrd(sn, 150, false);

            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (var trn = connection.BeginTransaction())
                    {
                        var andConditionsDictionary = new System.Collections.Generic.Dictionary<string, string>();
                        andConditionsDictionary.Add("dtanme", sn);

                        if (!MiddleMan.DeleteRecord(trn, "msctbl", andConditionsDictionary))
                        {
                            trn.Rollback();
                            MBMessageBox.mbMsgBox(GlobalConstants.CurUsr + " has no defaults saved for this form!");
                        }
                        else
                        {
                            trn.Commit();
                        }
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException err)
                {
                    Sage.Diagnostics.Log.Exception(err);
                    MessageStrings.ShowSQLErrorMessage(err.Message);
                }
            }
        }

        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // CANCEL tells the caller no list was built, the same as the Cancel button.
            GlobalConstants.GrdClp43 = "CANCEL";
            this.Close();
        }

        public void Mnu_SaveDefaults_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            //
            // Save Settings in Table File
            //
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Saving uses mode 1, and the form stays open.
                Sav_Slc(connection, 1);
            }
        }

        /// <summary>
        /// On entering the second box of a range (Text1[2] for vendors, Text1[5] for jobs) while it
        /// is empty, the first box's text is copied in when Frm_Txt_Lfc on the first box returns
        /// -1. The copy is fully selected so typing replaces it; 105 in the first vendor box fills
        /// the last one with 105.
        /// </summary>
        private void Text1_Enter(Object eventSender, EventArgs eventArgs)
        {
            int fcs = 0;

            // Copy the first vendor into the last vendor field when it is empty
            if (Array.IndexOf(Text1, eventSender) == 2)
            {
                if (Text1[Array.IndexOf(Text1, eventSender)].Text == "" && FormManager.Frm_Txt_Lfc(Text1[1]) == -1)
                {
                    Text1[2].Text = Text1[1].Text;
                    Text1[2].SelectionStart = 0;
                    Text1[2].SelectionLength = Text1[Array.IndexOf(Text1, eventSender)].Text.Length;

                }
            }

            if (Array.IndexOf(Text1, eventSender) == 5)
            {
                if (Text1[Array.IndexOf(Text1, eventSender)].Text == "" && FormManager.Frm_Txt_Lfc(Text1[4]) == -1)
                {
                    Text1[5].Text = Text1[4].Text;
                    Text1[5].SelectionStart = 0;
                    Text1[5].SelectionLength = Text1[Array.IndexOf(Text1, eventSender)].Text.Length;

                }
            }

            // Entering a box clears the picker flag before the focus handling runs.
            LstFcs = 0;
            FormManager.Frm_Txt_Gfc(ref fcs, Text1[Array.IndexOf(Text1, eventSender)]);

        }

        private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Integer division by 0x10000 drops the key-code bits and leaves the modifier flags.
            // Shift gives 1, Control 2 and Alt 4, so Ctrl+Shift+F5 gives 3.
            int Shift = (int)eventArgs.KeyData / 0x10000;
            int Fcswch = 0;
            LstFcs = 0;
            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Fcswch);
        }

        private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            int fcsw = 0;

            // Frm_Txt_Lng may change the key or set it to zero. Zero marks the event handled so
            // the box ignores the key; otherwise the possibly changed character replaces the typed
            // one.
            FormManager.Frm_Txt_Lng(ref fcsw, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// A -1 flag means focus left for a picker button, so the flag is reset and the focus-leave
        /// check is skipped. Otherwise Frm_Txt_Lfc runs for the box.
        /// </summary>
        private void Text1_Leave(Object eventSender, EventArgs eventArgs)
        {
            int fcs = 0;
            if (LstFcs == -1)
            {
                LstFcs = 0;
                return;
            }
            if (LstFcs == 0)
            {
                fcs = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
            }
        }
        
        /// <summary>
        /// Runs once the form is shown and Width is final. It builds the caption from the stored
        /// base caption, the font and the window buttons.
        /// </summary>
        private void InvoiceSelection_Shown(object sender, EventArgs e)
        {
            this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        /// <summary>
        /// The calendar button follows the picker pattern for the due date box Text1[7].
        /// </summary>
        private void Btn_Cmd3_Click(object sender, EventArgs e)
        {

            // fire calendar
            FormManager.Frm_Set_Fcs(Text1[7]);
            System.Windows.Forms.SendKeys.Send("{F5}");  // Simulate the F5 Key
            System.Windows.Forms.Application.DoEvents(); //Force the control to get repainted...

        }

        /// <summary>
        /// The same calendar pattern applies to the discount date box Text1[8].
        /// </summary>
        private void Btn_Cmd4_Click(object sender, EventArgs eventArgs)
        {

            // fire calendar
            FormManager.Frm_Set_Fcs(Text1[8]);
            System.Windows.Forms.SendKeys.Send("{F5}");  // Simulate the F5 Key
            System.Windows.Forms.Application.DoEvents(); //Force the control to get repainted...

        }
    } // end of /class InvoiceSelection
} //end /namespace ZalriRix.MasterBuilder.Forms.AP
