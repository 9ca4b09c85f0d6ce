/*
 * Saves the service record on this form, choosing by the numeric status in ServInvComb[1] among
 * four paths: posting a new invoice to the ledger, updating an invoice already saved, rejecting
 * status 5, and saving any other status without posting. Sav_Inv opens one connection and hands it
 * to the local SaveRecord. SaveRecord validates the screen fields, custom fields and grids first,
 * then does each group of writes inside one transaction on that connection. When
 * _serviceInvoiceToVoid holds a record number, the edit is saved as a new record and the original
 * is voided afterwards in a second, separate transaction. After a save the form is either cleared
 * for a new entry or kept on screen, contract info is updated, and a refresh message naming the
 * record goes out through _dbMonitor.
 */
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.Service;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.RefreshManager;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Service
{
	using GL = ZalriRix.BusinessLogic.GL;
	internal partial class Frm11_2 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{

		/// <summary>
		/// Returns -1 as soon as SaveRecord succeeds. Only a failed save goes on to the batch
		/// prompt, the period reset and the return of 0; answering No there while Opr is 2 and
		/// RptWrk is -1 sets StpBtc to -1.
		/// </summary>
		private int Sav_Inv(int Opr, int RptWrk, ref int StpBtc, int SrcType, bool isPosting = false, bool includeAttachmentsWhenRepeatingWorkOrder = false)
		{
			// This one connection serves every read and each transaction in SaveRecord, as well as
			// the period reset after it, and it is disposed when Sav_Inv returns.
			using (NorveTor.SQL.Connection dbs_Cnn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (SaveRecord())
				{
					return -1;
				}
				if (Opr == 2 && RptWrk == -1 && MBMessageBox.mbMsgBox("Do you want to continue posting other records?", 36, "") == MBMessageBox.mbNo)
				{
					StpBtc = -1;
				}
				SetPeriodToCompanyDefault(dbs_Cnn, false);
				Cursor.Current = Cursors.Default;
				return 0;

				// Returns true once the record and everything tied to it are written. A failed
				// validation, a cancelled prompt or a caught SQLException returns false, usually
				// after a message or a change of focus.
				bool SaveRecord()
				{
					string recordNumberText = string.Empty;
					decimal savedRecord = 0m;
					string recNumber = string.Empty;
					// period and postingYear stay 0 unless a new entry with status below 5 reads
					// them from the toolbar; the ledger headers, inventory calls and archive
					// warning all use them.
					int period = 0;
					int postingYear = 0;
					bool refreshNeeded = false;
					// An edit that replaces an existing invoice is stopped before any validation
					// if IsVoidableRecord rejects it; the same check runs again just before the
					// posting transaction opens.
					if (_serviceInvoiceToVoid != null && _serviceInvoiceToVoid.RecordNumber > 0m && !IsVoidableRecord())
					{
						return false;
					}
					Application.DoEvents();
					Cursor.Current = Cursors.WaitCursor;
					// A record number of 0 marks a new entry, both for the date defaults below and
					// for the focus and lastNewRecordNumber handling after the save.
					decimal recordNumber = MBString.Str_Num_Val(Text1[0].Text);
					int recordNumberValue = (int)recordNumber;
					// For a new entry with status below 5, Set_Dte(1) runs when any of Text1[76],
					// Text1[11] or Text1[12] is blank.
					if (recordNumberValue == 0 && MBString.Str_Num_Val(ServInvComb[1].Text) < 5m)
					{
						if (Text1[76].Text.Trim().Length == 0 || Text1[11].Text.Trim().Length == 0 || Text1[12].Text.Trim().Length == 0)
						{
							Set_Dte(1);
						}
					}
					decimal clientNumber = MBString.Str_Num_Val(Text1[4].Text);
					// The client number is stored in GlobalConstants.ClnLoc and ClnEqp before
					// validation and the equipment steps run.
					GlobalConstants.ClnLoc = clientNumber.ToString();
					GlobalConstants.ClnEqp = GlobalConstants.ClnLoc;
					// When an invoice is being replaced, verification and custom-field loading use
					// the original record's number. UpdateParentRecord later moves those custom
					// fields to the saved record. Otherwise the on-screen record number is used.
					if (_serviceInvoiceToVoid != null && _serviceInvoiceToVoid.RecordNumber > 0m)
					{
						if (FormManager.Frm_Vfy_Txt(this, recordNumber, 0m, false, _serviceInvoiceToVoid.RecordNumber) == 0)
						{
							return false;
						}
						string udfErrorField = string.Empty;
						// Custom-field data is loaded only when nothing is loaded yet, so entries
						// already edited on screen are kept.
						if (_udfMan.UDFData.Count == 0)
						{
							_udfMan.Populate(ThsFle, _serviceInvoiceToVoid.RecordNumber);
						}
						if (_udfMan.UDFData.Count > 0)
						{
							// If the custom-field panel is visible, its controls are verified like
							// the form itself. Otherwise the loaded entries are checked, and the
							// custom fields screen opens on a failure.
							if (customFields != null && customFields.Visible)
							{
								customFields.Focus();
								if (FormManager.Frm_Vfy_Txt(customFields, recordNumber, 0m, false, _serviceInvoiceToVoid.RecordNumber) == 0)
								{
									return false;
								}
								Focus();
							}
							else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
							{
								UserDefinedFields.DefInstance.HasInvalidEntry = true;
								ShowCustomFieldsScreen(false, true);
								return false;
							}
						}
						// A missing required custom field is shown in the bolted panel when that
						// panel is visible, and in the separate custom fields screen otherwise;
						// either way the save stops.
						if (!FormManager.HasUDFRequiredFields(_udfMan, _serviceInvoiceToVoid.RecordNumber, out udfErrorField))
						{
							if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
							{
								customFields.MissingTableDotField = udfErrorField;
								customFields.Focus();
								customFields.SetFocusToMissingRequiredField();
								return false;
							}
							UserDefinedFields.DefInstance.MissingTableDotField = udfErrorField;
							ShowCustomFieldsScreen(false, true);
							return false;
						}
					}
					else
					{
						// Same validation as the replacement branch above, keyed on the on-screen
						// record number instead of the original's.
						if (FormManager.Frm_Vfy_Txt(this, recordNumber) == 0)
						{
							return false;
						}
						string udfErrorField2 = string.Empty;
						if (_udfMan.UDFData.Count == 0)
						{
							_udfMan.Populate(ThsFle, recordNumber);
						}
						if (_udfMan.UDFData.Count > 0)
						{
							if (customFields != null && customFields.Visible)
							{
								customFields.Focus();
								if (FormManager.Frm_Vfy_Txt(customFields, recordNumber) == 0)
								{
									return false;
								}
								Focus();
							}
							else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
							{
								UserDefinedFields.DefInstance.HasInvalidEntry = true;
								ShowCustomFieldsScreen(false, true);
								return false;
							}
						}
						if (!FormManager.HasUDFRequiredFields(_udfMan, recordNumber, out udfErrorField2))
						{
							if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
							{
								customFields.MissingTableDotField = udfErrorField2;
								customFields.Focus();
								customFields.SetFocusToMissingRequiredField();
								return false;
							}
							UserDefinedFields.DefInstance.MissingTableDotField = udfErrorField2;
							ShowCustomFieldsScreen(false, true);
							return false;
						}
					}
					// Users under job-level security must fill the job in Text1[42]; focus moves
					// there when it is blank.
					if (GlobalConstants.UserSubjectToJobLevelSecurity && Text1[42].Text.Length == 0)
					{
						MBMessageBox.mbMsgBox("Unable to save. Missing job entry which is required for users subject to job security.");
						FormManager.Frm_Set_Fcs(Text1[42]);
						return false;
					}
					// Chk_Inv runs first, then the two grid validations. A Grid1 failure selects
					// tab 1, a Grid2 failure selects tab 3, and both stop the save.
					if (Chk_Inv(dbs_Cnn, Opr) != 0)
					{
						return false;
					}
					if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
					{
						SSTab1.SelectedIndex = 1;
						return false;
					}
					if (DBFunctions.Dbs_Grd_Vld(Grid2, 0, false) != 0)
					{
						SSTab1.SelectedIndex = 3;
						return false;
					}
					if (!Vld_Prt_Grd())
					{
						return false;
					}
					// status is the integer value of ServInvComb[1]. Values 1 to 4 take the ledger
					// branch, 5 is rejected, and every other value is saved without posting, which
					// the messages below call a work order or quote.
					int status = (int)MBString.Str_Num_Val(ServInvComb[1].Text);
					// The cost type is checked against the service type only when posting, or for
					// a new entry with status below 5.
					if ((isPosting || (recordNumber == 0m && status < 5)) && !IsValidCostTypeForServiceType((int)MBString.Str_Num_Val(ServInvComb[0].Text)))
					{
						return false;
					}
					decimal existingRecord;
					// With Opr 2 and a status below 5, the on-screen number is ignored. For
					// example, Opr 2, status 2 and Text1[0] '57' give existingRecord 0, so the
					// record takes the new-posting path.
					if (Opr == 2 && status < 5)
					{
						existingRecord = 0m;
					}
					else
					{
						existingRecord = MBString.Str_Num_Val(Text1[0].Text);
					}
					if (existingRecord == 0m)
					{
						// A new entry below status 5 has its toolbar period and year checked by
						// Pst_Msg, where -1 moves to tab 2, and the period details are copied into
						// Text1[47], [95], [99] and [111]. A new entry of any other status gets
						// blank posting-period fields and the company default period.
						if (MBString.Str_Num_Val(ServInvComb[1].Text) < 5m)
						{
							mbToolBar1.GetPeriodAndYearFromButton(out period, out postingYear);
							Control dateControl = Text1[76];
							if (MessageStrings.Pst_Msg(period, postingYear, ref dateControl) == -1)
							{
								SSTab1.SelectedIndex = 2;
								return false;
							}
							FormManager.UpdatePeriodInfoFields(dbs_Cnn, mbToolBar1, Text1[47], Text1[95], Text1[99]);
							Text1[111].Text = Text1[99].Text;
						}
						else
						{
							ClearPostingPeriodFields();
							SetPeriodToCompanyDefault(dbs_Cnn, true);
						}
					}
					if (status >= 1 && status <= 4)
					{
						if ((int)existingRecord == 0)
						{
							// Text1[41] and Text1[100] are cleared only when the screen has no
							// record number at all, not when Opr 2 forced existingRecord to 0. An
							// empty Text1[41] later lets a Reference# be applied.
							if (MBString.Str_Num_Val(Text1[0].Text) == 0m)
							{
								Text1[41].Text = "";
								Text1[100].Text = "";
							}
							if (Dsp_Ttl(dbs_Cnn, SrcType) == -1 || Get_Typ_Dft(-1) != 0)
							{
								return false;
							}
							// Each of SrvCsh, SrvTax, SrvNtx and SrvDsc must be non-zero; a single
							// zero account stops posting with the invoice-type message.
							if (SrvCsh == 0m || SrvTax == 0m || SrvNtx == 0m || SrvDsc == 0m)
							{
								MBMessageBox.mbMsgBox("Problem: Missing ledger account on invoice type.\n\nSolution: Enter accounts on invoice type screen from invoice type detail button!");
								return false;
							}
							if (Set_Lgr_Act(dbs_Cnn, SrvTax, SrvDpt, SrvNtx) != 0 || IsAccountInactive(dbs_Cnn))
							{
								return false;
							}
							string ledgerData = "";
							string inventoryData = "";
							string equipmentUpdateData = "";
							string jobCostData = "";
							string equipmentAddData = "";
							decimal taxableAmount = 0m;
							decimal nonTaxableAmount = 0m;
							decimal taxableOverride = 0m;
							decimal nonTaxableOverride = 0m;
							bool overrideTaxes = false;
							// Taxable and non-taxable amounts reach the ledger builder only in the
							// Accounting edition, and override amounts only when an override box
							// is checked. In every other case zeros and false are passed.
							if (GateKeeper.GetProductEdition() == ProductEdition.Accounting)
							{
								taxableAmount = MBString.Str_Num_Val(Text1[87].Text);
								nonTaxableAmount = MBString.Str_Num_Val(Text1[88].Text);
								if (chkOverride_Taxable.CheckState == CheckState.Checked || chkOverride_NonTax.CheckState == CheckState.Checked)
								{
									overrideTaxes = true;
									taxableOverride = MBString.Str_Num_Val(Text1[86].Text);
									nonTaxableOverride = MBString.Str_Num_Val(Text1[89].Text);
								}
							}
							int ledgerOption = 0;
							int ledgerMode = 0;
							int gridOption = 0;
							decimal jobValue = 0m;
							decimal ledgerTotal = 0m;
							decimal jobCostAmount = 0m;
							decimal equipmentAmount = 0m;
							decimal ledgerAmount = 0m;
							decimal amountApplied = 0m;
							decimal ledgerVariance = 0m;
							decimal wipVariance = 0m;
							decimal jobVariance = 0m;
							decimal otherAmount = 0m;
							decimal[] massAccrualArray = new decimal[10];
							// _serviceInvoiceToVoid is given an instance here because Lgr_Mak_Grd
							// takes it as an argument.
							if (_serviceInvoiceToVoid == null)
							{
								_serviceInvoiceToVoid = new ServiceInvoice();
							}
							// Lgr_Mak_Grd builds ledgerData and inventoryData from Grid2 under
							// source 22, along with the job-cost, equipment and variance totals; a
							// non-zero result stops the save.
							if (LedgerProcessor.Lgr_Mak_Grd(ledgerOption, 22, ledgerMode, ref jobValue, ref ledgerTotal, ref jobCostAmount, ref equipmentAmount, ref ledgerAmount, ref ledgerData, Grid2, ref inventoryData, gridOption, ref amountApplied, ref ledgerVariance, ref wipVariance, ref jobVariance, ref otherAmount, nonTaxableAmount, taxableAmount, nonTaxableOverride, taxableOverride, overrideTaxes, 0m, 0m, _serviceInvoiceToVoid, ref massAccrualArray) != 0)
							{
								return false;
							}
							string receivableTransData = string.Empty;
							// ledgerData is passed by reference. The result tells whether a
							// payment is posted with the invoice, and receivableTransData receives
							// the lines for that second ledger record.
							bool hasPayment = CreateSecondTransactionForPayment(status, ref ledgerData, out receivableTransData);
							if (equipmentAmount > 0m)
							{
								MBMessageBox.mbMsgBox("Unable to save. Posting to Equip/Shop range of accounts not permitted!");
								return false;
							}
							// The equipment add and update strings are prepared now and written
							// inside the transaction. Job-cost data is built only when the ledger
							// put an amount on job cost, and a non-zero Srv_Cst result stops the
							// save.
							Srv_Eqp(dbs_Cnn, ref equipmentAddData, ref equipmentUpdateData);
							if (jobCostAmount > 0m && Srv_Cst(ref jobCostData, jobValue) != 0)
							{
								return false;
							}
							decimal appliedAmount = 0m;
							// A Reference# in Text1[36] is handled only when Text1[41] is empty
							// and the amount in Text1[43] is non-zero. If it names the invoice
							// being replaced, the user is warned, and a reply of 7 stops the save.
							// Otherwise Dbs_Inv_Ref checks the reference for this client and
							// period and sets appliedAmount, which is applied later.
							if (Text1[36].Text.Trim().Length > 0 && Text1[41].Text.Length == 0)
							{
								string referenceInvoice = Text1[36].Text.Trim().ToUpper();
								decimal referenceAmount = MBString.Str_Num_Val(Text1[43].Text);
								decimal referenceClient = MBString.Str_Num_Val(Text1[4].Text);
								if (referenceAmount != 0m && ((_serviceInvoiceToVoid != null && _serviceInvoiceToVoid.RecordNumber > 0m && Text1[36].Text.Trim() == _serviceInvoiceToVoid.InvoiceNumber) ? MBMessageBox.mbMsgBox("You are editing Invoice# " + _serviceInvoiceToVoid.InvoiceNumber + ". You cannot apply a credit or invoice to Invoice# " + _serviceInvoiceToVoid.InvoiceNumber + " while you are editing it. To apply a credit or invoice to Invoice# " + _serviceInvoiceToVoid.InvoiceNumber + ", create a new record, entering '" + _serviceInvoiceToVoid.InvoiceNumber + "' in the Reference# field.\n\nIf you save this entry now, " + GateKeeper.FullProdName + " will create a new transaction without applying it to Invoice# " + _serviceInvoiceToVoid.InvoiceNumber + ". Do you still want to save this record? ", 36, "") == 7 : DBFunctions.Dbs_Inv_Ref(dbs_Cnn, "srvinv", ref referenceInvoice, referenceAmount, referenceClient, ref appliedAmount, period, postingYear) != 0))
								{
									return false;
								}
							}
							// When period is 0, a true result from Lgr_Archive_Warning stops the
							// save.
							if (period == 0 && LedgerProcessor.Lgr_Archive_Warning())
							{
								return false;
							}
							decimal archiveRecord = 0m;
							// The ledger header is a string of tab-separated name and value pairs;
							// for example, Text1[1] '1042' and period 3 give 'trnnum', tab,
							// '1042', tab, and later 'actprd', tab, '3', tab. srcnum 22 is the
							// same source passed to the ledger, inventory and alert calls, and
							// arcrec is always 0 on this path.
							string ledgerRecordData = "trnnum\t" + Text1[1].Text + "\t";
							ledgerRecordData = ledgerRecordData + "trndte\t" + Text1[76].Text + "\t";
							ledgerRecordData = ledgerRecordData + "dscrpt\t" + Text1[3].Text + "\t";
							ledgerRecordData += "status\t1\t";
							ledgerRecordData += "srcnum\t22\t";
							ledgerRecordData = ledgerRecordData + "actprd\t" + period.ToString() + "\t";
							ledgerRecordData = ledgerRecordData + "postyr\t" + postingYear.ToString() + "\t";
							ledgerRecordData = ledgerRecordData + "entdte\t" + MBDate.CurDte() + "\t";
							ledgerRecordData = ledgerRecordData + "ntetxt\t" + Text1[33].Text + "\t";
							ledgerRecordData = ledgerRecordData + "usrnme\t" + GlobalConstants.CurUsr + "\t";
							ledgerRecordData = ledgerRecordData + "arcrec\t" + archiveRecord.ToString() + "\t";
							ledgerRecordData = ledgerRecordData + "wipvar\t" + wipVariance.ToString() + "\t";
							ledgerRecordData = ledgerRecordData + "jobvar\t" + jobVariance.ToString() + "\t";
							string paymentRecordData = string.Empty;
							// The payment header appends '-Pymt' to the invoice number, so 1042
							// becomes 1042-Pymt. It uses source 10 and shares the invoice's date,
							// period and year.
							if (hasPayment)
							{
								paymentRecordData = "trnnum\t" + Text1[1].Text + "-Pymt\t";
								paymentRecordData = paymentRecordData + "trndte\t" + Text1[76].Text + "\t";
								paymentRecordData += "dscrpt\tPayment posted with invoice\t";
								paymentRecordData += "status\t1\t";
								paymentRecordData += "srcnum\t10\t";
								paymentRecordData = paymentRecordData + "actprd\t" + period.ToString() + "\t";
								paymentRecordData = paymentRecordData + "postyr\t" + postingYear.ToString() + "\t";
								paymentRecordData = paymentRecordData + "entdte\t" + MBDate.CurDte() + "\t";
								paymentRecordData = paymentRecordData + "usrnme\t" + GlobalConstants.CurUsr + "\t";
								paymentRecordData = paymentRecordData + "arcrec\t" + archiveRecord.ToString() + "\t";
							}
							// Checked again after all the prompts, so the replacement is still
							// voidable when the writes begin.
							if (_serviceInvoiceToVoid != null && _serviceInvoiceToVoid.RecordNumber > 0m && !IsVoidableRecord())
							{
								return false;
							}
							try
							{
								// When gblnQATestTransProcessing is set, this message holds the
								// save before the transaction so that a tester can delete a
								// referenced item from another instance.
								if (GlobalConstants.gblnQATestTransProcessing)
								{
									MBMessageBox.mbMsgBox("Create a record referencing a newly added client, part, assembly, or invoice type. When this message is displayed, use another instance of the program to delete the newly added referenced item and click OK.");
								}
								// Everything from the ledger header to the program alerts goes
								// into this one transaction. A SQLException from any step reaches
								// the catch below, which logs it, shows the message and returns
								// false.
								using (NorveTor.SQL.Transaction transaction = dbs_Cnn.BeginTransaction())
								{
									decimal ledgerTransaction = 0m;
									string ledgerRecordNumber = string.Empty;
									// Dbs_Lgr_Rcd returns the ledger record and sets
									// ledgerTransaction and ledgerRecordNumber. The ledger lines,
									// job cost, inventory movement and Text1[60] all use these
									// values.
									decimal ledgerRecord = GL.Dbs_Lgr_Rcd(transaction, ledgerRecordData, ref ledgerTransaction, out ledgerRecordNumber);
									GL.Dbs_Lgr_Grd(transaction, ledgerRecordNumber, ledgerData, ledgerRecord, period, postingYear, LedgerProps.LgrDed);
									if (jobCostData.Length > 0)
									{
										Sav_Job_Cst(transaction, ledgerTransaction, ref jobCostData, period, postingYear);
									}
									// The period, year, calendar month and ledger transaction
									// number go on screen before Dbs_Sav_Frm, which is passed the
									// form itself.
									Text1[47].Text = period.ToString();
									Text1[95].Text = postingYear.ToString();
									Text1[99].Text = PeriodHelper.GetCalendarMonthAndYearForPeriod(transaction, postingYear, period, true);
									Text1[111].Text = Text1[99].Text;
									Text1[60].Text = ledgerTransaction.ToString();
									Text1[114].Text = Text1[60].Text;
									string recordIdRefKey = string.Empty;
									// Dbs_Sav_Frm returns the new record number and its _idref
									// key. Both, plus the client number, accompany the srvlin rows
									// from Grid2, and the same key and number go to the schedule,
									// tax and custom-field writes.
									savedRecord = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, recNumber, out recordIdRefKey);
									Sav_Asm_Chk();
									recordNumberText = savedRecord.ToString();
									Dictionary<string, string> dictionary = new Dictionary<string, string>();
									dictionary.Add("_idref", recordIdRefKey);
									dictionary.Add("recnum", savedRecord.ToString());
									dictionary.Add("clnnum", MBString.Str_Num_Val(Text1[4].Text).ToString());
									DBFunctions.SaveGrid(transaction, "srvlin", Grid2, dictionary);
									// A failed schedule save returns false before Commit is
									// reached.
									if (!SaveServiceScheduleGrid(transaction, recordIdRefKey, savedRecord.ToString()))
									{
										return false;
									}
									// The payment gets its own ledger record with the receivable
									// lines, and Sav_Pmt links it to the saved invoice for the
									// amount in Text1[45].
									if (hasPayment)
									{
										decimal paymentTransaction = 0m;
										string paymentRecordNumber = string.Empty;
										decimal paymentRecord = GL.Dbs_Lgr_Rcd(transaction, paymentRecordData, ref paymentTransaction, out paymentRecordNumber);
										GL.Dbs_Lgr_Grd(transaction, paymentRecordNumber, receivableTransData, paymentRecord, period, postingYear, LedgerProps.LgrDed);
										decimal paymentAmount = MBString.Str_Num_Val(Text1[45].Text);
										Sav_Pmt(transaction, savedRecord, postingYear, period, paymentAmount, paymentTransaction);
									}
									// TaxDtl is copied into a local string, so consuming lines
									// here leaves the global text unchanged. The code reads each
									// carriage-return-separated line as entity, subject amount,
									// rate and amount split by tabs; for example, '4', '200',
									// '0.06', '12' becomes one srtxdt row with taxent 4, sbjtax
									// 200, taxrte 0.06 and taxamt 12.
									string taxDetail = GlobalConstants.TaxDtl;
									while (taxDetail.Length > 0)
									{
										List<RecordDataInfo> recordData = new List<RecordDataInfo>
										{
											new RecordDataInfo("_idref", recordIdRefKey),
											new RecordDataInfo("recnum", savedRecord.ToString())
										};
										string taxLine = MBString.Str_Nxt_Stx(ref taxDetail, "\r");
										decimal taxEntity = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref taxLine, "\t"));
										decimal subjectToTax = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref taxLine, "\t"));
										decimal taxRate = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref taxLine, "\t"));
										decimal taxAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref taxLine, "\t"));
										recordData.Add(new RecordDataInfo("taxent", taxEntity.ToString()));
										recordData.Add(new RecordDataInfo("sbjtax", subjectToTax.ToString()));
										recordData.Add(new RecordDataInfo("taxrte", taxRate.ToString()));
										recordData.Add(new RecordDataInfo("taxamt", taxAmount.ToString()));
										MiddleMan.AddNewChildRecord(transaction, "srtxdt", recordData);
									}
									Dictionary<int, string> partQuantityAlerts = new Dictionary<int, string>();
									// Part quantities are verified only when there is inventory
									// data and someone subscribes to that alert; any shortages are
									// collected in partQuantityAlerts.
									if (inventoryData.Length > 0 && ProgramAlertManager.SRPartVerificationSubscribersExist(transaction))
									{
										// When an invoice is being replaced, verification also
										// takes that original record into account.
										if (_serviceInvoiceToVoid != null && _serviceInvoiceToVoid.RecordNumber > 0m)
										{
											VerifyInventoryQuantityIncludingRecordToVoid(transaction, inventoryData, ref partQuantityAlerts, _serviceInvoiceToVoid);
										}
										else
										{
											ProgramAlertManager.VerifyInventoryQuantity(transaction, inventoryData, ref partQuantityAlerts);
										}
									}
									// The inventory is moved and its history written with the
									// ledger transaction, the transaction date and the period, in
									// the same transaction as the invoice.
									ZalriRix.BusinessLogic.InventoryProcessor.Mov_Inv(transaction, false, 22, ledgerTransaction, inventoryData, Text1[76].Text, period);
									ZalriRix.BusinessLogic.InventoryProcessor.Inv_Hst(transaction, inventoryData, savedRecord, ledgerTransaction, 22, Text1[1].Text, Text1[76].Text, period, postingYear);
									// An applied Reference# amount is applied against srvinv and
									// srvpmt only when status is below 4. If that fails,
									// everything written in this transaction is rolled back.
									if (appliedAmount > 0m && status < 4 && !GL.ApplyInvoice(transaction, "srvinv", "srvpmt", savedRecord, appliedAmount, period, postingYear))
									{
										transaction.Rollback();
										MBMessageBox.mbMsgBox("Unable to apply invoice!");
										return false;
									}
									// New equipment is added only when there is data for it;
									// Upd_Eqp is called in every case.
									if (equipmentAddData.Length > 0)
									{
										Add_Eqp(transaction, ref equipmentAddData);
									}
									Upd_Eqp(transaction, ref equipmentUpdateData);
									// Attachments and custom fields are moved to the saved record
									// number before they are saved.
									_dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[4].Text), savedRecord);
									_dropMan.Save(transaction);
									_udfMan.UpdateParentRecord(savedRecord);
									_udfMan.Save(transaction, recordIdRefKey);
									bool postDateMismatch = DateFunctions.AlertPostDateMismatch(transaction, period, postingYear, Text1[76].Text);
									// An alert is sent when the post date and period disagree,
									// when parts fell short, or in both cases, with a single
									// ProgramAlert carrying both flags.
									if (postDateMismatch || partQuantityAlerts.Count > 0)
									{
										ProgramAlertManager.ProgramAlert programAlert = ProgramAlertManager.InitializeAlert();
										programAlert.RecordNumber = savedRecord;
										programAlert.DrillTable = "srvinv";
										programAlert.TransactionSource = 22;
										programAlert.TransactionEnteredBy = GlobalConstants.CurUsr;
										programAlert.PostDateMismatch = postDateMismatch;
										programAlert.PostingYear = postingYear;
										programAlert.Period = period;
										programAlert.TransactionDate = Text1[76].Text;
										programAlert.SRPartQty = (partQuantityAlerts.Count > 0);
										programAlert.SRPartQtyPartList = partQuantityAlerts;
										ProgramAlertManager.SendProgamAlerts(transaction, programAlert);
									}
									transaction.Commit();
									// Messages gathered during the transaction are shown only
									// after the commit.
									if (transaction.HasMessages())
									{
										using (ScrollableMessage scrollableMessage = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
										{
											scrollableMessage.Show(transaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.Button1);
										}
									}
									refreshNeeded = true;
								}
							}
							catch (SQLException exception)
							{
								Log.Exception(exception, "", "");
								MessageStrings.ShowSQLErrorMessage(exception.Message);
								return false;
							}
							// The original invoice is voided only after the new one is committed,
							// in its own transaction. If the void fails, the new invoice stays
							// saved and the warning asks the user to void the original by hand.
							if (_serviceInvoiceToVoid != null && _serviceInvoiceToVoid.RecordNumber > 0m)
							{
								string voidWarning = "Warning: The edit successfully saved as a new invoice and ledger transaction, but the automatic void of the original invoice, record " + _serviceInvoiceToVoid.RecordNumber.ToString() + ", was not successful. Recall and void the original invoice record.";
								try
								{
									using (NorveTor.SQL.Transaction transaction2 = dbs_Cnn.BeginTransaction())
									{
										if (!VoidedOriginalRecord(transaction2))
										{
											transaction2.Rollback();
											MBMessageBox.mbMsgBox(voidWarning);
											return false;
										}
										transaction2.Commit();
										refreshNeeded = true;
									}
								}
								catch (SQLException exception2)
								{
									Log.Exception(exception2, "", "");
									MBMessageBox.mbMsgBox(voidWarning);
									return false;
								}
							}
						}
						else
						{
							// This path edits an invoice that is already saved. Its stored status
							// is read back first, and a stored 5 means it was voided elsewhere.
							recordNumberText = Text1[0].Text;
							if (MBString.Str_Num_Val(MiddleMan.GetField(dbs_Cnn, "srvinv", "status", recordNumberText, "recnum")) == 5m)
							{
								MBMessageBox.mbMsgBox("Unable to save invoice. This invoice has been voided by another user. You need to recall this record to make any changes.", 64, "");
								return false;
							}
							try
							{
								using (NorveTor.SQL.Transaction transaction6 = dbs_Cnn.BeginTransaction())
								{
									Sav_Asm_Chk();
									// Grid2 is reconciled against the srvlin rows already stored
									// for this record. Dbs_Mod_Grd returns -1 on success; any
									// other value rolls back and is reported by
									// Dbs_Mod_Grd_ErrMsg.
									string lineQuery = "Select * from srvlin where srvlin.recnum = " + existingRecord.ToString();
									int gridResult = DBFunctions.Dbs_Mod_Grd(transaction6, "srvlin", lineQuery, Grid2, _exceptionFields);
									if (gridResult != -1)
									{
										transaction6.Rollback();
										DBFunctions.Dbs_Mod_Grd_ErrMsg(gridResult);
										return false;
									}
									// The existing ledger transaction in Text1[60] is updated with
									// the invoice number from Text1[1] for source 22. This path
									// posts no new ledger lines, inventory movement or tax rows.
									GL.Lgr_Upd_Trn(transaction6, MBString.Str_Num_Val(Text1[60].Text), MBString.Str_Num_Val(Text1[0].Text), 22, Text1[1].Text, Text1[1].DataField);
									string recordIdRefKey4 = string.Empty;
									DBFunctions.Dbs_Sav_Frm(transaction6, ref LstRcd, ThsFle, this, recNumber, out recordIdRefKey4);
									if (!SaveServiceScheduleGrid(transaction6, recordIdRefKey4, MBString.Str_Num_Val(Text1[0].Text).ToString()))
									{
										return false;
									}
									_dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[4].Text), MBString.Str_Num_Val(Text1[0].Text));
									_dropMan.Save(transaction6);
									_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
									_udfMan.Save(transaction6, recordIdRefKey4);
									transaction6.Commit();
								}
							}
							catch (SQLException exception6)
							{
								Log.Exception(exception6, "", "");
								MessageStrings.ShowSQLErrorMessage(exception6.Message);
								return false;
							}
							refreshNeeded = true;
						}
					}
					else if (status == 5)
					{
						MBMessageBox.mbMsgBox("Void status not allowed for new entries!");
						return false;
					}
					else
					{
						// LstSts holds the record's earlier status, and an earlier status from 1
						// to 5 cannot change to a non-posting status. For an earlier status of 7,
						// the stored status is read again; a value of 5 or less, or 8, means the
						// record must be reloaded.
						if (LstSts > 0)
						{
							if (LstSts < 6)
							{
								MBMessageBox.mbMsgBox("Status cannot be changed from invoice/void to work order/quote!");
								return false;
							}
							if (LstSts == 7)
							{
								decimal currentStatus = MBString.Str_Num_Val(MiddleMan.GetField(dbs_Cnn, "srvinv", "status", Text1[0].Text, "recnum"));
								if (currentStatus <= 5m || currentStatus == 8m)
								{
									MBMessageBox.mbMsgBox("This work order has already been posted by another user or changed to 'Completed'. You will first need to re-load the record, then make your changes.", 64, "");
									return false;
								}
							}
						}
						if (Dsp_Ttl(dbs_Cnn, SrcType) == -1)
						{
							return false;
						}
						if ((int)existingRecord == 0)
						{
							// A blank Text1[79] gets the next number from MiddleMan, and a blank
							// Text1[1] takes that same number.
							if (Text1[79].Text.Trim().Length == 0)
							{
								Text1[79].Text = MiddleMan.GetNextField(dbs_Cnn, Text1[79].DataField);
							}
							if (Text1[1].Text.Trim().Length == 0)
							{
								Text1[1].Text = Text1[79].Text;
							}
							// CanSaveDepositOrCredit runs outside the transaction, and its error
							// text is handed to Deposit_Credit inside it; a false result from
							// either stops the save.
							string depositOrCreditError = string.Empty;
							if (!CanSaveDepositOrCredit(dbs_Cnn, out depositOrCreditError))
							{
								return false;
							}
							try
							{
								using (NorveTor.SQL.Transaction transaction3 = dbs_Cnn.BeginTransaction())
								{
									if (!Deposit_Credit(transaction3, depositOrCreditError))
									{
										transaction3.Rollback();
										return false;
									}
									// When Canada sales tax entry is allowed, chkOverrideTax is
									// checked before the form is saved.
									if (allowCanadaSalesTaxEntry)
									{
										chkOverrideTax.Checked = true;
									}
									string recordIdRefKey2 = string.Empty;
									savedRecord = DBFunctions.Dbs_Sav_Frm(transaction3, ref LstRcd, ThsFle, this, recNumber, out recordIdRefKey2);
									recordNumberText = savedRecord.ToString();
									Sav_Asm_Chk();
									Dictionary<string, string> dictionary4 = new Dictionary<string, string>();
									dictionary4.Add("_idref", recordIdRefKey2);
									dictionary4.Add("recnum", savedRecord.ToString());
									dictionary4.Add("clnnum", MBString.Str_Num_Val(Text1[4].Text).ToString());
									DBFunctions.SaveGrid(transaction3, "srvlin", Grid2, dictionary4);
									if (!SaveServiceScheduleGrid(transaction3, recordIdRefKey2, savedRecord.ToString()))
									{
										return false;
									}
									// When a work order is repeated outside posting, attachments
									// are copied only if includeAttachmentsWhenRepeatingWorkOrder
									// is set. Each file gets record number 0, and a target
									// starting with 'Attachments\' is prefixed with the company
									// data folder and marked as a copy before being saved under
									// savedRecord. Without the flag, this path saves no
									// attachments.
									if (RptWrk != 0 && !isPosting)
									{
										if (includeAttachmentsWhenRepeatingWorkOrder)
										{
											DropManager dropManager = new DropManager();
											dropManager.AttachedRecords = FormManager.GetAttachmentFiles(_dropMan.OwnerTable, _dropMan.OwnerRecord);
											foreach (AttachmentFile attachmentFile in dropManager.AttachedRecords)
											{
												attachmentFile.RecordNumber = 0m;
												if (attachmentFile.Target.StartsWith("Attachments\\"))
												{
													attachmentFile.Target = PathHelper.CompanyDataFolderUNC + attachmentFile.Target;
													attachmentFile.IsCopy = true;
												}
											}
											dropManager.ParentTable = _dropMan.ParentTable;
											dropManager.ParentRecord = _dropMan.ParentRecord;
											dropManager.OwnerTable = _dropMan.OwnerTable;
											dropManager.OwnerRecord = savedRecord;
											dropManager.CommonNameOfOwnerTable = _dropMan.CommonNameOfOwnerTable;
											dropManager.Save(transaction3);
										}
									}
									else
									{
										_dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[4].Text), savedRecord);
										_dropMan.Save(transaction3);
									}
									_udfMan.UpdateParentRecord(savedRecord);
									_udfMan.Save(transaction3, recordIdRefKey2);
									transaction3.Commit();
									if (transaction3.HasMessages())
									{
										using (ScrollableMessage scrollableMessage2 = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
										{
											scrollableMessage2.Show(transaction3.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.Button1);
										}
									}
								}
							}
							catch (SQLException exception3)
							{
								Log.Exception(exception3, "", "");
								MessageStrings.ShowSQLErrorMessage(exception3.Message);
								return false;
							}
							refreshNeeded = true;
							// As on the invoice path, the original is voided after the commit in a
							// separate transaction, and a failure only shows a warning.
							if (_serviceInvoiceToVoid != null && _serviceInvoiceToVoid.RecordNumber > 0m)
							{
								// serviceType keeps the text after the first '-' of the status
								// combo, and the warning uses that remainder to name what was
								// saved.
								string serviceType = ServInvComb[1].Text;
								MBString.Str_Nxt_Stx(ref serviceType, "-").Trim();
								string voidWarning2 = "Warning: The edit successfully saved as a new " + serviceType + ", but the automatic void of the original invoice, record " + _serviceInvoiceToVoid.RecordNumber.ToString() + ", was not successful. Recall and void the original invoice record.";
								try
								{
									using (NorveTor.SQL.Transaction transaction4 = dbs_Cnn.BeginTransaction())
									{
										if (!VoidedOriginalRecord(transaction4))
										{
											transaction4.Rollback();
											MBMessageBox.mbMsgBox(voidWarning2);
											return false;
										}
										transaction4.Commit();
									}
								}
								catch (SQLException exception4)
								{
									Log.Exception(exception4, "", "");
									MBMessageBox.mbMsgBox(voidWarning2);
									return false;
								}
								refreshNeeded = true;
							}
						}
						else
						{
							// An existing non-posting record must pass Valid_Invoice_Num before
							// the deposit or credit checks.
							if (!Valid_Invoice_Num())
							{
								return false;
							}
							string depositOrCreditError2 = string.Empty;
							if (!CanSaveDepositOrCredit(dbs_Cnn, out depositOrCreditError2))
							{
								return false;
							}
							try
							{
								using (NorveTor.SQL.Transaction transaction5 = dbs_Cnn.BeginTransaction())
								{
									if (!Deposit_Credit(transaction5, depositOrCreditError2))
									{
										transaction5.Rollback();
										return false;
									}
									// The record keeps its own number, which is used for the line
									// grid, schedule, attachments and refresh message.
									recordNumberText = Text1[0].Text;
									if (allowCanadaSalesTaxEntry)
									{
										chkOverrideTax.Checked = true;
									}
									string recordIdRefKey3 = string.Empty;
									DBFunctions.Dbs_Sav_Frm(transaction5, ref LstRcd, ThsFle, this, recNumber, out recordIdRefKey3);
									Sav_Asm_Chk();
									Dictionary<string, string> dictionary6 = new Dictionary<string, string>();
									dictionary6.Add("_idref", recordIdRefKey3);
									dictionary6.Add("recnum", recordNumberText);
									dictionary6.Add("clnnum", MBString.Str_Num_Val(Text1[4].Text).ToString());
									DBFunctions.SaveGrid(transaction5, "srvlin", Grid2, dictionary6);
									if (!SaveServiceScheduleGrid(transaction5, recordIdRefKey3, recordNumberText))
									{
										return false;
									}
									_dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[4].Text), MBString.Str_Num_Val(Text1[0].Text));
									_dropMan.Save(transaction5);
									_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
									_udfMan.Save(transaction5, recordIdRefKey3);
									transaction5.Commit();
									if (transaction5.HasMessages())
									{
										using (ScrollableMessage scrollableMessage3 = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
										{
											scrollableMessage3.Show(transaction5.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.Button1);
										}
									}
								}
							}
							catch (SQLException exception5)
							{
								Log.Exception(exception5, "", "");
								MessageStrings.ShowSQLErrorMessage(exception5.Message);
								return false;
							}
							refreshNeeded = true;
						}
					}
					// Pending contract info is written once per save and then cleared, so it is
					// not applied a second time.
					if (mstrRecNum != "")
					{
						UpdateContractInfo(dbs_Cnn, mstrRecNum, mintLstStat, mstrLstDte);
						mstrLstDte = "";
						mstrRecNum = "";
						mintLstStat = 0;
					}
					Cursor.Current = Cursors.Default;
					// Unless RptWrk is -1, the change flags are reset and Mnu_New_Click opens a
					// blank record.
					if (RptWrk != -1)
					{
						Changes = 0;
						_udfMan.Changes = false;
						Mnu_New_Click(Mnu_New, new EventArgs());
						// Only for a new entry does focus go to Text1[79], with the saved number
						// kept in lastNewRecordNumber.
						if (recordNumber == 0m)
						{
							FormManager.Frm_Set_Fcs(Text1[79]);
							lastNewRecordNumber = savedRecord;
						}
						// With close-on-save, the saved number is put in pcurSavedRecordNumber,
						// the owner form is activated and this form is hidden.
						if (mblnCloseOnSave)
						{
							pcurSavedRecordNumber = savedRecord;
							if (Owner != null)
							{
								Owner.Activate();
							}
							Visible = false;
						}
					}
					else
					{
						// When RptWrk is -1 the record stays on screen. Column 2 of each Grid2 row
						// after row 0 is rewritten: 'L' or '1' becomes one space, 'R' or '2'
						// becomes two spaces, and other values are left as they are.
						for (int row = 1; row <= Grid2.Rows - 1; row++)
						{
							switch (Grid2.get_TextMatrix(row, 2))
							{
							case "L":
							case "1":
								Grid2.set_TextMatrix(row, 2, " ");
								break;
							case "R":
							case "2":
								Grid2.set_TextMatrix(row, 2, "  ");
								break;
							}
						}
					}
					// The refresh message names the saved record through recordNumberText and is
					// sent only when some transaction committed.
					if (refreshNeeded)
					{
						RefreshMessage refreshMessage = new RefreshMessage(DatabaseConnection.singleton.Database.Name, DispatchBoardRefreshArea.None, NotificationCause.None);
						refreshMessage.WorkOrderNumber = recordNumberText;
						_dbMonitor.Update(refreshMessage);
					}
					return true;
				}
			}
		}
	}
}
