namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	partial class Frm5_2_2
	{
		private void InitializeMnu_Pop()
		{
			this.Mnu_Pop[0] = this._Mnu_Pop_0;
		}

		private void InitializeLabel2()
		{
			this.Label2[18] = this._Label2_18;
			this.Label2[0] = this.lblRegular;
			this.Label2[1] = this._Label2_1;
			this.Label2[2] = this._Label2_2;
			this.Label2[3] = this.lblOvertime;
			this.Label2[4] = this.lblPremium;
			this.Label2[5] = this.lblSick;
			this.Label2[6] = this.lblVacation;
			this.Label2[7] = this.lblHoliday;
			this.Label2[8] = this.lblPieces;
			this.Label2[9] = this._Label2_9;
			this.Label2[14] = this.lblPerDiem;
			this.Label2[15] = this.lblMisc;
		}

		private void InitializeBtn_Find()
		{
			this.Btn_Find[0] = this._Btn_Find_0;
		}

		private void InitializeBtn_View()
		{
			this.Btn_View[1] = this._Btn_View_1;
			this.Btn_View[2] = this._Btn_View_2;
			this.Btn_View[3] = this._Btn_View_3;
			this.Btn_View[4] = this._Btn_View_4;
			this.Btn_View[5] = this._Btn_View_5;
		}

		private void InitializeBtn_Gtx()
		{
			this.Btn_Gtx[2] = this._Btn_Gtx_2;
			this.Btn_Gtx[1] = this._Btn_Gtx_1;
		}

		private void InitializeBtn_Wnd()
		{
			this.Btn_Wnd[0] = this._Btn_Wnd_0;
		}

		private void InitializeBtn_Sht()
		{
			this.Btn_Sht[0] = this._Btn_Sht_0;
		}

		private void InitializePayRecCmb()
		{
			this.PayRecCmb[0] = this._PayRecCmb_0;
		}

		private void InitializeText1()
		{
			this.Text1[40] = this._Text1_40;
			this.Text1[39] = this._Text1_39;
			this.Text1[41] = this._Text1_41;
			this.Text1[31] = this._Text1_31;
			this.Text1[30] = this._Text1_30;
			this.Text1[28] = this._Text1_28;
			this.Text1[16] = this._Text1_16;
			this.Text1[11] = this._Text1_11;
			this.Text1[33] = this._Text1_33;
			this.Text1[6] = this._Text1_6;
			this.Text1[5] = this._Text1_5;
			this.Text1[4] = this._Text1_4;
			this.Text1[0] = this._Text1_0;
			this.Text1[12] = this._Text1_12;
			this.Text1[10] = this._Text1_10;
			this.Text1[7] = this._Text1_7;
			this.Text1[3] = this._Text1_3;
			this.Text1[9] = this._Text1_9;
			this.Text1[2] = this._Text1_2;
			this.Text1[1] = this._Text1_1;
			this.Text1[38] = this._Text1_38;
			this.Text1[36] = this._Text1_36;
			this.Text1[14] = this._Text1_14;
			this.Text1[32] = this._Text1_32;
			this.Text1[13] = this._Text1_13;
			this.Text1[27] = this._Text1_27;
			this.Text1[24] = this._Text1_24;
			this.Text1[26] = this._Text1_26;
			this.Text1[23] = this._Text1_23;
			this.Text1[22] = this._Text1_22;
			this.Text1[25] = this._Text1_25;
			this.Text1[21] = this._Text1_21;
			this.Text1[20] = this._Text1_20;
			this.Text1[19] = this._Text1_19;
			this.Text1[8] = this._Text1_8;
			this.Text1[15] = this._Text1_15;
			this.Text1[17] = this._Text1_17;
			this.Text1[34] = this._Text1_34;
			this.Text1[35] = this._Text1_35;
			this.Text1[37] = this._Text1_37;
			this.Text1[18] = this._Text1_18;
			this.Text1[29] = this._Text1_29;
			this.Text1[42] = this._Text1_42;
			this.Text1[44] = this._Text1_44;
			this.Text1[45] = this._Text1_45;
			this.Text1[46] = this._Text1_46;
			this.Text1[51] = this._Text1_51;
			this.Text1[52] = this._Text1_52;
		}

		private void InitializeFrame_Total()
		{
			this.Frame_Total[1] = this._Frame_Total_1;
			this.Frame_Total[0] = this._Frame_Total_0;
		}
	}
}
