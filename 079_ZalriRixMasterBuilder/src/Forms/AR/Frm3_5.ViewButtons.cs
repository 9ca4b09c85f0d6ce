/*
 * Handles the events of the job record form: the view buttons that open related lists, the input
 * on checkboxes and combo boxes, the window buttons, and the form's lifecycle from load through
 * activation, resize, move, closing and closed. Most view buttons first validate the job number in
 * Text1[0]. They then write a query, a title and grid flags into GlobalConstants and open the form
 * named "GridForm". The bid-item and phase buttons set up BidItems.DefInstance instead. Changes is
 * the shared edit flag: checkbox and combo events set it to -1, load resets it to 0, and the
 * result of IsRecordChanged decides whether closing prompts to save. Resize and LocationChanged
 * keep a bolted custom-fields window lined up against the form's right edge.
 */
using Sage.Data.BOBuilders;
using Sage.Data.BOEngine;
using Sage.Data.SDODataService;
using Sage.Data.SDOEngine;
using Sage.Data.SObjectDB;
using Sage.Data.UpdatableDataService;
using Sage.ExcessInsurance;
using NorveTor.Foundation.DataModel;
using NorveTor.SQL;
using ZalriRix.AppInstallAndSetup.Proxy;
using ZalriRix.AppInstallAndSetup.Proxy.Generated;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DataModel.Constants;
using ZalriRix.DataModel.Database;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.LicensingHelper;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.Messaging.Generated;
using ZalriRix.Messaging.Server;
using ZalriRix.NumberUtilities;
using ZalriRix.OutlookInterop;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ProductionReporting.Printing;
using ZalriRix.RefreshManager;
using ZalriRix.ReportManager;
using ZalriRix.SSLProxy;
using ZalriRix.SharedWithWebApi;
using ZalriRix.SharedWithWebApi.Constants.REC;
using ZalriRix.SharedWithWebApi.Constants.UDR;
using ZalriRix.SharedWithWebApi.DataContracts.Messaging;
using ZalriRix.StringUtilities;
using Sage.SWE.Interfaces;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Forms;
using UpdatableData;
using ADO = System.Data.SqlClient;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_5 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Btn_View is a control array, and the sender's position in it picks one action. Each
        /// action that breaks out of the switch ends by toggling the clicked button's Enabled
        /// state.
        /// </summary>
        private void Btn_View_Click(Object eventSender, EventArgs eventArgs)
        {
            // A Tag on the button holds a security action name. When FormActionRestrictedSecurity
            // reports it restricted, nothing runs. Buttons with no Tag skip this check entirely.
            if (((Control)eventSender).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString()))
                {
                    return;
                }
            }
            int Index;
            String NewGrdSvr = String.Empty;
            // The index of the sender in Btn_View selects the case below. For example, a click on
            // Btn_View[7] lists A/R invoices.
            Index = Array.IndexOf(Btn_View, eventSender);
            switch (Index)
            {
                // Budget view. The same connection is passed to both GetBudgetWithChanges and
                // DisplayBudgetWithChanges, so the data is loaded and then shown on one
                // connection. The wait cursor covers both calls.
                case 3:
                    if (!FormManager.Frm_Vld_Rcd(Text1[0]))
                    {
                        return;
                    }
                    using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        var wip = GetBudgetWithChanges(db);
                        DisplayBudgetWithChanges(db, wip);
                        Cursor.Current = Cursors.Default;
                    }
                    break;
                case 6:
                    if (!FormManager.Frm_Vld_Rcd(Text1[0]))
                    {
                        return;
                    }
                    using (DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // JobAct is set to the raw job number text before the grid opens. The
                        // query itself uses the value from MBString.Str_Num_Val, converted back to
                        // text.
                        GlobalConstants.JobAct = Text1[0].Text;
                        // Only rows with status below 5 are listed. They are ordered by recnum and
                        // grouped by jobnum.
                        GlobalConstants.DlgTxt = "Select prmchg.recnum,prmchg.chgnum,prmchg.chgdte,prmchg.dscrpt,prmchg.phsnum,prmchg.status,prmchg.reqamt,prmchg.appamt From prmchg Where prmchg.jobnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " And prmchg.Status < 5 order by prmchg.recnum Group By prmchg.jobnum";
                        GlobalConstants.DlgTtl = "Change Orders";
                        // QGrdDrill is set to 1 here. The payment history and proposal cases do
                        // not assign it, so those grids get whatever value a previous action left
                        // in the global.
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        GlobalConstants.DlgEdt = 0;
                        FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;
                case 7:
                    if (!FormManager.Frm_Vld_Rcd(Text1[0]))
                    {
                        return;
                    }
                    using (DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // The Canada edition lists subttl, hldamt, slstax and hldrem. Other
                        // editions list retain and invnet instead. All other columns and the
                        // filter are the same in both queries.
                        if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                        {
                            GlobalConstants.DlgTxt = "Select acrinv.recnum,acrinv.invnum,acrinv.invdte,acrinv.dscrpt,acrinv.duedte,acrinv.status,acrinv.subttl,acrinv.hldamt,acrinv.invamt,acrinv.slstax,acrinv.invttl,acrinv.amtpad,acrinv.dsctkn,acrinv.invbal,acrinv.hldrem From acrinv Where acrinv.jobnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " And acrinv.Status < 5 order by acrinv.recnum Group By acrinv.jobnum";
                        }
                        else
                        {
                            GlobalConstants.DlgTxt = "Select acrinv.recnum,acrinv.invnum,acrinv.invdte,acrinv.dscrpt,acrinv.duedte,acrinv.status,acrinv.invttl,acrinv.amtpad,acrinv.dsctkn,acrinv.invbal,acrinv.retain,acrinv.invnet From acrinv Where acrinv.jobnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " And acrinv.Status < 5 order by acrinv.recnum Group By acrinv.jobnum";
                        }
                        GlobalConstants.DlgTtl = "A/R Invoices";
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        GlobalConstants.DlgEdt = 0;
                        FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;
                case 8:
                    if (!FormManager.Frm_Vld_Rcd(Text1[0]))
                    {
                        return;
                    }
                    using (DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // Payments are joined to invoices on recnum, filtered by the invoice's
                        // jobnum and status below 5, and ordered by check date rather than record
                        // number.
                        GlobalConstants.DlgTxt = "Select acrpmt.dscrpt,acrinv.invnum,acrpmt.chkdte,acrpmt.chknum,acrpmt.amount,acrpmt.dsctkn,acrpmt.aplcrd From acrpmt,acrinv,acrpmt inner join acrinv on acrpmt.recnum = acrinv.recnum Where acrinv.jobnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " And acrinv.Status < 5 order by acrpmt.chkdte Group By acrinv.jobnum";
                        // This case does not set QGrdDrill, unlike the invoice and change-order
                        // lists.
                        GlobalConstants.DlgTtl = "Payment History";
                        GlobalConstants.DlgEdt = 0;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;
                case 9:
                    if (!FormManager.Frm_Vld_Rcd(Text1[0]))
                    {
                        return;
                    }
                    // A non-supervisor is refused when ScrLst contains "actrec.cntrct". ScrLst is
                    // lowercased first, so the match ignores case. Supervisors always pass.
                    if (!Security.IsCurrentUserSupervisor && GlobalConstants.ScrLst.ToLower().Contains("actrec.cntrct"))
                    {
                        MBMessageBox.mbMsgBox("Access rights have not been granted to this option.");
                        return;
                    }
                    using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Dsp_Recap(db);
                    }
                    break;
                // Job phases. This case does not call Frm_Vld_Rcd. It uses Frm_Rec_Vld, which
                // receives SavBtn and SavSuc by reference, and it continues only on a nonzero
                // result.
                case 2:
                    NewGrdSvr = Text1[0].Text;
                    if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, NewGrdSvr, "actrec", "phases", "job") != 0)
                    {
                        GlobalConstants.DlgTtl = "Job Phases";
                        // The same BidItems.DefInstance serves both phases and bid items.
                        // UseBidHlp is 0 for phases and -1 for bid items. Here DlgTxt holds a bare
                        // column list, not a full query.
                        BidItems.DefInstance.JobNum = Text1[0].Text;
                        GlobalConstants.DlgTxt = "jobphs.phsnum,jobphs.phsnme,jobphs.bllamt,jobphs.retain,jobphs.mdldsc,jobphs.untdsc,jobphs.untqty,jobphs.ntetxt,jobphs._idnum";
                        GlobalConstants.UseBidHlp = 0;
                        FormManager.Frm_Shw_Frm(BidItems.DefInstance, 1);
                    }
                    break;
                case 1:
                    NewGrdSvr = Text1[0].Text;
                    if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, NewGrdSvr, "actrec", "bid items", "job") != 0)
                    {
                        GlobalConstants.DlgTtl = "Bid Items";
                        BidItems.DefInstance.JobNum = Text1[0].Text;
                        GlobalConstants.DlgTxt = "biditm.itmnum,biditm.itmnme,biditm.itmcde,biditm.untdsc,biditm.bidqty,biditm.itmtyp,biditm.ovrhed,biditm.profit,biditm.ntetxt,biditm._idnum";
                        GlobalConstants.UseBidHlp = -1;
                        FormManager.Frm_Shw_Frm(BidItems.DefInstance, 1);
                        // DlgRtn is cleared after Frm_Shw_Frm returns, and only in the bid-items
                        // case.
                        GlobalConstants.DlgRtn = "";
                    }
                    break;
                case 4:
                    if (!FormManager.Frm_Vld_Rcd(Text1[0]))
                    {
                        return;
                    }
                    using (DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        GlobalConstants.JobAct = Text1[0].Text;
                        GlobalConstants.DlgEdt = 0;
                        // Purchase orders with status below 5, ordered by vendor number rather
                        // than record number.
                        GlobalConstants.DlgTxt = "Select pchord.recnum,pchord.ordnum,pchord.orddte,pchord.vndnum,pchord.dscrpt,pchord.phsnum,pchord.deldte,pchord.status,pchord.pchttl From PchOrd Where jobnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " And pchord.status < 5 Order by pchord.vndnum Group By pchord.jobnum";
                        GlobalConstants.DlgTtl = "Purchase Orders";
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;
                case 5:
                    if (!FormManager.Frm_Vld_Rcd(Text1[0]))
                    {
                        return;
                    }
                    using (DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        GlobalConstants.JobAct = Text1[0].Text;
                        GlobalConstants.DlgEdt = 0;
                        // Subcontracts are filtered with status <> 2, not status < 5 as the other
                        // lists are. Any status other than 2 is shown.
                        GlobalConstants.DlgTxt = "Select subcon.recnum,subcon.ctcnum,subcon.condte,subcon.vndnum,subcon.dscrpt,subcon.phsnum,subcon.status,subcon.cntttl,subcon.chgttl,subcon.ctcttl From subcon Where jobnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " And subcon.status <> 2 order by subcon.vndnum Group By subcon.jobnum";
                        GlobalConstants.DlgTtl = "Subcontracts";
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;
                case 10:
                    if (!FormManager.Frm_Vld_Rcd(Text1[0]))
                    {
                        return;
                    }
                    using (DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        GlobalConstants.JobAct = Text1[0].Text;
                        // The proposal query matches prplin.recnum, not a jobnum column, against
                        // the job number. It groups by phase and orders by line number. No drill
                        // or grouped-sort flag is set.
                        GlobalConstants.DlgTxt = "Select prplin.phsnum,prplin.itmnum,prplin.cstcde,prplin.dscrpt,prplin.matprp,prplin.labprp,prplin.eqpprp,prplin.subprp,prplin.othprp,prplin.usrcs6,prplin.usrcs7,prplin.usrcs8,prplin.usrcs9,prplin.ttlprp,prplin.ntetxt From prplin Where prplin.recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " Group By prplin.phsnum Order By prplin.linnum";
                        GlobalConstants.DlgTtl = "Proposal";
                        GlobalConstants.DlgEdt = 0;
                        FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;
                case 11:
                    if (!FormManager.Frm_Vld_Rcd(Text1[0]))
                    {
                        return;
                    }
                    using (DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // A/P invoices. Canada lists hldamt and hldrem, and other editions list
                        // retain and invnet. The rest matches the A/R invoice pattern, including
                        // the vndnum column.
                        if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                        {
                            GlobalConstants.DlgTxt = "Select acpinv.recnum,acpinv.vndnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.duedte,acpinv.status,acpinv.invttl,acpinv.amtpad,acpinv.dsctkn,acpinv.invbal,acpinv.hldamt,acpinv.hldrem From AcpInv Where acpinv.jobnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " And acpinv.Status < 5 order by acpinv.recnum Group By acpinv.jobnum";
                        }
                        else
                        {
                            GlobalConstants.DlgTxt = "Select acpinv.recnum,acpinv.vndnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.duedte,acpinv.status,acpinv.invttl,acpinv.amtpad,acpinv.dsctkn,acpinv.invbal,acpinv.retain,acpinv.invnet From AcpInv Where acpinv.jobnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " And acpinv.Status < 5 order by acpinv.recnum Group By acpinv.jobnum";
                        }
                        GlobalConstants.DlgTtl = "A/P Invoices";
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        GlobalConstants.DlgEdt = 0;
                        FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;
                case 12:
                    if (!FormManager.Frm_Vld_Rcd(Text1[0]))
                    {
                        return;
                    }
                    using (DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // Service invoices put the status filter before the job filter. The rows
                        // selected are the same as with the other order.
                        GlobalConstants.DlgTxt = "Select srvinv.recnum,srvinv.clnnum,srvinv.invnum,srvinv.invtyp,srvinv.invdte,srvinv.dscrpt,srvinv.invttl,srvinv.invbal from srvinv where srvinv.status < 5 and srvinv.jobnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " order by srvinv.recnum Group By srvinv.jobnum ";
                        GlobalConstants.DlgTtl = "S/R Invoices";
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        GlobalConstants.DlgEdt = 0;
                        FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;
            }
            // The clicked button is disabled and at once re-enabled. Cases that return early,
            // after a failed validation or an access refusal, skip this step.
            Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = false;
            Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = true;
        }

        /// <summary>
        /// Each Btn_Wnd button works on the Text1 box at the same index, so Btn_Wnd[5] passes
        /// Text1[5]. Changes goes by reference, so Frm_Wnd_Clk can update the edit flag.
        /// </summary>
        private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);

        }
        /// <summary>
        /// LstFcs is -1 while the pointer is over a window button and goes back to 0 when it
        /// leaves.
        /// </summary>
        private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }
        private void Check1_Click(Object eventSender, EventArgs eventArgs)
        {
            // The clicked checkbox is marked DataChanged and the form-wide Changes flag is set to
            // -1. Both flags are left set; they are not turned back off here.
            Check1[Array.IndexOf(Check1, eventSender)].DataChanged = true;
            Changes = -1;
        }

        private void Check1_CheckStateChanged(Object eventSender, EventArgs eventArgs)
        {
            // A change of checked state made without a click still goes through the same marking
            // as a click.
            Check1_Click(eventSender, eventArgs);
        }

        /// <summary>
        /// Check1[1] to Check1[5] switch SSTab1 to tab 0, Check1[6] to tab 1 and Check1[7] to tab
        /// 3. Any other index leaves the tab unchanged. SelectedIndex is assigned only when it
        /// differs from the current tab.
        /// </summary>
        private void Check1_Enter(Object eventSender, EventArgs eventArgs)
        {
            int Index;
            Index = Array.IndexOf(Check1, eventSender);
            switch (Index)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    if (SSTab1.SelectedIndex != 0)
                    {
                        SSTab1.SelectedIndex = 0;
                    }
                    break;
                case 6:
                    if (SSTab1.SelectedIndex != 1)
                    {
                        SSTab1.SelectedIndex = 1;
                    }
                    break;
                case 7:
                    if (SSTab1.SelectedIndex != 3)
                    {
                        SSTab1.SelectedIndex = 3;
                    }
                    break;
            }
            ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox check1;
            check1 = Check1[Array.IndexOf(Check1, eventSender)];
            // Frm_Cmb_Gfc receives the checkbox that got focus, after any tab switch.
            FormManager.Frm_Cmb_Gfc(check1);
        }

        private void Check1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // The modifier bits of KeyData sit above the low 16 bits, so integer division by
            // 0x10000 extracts them. For example, Ctrl+A is 0x20041, and 0x20041 / 0x10000 = 2.
            int Shift = ((int)eventArgs.KeyData) / 0x10000;
            // In field-history mode, F12 on a checkbox that has change history opens that field's
            // history for this job. Every key is then marked handled and the method returns, so
            // normal key handling does not run in this mode.
            if (IsShowingFieldHistory)
            {
                if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxCheckBox VbipieCast = ((VbxCheckBox)eventSender);
                    RecordHistory.ShowFieldHistory(headerHistories, VbipieCast.DataField, "Job", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }

            // Frm_Chk_Dwn gets the checkbox and the key code. When security display is on, the
            // checkbox's security indicator is refreshed afterwards.
            FormManager.Frm_Chk_Dwn(Check1[Array.IndexOf(Check1, eventSender)], KeyCode);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Check1[Array.IndexOf(Check1, eventSender)]);
            }

        }

        private void Check1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            // Frm_Cmb_Prs may rewrite the key code through its ref argument. A result of 0
            // suppresses the key. The possibly changed code is always written back to KeyChar.
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);

        }
        /// <summary>
        /// Cmb_Lst[1] edits the job type list behind Job_Cmb[1] for any user. Cmb_Lst[2] edits the
        /// job status list behind Job_Cmb[2], and only for supervisors. Other indexes do nothing.
        /// </summary>
        private void Cmb_Lst_Click(Object eventSender, EventArgs eventArgs)
        {
            int Index;
            Index = Array.IndexOf(Cmb_Lst, eventSender);
            switch (Index)
            {
                case 1:
                    ListBoxManager.Lst_Edt_Lst(ref Job_Cmb[1], "jobtyp", "Job Types");
                    break;
                case 2:
                    if (Security.IsCurrentUserSupervisor)
                    {
                        ListBoxManager.Lst_Edt_Lst(ref Job_Cmb[2], "jobsts", "Job Statuses");
                    }
                    else
                    {
                        MBMessageBox.mbMsgBox("You need company administrator rights to access this option.");
                    }
                    break;
            }
        }
        private void Frm3_5_Activated(Object eventSender, EventArgs eventArgs)
        {
            // A SkipActivate of -1 suppresses exactly one activation. The flag is reset to 0 and
            // the rest of the handler is skipped this time.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }

            var control = ActiveControl;

            // When the active control is an MBGrid, the grid's focus handling is run again on
            // activation.
            if (control is MBGrid)
            {
                GridManager.Grd_Gfc((MBGrid)control);
            }

            // The custom-fields screen is shown again only when the form is not maximized, custom
            // field data exists, and the redisplay flag is set. The flag is cleared first, so the
            // screen is redisplayed once per request.
            if (WindowState != FormWindowState.Maximized && _udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
            {
                _udfMan.RedisplayCustomFieldEntry = false;
                ShowCustomFieldsScreen(false, true);
            }
        }

        private void Frm3_5_Deactivate(System.Object sender, System.EventArgs e)
        {
            // When the form loses activation while tab 1 is selected, Grid1's leave handler runs
            // as if focus had left the grid.
            if (SSTab1.SelectedIndex == 1)
            {
                Grid1_Leave(sender, e);
            }
        }

        private void Frm3_5_Load(Object eventSender, EventArgs eventArgs)
        {
            // One connection stays open for the whole load. The tax setup check and the option
            // lookup below both use it.
            using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
            {
                String Str_Grab = String.Empty;
                String Str_View = String.Empty;
                String LstID = String.Empty;

                // Grid redraw stays off during layout and column changes and is turned back on
                // after column 11 is set up.
                Grid1.Redraw = false;
                ThsFle = "actrec";

                // In the Canada edition, Check1[3] and Check1[4] line up one unit right of
                // Text1[18] and Text1[19]. Text1[21] moves to Text1[25]'s top, and Text1[20] sits
                // above it with a gap of 4 × dpiFactor. For example, a dpiFactor of 1.5 gives a
                // gap of 6.
                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    Check1[3].Left = Text1[18].Left + 1;
                    Check1[4].Left = Text1[19].Left + 1;

                    Text1[21].Top = Text1[25].Top;
                    Text1[20].Top = Text1[21].Top - Text1[20].Height - (int)(4 * GlobalConstants.dpiFactor);
                }

                // Without the mobile tools module, Text1[63], Check1[6] and Grid1 move up 27
                // units. The grid grows by the same 27, so its bottom edge stays where it was.
                // This distance is not scaled by dpiFactor.
                if (!GateKeeper.Is_MobileToolsAndApps_Available())
                {
                    int moveDistance = 27;
                    Text1[63].Top -= moveDistance;
                    Check1[6].Top -= moveDistance;
                    Grid1.Top -= moveDistance;
                    Grid1.Height += moveDistance;
                }

                // The caption is saved before anything changes it, because Resize builds the
                // window title from formBasicCaption.
                formBasicCaption = this.Text;
                ConfigureToolBar();

                hasServiceModule = GateKeeper.Is_Service_Available();

                // The spacing is truncated to an int. For example, a dpiFactor of 1.25 gives 3.75,
                // which becomes 3.
                buttonSpacing = (int)(3 * GlobalConstants.dpiFactor);

                FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

                Text1[66].Text = GetMobileUserDisplayText();
                ImportantNotes.SetFonts();

                widthForAllButtons = GetWidthForAllButtons();

                // Custom fields are loaded for the numeric job number in Text1[0], and their
                // defaults are applied before the bolted-screen choice is read from the UDF table.
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
                FormManager.SetUDFDefaults(_udfMan);
                //Use to determine if we should go to the new Bolted or Floating screen
                _udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

                // Unless the QA hidden-columns flag is on, grid column 11 gets zero width. The
                // result of the view update is kept in UserTag1.
                if (!GlobalConstants.gblnQAShowHiddenColumns)
                {
                    Grid1.set_ColWidth(11, 0);
                    Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "11", "-1");
                }

                Grid1.Redraw = true;

                // The save permission and the delete rights are copied from the globals once, at
                // load.
                FrmSave = GlobalConstants.PmSave;
                mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

                // Delete, retention, cut and all record-dependent view buttons and menus start
                // disabled at load.
                Mnu_Delete.Enabled = false;
                Mnu_RecalcReten.Enabled = false;
                Mnu_ReleaseReten.Enabled = false;
                mbToolBar1.SetCommandButtonEnablement("btnCut", false);

                Btn_View[3].Enabled = false;
                Btn_View[6].Enabled = false;
                Btn_View[7].Enabled = false;
                Btn_View[9].Enabled = false;
                Btn_View[8].Enabled = false;
                Btn_View[4].Enabled = false;
                Btn_View[5].Enabled = false;
                Btn_View[10].Enabled = false;
                Btn_View[11].Enabled = false;
                Btn_View[12].Enabled = false;
                Mnu_Waivers.Enabled = false;
                Mnu_ViewStatementEmailHistory.Enabled = false;
                Mnu_Budget.Enabled = false;
                Mnu_Proposal.Enabled = false;
                Mnu_Changes.Enabled = false;
                Mnu_Invoices.Enabled = false;
                Mnu_Recap.Enabled = false;
                Mnu_Payments.Enabled = false;
                Mnu_APInvoices.Enabled = false;
                Mnu_PurchaseOrders.Enabled = false;
                Mnu_Subcontracts.Enabled = false;
                Mnu_ServiceInvoices.Enabled = false;
                Mnu_Inactive.Enabled = false;

                //AR Option Switches start
                LstID = "M3M5ClientBal";
                // The option key is padded to 150 characters and uppercased before the MscTbl
                // lookup. Only the exact text "False" clears the client balance check; any other
                // value, including an empty one, leaves it as designed.
                LstID = MBString.Str_Pad_Wrd(LstID, 150, false).ToUpper();
                Str_Grab = MiddleMan.GetField(db, "MscTbl", "DtaLin", LstID, "dtanme");

                if (Str_Grab == "False")
                {
                    Mnu_ClientBalance.Checked = false;
                }
                // A non-supervisor cannot change the client balance option, whatever its stored
                // value.
                if (!Security.IsCurrentUserSupervisor)
                {
                    Mnu_ClientBalance.Enabled = false;
                }
                //AR Option Switches End

                if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
                {
                    // For a supervisor of the current user, the record and field history items
                    // start disabled.
                    Mnu_ViewRecordHistory.Enabled = false;
                    Mnu_ViewFieldHistory.Enabled = false;
                }
                else
                {
                    // For any other user, the whole Mnu_View menu is removed. Because this happens
                    // before handlers are attached, that menu never gets handlers.
                    MainMenu1.Items.RemoveByKey("Mnu_View");
                }

                // The form always opens on the first tab.
                SSTab1.SelectedIndex = 0;

                FormManager.AdjustStateAndZipCodeTextboxForCanada(Text1[43], Text1[8]);

                // Check1[4] is relabeled only in the Canada edition and only when the tax setup
                // includes Quebec.
                if (GateKeeper.GetProductEdition() == ProductEdition.Canada && CanadaSalesTax.TaxSetupHasQuebec(db))
                {
                    Check1[4].Text = "PST/QST Exempt";
                }

                // Handlers are attached to every top-level menu item still present. Closed removes
                // them with the matching loop.
                foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
                {
                    AddMenuItemHandlers(menuItem);
                }
                // Changes is reset after all setup, so any -1 set by change events while controls
                // were filled does not count as an edit.
                Changes = 0;

                WindowState = FormManager.GetDefaultWindowState(this);
            }
        }

        private void Frm3_5_FormClosing(System.Object eventSender, FormClosingEventArgs eventArgs)
        {
            using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
            {
                String NewGrdSvr = String.Empty;

                CloseReason UnloadMode = eventArgs.CloseReason;
                // Only Windows shutdown, a user close or a Task Manager close can prompt to save.
                // Any other close reason skips the prompt.
                if ((UnloadMode == CloseReason.WindowsShutDown) || (UnloadMode == CloseReason.UserClosing) || (UnloadMode == CloseReason.TaskManagerClosing))
                {
                    switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
                    {
                        // A result of 2 cancels the close. A result of 6 runs a save and still
                        // cancels if IsRecordChanged stays nonzero afterwards. Any other result
                        // lets the form close without saving.
                        case 2:
                            eventArgs.Cancel = true;
                            return;
                        case 6:
                            Mnu_Save_Click(Mnu_Save, eventArgs);
                            if (IsRecordChanged() != 0)
                            {
                                eventArgs.Cancel = true;
                                return;
                            }
                            break;
                    }
                }

                // When the form was opened through the takeoff launch, DlgTxt is cleared. It is
                // then set to the first tab-separated field of LstRcd only if that number is
                // positive and an actrec record with that recnum exists. For example, "1042\t…"
                // yields "1042".
                if (mblnTakeoffLaunch)
                {
                    GlobalConstants.DlgTxt = "";
                    NewGrdSvr = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref LstRcd, "\t")).ToString();

                    if (MBString.Str_Num_Val(NewGrdSvr) > 0)
                    {
                        if (MiddleMan.RecordExists(db, "actrec", NewGrdSvr, "recnum"))
                        {
                            GlobalConstants.DlgTxt = NewGrdSvr;
                        }
                    }
                }
            }

        }

        private void Frm3_5_Resize(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Resize events are ignored while components initialize or before HasLoaded is set, so
            // layout code does not run against controls that are not ready.
            if (isInitializingComponent)
            {
                return;
            }
            if (!HasLoaded)
            {
                return;
            }
            Grid1.Redraw = false;
            // The grid's scroll layout is recalculated with redraw off to avoid repainting during
            // the adjustment.
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            Grid1.Redraw = true;

            _udfMan.IsParentMaximized = ((this.WindowState == FormWindowState.Maximized) ? true : false);

            // For a bolted custom-fields screen, maximizing closes the screen, clears the field
            // and saves the docking state as false. In the normal state, an open screen is placed
            // at the form's right edge and top, with its height capped at the form's height.
            if (_udfMan.IsBoltedEntryScreen)
            {
                if (WindowState == FormWindowState.Maximized)
                {
                    if (customFields != null)
                    {
                        customFields.Close();
                        customFields = null;

                        _udfMan.SaveDocking(false);
                    }
                }
                else
                {
                    if (customFields != null)
                    {
                        customFields.Left = Left + Width;
                        customFields.Top = Top;
                        if (customFields.Height > Height)
                        {
                            customFields.Height = Height;
                        }
                    }
                }
            }

            // The window title is rebuilt from the saved caption for the current width and caption
            // buttons, and the overflow button layout is refreshed.
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
            ShowHideMoreButtons();
        }

        private void Frm3_5_LocationChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (isInitializingComponent)
            {
                return;
            }
            if (!HasLoaded)
            {
                return;
            }

            // Moving the form moves a visible bolted custom-fields screen along with it, keeping
            // it at the right edge and the same top.
            if (_udfMan.IsBoltedEntryScreen)
            {
                if (customFields != null && customFields.Visible)
                {
                    customFields.Left = Left + Width;
                    customFields.Top = Top;
                }
            }
        }

        private void Frm3_5_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            // This removes the handlers that load attached to each top-level menu item.
            foreach (ToolStripMenuItem item in this.MainMenu1.Items)
            {
                RemoveMenuItemHandlers(item);
            }

            // The form's global registrations and the window SQL globals are cleared, then the job
            // reservation, the popup and the drop manager are disposed.
            OnlFrm = 0;
            FormManager.Frm_Unl_Glb(this);
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;
            jobRecordReservation.Dispose();
            popup.Dispose();
            _dropMan.Dispose();

            // An open custom-fields screen is closed and disposed, but the customFields field
            // itself is not set to null here.
            if (customFields != null)
            {
                customFields.Close();
                customFields.Dispose();
            }
        }

        private void Image1_DoubleClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            //simulate menu item clicked
            Mnu_Image_Click(Mnu_Image, eventArgs);

        }

        private void Job_Cmb_Click(Object eventSender, EventArgs eventArgs)
        {
            // Any click or selection change in a job combo box sets the form-wide Changes flag.
            Changes = -1;
        }

        private void Job_Cmb_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
        {
            Job_Cmb_Click(eventSender, eventArgs);
        }

        private void Job_Cmb_Enter(Object eventSender, EventArgs eventArgs)
        {
            // The focused combo box, found by its index in Job_Cmb, gets the same focus handling
            // as the checkboxes.
            FormManager.Frm_Cmb_Gfc(Job_Cmb[Array.IndexOf(Job_Cmb, eventSender)]);
        }
    }
}
