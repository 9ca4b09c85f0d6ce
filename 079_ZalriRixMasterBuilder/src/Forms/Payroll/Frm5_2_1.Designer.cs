using System;
using System.Collections.Generic;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_2_1 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		private void DisplayACAEmpInfo(int year)
		{
			isDisplayingEmpInfo = true;
			for (int i = 1; i <= 12; i++)
			{
				ZalriRix.BusinessObjects.Payroll.ACAEmployeeInfo empInfo = ACAEmpInfo.Find(delegate(ZalriRix.BusinessObjects.Payroll.ACAEmployeeInfo x)
				{
					return x.CalendarYear == year && x.CalendarMonth == i;
				});
				if (empInfo != null)
				{
					ACAWorkStatus[i].SelectedIndex = empInfo.WorkStatusIndex;
					ACAOfferOfCoverage[i].SelectedIndex = empInfo.OfferOfCoverageIndex;
					ACASafeHarbor[i].SelectedIndex = empInfo.SafeHarborCodeIndex;
					ACAMinPlanPremium[i].Text = empInfo.ShareOfPremium > 0m ? ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(empInfo.ShareOfPremium) : string.Empty;
					ACAOfferOfCoverageZipCode[i].Text = empInfo.OfferOfCoverageZipCode.Length > 0 ? empInfo.OfferOfCoverageZipCode : string.Empty;
				}
				else
				{
					ACAWorkStatus[i].SelectedIndex = 0;
					ACAOfferOfCoverage[i].SelectedIndex = 0;
					ACASafeHarbor[i].SelectedIndex = 0;
					ACAMinPlanPremium[i].Text = string.Empty;
					ACAOfferOfCoverageZipCode[i].Text = string.Empty;
				}

				ACAOfferOfCoverageZipCode[i].Enabled = ACAOfferOfCoverage[i].SelectedIndex >= 12 && ACAOfferOfCoverage[i].SelectedIndex <= 17;
			}
			isDisplayingEmpInfo = false;
		}

		private void PersistACAEmpInfo(int year)
		{
			for (int i = 1; i <= 12; i++)
			{
				ZalriRix.BusinessObjects.Payroll.ACAEmployeeInfo empInfo = ACAEmpInfo.Find(delegate(ZalriRix.BusinessObjects.Payroll.ACAEmployeeInfo x)
				{
					return x.CalendarYear == year && x.CalendarMonth == i;
				});
				if (empInfo != null)
				{
					empInfo.WorkStatusIndex = ACAWorkStatus[i].SelectedIndex;
					empInfo.OfferOfCoverageIndex = ACAOfferOfCoverage[i].SelectedIndex;
					empInfo.SafeHarborCodeIndex = ACASafeHarbor[i].SelectedIndex;
					empInfo.ShareOfPremium = ZalriRix.StringUtilities.MBString.Str_Num_Val(ACAMinPlanPremium[i].Text);
					empInfo.OfferOfCoverageZipCode = ACAOfferOfCoverageZipCode[i].Text;
				}
				else if (ACAWorkStatus[i].SelectedIndex > 0 || ACAOfferOfCoverage[i].SelectedIndex > 0 || ACASafeHarbor[i].SelectedIndex > 0 || ACAMinPlanPremium[i].Text.Length > 0)
				{
					ZalriRix.BusinessObjects.Payroll.ACAEmployeeInfo newEmpInfo = new ZalriRix.BusinessObjects.Payroll.ACAEmployeeInfo();
					newEmpInfo.EmployeeNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
					newEmpInfo.CalendarYear = year;
					newEmpInfo.CalendarMonth = i;
					newEmpInfo.WorkStatusIndex = ACAWorkStatus[i].SelectedIndex;
					newEmpInfo.OfferOfCoverageIndex = ACAOfferOfCoverage[i].SelectedIndex;
					newEmpInfo.SafeHarborCodeIndex = ACASafeHarbor[i].SelectedIndex;
					newEmpInfo.ShareOfPremium = ZalriRix.StringUtilities.MBString.Str_Num_Val(ACAMinPlanPremium[i].Text);
					newEmpInfo.OfferOfCoverageZipCode = ACAOfferOfCoverageZipCode[i].Text;
					ACAEmpInfo.Add(newEmpInfo);
				}
			}
		}

		private void DisplayACACoveredIndividuals(int year)
		{
			int displayed = 0;
			int rowTop = 1;
			int displayWidth = 0;

			btnAddCoveredIndividual.TabIndex = pnlACACoveredIndividuals.TabIndex;
			foreach (ACACoveredIndividualRow row in ACACoveredIndividuals)
			{
				if (row.CoverageYear == year)
				{
					row.Top = pnlACACoveredIndividuals.AutoScrollPosition.Y +
						rowTop + 1;
					row.SetTabIndexes(btnAddCoveredIndividual.TabIndex);
					displayWidth = row.ResizeRow(pnlACACoveredIndividuals);
					row.Show();

					btnAddCoveredIndividual.TabIndex = 
						btnAddCoveredIndividual.TabIndex + 20;
					displayed += 1;
					rowTop += row.Height;
				}
				else
				{
					row.Hide();
				}
			}
			SyncACACoveredIndividualsHeaderPanel(displayWidth);

			pnlACACoveredIndividualsHeader.Visible = displayed > 0;
			btnAddCoveredIndividual.Top =
				pnlACACoveredIndividuals.AutoScrollPosition.Y +
				rowTop + 2;
			SetACACoveredIndividualsDisplay();
		}
		private void SaveACA(NorveTor.SQL.Transaction transaction, decimal recordNumber, string idRef)
		{
			PersistACAEmpInfo((int)ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbACAYear.Text));
			foreach (ZalriRix.BusinessObjects.Payroll.ACAEmployeeInfo empInfo in ACAEmpInfo)
			{
				empInfo.LineId = SaveACAEmployeeInfoRecord(transaction, empInfo, idRef);
			}

			List<string> currentDisplayedRecordIds = new List<string>();
			foreach (ACACoveredIndividualRow row in ACACoveredIndividuals)
			{
				currentDisplayedRecordIds.Add(row.RecordId);
			}
			List<string> recordsToDelete = new List<string>();
			foreach (string originalRecordId in originalDisplayedACACoveredIndividualRecordIds)
			{
				if (!currentDisplayedRecordIds.Contains(originalRecordId))
				{
					recordsToDelete.Add(originalRecordId);
				}
			}
			foreach (string recordToDelete in recordsToDelete)
			{
				ZalriRix.DataAccess.MiddleMan.DeleteRecord(transaction, "acaind", recordToDelete, "lineid");
			}
			foreach (ACACoveredIndividualRow row in ACACoveredIndividuals)
			{
				SaveACACoveredIndividualRecord(transaction, row, idRef);
			}
		}
		private void ACAWorkStatus_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			VbxComboBox[] argcvcmb = ACAWorkStatus;
			object[] argcomparers = ACAWorkStatus;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(argcvcmb[Array.IndexOf(argcomparers, eventSender)]);
		}
		private void ACAWorkStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (isDisplayingEmpInfo)
			{
				// Don't do formulas while displaying from backing store!
				return;
			}
			int index;
			object[] argcomparers = ACAWorkStatus;
			index = Array.IndexOf(argcomparers, sender);
			for (int i = index + 1; i <= 12; i++)
			{
				ACAWorkStatus[i].SelectedIndex = ACAWorkStatus[index].SelectedIndex;
			}
			Changes = -1;
		}
		private void ACAWorkStatus_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int did = (int)eventArgs.KeyCode;
			if (IsShowingFieldHistory)
			{
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == System.Windows.Forms.Keys.F12)
				{
					VbxComboBox field = (VbxComboBox)eventSender;
					ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(headerHistories, field.DataField, "Employee", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			if (IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			VbxComboBox[] argcvcmb = ACAWorkStatus;
			object[] argcomparers = ACAWorkStatus;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Dwn(argcvcmb[Array.IndexOf(argcomparers, eventSender)], ref did);

			if (IsShowingSecurity)
			{
				VbxComboBox[] argsecurableControls = ACAWorkStatus;
				object[] argerowTypes = ACAWorkStatus;
				ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(argsecurableControls[Array.IndexOf(argerowTypes, eventSender)]);
			}
		}
		private void ACAWorkStatus_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int did = eventArgs.KeyChar;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref did);
			if (did == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(did);
		}
		private void ACAOfferOfCoverage_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			VbxComboBox[] argcvcmb = ACAOfferOfCoverage;
			object[] argcomparers = ACAOfferOfCoverage;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(argcvcmb[Array.IndexOf(argcomparers, eventSender)]);
		}
		private void ACAOfferOfCoverage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (isDisplayingEmpInfo)
			{
				// Don't do formulas while displaying from backing store!
				return;
			}

			int index;
			object[] argcomparers = ACAOfferOfCoverage;
			index = Array.IndexOf(argcomparers, sender);
			if (ACAOfferOfCoverage[index].SelectedIndex < 12 ||
				ACAOfferOfCoverage[index].SelectedIndex > 17)
			{
				ACAOfferOfCoverageZipCode[index].Text = string.Empty;
				ACAOfferOfCoverageZipCode[index].Enabled = false;
			}
			else if (ACAOfferOfCoverage[index].SelectedIndex >= 12 &&
				ACAOfferOfCoverage[index].SelectedIndex <= 14)
			{
				ACAOfferOfCoverageZipCode[index].Enabled = true;
				if (ACAOfferOfCoverageZipCode[index].Text.Length == 0)
				{
					ACAOfferOfCoverageZipCode[index].Text = Text1[8].Text;  // Habitual Zip Code
				}
			}
			else if (ACAOfferOfCoverage[index].SelectedIndex >= 15 &&
				ACAOfferOfCoverage[index].SelectedIndex <= 17)
			{
				ACAOfferOfCoverageZipCode[index].Enabled = true;
				if (ACAOfferOfCoverageZipCode[index].Text.Length == 0)
				{
					if (companyZipCode.Length == 0)
					{
						using (var conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							companyZipCode = ZalriRix.DataAccess.MiddleMan.GetField(conn, "cmpany", "zipcde", "", "");
						}
					}
					ACAOfferOfCoverageZipCode[index].Text = companyZipCode;
				}
			}

			for (int i = index + 1; i <= 12; i++)
			{
				ACAOfferOfCoverage[i].SelectedIndex = ACAOfferOfCoverage[index].SelectedIndex;
			}

			Changes = -1;
		}

		private void ACAOfferOfCoverage_Leave(object sender, System.EventArgs e)
		{
			if (isDisplayingEmpInfo)
			{
				// Don't do formulas while displaying from backing store!
				return;
			}

			int index;
			int offerOfCoverage;
			object[] argcomparers = ACAOfferOfCoverage;
			index = Array.IndexOf(argcomparers, sender);
			offerOfCoverage = ACAOfferOfCoverage[index].SelectedIndex;
			if (!IsValidOfferOfCoverageForYear(offerOfCoverage))
			{
				DisplayInvalidOfferOfCoverageMessage(false, offerOfCoverage);
				ACAOfferOfCoverage[index].SelectedIndex = 0; // Blank
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(ACAOfferOfCoverage[index]);
			}
		}

		private void ACAOfferOfCoverage_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int did = (int)eventArgs.KeyCode;
			if (IsShowingFieldHistory)
			{
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == System.Windows.Forms.Keys.F12)
				{
					VbxComboBox field = (VbxComboBox)eventSender;
					ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(headerHistories, field.DataField, "Employee", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			if (IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			VbxComboBox[] argcvcmb = ACAOfferOfCoverage;
			object[] argcomparers = ACAOfferOfCoverage;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Dwn(argcvcmb[Array.IndexOf(argcomparers, eventSender)], ref did);

			if (IsShowingSecurity)
			{
				VbxComboBox[] argsecurableControls = ACAOfferOfCoverage;
				object[] argerowTypes = ACAOfferOfCoverage;
				ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(argsecurableControls[Array.IndexOf(argerowTypes, eventSender)]);
			}
		}
		private void ACAOfferOfCoverage_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int did = eventArgs.KeyChar;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref did);
			if (did == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(did);
		}
		private void ACASafeHarbor_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			VbxComboBox[] argcvcmb = ACASafeHarbor;
			object[] argcomparers = ACASafeHarbor;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(argcvcmb[Array.IndexOf(argcomparers, eventSender)]);
		}

		private void ACASafeHarbor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (isDisplayingEmpInfo)
			{
				// Don't do formulas while displaying from backing store!
				return;
			}
			int index;
			object[] argcomparers = ACASafeHarbor;
			index = Array.IndexOf(argcomparers, sender);
			for (int i = index + 1; i <= 12; i++)
			{
				ACASafeHarbor[i].SelectedIndex = ACASafeHarbor[index].SelectedIndex;
			}
			Changes = -1;
		}
		private void ACASafeHarbor_Leave(object sender, System.EventArgs e)
		{
			if (isDisplayingEmpInfo)
			{
				// Don't do formulas while displaying from backing store!
				return;
			}

			int index;
			int safeHarborCode;
			object[] argcomparers = ACASafeHarbor;
			index = Array.IndexOf(argcomparers, sender);
			safeHarborCode = ACASafeHarbor[index].SelectedIndex;
			if (!IsValidSafeHarborCodeForYear(safeHarborCode))
			{
				DisplayInvalidSafeHarborMessage(false, safeHarborCode);
				ACASafeHarbor[index].SelectedIndex = 0; // Blank
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(ACASafeHarbor[index]);
			}
		}

		private void ACASafeHarbor_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int did = (int)eventArgs.KeyCode;
			if (IsShowingFieldHistory)
			{
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == System.Windows.Forms.Keys.F12)
				{
					VbxComboBox field = (VbxComboBox)eventSender;
					ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(headerHistories, field.DataField, "Employee", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			if (IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			VbxComboBox[] argcvcmb = ACASafeHarbor;
			object[] argcomparers = ACASafeHarbor;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Dwn(argcvcmb[Array.IndexOf(argcomparers, eventSender)], ref did);

			if (IsShowingSecurity)
			{
				VbxComboBox[] argsecurableControls = ACASafeHarbor;
				object[] argerowTypes = ACASafeHarbor;
				ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(argsecurableControls[Array.IndexOf(argerowTypes, eventSender)]);
			}
		}
		private void ACASafeHarbor_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int did = eventArgs.KeyChar;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref did);
			if (did == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(did);
		}
		private void ACAMinPlanPremium_TextChanged(object sender, System.EventArgs e)
		{
			if (isDisplayingEmpInfo)
			{
				// Don't do formulas while displaying from backing store!
				return;
			}
			int index;
			object[] argcomparers = ACAMinPlanPremium;
			index = Array.IndexOf(argcomparers, sender);
			for (int i = index + 1; i <= 12; i++)
			{
				ACAMinPlanPremium[i].Text = ACAMinPlanPremium[index].Text;
			}
		}
		private void ACAMinPlanPremium_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			VbxTextBox[] argctbox = ACAMinPlanPremium;
			object[] argcomparers = ACAMinPlanPremium;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Gfc(ref Changes, argctbox[Array.IndexOf(argcomparers, eventSender)]);
		}
		private void ACAMinPlanPremium_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int did = (int)eventArgs.KeyCode;
			int dShift = (int)eventArgs.KeyData / 65536;

			if (IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			LstFcs = 0;
			VbxTextBox[] argctbox = ACAMinPlanPremium;
			object[] argcomparers = ACAMinPlanPremium;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Key_Dwn(argctbox[Array.IndexOf(argcomparers, eventSender)], did, dShift, ref Changes);

			if (IsShowingSecurity)
			{
				VbxTextBox[] argsecurableControls = ACAMinPlanPremium;
				object[] argerowTypes = ACAMinPlanPremium;
				ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(argsecurableControls[Array.IndexOf(argerowTypes, eventSender)]);
			}
		}
		private void ACAMinPlanPremium_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int did = eventArgs.KeyChar;
			VbxTextBox[] argctbox = ACAMinPlanPremium;
			object[] argcomparers = ACAMinPlanPremium;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lng(ref Changes, ref did, argctbox[Array.IndexOf(argcomparers, eventSender)]);
			if (did == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(did);
		}

		private void ACAMinPlanPremium_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			VbxTextBox[] argcv3tb = ACAMinPlanPremium;
			object[] argcomparers = ACAMinPlanPremium;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lfc(argcv3tb[Array.IndexOf(argcomparers, eventSender)]);

			decimal shareOfPremium;
			int index, offerOfCoverage;
			VbxTextBox[] argctbox = ACAMinPlanPremium;
			object[] argcomparers1 = ACAMinPlanPremium;
			shareOfPremium = ZalriRix.StringUtilities.MBString.Str_Num_Val(argctbox[Array.IndexOf(argcomparers1, eventSender)].Text);
			object[] argcomparers2 = ACAMinPlanPremium;
			index = Array.IndexOf(argcomparers2, eventSender);
			offerOfCoverage = ACAOfferOfCoverage[index].SelectedIndex;
			if (!IsValidEmployeeShareForOfferOfCoverage(offerOfCoverage, shareOfPremium))
			{
				DisplayInvalidEmployeeShareForOfferOfCoverageMessage(false);
				VbxTextBox[] argcv3tb1 = ACAMinPlanPremium;
				object[] argcomparers3 = ACAMinPlanPremium;
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(argcv3tb1[Array.IndexOf(argcomparers3, eventSender)]);
			}
		}

		private void ACAOfferOfCoverageZipCode_TextChanged(object sender, System.EventArgs e)
		{
			if (isDisplayingEmpInfo)
			{
				// Don't do formulas while displaying from backing store!
				return;
			}
			int index;
			object[] argcomparers = ACAOfferOfCoverageZipCode;
			index = Array.IndexOf(argcomparers, sender);
			for (int i = index + 1; i <= 12; i++)
			{
				ACAOfferOfCoverageZipCode[i].Text = ACAOfferOfCoverageZipCode[index].Text;
			}
		}
		private void ACAOfferOfCoverageZipCode_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			VbxTextBox[] argctbox = ACAOfferOfCoverageZipCode;
			object[] argcomparers = ACAOfferOfCoverageZipCode;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Gfc(ref Changes, argctbox[Array.IndexOf(argcomparers, eventSender)]);
		}
		private void ACAOfferOfCoverageZipCode_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int did = (int)eventArgs.KeyCode;
			int dShift = (int)eventArgs.KeyData / 65536;

			if (IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			LstFcs = 0;
			VbxTextBox[] argctbox = ACAOfferOfCoverageZipCode;
			object[] argcomparers = ACAOfferOfCoverageZipCode;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Key_Dwn(argctbox[Array.IndexOf(argcomparers, eventSender)], did, dShift, ref Changes);

			if (IsShowingSecurity)
			{
				VbxTextBox[] argsecurableControls = ACAOfferOfCoverageZipCode;
				object[] argerowTypes = ACAOfferOfCoverageZipCode;
				ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(argsecurableControls[Array.IndexOf(argerowTypes, eventSender)]);
			}
		}
		private void ACAOfferOfCoverageZipCode_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int did = eventArgs.KeyChar;
			VbxTextBox[] argctbox = ACAOfferOfCoverageZipCode;
			object[] argcomparers = ACAOfferOfCoverageZipCode;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lng(ref Changes, ref did, argctbox[Array.IndexOf(argcomparers, eventSender)]);
			if (did == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(did);
		}
		private void ACAOfferOfCoverageZipCode_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			VbxTextBox[] argcv3tb = ACAOfferOfCoverageZipCode;
			object[] argcomparers = ACAOfferOfCoverageZipCode;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lfc(argcv3tb[Array.IndexOf(argcomparers, eventSender)]);
		}
		private void cmbACAYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int currentYear = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbACAYear.Text);
			if (ACAYearBeforeChanged > 0)
			{
				PersistACAEmpInfo(ACAYearBeforeChanged);
			}
			CustomizeOfferOfCoverageForYear(currentYear);
			EnableZipCodes(currentYear);
			DisplayACAEmpInfo(currentYear);
			DisplayACACoveredIndividuals(currentYear);
			ACAYearBeforeChanged = currentYear;
		}
		private void cmbACAYear_Enter(object sender, System.EventArgs e)
		{
			ACAYearBeforeChanged = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbACAYear.Text);
		}

		private void pnlACACoveredIndividuals_Resize(object sender, System.EventArgs e)
		{
			pnlACACoveredIndividuals.HorizontalScroll.Visible = false;
			pnlACACoveredIndividuals.VerticalScroll.Visible = pnlACACoveredIndividuals.Height < btnAddCoveredIndividual.Bottom;
			if (pnlACACoveredIndividuals.VerticalScroll.Visible)
			{
				foreach (ACACoveredIndividualRow row in ACACoveredIndividuals)
				{
					if (row.RowHasFocus())
					{
						ACACoveredIndividualsScroll(row);
						break;
					}
				}
			}

			int displayWidth = 0;
			foreach (ACACoveredIndividualRow row in ACACoveredIndividuals)
			{
				displayWidth = row.ResizeRow(pnlACACoveredIndividuals);
			}
			SyncACACoveredIndividualsHeaderPanel(displayWidth);
		}

		private string SaveACAEmployeeInfoRecord(NorveTor.SQL.Transaction transaction, ZalriRix.BusinessObjects.Payroll.ACAEmployeeInfo empInfo, string idRef)
		{
			string lineId = string.Empty;
			if (string.IsNullOrEmpty(empInfo.LineId))
			{
				lineId = Guid.NewGuid().ToString().Replace("-", string.Empty).ToUpper();
				var recordDataInfo = new List<ZalriRix.DataAccess.RecordDataInfo>
				{
					new ZalriRix.DataAccess.RecordDataInfo("wrksts", empInfo.WorkStatusIndex.ToString()),
					new ZalriRix.DataAccess.RecordDataInfo("offcvg", empInfo.OfferOfCoverageIndex.ToString()),
					new ZalriRix.DataAccess.RecordDataInfo("safhrb", empInfo.SafeHarborCodeIndex.ToString()),
					new ZalriRix.DataAccess.RecordDataInfo("shrprm", empInfo.ShareOfPremium.ToString()),
					new ZalriRix.DataAccess.RecordDataInfo("zipcde", empInfo.OfferOfCoverageZipCode),
					new ZalriRix.DataAccess.RecordDataInfo("recnum", empInfo.EmployeeNumber.ToString()),
					new ZalriRix.DataAccess.RecordDataInfo("calyer", empInfo.CalendarYear.ToString()),
					new ZalriRix.DataAccess.RecordDataInfo("calmnt", empInfo.CalendarMonth.ToString()),
					new ZalriRix.DataAccess.RecordDataInfo("_idref", idRef),
					new ZalriRix.DataAccess.RecordDataInfo("lineid", lineId)
				};
				ZalriRix.DataAccess.MiddleMan.AddNewChildRecord(transaction, "acaemp", recordDataInfo);
			}
			else if (empInfo.WorkStatusIndex > 0 || empInfo.OfferOfCoverageIndex > 0 || empInfo.SafeHarborCodeIndex > 0 || empInfo.ShareOfPremium > 0m)
			{
				var recordDataInfo = new List<ZalriRix.DataAccess.RecordDataInfo>
				{
					new ZalriRix.DataAccess.RecordDataInfo("wrksts", empInfo.WorkStatusIndex.ToString()),
					new ZalriRix.DataAccess.RecordDataInfo("offcvg", empInfo.OfferOfCoverageIndex.ToString()),
					new ZalriRix.DataAccess.RecordDataInfo("safhrb", empInfo.SafeHarborCodeIndex.ToString()),
					new ZalriRix.DataAccess.RecordDataInfo("shrprm", empInfo.ShareOfPremium.ToString()),
					new ZalriRix.DataAccess.RecordDataInfo("zipcde", empInfo.OfferOfCoverageZipCode)
				};
				ZalriRix.DataAccess.MiddleMan.IsUpdatedRecord(transaction, "acaemp", recordDataInfo, empInfo.LineId, "lineid");
			}
			else
			{
				ZalriRix.DataAccess.MiddleMan.DeleteRecord(transaction, "acaemp", empInfo.LineId, "lineid");
			}
			return lineId;
		}
	}
}
