#pragma warning disable 108,114
namespace ZalriRix.MasterBuilder.Forms.AR
{
	#region

		using ZalriRix.MasterBuilder.CodePort.Controls;
		using ZalriRix.MasterBuilder.CodePort.Util;
		using ZalriRix.MasterBuilder.UIManagement;
		using ZalriRix.StringUtilities;
		using ZalriRix.MasterBuilder.AppInit;
		using System;
		using System.Windows.Forms;
		using System.Windows.Forms.DataVisualization.Charting;


    #endregion

	internal partial class Frm3_9 : VbxForm
	{

		private void MyOnLoad() {
            if (this.OnLoadRan)
                return;
            this.OnLoadRan = true;
			this.Grid1.Redraw = false;
			ThsFle = "untbll";
			formBasicCaption = this.Text;
			this.ConfigureToolBar();

			ZalriRix.BusinessLogic.ProductEdition productEdition = AppInit.GateKeeper.GetProductEdition();
			switch (productEdition)
			{
				case ZalriRix.BusinessLogic.ProductEdition.Premier:
					Frame_Total_Canada.Visible = false;
					Frame_Total.Visible = true;
					Frame_Total_Canada.SendToBack();
					break;
				case ZalriRix.BusinessLogic.ProductEdition.Enterprise:
					Frame_Total.Visible = false;
					Frame_Total_Canada.Visible = true;
					Frame_Total_Canada.BringToFront();
					break;
			}

			FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
			ImportantNotes.SetFonts();

		string DtaVlu = "M3M9AllowDirectVoid";
		DtaVlu = StringUtilities.MBString.Str_Pad_Wrd(DtaVlu, 150, false).ToUpper();
        string str = string.Empty;
        using (NorveTor.SQL.Connection con = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
        {
            str = DataAccess.MiddleMan.GetField(con, "MscDta", "DtaLin", DtaVlu, "dtanme");
        }

        if (str == "")
        {
            str = "False";
        }
        Mnu_AllowDirectVoidOfInvoice.Checked = ((str.ToLower().Equals("true")) || ((!str.ToLower().Equals("false")) && (System.Convert.ToBoolean(double.Parse(str)))));
        if (!ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
        {
            Mnu_AllowDirectVoidOfInvoice.Enabled = false;
        }
		
			this._udfMan.Populate(ThsFle, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
			FormManager.SetUDFDefaults(_udfMan);
			this._udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(this._udfMan.UDFTable);

			if (Frame_Total.Visible)
			{
				Frame_Total.Top = pnlOptionButtons.Top - Frame_Total.Height;
				Grid1.Height = Frame_Total.Top - Grid1.Top - 6;
			}
			else if (Frame_Total_Canada.Visible)
			{
				Frame_Total_Canada.Top = pnlOptionButtons.Top - Frame_Total_Canada.Height;
				Grid1.Height = Frame_Total_Canada.Top - Grid1.Top - 6;
			}

			FrmSave = GlobalConstants.PmSave;
			FrmVoid = GlobalConstants.PmVoid;
			FrmPrd = GlobalConstants.PmPrd;

			Text1[35].Text = "1 - Open";
			this.Grid1.set_ColWidth(32, 0);
			this.Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, 32.ToString(), "-1");

			Btn_View[5].Enabled = false;
			Btn_View[3].Enabled = false;
			Btn_View[2].Enabled = false;
			Btn_View[4].Enabled = false;

			this.mbToolBar1.SetCommandButtonEnablement("btnSave", true);
			this.mbToolBar1.SetCommandButtonEnablement("btnSaveAndPrint", true);
			this.mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			this.mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
			this.mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);
			Mnu_Save.Enabled = true;
			Mnu_SavePrint.Enabled = true;
			Mnu_Calculate.Enabled = true;
			Mnu_Period.Enabled = false;
			Mnu_Submit.Enabled = false;
			Mnu_Post.Enabled = false;
			Mnu_Next.Enabled = false;
			Mnu_Delete.Enabled=false;
			Mnu_Invoice.Enabled=false;

			if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				this.Mnu_ViewRecordHistory.Enabled = false;
				this.Mnu_ViewFieldHistory.Enabled = false;
			}
			else
			{
				MainMenu1.Items.RemoveByKey("Mnu_View");
			}

			PopulateAmountColumnList();
			GridManager.Grd_Set_Edt(Grid1, "untlin.biditm,untlin.itmcde,untlin.itmnme,untlin.untdsc,untlin.untcst,untlin.schamt,untlin.chgamt,untlin.curbll,untlin.retrte,untlin.retamt,untlin.taxabl,untlin.gstsbj,untlin.pstsbj,untlin.hstsbj,untlin.usrdf1,untlin.ntetxt");
			this.Grid1.Redraw = true;
			if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Enterprise)
			{
				SetGstTaxColumnsVisible(true);
				SetPstTaxColumnsVisible(true);
				SetHstTaxColumnsVisible(true);
				this.Mnu_OverrideSalesTaxRates.Enabled = false;
			}

			foreach (ToolStripMenuItem item in MainMenu1.Items)
			{
				AddMenuItemHandlers(item);
			}
			Changes = 0;
			StatusBar1.Items[1].Text = string.Empty;
			WindowState = FormManager.GetDefaultWindowState(this);
		}

		private void Frm3_9_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			MyOnLoad();
		}
	}
}
