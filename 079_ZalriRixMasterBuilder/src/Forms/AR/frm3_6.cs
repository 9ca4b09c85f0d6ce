/*
 * Runs the client record form: buttons and menu items that open related lists, key and focus
 * handling for its checkboxes and combo boxes, and the form's load, activate, resize, move and
 * close steps. Most list buttons do not query anything themselves. They write a query string, a
 * title and edit flags into shared GlobalConstants fields, then ask FormManager.Frm_Shw_Frm to
 * show a generic "GridForm", so those fields must be set before that call. Edit handlers set the
 * Changes field to -1. Load resets it to 0 just before starting a new record, and closing consults
 * IsRecordChanged before it lets the form go. A docked custom-field window is kept against the
 * form's right edge while the form is not maximized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_6 : VbxForm
    {
		#region Methods
		/// <summary>
		/// Picks the action from the clicked button's position in the Btn_View control array, so
		/// each case number is an index into that array and not a value from the button. Cases
		/// whose record check fails return early and skip the disable/enable step at the end. Cases
		/// 1, 4, 5, 7, 8 and 10 build a read-only drill-down list. Cases 2 and 3 build a list tied
		/// to the client through DlgParentFields.
		/// </summary>
		private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// A non-null Tag is used as the security action key. If FormActionRestrictedSecurity
			// reports the action restricted, the click ends before anything is validated or shown.
			if (((Control)eventSender).Tag != null && ZalriRix.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString()))
			{
				return;
			}
			string tNo = String.Empty;
			int Index;

            Index = System.Array.IndexOf(Btn_View, eventSender);
            switch (Index) {
                case 1: //Jobs

                    // Frm_Vld_Rcd checks the record-number box. A false result leaves the handler
                    // at once, so no global is changed for this click.
                    if (!FormManager.Frm_Vld_Rcd(Text1[0])) {
                        return;
                    }
                    using (NorveTor.SQL.Connection c = DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
                        // The client number goes through Str_Num_Val before it is put into the
                        // query text. The grid form later reads DlgTxt, DlgTtl and the flags set
                        // below.
                        GlobalConstants.DlgTxt = "Select actrec.recnum,actrec.jobnme,actrec.addrs1,actrec.addrs2,actrec.ctynme,actrec.state_,actrec.zipcde,actrec.cntrct From actrec where clnnum = " + StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " order by actrec.recnum Group By actrec.clnnum";
                        GlobalConstants.DlgTtl = "Job List";
                        // QGrdDrill = 1, AllowGridSortOnGroupedGrid = true and DlgEdt = 0 form the
                        // same settings block used by every read-only list case in this switch.
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        GlobalConstants.DlgEdt = 0;
                        FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;

                case 2: //Equipment

                    tNo = Text1[0].Text;

                    // Frm_Rec_Vld receives SavBtn and SavSuc by reference, together with the
                    // record number, the file "reccln" and the wording for its messages. Only a
                    // non-zero result lets the list open.
                    if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, tNo, "reccln", "client equipment", "client") != 0) {

                        // ClnLoc hands the client number to the grid form, alongside the query.
                        GlobalConstants.ClnLoc = Text1[0].Text;
                        GlobalConstants.DlgTxt = "Select srveqp.eqpnum,srveqp.eqpnme,srveqp.manfct,srveqp.eqpmdl,srveqp.sernum,srveqp.locnum,srveqp.sitloc,srveqp.istdte,srveqp.isvdte,srveqp.oemexp,srveqp.lstsrv,srveqp.srvtrm,srveqp.nxtsrv,srveqp.usrdf1,srveqp.ntetxt From srveqp where recnum = " + StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " order by srveqp.eqpnum";
                        GlobalConstants.DlgEdt = -1;
                        GlobalConstants.DlgTtl = "Equipment";
                        GlobalConstants.DlgSav = 0;
                        // The parent field pair is a column name, then a tab, then the numeric
                        // client value. For client 42 it becomes "srveqp.recnum\t42". DlgEdt is -1
                        // and DlgSav is 0 here, unlike the read-only cases.
                        GlobalConstants.DlgParentFields = "srveqp.recnum" + "\t" + StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
                        FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;

                case 3: //Locations

                    tNo = Text1[0].Text;

                    if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, tNo, "reccln", "client locations", "client") != 0) {

                        GlobalConstants.ClnLoc = Text1[0].Text;
                        GlobalConstants.DlgTxt = "Select srvloc.locnum,srvloc.locnme,srvloc.addrs1,srvloc.addrs2,srvloc.ctynme,srvloc.state_,srvloc.zipcde,srvloc.phnnum,srvloc.contct,srvloc.srvgeo,srvloc.maploc,srvloc.crsstr,srvloc.taxdst,srvloc.usrdf1,srvloc.ntetxt From srvloc where recnum = " + StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " order by srvloc.locnum";
                        GlobalConstants.DlgEdt = -1;
                        GlobalConstants.DlgSav = 0;
                        // Same parent-field layout as the equipment case, but keyed on
                        // srvloc.recnum. For client 42 it yields "srvloc.recnum\t42".
                        GlobalConstants.DlgParentFields = "srvloc.recnum" + "\t" + StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
                        GlobalConstants.DlgTtl = "Client Locations";
                        FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;

                case 4: //AR - Contract Invoices

                    if (!(FormManager.Frm_Vld_Rcd(Text1[0]))) {
                        return;
                    }
                    using (NorveTor.SQL.Connection c = DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
                        // Invoices are tied to the client through their job: acrinv.jobnum is
                        // joined to actrec.recnum, and actrec.clnnum is compared with the client
                        // number. Only rows with status below 5 are listed.
                        GlobalConstants.DlgTxt = "Select acrinv.recnum,acrinv.invnum,acrinv.invdte,acrinv.jobnum,acrinv.dscrpt,acrinv.invttl,acrinv.invbal from acrinv,actrec,acrinv inner join actrec on acrinv.jobnum = actrec.recnum " + "where acrinv.status < 5 and actrec.clnnum = " + StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " order by acrinv.recnum Group By actrec.clnnum";
                        GlobalConstants.DlgTtl = "Contract Invoices";
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        GlobalConstants.DlgEdt = 0;
                        FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;

                case 5: //Service Invoices

                    if (!(FormManager.Frm_Vld_Rcd(Text1[0]))) {
                        return;
                    }
                    using (NorveTor.SQL.Connection c = DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
                        // Unlike the contract-invoice case, the client number is matched directly
                        // on srvinv.clnnum, with the same status-below-5 filter.
                        GlobalConstants.DlgTxt = "Select srvinv.recnum,srvinv.invnum,srvinv.invtyp,srvinv.invdte," + "srvinv.dscrpt,srvinv.invttl,srvinv.invbal from srvinv " + "where srvinv.status < 5 and srvinv.clnnum = " + StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " order by srvinv.recnum Group By srvinv.clnnum ";
                        GlobalConstants.DlgTtl = "Service Invoices";
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        GlobalConstants.DlgEdt = 0;
                        FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;

                case 6: //Service Contract

                    tNo = Text1[0].Text;

                    if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, tNo, "reccln", "service contracts", "client") != 0) {

                        // SrvCl joins the record number and Text1[2] with " - ". A record "1205"
                        // with "North Office" in Text1[2] gives "1205 - North Office".
                        GlobalConstants.SrvCl = Text1[0].Text + " - " + Text1[2].Text;
                        // The saved PmSave value and the delete rights read at load are written
                        // back to the globals before the contract form opens.
                        GlobalConstants.PmSave = FrmSave;
                        GlobalConstants.gblnHasDeleteRights = mblnHasFormDeleteRights;
                        FormManager.Frm_Shw_Frm(ServiceContracts.DefInstance, 1);
                        // SrvCl is cleared once Frm_Shw_Frm returns, so a later open does not pick
                        // up this client's caption.
                        GlobalConstants.SrvCl = "";
                    }
                    break;

                case 7: //Service Work Orders

                    if (!(FormManager.Frm_Vld_Rcd(Text1[0]))) {
                        return;
                    }
                    using (NorveTor.SQL.Connection c = DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
                        // Same shape as the service invoice list, but it keeps only srvinv rows
                        // whose status equals 7.
                        GlobalConstants.DlgTxt = "Select srvinv.recnum,srvinv.invnum,srvinv.invdte,srvinv.dscrpt,srvinv.invttl,srvinv.invbal " + "from srvinv where srvinv.status = 7 and srvinv.clnnum = " + StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " order by srvinv.recnum Group By srvinv.clnnum";
                        GlobalConstants.DlgTtl = "Service Work Orders";
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        GlobalConstants.DlgEdt = 0;
                        FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;

                case 9: // Payments

                    // Reuses the payments menu handler and passes the menu item itself as sender,
                    // not the button.
                    Mnu_Payments_Click(Mnu_Payments, eventArgs);
                    break;

                case 8: //Client Quote

                    if (!(FormManager.Frm_Vld_Rcd(Text1[0]))) {
                        return;
                    }
                    using (NorveTor.SQL.Connection c = DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
                        GlobalConstants.ClnLoc = Text1[0].Text;
                        // Also sets ClnLoc before building the query. Rows are limited to srvinv
                        // status 6, with order, dispatch and priority columns.
                        GlobalConstants.DlgTxt = "Select srvinv.recnum,srvinv.ordnum,srvinv.locnum,srvinv.orddte," + "srvinv.dspdte,srvinv.dsptim,srvinv.dscrpt,srvinv.slspsn,srvinv.invtyp,srvinv.priort,srvinv.invttl " + "from srvinv where srvinv.status = 6 " + "and srvinv.clnnum = " + StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " order by srvinv.recnum Group By srvinv.clnnum";
                        GlobalConstants.DlgTtl = "Service Quotes";
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        GlobalConstants.DlgEdt = 0;
                        FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;

                case 10: //Service - Completed Service Work Orders

                    if (!(FormManager.Frm_Vld_Rcd(Text1[0]))) {
                        return;
                    }
                    using (NorveTor.SQL.Connection c = DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
                        GlobalConstants.ClnLoc = Text1[0].Text;
                        // Rows are limited to srvinv status 8. The columns include the finish date
                        // and time and the job number.
                        GlobalConstants.DlgTxt = "Select srvinv.recnum,srvinv.ordnum,srvinv.locnum,srvinv.orddte,srvinv.findte," + "srvinv.fintim,srvinv.dscrpt,srvinv.slspsn,srvinv.invtyp,srvinv.jobnum,srvinv.invttl " + "from srvinv where srvinv.status = 8 " + "and srvinv.clnnum = " + StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " order by srvinv.recnum Group By srvinv.clnnum";
                        GlobalConstants.DlgTtl = "Completed Service Work Orders";
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        GlobalConstants.DlgEdt = 0;
                        FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;

            }
            // Reached only when no case returned early. The clicked button, found again by its
            // array index, is disabled and then enabled.
            Btn_View[System.Array.IndexOf(Btn_View, eventSender)].Enabled = false;
            Btn_View[System.Array.IndexOf(Btn_View, eventSender)].Enabled = true;
		}
		
		private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The Btn_Wnd index picks the Text1 box with the same index. Changes is passed by
			// reference, so Frm_Wnd_Clk can update it.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Wnd_Clk(Text1[System.Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
		}
		
		private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// LstFcs is -1 while the pointer is over a window button and goes back to 0 when it
			// leaves.
			LstFcs = - 1;
		}
		
		private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}
		
		private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Sets Changes to -1, the value the combo handlers also use to mark the record as
			// edited.
			Changes = - 1;
		}
		
		private void Check1_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Routes state changes through the click handler, so a change by any means sets
			// Changes the same way.
			Check1_Click(eventSender, eventArgs);
		}
		
		private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Frm_Cmb_Gfc gets the checkbox found by its index in the Check1 array.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(Check1[System.Array.IndexOf(Check1, eventSender)]);
		}
		
		private void Check1_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
		{
			int tKc = (int) eventArgs.KeyCode;
			// Dividing by 0x10000 shifts the modifier flags of KeyData into the low bits. Shift
			// alone gives 1, Control gives 2 and Alt gives 4.
			int tM = (int) eventArgs.KeyData / 0x10000;

            // In field-history mode every key is consumed. F12 on a checkbox that has change
            // history opens that field's history for the current client number.
            if (IsShowingFieldHistory) {
                if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxCheckBox ctrl = (VbxCheckBox)eventSender;
                    UIManagement.RecordHistory.ShowFieldHistory(headerHistories, ctrl.DataField, "Client", Text1[0].Text, this);
					{
						//do nothing
					}
				}
				eventArgs.Handled = true;
				return;
			}
			                             
			// Normal key handling happens only outside history mode. The checkbox and its key code
			// go to Frm_Chk_Dwn.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Chk_Dwn(Check1[System.Array.IndexOf(Check1, eventSender)], tKc);

            // highlight the eventSender as having modified security
            if ((IsShowingSecurity)) {
                // In security mode the control's security indicator is refreshed after the key has
                // been handled.
                UIManagement.FormManager.UpdateSecurityIndicator(Check1[System.Array.IndexOf(Check1, eventSender)]);
			}
		}
		
		private void Check1_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
            int tKa = eventArgs.KeyChar;
            // Frm_Cmb_Prs may rewrite the character by reference. A result of 0 marks the key
            // handled, and the rewritten value is stored back into KeyChar either way.
            UIManagement.FormManager.Frm_Cmb_Prs(ref tKa);
            if (tKa == 0) {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = System.Convert.ToChar(tKa);
		}
		
		private void Cln_Cmb_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Changes = - 1;
		}
		
		private void Cln_Cmb_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			Cln_Cmb_Click(eventSender, eventArgs);
		}
		
		private void Cln_Cmb_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
            // Combo boxes 1, 4, 6, 7 and 8 switch SSTab1 to tab 3 on entry, if it is not already
            // selected, before focus handling runs.
            switch (System.Array.IndexOf(Cln_Cmb, eventSender)) {
                case 1: //Lead Source
                case 4: //Mail List
                case 6: //Size List
                case 7: //Service Area
                case 8: //Product Line List

                    if (SSTab1.SelectedIndex != 3) {
                        SSTab1.SelectedIndex = 3;
                    }
                    break;
            }
            UIManagement.FormManager.Frm_Cmb_Gfc(Cln_Cmb[System.Array.IndexOf(Cln_Cmb, eventSender)]);
		}
		
		private void Cln_Cmb_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
		{
            int tKc = (int)eventArgs.KeyCode;
            int tM = (int)eventArgs.KeyData / 0x10000;
                         
			if (IsShowingFieldHistory) {
                // Same history-mode rule as the checkboxes: F12 opens the field history, and all
                // keys are consumed.
                if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12) 
                {
                    VbxComboBox ctrl = (VbxComboBox)eventSender;
                    UIManagement.RecordHistory.ShowFieldHistory(headerHistories, ctrl.DataField, "Client", Text1[0].Text, this);
					{
						//do nothing
					}
				}
				eventArgs.Handled = true;
				return;
			}
			// In security mode only F7 reaches the combo handling below. Every other key is
			// swallowed. The checkbox handler has no such filter.
			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7) {
				eventArgs.Handled = true;
				return;
			}
			// tKc is passed by reference to Frm_Cmb_Dwn, which may change it. The value is not
			// read again in this handler.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Dwn(Cln_Cmb[System.Array.IndexOf(Cln_Cmb, eventSender)], ref tKc);
            // highlight the eventSender as having modified security
            if ((IsShowingSecurity)) {
                UIManagement.FormManager.UpdateSecurityIndicator(Cln_Cmb[System.Array.IndexOf(Cln_Cmb, eventSender)]);
			}
		}
		
		private void Cln_Cmb_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
            int tKa = eventArgs.KeyChar;
            // Same key rewrite and suppression rule as the checkbox KeyPress handler.
            UIManagement.FormManager.Frm_Cmb_Prs(ref tKa);
            if (tKa == 0) {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = System.Convert.ToChar(tKa);
		}
		
		private void Cmb_Lst_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // Each Cmb_Lst button edits the list behind the Cln_Cmb box with the same index, using
            // a list key and a dialog title. Index 5 has no case, so that button does nothing
            // here.
            switch (System.Array.IndexOf(Cmb_Lst, eventSender)) {
                case 1:
                    UIManagement.ListBoxManager.Lst_Edt_Lst(ref Cln_Cmb[1], "ledsrc", "Client Lead Sources");
                    break;
                case 2:
                    UIManagement.ListBoxManager.Lst_Edt_Lst(ref Cln_Cmb[2], "clntyp", "Client Types");
                    break;
                case 3:
                    UIManagement.ListBoxManager.Lst_Edt_Lst(ref Cln_Cmb[3], "clnsts", "Client Status");
                    break;
                case 4:
                    UIManagement.ListBoxManager.Lst_Edt_Lst(ref Cln_Cmb[4], "mallst", "Client Mail List");
                    break;
                case 6:
                    UIManagement.ListBoxManager.Lst_Edt_Lst(ref Cln_Cmb[6], "szelst", "Client Size List");
                    break;
                case 7:
                    UIManagement.ListBoxManager.Lst_Edt_Lst(ref Cln_Cmb[7], "srvgeo", "Service Areas");
                    break;
                case 8:
                    UIManagement.ListBoxManager.Lst_Edt_Lst(ref Cln_Cmb[8], "prdlst", "Client Product Line List");
                    break;
            }
		}
		
		private void Frm3_6_Activated(System.Object eventSender, System.EventArgs eventArgs)
		{
			// SkipActivate = -1 skips exactly one activation and is reset to 0, so the next
			// activation runs normally.
			if (GlobalConstants.SkipActivate == - 1)
			{
				GlobalConstants.SkipActivate = 0;
				return;
			}
			
			Control amenuControl = ActiveControl;
			// If a grid holds focus when the form is reactivated, GridManager.Grd_Gfc is run on
			// it.
			if (amenuControl is UIManagement.MBGrid) {
				UIManagement.GridManager.Grd_Gfc((UIManagement.MBGrid)amenuControl);
			}
			
			// The custom field screen is redisplayed only when the form is not maximized, there is
			// custom field data and the redisplay flag is set. The flag is cleared first, so this
			// happens once per request.
			if (this.WindowState != FormWindowState.Maximized && _udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry) {
				_udfMan.RedisplayCustomFieldEntry = false;
				ShowCustomFieldsScreen(false, true);
            }
        }
        private void Frm3_6_Deactivate(object sender, EventArgs e)
        {
            // When the form loses activation while tab 0 is selected, the grid's Leave handler is
            // run as if focus had left the grid.
            if (SSTab1.SelectedIndex == 0) {
                Grid1_Leave(sender, e);
            }
        }
        private void Frm3_6_Load(System.Object eventSender, System.EventArgs eventArgs)
        {

            using (NorveTor.SQL.Connection c = DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
                // Grid drawing is off during setup and is switched back on after the column
                // changes below.
                Grid1.Redraw = false;
                ThsFle = "reccln";
				formBasicCaption = this.Text;
				ConfigureToolBar(); // this has to be done very early to make getting at the toolbar possible
				hasServiceModule = ZalriRix.MasterBuilder.AppInit.GateKeeper.Is_Service_Available();
				// The 3-unit spacing is scaled by the DPI factor and truncated to an int. A factor
				// of 1.5 gives 4.5, which becomes 4.
				buttonSpacing = (int) (3.0 * GlobalConstants.dpiFactor);
                // ThsFle must already be "reccln" here, since the same file name feeds
                // Frm_Frm_Lod, the custom field load and the record count.
                FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
                // Load custom fields
                _udfMan.Populate(ThsFle, StringUtilities.MBString.Str_Num_Val(Text1[0].Text));

                UIManagement.FormManager.SetUDFDefaults(_udfMan); // Set combo defaults

                _udfMan.IsBoltedEntryScreen = UIManagement.FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);        // Save screen or maximise docking

                // label2's visibility follows that of Text1[26].
                label2.Visible = Text1[26].Visible;
                ImportantNotes.SetFonts();

				// Button indexes 5, 6, 7, 8 and 10 are recorded before GetWidthForAllButtons runs.
				ServiceButtonIndexes.Add(5);
				ServiceButtonIndexes.Add(6);
				ServiceButtonIndexes.Add(7);
				ServiceButtonIndexes.Add(8);
                ServiceButtonIndexes.Add(10);
				widthForAllButtons = GetWidthForAllButtons();
				Mnu_ViewStatementEmailHistory.Enabled = false;
				// Unless hidden columns are shown, grid column 11 gets width 0, and the grid view
				// is updated with that column and "-1".
				if (!GlobalConstants.gblnQAShowHiddenColumns) {
					Grid1.set_ColWidth(11, 0);
					Grid1.UserTag1 = UIManagement.GridManager.Grd_View_Upd(Grid1, "11", "-1");
				}
				Grid1.Redraw = true;

                // These values are read back from globals here. Btn_View case 6 writes them back
                // to the same globals before opening the contract form.
                FrmSave = GlobalConstants.PmSave;
                mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;
                BusinessLogic.ProductEdition edition = AppInit.GateKeeper.GetProductEdition();

                // Only the Contractor edition rewrites Check1[6]'s caption. It also renames
                // Check1[4] when the tax setup, queried on this connection, includes Quebec.
                if (edition == BusinessLogic.ProductEdition.Contractor) {
                    Check1[6].Text = "Do not use the Paya Exchange Vault" + "\n";
                    Check1[6].Text += "to store credit card information." + "\n" + "\n";
                    if (BusinessLogic.CanadaSalesTax.TaxSetupHasQuebec(c))
                        Check1[4].Text = "PST/QST Exempt";
                }

                // supervisorial functions
                // BTS 130
                if (BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr)) {
                    // Supervisors keep the View menu but with both history items disabled. Other
                    // users lose the View menu, one separator and the merge-clients item.
                    Mnu_ViewRecordHistory.Enabled = false;
                    Mnu_ViewFieldHistory.Enabled = false;
                }
                else {
                    MainMenu1.Items.RemoveByKey("Mnu_View");
                    Mnu_Options.DropDownItems.RemoveByKey("toolStripSeparator2");
                    Mnu_Options.DropDownItems.RemoveByKey("Mnu_MergeClients");
                }
                // Drop Service if Zeus not avaliable
                if (!(ZalriRix.MasterBuilder.AppInit.GateKeeper.Is_Service_Available())) {
                    // Without the service module, the client alerts item and its separator are
                    // removed from the Edit menu.
                    Mnu_Edit.DropDownItems.RemoveByKey("toolStripSeparator5");
                    Mnu_Edit.DropDownItems.RemoveByKey("Mnu_ClientAlerts");
                }
                Mnu_Inactive.Enabled = false;

                // Handlers are attached per top-level menu item. The Closed handler removes them
                // with the same loop.
                foreach (ToolStripMenuItem top in MainMenu1.Items) {
                    AddMenuItemHandlers(top);
                }

                // Ensure Canada State Edits use Province
                UIManagement.FormManager.AdjustStateAndZipCodeTextboxForCanada(Text1[52], Text1[8]);    // Client State/Zip code
                UIManagement.FormManager.AdjustStateAndZipCodeTextboxForCanada(Text1[53], Text1[31]);   // Contact State/Zip code
                UIManagement.FormManager.AdjustStateAndZipCodeTextboxForCanada(Text1[54], Text1[43]);   // Billing State/Zip code

                Changes = 0;    // Changes must be set before Frm_Frm_Mod is called in the Mnu_New_Click routine
                // The custom field change flag is reset along with Changes, so the new blank
                // record starts unchanged.
                _udfMan.Changes = false;
                // The last steps start a new record and then apply the form's default window
                // state.
                Mnu_New_Click(Mnu_New, eventArgs);
                WindowState = FormManager.GetDefaultWindowState(this);
            }

        }
		private void Frm3_6_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
		{
			// Only Windows shutdown, a user close and a Task Manager close ask about unsaved
			// changes. Any other close reason passes without a prompt.
			CloseReason Cancel = eventArgs.CloseReason;
            if (Cancel == CloseReason.WindowsShutDown || Cancel == CloseReason.UserClosing || Cancel == CloseReason.TaskManagerClosing) {
                // A result of 2 cancels the close. A result of 6 saves first and cancels the close
                // if the record still counts as changed afterwards. Any other result lets the form
                // close.
                switch (FormManager.Frm_Ext_Msg(IsRecordChanged())) {
					case 2 : eventArgs.Cancel = true; 
						return;
					case 6 : Mnu_Save_Click(Mnu_Save, eventArgs); 
						if (IsRecordChanged() != 0) {
							eventArgs.Cancel = true;}
						return;
				}
			}
		}
        private void Frm3_6_Resize(Object eventSender, EventArgs eventArgs) {
            // Resizing is ignored while components are being initialized or before the form has
            // loaded.
            if (isInitializingComponent || !HasLoaded) {
                return;
            }
            Grid1.Redraw = false;
            // The grid is rescrolled with redraw off, using Btn_Gtx[1] and Text2.
            UIManagement.GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
			Grid1.Redraw = true;

            _udfMan.IsParentMaximized = (WindowState == FormWindowState.Maximized);
            // For a docked custom field screen, maximizing closes it and saves the docking setting
            // as false. Otherwise the screen is moved to the form's right edge and its height is
            // capped at the form's height. A form at Left 100 with Width 800 places the screen at
            // Left 900.
            if (_udfMan.IsBoltedEntryScreen) {
                if (WindowState == FormWindowState.Maximized) {
					// Close custom field screen This 
					if (customFields != null) {
						customFields.Close();
						customFields = null;
						_udfMan.SaveDocking(false);
                    }
                }
                else {
					//Re-Position custom fields Screen 
					if (customFields != null) {
						customFields.Left = this.Left + this.Width;
						customFields.Top = this.Top;
						if (customFields.Height > this.Height) {
							customFields.Height = this.Height;
                        }
                    }
                }
                
            } 
        	// The title is rebuilt from the caption saved at load, fitted to the current width and
        	// title-bar buttons.
        	this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
            ShowHideMoreButtons();

        }
        /// <summary>
        /// Unhooks the menu handlers, disposes the reservation, the popup and the drop manager,
        /// clears OnlFrm and releases the form's globals, then closes and disposes any open custom
        /// field screen.
        /// </summary>
        private void Frm3_6_Closed(object eventSender, EventArgs eventArgs) {
            // to unhook C# events
            foreach (ToolStripMenuItem top in MainMenu1.Items)
                {
                    RemoveMenuItemHandlers(top);
                }
            clientRecordReservation.Dispose();
            popup.Dispose();
            _dropMan.Dispose();
          
            OnlFrm = 0;
            FormManager.Frm_Unl_Glb(this);
            // Dispose of special forms
            if (customFields != null) {
                customFields.Close();
                customFields.Dispose();
            }
        }
        /// <summary>
        /// Moving the form drags a visible docked custom field screen along to its right edge.
        /// Nothing moves during initialization or before load.
        /// </summary>
        private void Frm3_6_LocationChanged(object eventSender, EventArgs eventArgs) {
            if (isInitializingComponent || !HasLoaded) {
                return;
            }
            if (_udfMan.IsBoltedEntryScreen) {
                if (customFields != null) {
                    if (customFields.Visible) {
                        customFields.Left = this.Left + this.Width;
                        customFields.Top = this.Top;
                    }
                }
            }
        }
        /// <summary>
        /// Runs three checks in turn: the Tag security check, the record-number check and
        /// Frm_Rec_Vld. It then opens appointments for this client as an editable grid whose parent
        /// field is calnte.clnnum.
        /// </summary>
        public void Mnu_Appoint_Click(System.Object eventSender, System.EventArgs eventArgs) {
			 
			if (((ToolStripMenuItem)eventSender).Tag != null && ZalriRix.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}
			
			if (!FormManager.Frm_Vld_Rcd(Text1[0]))
			{
				return ;
			}

			string tNo = Text1[0].Text;

            if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, tNo, "reccln", "appointments", "client") != 0) {

				GlobalConstants.DlgEdt = - 1;
				GlobalConstants.DlgTxt = "Select calnte.caldte,calnte.caltim,calnte.endtim,calnte.apttyp,calnte.empnum,calnte.caltxt " + "from calnte where calnte.clnnum = " + StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " order by calnte.caldte,calnte.caltim";
				GlobalConstants.DlgTtl = "Appointments";
				GlobalConstants.DlgParentFields = "calnte.clnnum" + "\t" + StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
                UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
			}
		}
		
		public void Mnu_ARInvoices_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Passing Btn_View[4] as sender makes the array lookup resolve to index 4, the
			// contract-invoice case, and applies that button's Tag security check.
			Btn_View_Click(Btn_View[4], eventArgs);
		}
		
		public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // The help manager is created for the current product edition, shows this form's help
            // context and is disposed afterwards.
            using (ZalriRix.HelpViewer.HelpManager helpMan = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo,
                                                                            AppInit.GateKeeper.GetProductEdition())) {
                helpMan.ShowHelp(HelpContextID);
			}
        }
        public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs) {
			// Stores the form's copied text and replaces any earlier custom field copy with a new
			// UDFManager. Each field gets a new UDFObject built from its field name, display
			// order, value and checkbox flag.
			CpyTxt = FormManager.Frm_Cpy_Txt(this);
            //Copy custom field data
            _copyUDMan = new UIManagement.UDFManager();
            foreach (UIManagement.UDFObject udObj in _udfMan.UDFData) {
                UIManagement.UDFObject udfObjCopy = new UIManagement.UDFObject(udObj.TableDotField, udObj.DisplayOrder,
                                                               udObj.Value, udObj.IsCheckbox);
                _copyUDMan.UDFData.Add(udfObjCopy);
            }
		}
		
		public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            using (NorveTor.SQL.Connection c = DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
                int tAv = 0;

                // Dbs_Rcd_Cnt counts the rows of ThsFle on a fresh connection. A count of 42 is
                // shown as "42 records found."
                tAv = Data.DBFunctions.Dbs_Rcd_Cnt(c, ThsFle);
                Messaging.MBMessageBox.mbMsgBox(tAv.ToString() + " records found.");
            }
		}
	
#endregion
    }
}
