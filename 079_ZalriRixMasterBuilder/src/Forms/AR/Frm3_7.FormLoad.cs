/*
 * Prepares the form for use when it loads and keeps it in step afterwards. The load handler places
 * the tax total frame that fits the product edition and loads the saved form state and custom
 * fields. It then hides grid columns, sets which menu and toolbar commands are enabled, and checks
 * two menu options from values read through a database connection. It ends by wiring menu handlers
 * and clearing the change counter. The Activated handler skips one activation when SkipActivate is
 * -1 and otherwise may reopen the custom field entry screen. Key presses on Check1 go through
 * FormManager.Frm_Cmb_Prs, and any key it sets to 0 is swallowed.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using Sage.CDN.Conversion;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.UtilityClasses;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	internal partial class Frm3_7 : VbxForm
	{ // StartUp, OK Routine, and  Sub Main
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Build", "CA1062:ValidateArgumentsOfPublicMethods MBTBD: adding the recommended code would not properly validate")]
		private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			// When Frm_Cmb_Prs sets the key to 0, the key press is marked handled so the control
			// never receives it.
			if (KeyAscii == 0) { eventArgs.Handled = true; }
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Frm3_7_Activated(System.Object eventSender, System.EventArgs eventArgs)
		{
            // A value of -1 is used up on the first activation: it is reset to 0 and the handler
            // returns, so only that one activation is skipped.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }   
            // The custom field screen is reopened only if the form is not maximized, custom field
            // data exists and a redisplay was requested.
            if (WindowState != FormWindowState.Maximized && _udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
            {
                //Check if any Data Field is updated before/while the screen is "inactive".
                _udfMan.RedisplayCustomFieldEntry = false;
                ShowCustomFieldsScreen(false, true);
            }
		}
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Build", "CA1062:ValidateArgumentsOfPublicMethods de facto standard form load")]
		private void Frm3_7_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			string TipFrm = string.Empty;
			string Apr = string.Empty;
			string Key1 = string.Empty;
			const string app_name = "aiafrm";
			// Grid repainting stays off from here until the columns and editable fields are set up
			// further down.
			Grid1.Redraw = false;
			ThsFle = "aiafrm";
			formBasicCaption = this.Text;
			ConfigureToolBar();

			ZalriRix.BusinessLogic.ProductEdition productEdition = GateKeeper.GetProductEdition();

			// Force the display of the appropriate tax total.
			switch (productEdition)
			{
				case ZalriRix.BusinessLogic.ProductEdition.UnitedStates:
					this.Frame_Total_Canada.Visible = false;
					this.Frame_Total.Visible = true;
					this.Frame_Total_Canada.SendToBack();
					break;
				case ZalriRix.BusinessLogic.ProductEdition.Canada:
					this.Frame_Total.Visible = false;
					this.Frame_Total_Canada.Visible = true;
					this.Frame_Total_Canada.BringToFront();
					break;
			}

			// Frm_Frm_Lod may change Changes, which is why Changes is set back to 0 at the end of
			// the load.
			FormManager.Frm_Frm_Lod(ref Changes, app_name, this);
            // Custom fields are loaded for the record whose number is the numeric value of
            // Text1[0].
            _udfMan.Populate(ThsFle, Text1[0].Text.Str_Num_Val());
			FormManager.SetUDFDefaults(_udfMan);
            _udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);
			ImportantNotes.SetFonts();

            if (Frame_Total.Visible)
            {
                // The visible total frame is placed directly above the option button panel, and
                // the grid is resized to end 6 units above it; e.g. panel top 500, frame height 80
                // gives frame top 420, and with grid top 40 the height is 374.
                Frame_Total.Top = pnlOptionButtons.Top - Frame_Total.Height;
                Grid1.Height = Frame_Total.Top - Grid1.Top - 6; // Adjust grid size.
            }
            else if (Frame_Total_Canada.Visible)
            {
                Frame_Total_Canada.Top = pnlOptionButtons.Top - Frame_Total_Canada.Height;
                Grid1.Height = Frame_Total_Canada.Top - Grid1.Top - 6; // Adjust grid size.
            }

            if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
			{
				Mnu_ReleaseRet.Text = "Re&lease Holdback";
			}

			FrmSave = GlobalConstants.PmSave;
			FrmVoid = GlobalConstants.PmVoid;
			FrmPrd = GlobalConstants.PmPrd;

			Text1[35].Text = "1 Open";

			// UserTag1 holds a comma-separated list, and its first two items are read as column
			// widths before the view updates below replace it.
			Col1Width = (int) (MBString.Str_Mid_Str(1, Grid1.UserTag1, ",").Str_Num_Val());
			Col2Width = (int) (MBString.Str_Mid_Str(2, Grid1.UserTag1, ",").Str_Num_Val());
			bool tst = Option1[0].Checked;
			// Column 1 is hidden when the first option is checked, and column 2 otherwise; each
			// hide is also written into UserTag1.
			if (tst) {
				Grid1.set_ColWidth(1, 0);
				Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "1", "-1");
			}
			else {
				Grid1.set_ColWidth(2, 0);
				Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "2", "-1");
			}

			// Columns 30 and 31 are hidden in every case.
			Grid1.set_ColWidth(30 , 0);
			Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, 30.ToString(), "-1");

			Grid1.set_ColWidth(31 , 0);
			Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, 31.ToString(), "-1");

			Btn_View[5].Enabled = false;
			Btn_View[3].Enabled = false;
			Btn_View[2].Enabled = false;
			Btn_View[4].Enabled = false;

            mbToolBar1.SetCommandButtonEnablement("btnSave", true);
            mbToolBar1.SetCommandButtonEnablement("btnSaveAndPrint", true);
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
			mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);

			Mnu_Save.Enabled = true;
			Mnu_SavePrint.Enabled = true;
			Mnu_Calculate.Enabled = true;
			Mnu_UpdChanges.Enabled = true;
			Mnu_CostUpd.Enabled = true;
			Mnu_Total.Enabled = true;
			Mnu_Period.Enabled = false;
			Mnu_Submit.Enabled = false;
			Mnu_Post.Enabled = false;
			Mnu_Next.Enabled = false;

			Mnu_Delete.Enabled = false;
			Mnu_Invoice.Enabled = false;
			Apr = string.Empty;
			TipFrm = string.Empty;

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection()) {
				// Each key is padded to 150 characters and upper-cased before the lookup.
				Key1 = "M3M7EditScheduled";
				Key1 = Key1.Str_Pad_Wrd(150).ToUpper();
				Apr = MiddleMan.GetField(connection, "MscTbl", "DtaLin", Key1, "dtanme");

				Key1 = "M3M7AllowDirectVoid";
				Key1 = Key1.Str_Pad_Wrd(150).ToUpper();
				TipFrm = MiddleMan.GetField(connection, "MscDta", "DtaLin", Key1, "dtanme");
			}

			// A missing value is read as false.
			if (Apr == "") {
				Apr = "False";
			}
			// The text "true" or "false" is matched without regard to case, and any other value is
			// parsed as a number where nonzero means checked; e.g. "1" checks the item and "0"
			// does not.
			Mnu_EditSched.Checked = (Apr.ToLower().Equals("true") || (!Apr.ToLower().Equals("false") && Convert.ToBoolean(double.Parse(Apr))));
			if (!Security.IsCurrentUserSupervisor)
			{
				Mnu_EditSched.Enabled = false;
			}

			if (TipFrm == "") {
				TipFrm = "False";
			}
			Mnu_AllowDirectVoidOfInvoice.Checked = (TipFrm.ToLower().Equals("true") || (!TipFrm.ToLower().Equals("false") && Convert.ToBoolean(double.Parse(TipFrm))));
			if (!Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				Mnu_AllowDirectVoidOfInvoice.Enabled = false;
			}

			// Supervisors keep the View menu with both history items disabled, while every other
			// user has the View menu removed.
			if (Security.IsUserSupervisor(GlobalConstants.CurUsr) )
			{
				Mnu_ViewRecordHistory.Enabled = false;
				Mnu_ViewFieldHistory.Enabled = false;
			}
			else
			{
				MainMenu1.Items.RemoveByKey("Mnu_View");
			}
			PopulateAmountColumnList();
			// The comma-separated list names the grid fields that are made editable.
			GridManager.Grd_Set_Edt(Grid1, "aialin.divnum,aialin.cstcde,aialin.dscrpt,aialin.vndnum,aialin.schamt,aialin.chgamt,aialin.curbll,aialin.retrte,aialin.curstr,aialin.pctcmp,aialin.taxabl,aialin.gstsbj,aialin.pstsbj,aialin.hstsbj,aialin.usrdf1,aialin.ntetxt,aialin.curret,aialin.strret");          
			Grid1.Redraw = true;
			// SMB-3172, 3189 Enable the tax columns for Canada
			if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
			{
				this.SetPstTaxColumnsVisible(true);
				this.SetGstTaxColumnsVisible(true);
				this.SetHstTaxColumnsVisible(true);
				this.Mnu_OverrideSalesTaxRates.Enabled = false;
			}

			// Handlers are attached through each top-level menu item that remains, so this runs
			// after the View menu may have been removed.
			foreach (ToolStripMenuItem parentMenuItem in this.MainMenu1.Items)
			{
				AddMenuItemHandlers(parentMenuItem);
			}
			// Setting Changes to 0 keeps the edits made during loading from counting as user
			// changes.
			Changes = 0;
			
			StatusBar1.Items[1].Text = string.Empty;

			// The window state is applied last, after the layout changes above.
			WindowState = FormManager.GetDefaultWindowState(this);
		}
	}
}
