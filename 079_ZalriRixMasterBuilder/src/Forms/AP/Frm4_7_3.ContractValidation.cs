/*
 * Validates the subcontract number typed into Text1[4] for a payable invoice on this form, and
 * manages the three sales tax columns of Grid1. Is_Valid_Ctc reads the subcontract row and checks
 * job access, status, payment hold and retention. It then fills the vendor, job and phase fields,
 * may load the subcontract's remaining line amounts into Grid1, and finally runs the
 * duplicate-invoice, vendor and certificate checks before moving focus. Vfy_Sub_Con works out the
 * remaining subcontract balance and can show it in the summary form. Grid columns 11–13 hold GST,
 * PST and HST amounts, with Yes/No override flags in columns 20, 22 and 24. The shared fields
 * gstRate, pstRate, hstRate and isPstCompounded are filled from a tax code before
 * CalculateSalesTaxOnLines uses them.
 */
using System;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.DataModel;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.AR;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using Microsoft.VisualBasic;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	#pragma warning disable 1591
	internal partial class Frm4_7_3 
		: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	#pragma warning restore 1591
	{
    #pragma warning disable 1587
		/// <summary>
    ///   How: Checks the validity of the contract they are looking for
    /// </summary>
    #pragma warning restore 1587
    private object Vfy_Sub_Con(bool LoadForm, ref decimal SubCntBal)
		{
			// Computes the remaining balance as contract total plus approved change orders minus
			// invoiced amounts, writes it to SubCntBal, and shows the summary form when LoadForm
			// is true. SubCntBal is left untouched when no record is found, and the return value
			// is always null.
			using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal SubAmt = 0;
				decimal SubCOAmt = 0;
				decimal ChngOrdSts;
				decimal CntTtl;
				string tmp;
				string FrancDescription;
				string KeyField;
				string Format;
				Format = "###,###,###,###,##0.00";
				// The key is padded to 20 characters and upper-cased, the same shape Is_Valid_Ctc
				// builds, so both methods match subcon.ctcnum the same way.
				KeyField = MBString.Str_Pad_Wrd(Text1[4].Text, 20, false).ToUpper();
				tmp = DataAccess.MiddleMan.GetField(connection, "subcon", "recnum,cntttl", KeyField, "ctcnum");
				// GetField returns the requested columns as one tab-separated string, and the ref
				// parameter lets the two reads pull recnum and then cntttl in request order. A
				// missing or zero recnum sends control to the "not found" branch.
				ChngOrdSts = Convert.ToDecimal(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t")));
				CntTtl = Convert.ToDecimal(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t")));
				if (ChngOrdSts > 0)
				{
					// Sums the budget price of change order lines for this subcontract record that
					// have chgsts 1 and whose prime change order status is below 5.
					FrancDescription = "Select sbcgln.bdgprc From sbcgln,prmchg,sbcgln INNER JOIN prmchg ON sbcgln.recnum = prmchg.recnum Where sbcgln.vndctc = " + ChngOrdSts.ToString() + " And sbcgln.chgsts = 1 And prmchg.status < 5";
					string[] FldDta = new string[2];
					var r = connection.ReadData(FrancDescription);
					var rowARFSFieldData = r.GetFieldData();
					foreach (var rowNode in rowARFSFieldData)
					{
						// ConvertToStringArray yields fields from index 1 upward, so the single
						// selected column is at FldDta[1].
						FldDta = MBString.ConvertToStringArray(rowNode);
						SubCOAmt += MBString.Str_Num_Val(FldDta[1]);
					}
					string InvTtl = "invttl";

					// The Premium edition reads the invoice amount from subttl instead of invttl.
					if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Premium)
					{
						InvTtl = "subttl";
					}

					// Only invoices of type 1 with a status below 5 count as already billed
					// against the subcontract.
					FrancDescription = "Select " + InvTtl + " From AcpInv Where Ucase$(CtcNum) = '" + KeyField.Replace("'", "''") + " ' And Status < 5 and invtyp = 1";
					FldDta = new string[2];
					var rowState = connection.ReadData(FrancDescription);
					var rowStatusFieldData = rowState.GetFieldData();
					foreach (var rowNode in rowStatusFieldData)
					{
						FldDta = MBString.ConvertToStringArray(rowNode);
						SubAmt += MBString.Str_Num_Val(FldDta[1]);
					}

					// For example, a contract of 10,000 with 2,000 in change orders and 3,000
					// invoiced gives a balance of 9,000.
					SubCntBal = CntTtl + SubCOAmt - SubAmt;

					if (LoadForm)
					{
						ContractSummary.DefInstance.Text = "Subcontract Summary";
						ContractSummary.DefInstance.Text1[0].Text = CntTtl.ToString(Format);
						ContractSummary.DefInstance.Text1[1].Text = SubCOAmt.ToString(Format);
						ContractSummary.DefInstance.Text1[2].Text = (CntTtl + SubCOAmt).ToString(Format);
						ContractSummary.DefInstance.Text1[3].Text = SubAmt.ToString(Format);
						// The percent billed is invoiced amount divided by revised contract times
						// 100. With the figures above that is 3,000 / 12,000 × 100 = 25.00. A zero
						// revised total shows 0.00 to avoid dividing by zero.
						if (SubCOAmt + CntTtl != 0)
						{
							ContractSummary.DefInstance.Text1[4].Text = (((SubAmt) / (SubCOAmt + CntTtl)) * 100).ToString(Format);
						}
						else
						{
							ContractSummary.DefInstance.Text1[4].Text = MBString.Str_Num_Val("0").ToString(Format);
						}
						ContractSummary.DefInstance.Text1[5].Text = SubCntBal.ToString(Format);
						// Hides the summary form's extra fields, groups and buttons, so it shows
						// only the six subcontract figures and a Close button.
						ContractSummary.DefInstance.Text1[6].Enabled = false;
						ContractSummary.DefInstance.Text1[6].Visible = false;
						ContractSummary.DefInstance.Text1[7].Visible = false;
						ContractSummary.DefInstance.Text1[8].Visible = false;
						ContractSummary.DefInstance.Label1[6].Visible = false;
						ContractSummary.DefInstance.Label1[7].Visible = false;
						ContractSummary.DefInstance.Label1[8].Visible = false;
						ContractSummary.DefInstance.PctCtc[1].Visible = false;
						ContractSummary.DefInstance.PctCtc[2].Visible = false;
						ContractSummary.DefInstance.groupBox1.Visible = false;
						ContractSummary.DefInstance.groupBox2.Visible = false;
						ContractSummary.DefInstance.btnCalculate.Visible = false;
						ContractSummary.DefInstance.Command1[1].Visible = false;
						ContractSummary.DefInstance.Command1[2].Text = "Close";
						// Places Close just below Text1[5], right-aligned with it, and then
						// shrinks the form to fit. The form's non-client height is kept and half a
						// button height is added as a bottom margin.
						ContractSummary.DefInstance.Command1[2].Top = ContractSummary.DefInstance.Text1[5].Top + ContractSummary.DefInstance.Text1[5].Height + ContractSummary.DefInstance.Text1[0].Top;
						ContractSummary.DefInstance.Command1[2].Left = (ContractSummary.DefInstance.Text1[5].Left + ContractSummary.DefInstance.Text1[5].Width) - ContractSummary.DefInstance.Command1[2].Width;
						ContractSummary.DefInstance.Width = (ContractSummary.DefInstance.Command1[2].Left + ContractSummary.DefInstance.Command1[2].Width) + ContractSummary.DefInstance.formMargin;
						ContractSummary.DefInstance.Height = ((ContractSummary.DefInstance.Height - ContractSummary.DefInstance.ClientRectangle.Height) + ContractSummary.DefInstance.Command1[2].Top + ContractSummary.DefInstance.Command1[2].Height) + (ContractSummary.DefInstance.Command1[2].Height / 2);
						ContractSummary.DefInstance.btnHelp.Visible = false;
						ContractSummary.DefInstance.HelpContextID = 0;
						FormManager.Frm_Shw_Frm(ContractSummary.DefInstance, 1);
					}
				}
				else
				{
					MBMessageBox.mbMsgBox("No record was found for the subcontract you entered.", MsgBoxStyle.Information, "");
					// Returns focus to the subcontract field so the user can correct the number.
					FormManager.Frm_Set_Fcs(Text1[4]);
				}
				return null;
			}
		}

		private void RefreshGridFromPO_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Delegates to Imp_Pch with true.
			Imp_Pch(true);
		}

    /// <summary>
    /// Reads the vendor and job numbers from the "number - name" text that Is_Valid_Ctc writes into
    /// Text1[5] and Text1[6], and shows a message only when the lookup returns non-empty text.
    /// </summary>
    private void CheckForExpiredVendorCertificates(NorveTor.SQL.Connection connection)
    {
      decimal vendorNum = MBString.Str_Num_Val(Text1[5].Text);
      decimal jobNum = MBString.Str_Num_Val(Text1[6].Text);
      bool cosingTrade = false;
      string expiredVendorCertificateMessage = BusinessLogic.VendorCertificates.GetMessageForExpiredVendorCertificates(connection, vendorNum, jobNum, cosingTrade, true, true, GlobalConstants.FormFont);
      if (expiredVendorCertificateMessage.Length > 0)
      {
        MBMessageBox.mbMsgBox(expiredVendorCertificateMessage);
      }
    }

    /// <summary>
    /// Returns true when the subcontract field is blank or the subcontract passes every check, and
    /// false when it is not found, the user lacks job access, its status is Refused, or the user
    /// answers No to any warning. Warnings for Bid, Closed, hold payment and retention ask Yes/No
    /// and stop on No.
    /// </summary>
    private bool Is_Valid_Ctc()
		{
			using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				string tmp;
				string str;
				string PhaseRec;
				string VndNum;
				string strRecNum;
				string strSql;
				int Status;
				string[] CtcDta1;
				string strCtcNum;
				bool isValid;
				decimal wrkDec;

				// Trims the input, keeps at most 20 characters, upper-cases it and pads it back to
				// 20, so the query compares against the stored fixed-width form.
				strCtcNum = Text1[4].Text.Trim().Substring(0, Math.Min(Text1[4].Text.Trim().Length, 20)).ToUpper();

				strCtcNum = MBString.Str_Pad_Wrd(strCtcNum, 20, false);

				if (strCtcNum.Trim().Length > 0)
				{
					strSql = "Select status,jobnum,phsnum,vndnum,dscrpt,rtnrte,recnum,paysts From subcon Where UCase$(ctcnum) = '" + strCtcNum.Replace("'", "''") + " '";
					// Nine slots hold eight selected columns read from index 1: status, jobnum,
					// phsnum, vndnum, dscrpt, rtnrte, recnum and paysts.
					CtcDta1 = new string[9];

					bool logErrorOnNoRecordCheck = true;
					var r = connection.ReadData(strSql, logErrorOnNoRecordCheck, false);
					var rowARFSFieldData = r.GetFieldData();
					if (rowARFSFieldData.Count > 0)
					{
						CtcDta1 = MBString.ConvertToStringArray(rowARFSFieldData[0]);

						// The subcontract's own recnum is kept for the later comparison with
						// dbprps.ctcrec and for the sbcnln line query.
						decimal parentRecNum = MBString.Str_Num_Val(CtcDta1[7]);

						Status = (int)MBString.Str_Num_Val(CtcDta1[1]);
						{
							int PayStatus = (int)MBString.Str_Num_Val(CtcDta1[8]);

							// Job-level security is checked before any status message, so users
							// without access learn nothing about the subcontract's status.
							if (GlobalConstants.UserSubjectToJobLevelSecurity)
							{
								if (!DataAccess.JobSecurity.HasAccessToJobRecord(MBString.Str_Num_Val(CtcDta1[2])))
								{
									MBMessageBox.mbMsgBox("You don't have access rights to the job for this subcontract.");
									return false;
								}
							}

							// Refused
							if (Status == 2)
							{
								MBMessageBox.mbMsgBox("The status of this subcontract is Refused and cannot be entered in an invoice.");
								return false;
							}
							// Bid or Closed
							else if (Status == 1 || Status == 6)
							{
								string strStatus = string.Empty;
								if (Status == 1)
								{
									strStatus = "Bid";
								}
								else
								{
									strStatus = "Closed";
								}

								if (MBMessageBox.mbMsgBox("The status of this subcontract is " + strStatus + ".\n\nDo you want to continue entering this invoice?", MsgBoxStyle.YesNo) == MsgBoxResult.No)
								{
									return false;
								}
							}

							// Hold payment
							if (PayStatus == 1)
							{
								if (MBMessageBox.mbMsgBox("This subcontract has a hold payment.\n\nDo you want to continue entering this invoice?", MsgBoxStyle.YesNo) == MsgBoxResult.No)
								{
									return false;
								}
							}

							// From here the subcontract is accepted, and the form fields are
							// filled from it.
							isValid = true;

							strRecNum = CtcDta1[2];
							PhaseRec = CtcDta1[3];
							VndNum = CtcDta1[4];
							Text1[7].Text = CtcDta1[5];

							wrkDec = MBString.Str_Num_Val(CtcDta1[6]);

							// A positive rtnrte means the subcontract carries retention, so the
							// user is warned that this invoice will not track it. Premium calls
							// retention "holdback".
							if (wrkDec > 0)
							{
								// warn about retention
								string retentionLabel = "retention";
								if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Premium)
								{
									retentionLabel = "holdback";
								}

								str = "Reminder: This subcontract is subject to " + retentionLabel + ".\n\n";
								str += "To properly track " + retentionLabel + " on invoices, create an invoice in the 4-2 Payable Invoices/Credits window, and then pay it using a credit card in the 4-3-2 Pay Vendors window.\n\n";
								str += "Continuing to enter the invoice here will result in an invoice only for the amount being paid. Additional billed but unpaid " + retentionLabel + " will not be tracked against the subcontract or appear in any aging reports.\n\n";
								str += "Do you want to continue entering this invoice?";

								if (MBMessageBox.mbMsgBox(str, MsgBoxStyle.YesNo) == MsgBoxResult.No)
								{
									return false;
								}
							}

							// Clearing Text1[9] and Text1[47] and disabling Calculate means the
							// subcontract replaces whatever those fields held.
							Text1[9].Text = string.Empty;
							Text1[9].BackColor = Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;
							Calculate.Enabled = false;
							Text1[47].Text = string.Empty;
							Text1[47].BackColor = Text1[47].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;

							if (VndNum != string.Empty)
							{
								tmp = DataAccess.MiddleMan.GetField(connection, "actpay", "vndnme", VndNum, "recnum");
								// Shows "number - name". The number is then read back from this
								// text for mEntDtaVendorNum, and GetVndDft loads the vendor
								// defaults.
								Text1[5].Text = VndNum + " - " + tmp;
								Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;
								Text1[3].Text = tmp;

								mEntDtaVendorNum = MBString.Str_Num_Val(Text1[5].Text);

								GetVndDft(connection);
							}

							if (strRecNum != "")
							{
								tmp = DataAccess.MiddleMan.GetField(connection, "actrec", "jobnme", strRecNum, "recnum");
								Text1[6].Text = strRecNum + " - " + tmp;
							}

							Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;

							// Job defaults are loaded even when the subcontract has no job number.
							Get_Job_Defaults(connection);

							if (PhaseRec != "")
							{
								// Phase names are keyed by both phase number and job record, so
								// the same phase number under different jobs resolves separately.
								var wheres = new System.Collections.Generic.Dictionary<string, string>();
								wheres.Add("phsnum", PhaseRec);
								wheres.Add("recnum", strRecNum);
								tmp = DataAccess.MiddleMan.GetField(connection, "jobphs", "phsnme", wheres);
								Text1[8].Text = PhaseRec.ToString().Trim() + " - " + tmp;
								Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;
							}
							else
							{
								Text1[8].Text = "";
								Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							}

							// Only subcontract records numbered above dbprps.ctcrec get their
							// remaining line amounts copied into the grid.
							wrkDec = MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(connection, "dbprps", "ctcrec", "", ""));
							if (parentRecNum > wrkDec)
							{
								// then transfer the retained amount
								string Desc = string.Empty;
								str = "Select dscrpt,remain,cstcde,csttyp,linref,gstsbj,pstsbj,hstsbj From sbcnln Where recnum = " + parentRecNum.ToString() + " Order By sbcnln.linnum";
								CtcDta1 = new string[9];
								var s = connection.ReadData(str);
								var rowOblQLFieldData = s.GetFieldData();
								// Only lines whose linref is exactly 32 characters become grid
								// rows. Each row is a tab-separated record ended by "\r", with
								// empty fields as placeholders for the grid columns.
								foreach (var rowNode in rowOblQLFieldData)
								{
									CtcDta1 = MBString.ConvertToStringArray(rowNode);
									if (CtcDta1[5].Length == 32)
									{
										Desc = Desc + "\t";
										Desc = Desc + CtcDta1[1] + "\t";
										Desc = Desc + "\t";
										Desc = Desc + "\t";
										// A negative remaining amount becomes quantity -1.0000
										// with positive unit and extended amounts. For example,
										// remain -250 gives -1.0000, 250 and 250, so quantity
										// times price keeps the sign.
										if (MBString.Str_Num_Val(CtcDta1[2]) < 0)
										{
											Desc = Desc + "-1.0000\t";
											Desc = Desc + MBString.Str_Fmt_Cur(MBString.Str_Num_Val(CtcDta1[2]) * -1) + "\t";
											Desc = Desc + MBString.Str_Fmt_Cur(MBString.Str_Num_Val(CtcDta1[2]) * -1) + "\t";
										}
										else
										{
											Desc = Desc + "1.0000\t";
											Desc = Desc + MBString.Str_Fmt_Cur(MBString.Str_Num_Val(CtcDta1[2])) + "\t";
											Desc = Desc + MBString.Str_Fmt_Cur(MBString.Str_Num_Val(CtcDta1[2])) + "\t";
										}
										if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Premium)
										{
											// In Premium the paid amount starts at 0, so the
											// payable amount equals the signed remaining amount,
											// followed by Text1[45].
											decimal AmountOnThisRelease = MBString.Str_Num_Val(CtcDta1[2]);
											decimal AmountPaidOnThisRelease = 0;
											decimal AmountPayableOnThisRelease = AmountOnThisRelease - AmountPaidOnThisRelease;
											Desc = Desc + MBString.Str_Fmt_Cur(AmountPaidOnThisRelease) + "\t";
											Desc = Desc + MBString.Str_Fmt_Cur(AmountPayableOnThisRelease) + "\t";
											Desc = Desc + Text1[45].Text + "\t";
											Desc = Desc + "\t";
											Desc = Desc + "\t";
											Desc = Desc + "\t";
										}
										else
										{
											Desc = Desc + "\t";
											Desc = Desc + "\t";
											Desc = Desc + "\t";
											Desc = Desc + "\t";
											Desc = Desc + "\t";
											Desc = Desc + "\t";
										}
										Desc = Desc + DftAcct + "\t";
										Desc = Desc + DftSubAcct + "\t";
										Desc = Desc + "\t";
										Desc = Desc + "\t";
										Desc = Desc + "\t";
										// Writes the GST, PST and HST subject flags from sbcnln
										// into their grid positions, and puts linref in the last
										// field.
										Desc = Desc + CtcDta1[6] + "\t";
										Desc = Desc + "\t";
										Desc = Desc + CtcDta1[7] + "\t";
										Desc = Desc + "\t";
										Desc = Desc + CtcDta1[8] + "\t";
										Desc = Desc + "\t";
										Desc = Desc + "\t";
										Desc = Desc + CtcDta1[5] + "\r";
									}
								}
								// Writes the built rows into Grid1 from row 1, column 0. The tax
								// calculation is then re-enabled and the totals are redisplayed.
								GridManager.Grd_Put(Grid1, 1, 0, 1, 0, Desc);
								blnSkipSalesTax = false;
								Dsp_Ttl();
							}

							// These checks run on every accepted subcontract, including ones
							// without copied lines.
							WarnedOnDuplicateInvoice(connection);
							ValidateVendor(connection);
							CheckForExpiredVendorCertificates(connection);
							// Focus goes to the first empty field among Text1[1] and Text1[2].
							// Otherwise it goes to the phase field when no phase was set and that
							// field is not marked to skip, and to the description in all other
							// cases.
							if (string.IsNullOrEmpty(Text1[1].Text))
							{
								FormManager.Frm_Set_Fcs(Text1[1]);
							}
							else if (string.IsNullOrEmpty(Text1[2].Text))
							{
								FormManager.Frm_Set_Fcs(Text1[2]);
							}
							else if (PhaseRec.Length == 0)
							{
								string strTag = Text1[8].DataField;
								if (DataAccess.MiddleMan.Dbs_Get_Prp_New(strTag).UsrSkp == 0)
								{
									FormManager.Frm_Set_Fcs(Text1[8]);
								}
								else
								{
									FormManager.Frm_Set_Fcs(Text1[7]);
								}
							}
							else
							{
								FormManager.Frm_Set_Fcs(Text1[7]);
							}
						}
					}
					else
					{
						isValid = false;
						MBMessageBox.mbMsgBox("Subcontract record not found.");
					}
				}
				else
				{
					// A blank subcontract field needs no validation, so it counts as valid.
					isValid = true;
				}
				return isValid;
			}
		}

		/// <summary>
		/// The prompt appears only when Text1[5] parses to a positive vendor number and Internal is
		/// 1. Answering No only moves focus back to the vendor field, because the method returns
		/// nothing for the caller to act on.
		/// </summary>
		private void ValidateVendor(NorveTor.SQL.Connection connection)
		{
			// Check if this is an "Internal" vendor
      if(MBString.Str_Num_Val(Text1[5].Text) > 0 && Internal == 1 && MBMessageBox.mbMsgBox("This vendor is designated an 'Internal' vendor.\n\nDo you want to enter an invoice to this vendor?", MsgBoxStyle.YesNo | MsgBoxStyle.Question) == MsgBoxResult.No)
      {
        FormManager.Frm_Set_Fcs(Text1[5]);
        return;
			}
		}

		/// <summary>
		/// Marks the selected tax cells as overridden after one confirmation, or clears existing
		/// overrides when isDeleting is true. It does nothing unless Text1[9] or Text1[4] holds
		/// text.
		/// </summary>
		private void SetOverriddenGridCells(bool isDeleting)
		{
			bool asked = false;
			bool approved = false;

			if (( Text1[9].Text.Length > 0 ) || ( Text1[4].Text.Length > 0 ))
			{
				// Grid selections can run in either direction, so Col/ColSel and Row/RowSel are
				// ordered into min and max bounds.
				int minCol = Grid1.Col;
				int maxCol = Grid1.ColSel;
				int minRow = Grid1.Row;
				int maxRow = Grid1.RowSel;

				if (Grid1.ColSel < Grid1.Col)
				{
					minCol = Grid1.ColSel;
					maxCol = Grid1.Col;
				}

				if (Grid1.RowSel < Grid1.Row)
				{
					minRow = Grid1.RowSel;
					maxRow = Grid1.Row;
				}

				// Acts only when the whole selection lies inside tax columns 11–13. A selection
				// that also covers column 10 or 14 changes nothing.
				if (minCol >= 11 && maxCol <= 13)
				{
					int SaveRow = Grid1.Row;
					int SaveRowSel = Grid1.RowSel;
					int SaveCol = Grid1.Col;
					int SaveColSel = Grid1.ColSel;
					bool anyChanges = false;

					for (int col = minCol; col <= maxCol; col++)
					{
						if (col == 12 || col == 11 || col == 13)
						{
							for (int row = minRow; row <= maxRow; row++)
							{
								if (!IsGridColumnOverridden(col, row))
								{
									// The prompt is shown at most once per call. After the first
									// prompt, the remaining cells follow that answer without asking again.
									if (!asked)
									{
										string msg = string.Empty;

										if (minCol != maxCol || minRow != maxRow)
										{
											msg = "Reminder: When you override calculated amounts, the program stops computing the values automatically. \n\nDo you want to override amounts in these cells?";
										}
										else
										{
											msg = "Reminder: When you override a calculated amount, the program stops computing the value automatically. \n\nDo you want to override the amount in this cell?";
										}

										if (MBMessageBox.mbMsgBox(msg, MsgBoxStyle.YesNo) == MsgBoxResult.Yes)
										{
											// If the first prompt is answered No, approved stays
											// false, and the remaining cells in the selection are
											// left as they are.
											SetGridColumnOverridden(col, row, false);
											anyChanges = true;
											approved = true;
										}
									}
									else if (approved)
									{
										SetGridColumnOverridden(col, row, false);
										anyChanges = true;
									}

									asked = true;
								}
								else if (isDeleting) // Remove the override when deleting
								{
									SetGridColumnOverridden(col, row, true);
									anyChanges = true;
								}
							}
						}
					}

					// SetGridColumnOverridden moves the current cell, so the user's selection is
					// restored whenever any cell changed.
					if (anyChanges)
					{
						Grid1.Row = SaveRow;
						Grid1.Col = SaveCol;
						Grid1.RowSel = SaveRowSel;
						Grid1.ColSel = SaveColSel;
					}
				}
			}
		}

		/// <summary>
		/// Writes "Yes" or "No" into the flag column that pairs with tax column 11, 12 or 13 (20,
		/// 22 or 24). It then makes that cell current to set its override display. Other column
		/// numbers only move the current cell, and callers must restore Row and Col afterwards.
		/// </summary>
		private void SetGridColumnOverridden(int col, int row, bool removeOverride)
		{
			if(col == 11)
			{
				if(removeOverride)
				{
					Grid1.set_TextMatrix(row, 20, "No"); // Override GST at colIndex 20
				}
				else
				{
					Grid1.set_TextMatrix(row, 20, "Yes"); // Override GST at colIndex 20
				}
			}

			if(col == 12)
			{
				if(removeOverride)
				{
					Grid1.set_TextMatrix(row, 22, "No"); // Override PST at colIndex 22
				}
				else
				{
					Grid1.set_TextMatrix(row, 22, "Yes"); // Override PST at colIndex 22
				}
			}

			if(col == 13)
			{
				if(removeOverride)
				{
					Grid1.set_TextMatrix(row, 24, "No"); // Override HST at colIndex 24
				}
				else
				{
					Grid1.set_TextMatrix(row, 24, "Yes"); // Override HST at colIndex 24
				}
			}

			Grid1.Row = row;
			Grid1.Col = col;
			Grid1.CurrentCellOverridden = !removeOverride;
		}

		/// <summary>
		/// Reads the flag column for tax column 11, 12 or 13 and treats any text starting with y or
		/// Y as overridden. Any other column returns false.
		/// </summary>
		private bool IsGridColumnOverridden(int col, int row)
		{
			bool isOverridden = false;

			if(col == 11 && Grid1.get_TextMatrix(row, 20).ToUpper().StartsWith("Y")) // Override GST check at colIndex 20
			{
				isOverridden = true;
			}

			if(col == 12 && Grid1.get_TextMatrix(row, 22).ToUpper().StartsWith("Y")) // Override PST check at colIndex 22
			{
				isOverridden = true;
			}

			if(col == 13 && Grid1.get_TextMatrix(row, 24).ToUpper().StartsWith("Y")) // Override HST check at colIndex 24
			{
				isOverridden = true;
			}

			return isOverridden;
		}

		/// <summary>
		/// Repaints the override state of tax columns 11–13 from the flags in columns 20, 22 and
		/// 24. When clearGrid is true it covers every data row, and otherwise only up to the row
		/// returned by Fnd_Lst.
		/// </summary>
		private void DisplayGridCellOverride(bool clearGrid)
		{
			int savedRow = Grid1.Row;
			int savedCol = Grid1.Col;

			// Drawing is suspended because each cell has to become current to set its state, and
			// the saved Row and Col are restored before drawing resumes.
			Grid1.Redraw = false;

			int numRows = 0;
			if(clearGrid)
			{
				numRows = Grid1.Rows-1;
			}
			else
			{
				numRows = GridManager.Fnd_Lst(Grid1);
			}

			// XP69215 - Go through every row and fix the gridcell backcolor if necessary.
			// Because we're trying to minimize the amount of repaints on the grid, we'll go through the 3 columns explicitly.
			// This way, we can either turn various columns to be the override color, or flip them to the original color.
			for (var cntRow = 1; cntRow <= numRows; cntRow++)
			{
				// Tax1 is overridden
				if(Grid1.get_TextMatrix(cntRow, 20).ToUpper().StartsWith("Y")) // Override GST check at colIndex 20
				{
					Grid1.Row = cntRow;
					Grid1.Col = 11;
					Grid1.CurrentCellOverridden = true;
					System.Drawing.Color UnUsedCellForeColorVariable = Grid1.CellForeColor;
				}
				else
				{
					Grid1.Row = cntRow;
					Grid1.Col = 11;
					Grid1.CurrentCellOverridden = false;
				}

				//Tax2 is overridden
				if(Grid1.get_TextMatrix(cntRow, 22).ToUpper().StartsWith("Y")) // Override PST check at colIndex 22
				{
					Grid1.Row = cntRow;
					Grid1.Col = 12;
					Grid1.CurrentCellOverridden = true;
				}
				else
				{
					Grid1.Row = cntRow;
					Grid1.Col = 12;
					Grid1.CurrentCellOverridden = false;
				}

				//Tax3 is overridden
				if(Grid1.get_TextMatrix(cntRow, 24).ToUpper().StartsWith("Y")) // Override HST check at colIndex 24
				{
					Grid1.Row = cntRow;
					Grid1.Col = 13;
					Grid1.CurrentCellOverridden = true;
				}
				else
				{
					Grid1.Row = cntRow;
					Grid1.Col = 13;
					Grid1.CurrentCellOverridden = false;
				}
			}

			Grid1.Row = savedRow;
			Grid1.Col = savedCol;

			Grid1.Redraw = true;
		}

		private void SetCanadaTaxRatesFromLine(NorveTor.SQL.Connection connection, int row)
		{
			// Reads the tax code from column 10 of the given row and loads its rates into the
			// shared rate fields, overwriting whatever rates were loaded before.
			int taxCode = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 10)); // TaxCode at colIndex 10
			BusinessLogic.CanadaSalesTax.GetCanadaSalesTaxRatesForTaxCode(connection, taxCode, out gstRate, out pstRate, out hstRate, out ritcRate, out isPstCompounded);
		}

		/// <summary>
		/// Runs after a tax code edit in the grid. It returns at once when EntDta is empty or equal
		/// to the cell's current text, and otherwise asks the user before recalculating.
		/// </summary>
		private void UpdateTaxAmounts()
		{
			int EndRow = 0;
			int BeginRow = 0;
			int TaxCode;

			if(EntDta == string.Empty || EntDta == Convert.ToString(Grid1.CtlText))
			{
				return;
			}

			TaxCode = (int)MBString.Str_Num_Val(Convert.ToString(Grid1.CtlText));

			// Orders Row and RowSel so the recalculation covers the selected rows from top to
			// bottom.
			if(Grid1.RowSel >= Grid1.Row)
			{
			BeginRow = Grid1.Row;
			EndRow = Grid1.RowSel;
			}
			else
			{
				BeginRow = Grid1.RowSel;
				EndRow = Grid1.Row;
		}

			if(MBMessageBox.mbMsgBox("Do you want to recalculate sales tax amounts automatically?", MsgBoxStyle.YesNo | MsgBoxStyle.Question, "") == MsgBoxResult.Yes)
			{
				using(var db = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					CalculateSalesTaxOnLines(db, BeginRow, EndRow, TaxCode, string.Empty);
				}
			}
		}

		/// <summary>
		/// Loads the rates for taxCode into the shared fields, then recomputes columns 11–13 for
		/// each row with a non-zero amount in column 9. A zero rate empties the cell, and a column
		/// is skipped when AllowDefaultOfTax returns false for it.
		/// </summary>
		private void CalculateSalesTaxOnLines(NorveTor.SQL.Connection connection, int startRow, int endRow, int taxCode, string taxCodeWithDescription)
		{
			BusinessLogic.CanadaSalesTax.GetCanadaSalesTaxRatesForTaxCode(connection, taxCode, out gstRate, out pstRate, out hstRate, out ritcRate, out isPstCompounded);
			for(var intRow = startRow; intRow <= endRow; intRow++)
			{
				decimal amt = MBString.Str_Num_Val(Grid1.get_TextMatrix(intRow, 9));
				if(amt != 0)
				{
					// An empty taxCodeWithDescription leaves column 10 as it is.
					if(taxCodeWithDescription.Length > 0)
					{
						Grid1.set_TextMatrix(intRow, 10, taxCodeWithDescription);
					}

					if(AllowDefaultOfTax(intRow, 11))
					{
						if(gstRate != 0)
						{
							// Each tax is rounded to two places, with halves rounded away from
							// zero. For example, 33.33 at 5% gives 1.6665, which becomes 1.67.
							decimal tax = decimal.Round(amt * gstRate / 100, 2, MidpointRounding.AwayFromZero);
							Grid1.set_TextMatrix(intRow, 11, MBString.Str_Fmt_Num(tax));
						}
						else
						{
							Grid1.set_TextMatrix(intRow, 11, string.Empty);
						}
					}

					if(AllowDefaultOfTax(intRow, 12))
					{
						if(pstRate != 0)
						{
							decimal pstBaseAmount = 0;

							// A compounded PST is charged on the amount plus whatever column 11
							// holds. For example, 100.00 with GST 5.00 at 7% gives 7.35, or 7.00
							// when not compounded.
							if(isPstCompounded)
							{
								pstBaseAmount = amt + MBString.Str_Num_Val(Grid1.get_TextMatrix(intRow, 11));
							}
							else
							{
								pstBaseAmount = amt;
							}
							decimal tax = decimal.Round(pstBaseAmount * pstRate / 100, 2, MidpointRounding.AwayFromZero);
							Grid1.set_TextMatrix(intRow, 12, MBString.Str_Fmt_Num(tax));
						}
						else
						{
							Grid1.set_TextMatrix(intRow, 12, string.Empty);
						}
					}

					if (AllowDefaultOfTax(intRow, 13))
					{
						if (hstRate != 0)
						{
							decimal hsAmt = decimal.Round(amt * hstRate / 100, 2, MidpointRounding.AwayFromZero);
							Grid1.set_TextMatrix(intRow, 13, MBString.Str_Fmt_Num(hsAmt));
						}
						else
						{
							Grid1.set_TextMatrix(intRow, 13, string.Empty);
						}
					}
				}
			}
		}

		/// <summary>
		/// When neither Text1[9] nor Text1[4] holds text, every column may take the default tax.
		/// Otherwise a column may only when its flag in column 19, 21 or 23 starts with y or Y, and
		/// any other column returns false.
		/// </summary>
		private bool AllowDefaultOfTax(int row, int col)
		{
			bool allowOverride = false;

			// XP70681
			// Adding extra condition to check for [if po or job is chosen]
			if(( Text1[9].Text.Length > 0 ) || ( Text1[4].Text.Length > 0 ))
			{
			switch(col)
			{
				case 11:
				{
						if(Grid1.get_TextMatrix(row, 19).ToUpper().StartsWith("Y")) // Override GST check at colIndex 19
					{
						allowOverride = true;
					}
				}
				break;
				case 12:
				{
						if(Grid1.get_TextMatrix(row, 21).ToUpper().StartsWith("Y")) // Override PST check at colIndex 21
					{
						allowOverride = true;
					}
				}
				break;
				case 13:
				{
						if(Grid1.get_TextMatrix(row, 23).ToUpper().StartsWith("Y")) // Override HST check at colIndex 23
					{
						allowOverride = true;
					}
				}
				break;
			}
				return allowOverride;
			}

			return true;
		}
	}
}
#pragma warning restore 1591
