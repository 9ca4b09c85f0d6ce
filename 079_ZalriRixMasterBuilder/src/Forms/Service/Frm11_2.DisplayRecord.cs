/*
 * Loads one record of Frm11_2 through DBFunctions.Dbs_Dsp_Rcd and then sets the form up around it.
 * On success it refreshes attachments and custom fields, recalculates the posting-period labels
 * and the toolbar period, reads the status from srvinv, fills the schedule and line grids, and
 * switches colours, grid editability, combo items and menu enablement by that status. A return of
 * 0 clears field histories and custom fields, and any other return resets the form with New_Rcd.
 * blnDisplayingRcdNewRcd is true while the load runs, and Changes is zeroed at the end, after
 * every control write.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.ReportManager;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.CSharpFormHelper;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.DateUtilities;
using ZalriRix.BusinessObjects.Service;
using ZalriRix.AccessibilityTranslation;
using Sage.BankingCloud.Client.V1.AccountScores;
using ZalriRix.BusinessLogic;

namespace ZalriRix.MasterBuilder.Forms.Service
{
	partial class Frm11_2
	{
		/// <summary>
		/// Dbs_Dsp_Rcd's return value picks one of three paths: -1 for a loaded record, 0 for no
		/// more records, and anything else for an error. The error path and the catch block both
		/// call New_Rcd and return early, so they skip the finalization at the bottom. The other
		/// two paths fall through to it.
		/// </summary>
		private void Dsp_Rcd(Connection connection, decimal RcdNum)
		{
			int errCode = 0;
			System.String ErrStr = String.Empty;
			decimal CltNum = 0;
			int gridRows = 0;
			string gdpassthrufields = String.Empty;
			string gdOrderByFldStr = String.Empty;
			string gdcmdStr = String.Empty;
			decimal locnum = 0;
			// setItem is passed by ref to Lst_Set_Itm. It starts empty here, and each status case
			// later passes its own comma-separated list of item numbers for ServInvComb[1].
			string setItem = "";
			ListBoxManager.Lst_Set_Itm(ServInvComb[1], ref setItem);
			// This flag stays true until the finalization below clears it. The early-return paths
			// through New_Rcd do not reach that line.
			blnDisplayingRcdNewRcd = true;
			// Per-record state is reset before the load, so an invoice object or edit permission
			// from the previously shown record cannot carry over to this one.
			_serviceInvoiceDisplayed = null;
			_serviceInvoiceToVoid = null;
			_userCanEditPostedRecord = false;
			_udfMan.EditedRecordToVoid = decimal.Zero;

			// PrvRcd, LstRcd and Changes are passed by ref and may be updated by the call. The
			// controls read below hold this record's values only after this call returns -1.
			int dsprcdretval = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, ErrStr, ref errCode);
			if (dsprcdretval == -1)
			{
				// Record Successfully Loaded

				try
				{
					// Refresh the attachments...
					_dropMan.ClearAll();
					// This runs after the load so the owner keys come from the new record:
					// Text1[4] and Text1[0] as numbers, and Text1[79] trimmed.
					_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[4].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[79].Text.Trim());

					// Refresh the custom fields on the user-defined tab page...
					_udfMan.ClearAll();
					// The custom-field values are keyed by the same ThsFle and RcdNum passed to
					// Dbs_Dsp_Rcd.
					_udfMan.Populate(ThsFle, RcdNum);
					_udfMan.ParentRecordExists = true;

					// The custom fields screen is shown only for a bolted entry screen that
					// actually has custom-field data. An empty UDFData leaves it alone.
					if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
					{
						ShowCustomFieldsScreen(true, false);
					}

					Mnu_ViewEmailHistory.Enabled = true;

					// Calendar month and year need to be calculated here because the user
					// ended up on this record after navigating away from a posted record in
					// which case the calendar month and year label text is cleared out when
					// the posted form is closed.
					int postingYear = (int)MBString.Str_Num_Val(Text1[95].Text);
					// Str_Num_Val returns a decimal, and the int cast drops any fractional part
					// before the value is used as a year or period.
					int postingPeriod = (int)MBString.Str_Num_Val(Text1[47].Text);

					// A zero or unparsable year means no posting year is stored, so the
					// posting-period fields are cleared instead. Text1[111] mirrors the label
					// computed into Text1[99].
					if (postingYear > 0)
					{
						Text1[99].Text = PeriodHelper.GetCalendarMonthAndYearForPeriod(connection, postingYear, postingPeriod, true);
						Text1[111].Text = Text1[99].Text;
					}
					else
					{
						this.ClearPostingPeriodFields();
					}

					// There are three ways to choose the toolbar period. With UsePeriodSetFromDate
					// on and postMultipleToCurrentPeriod off, the period comes from the date text
					// in Text1[76], falling back to the company default if that fails. Every other
					// combination uses the company default.
					if (GlobalConstants.UsePeriodSetFromDate)
					{
						if (postMultipleToCurrentPeriod)
						{
							// The period on the toolbar button is already set to the default so leave it alone...
							this.SetPeriodToCompanyDefault(connection, true);
						}
						else
						{
							// Both are seeded with -1 but are always overwritten through the out
							// parameters. They are applied to the button only when periodSet is
							// true.
							int theYear = -1;
							int thePeriod = -1;
							bool overwritePeriodOnError = true;

							// overwritePeriodOnError is passed as true, letting the helper change
							// the toolbar period itself when the date cannot be resolved; the
							// default call below then runs on failure.
							bool periodSet = FormManager.CanSetPostingPeriodFromDate(connection, this.mbToolBar1, this.Text1[76].Text, out theYear, out thePeriod, overwritePeriodOnError);

							if (periodSet)
							{
								this.mbToolBar1.SetPostingPeriodOnButton(theYear, thePeriod);
							}
							else
							{
								this.SetPeriodToCompanyDefault(connection, true);
							}
						}
					}
					// This runs only when the UsePeriodSetFromDate option is off.
					else
					{
						this.SetPeriodToCompanyDefault(connection, true);
					}

					// The status comes straight from srvinv.status for this recnum, not from a
					// control. int.Parse throws on empty or non-numeric text, which lands in the
					// catch block and resets the form.
					LstSts = int.Parse(MiddleMan.GetField(connection, "srvinv", "status", RcdNum.ToString(), "recnum"));
					// LstLoc must be read before Text1[5] is rewritten below with a " - name"
					// suffix, because that text would no longer parse as a plain number.
					LstLoc = MBString.Str_Num_Val(Text1[5].Text);

					// CheckState converts to 0 for Unchecked, 1 for Checked and 2 for
					// Indeterminate.
					LckEdt = (int)Check1.CheckState;

					// The location name is looked up only when both numbers are positive.
					// Otherwise Text1[5] keeps its raw value.
					if (LstLoc > 0)
					{
						locnum = MBString.Str_Num_Val(Text1[4].Text);
						if (locnum > 0)
						{
							// The srvloc lookup uses two keys: recnum takes the Text1[4] number,
							// and locnum takes LstLoc. With LstLoc 3 and a locnme of "Main",
							// Text1[5] becomes "3 - Main".
							Dictionary<string, string> RcdArray = new Dictionary<string, string>();
							RcdArray.Add("recnum", locnum.ToString());
							RcdArray.Add("locnum", LstLoc.ToString());
							Text1[5].Text = (LstLoc.ToString().Trim() + " - " + ZalriRix.DataAccess.MiddleMan.GetField(connection, "srvloc", "locnme", RcdArray));
						}
					}

					//Show the Work Order Notes Image.
					if (Text1[57].Text.Length > 0) mbToolBar1.SetWorkOrderNotesImage(true);
					else mbToolBar1.SetWorkOrderNotesImage(false);

					//Added for Client Default Feature...
					CltNum = MBString.Str_Num_Val(Text1[4].Text);
					// Get_Cln_Dft receives the number parsed from Text1[4], converted back to a
					// string.
					this.Get_Cln_Dft(connection, CltNum.ToString());

					SetCanadaTaxRatesFromLocationProvince(connection);

					// This block runs only for the Canada edition, and only statuses 6 to 10 make
					// the override menu usable. A checked chkOverrideTax also sets
					// allowCanadaSalesTaxEntry and locks the menu as checked. Outside 6 to 10 the
					// menu is only unchecked, and its Enabled value is left unchanged.
					if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
					{
						if ((LstSts >= 6) && (LstSts <= 10))
						{
							if (chkOverrideTax.Checked)
							{
								allowCanadaSalesTaxEntry = true;
								Mnu_OverrideSalesTaxAmount.Enabled = false;
								Mnu_OverrideSalesTaxAmount.Checked = true;
							}
							else
							{
								Mnu_OverrideSalesTaxAmount.Enabled = true;
								Mnu_OverrideSalesTaxAmount.Checked = false;
							}
						}
						else
						{
							Mnu_OverrideSalesTaxAmount.Checked = false;
						}
					}

					ReadScheduleGrid(connection, RcdNum.ToString());


					// Grid2.Tag holds the grid's comma-separated column list, and srvlin.linnum is
					// put in front of it. If Tag starts with a comma, the Replace collapses the
					// double comma: ",srvlin.dscrpt" becomes "srvlin.linnum,srvlin.dscrpt".
					gdpassthrufields = "srvlin.linnum" + "," + Grid2.Tag.ToString();
					gdpassthrufields = gdpassthrufields.Replace(",,", ",");
					// The same field list is used in the SELECT and passed to ReadGrid. Rows come
					// back in linnum order, and RcdNum goes into the WHERE clause as its decimal
					// text.
					gdcmdStr = "Select " + gdpassthrufields + " from srvlin where recnum = " + RcdNum.ToString() + " order by srvlin.linnum";
					gridRows = DBFunctions.ReadGrid(connection, gdcmdStr, gdpassthrufields, Grid2, Text3);

					// Every case follows the same colour rule. A control with HasSecurity gets the
					// security colour; otherwise it gets either the form's BackColor or
					// SystemColors.Window. Status values outside 1 to 10 match no case, so the
					// previous record's settings stay in place.
					switch (LstSts)
					{
						case 1:
						case 2:
						case 3: //Service Contract;
							// Text1[106], Text1[100] and Text1[101] copy the BackColor of
							// Text1[45], Text1[41] and Text1[39]. Those lines must stay after the
							// ones they copy from.
							Text1[1].BackColor = Text1[1].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[1].FindForm().BackColor;
							Text1[45].BackColor = Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].FindForm().BackColor;
							Text1[106].BackColor = Text1[106].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].BackColor;
							Text1[41].BackColor = Text1[41].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].FindForm().BackColor;
							Text1[100].BackColor = Text1[100].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].BackColor;
							Text1[39].BackColor = Text1[39].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[101].BackColor = Text1[101].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[39].BackColor;
							Text1[28].BackColor = Text1[28].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[28].FindForm().BackColor;
							Text1[29].BackColor = Text1[29].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[29].FindForm().BackColor;
							Text1[30].BackColor = Text1[30].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[30].FindForm().BackColor;
							Text1[55].BackColor = Text1[55].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[55].FindForm().BackColor;

							// For statuses 1 to 3, ServInvComb[1] stays enabled with items 4 to 10
							// set, Grid1 gets "none", and Grid2 is limited to the description,
							// usrdf1, shpnte and ntetxt columns.
							CycleCmb.Enabled = false;
							Enable_Markup(false);

							
							ServInvComb[1].Enabled = true;
							setItem = "4,5,6,7,8,9,10";
							ListBoxManager.Lst_Set_Itm(ServInvComb[1], ref setItem);


							GridManager.Grd_Set_Edt(Grid1, "none");
							GridManager.Grd_Set_Edt(Grid2, "srvlin.dscrpt,srvlin.usrdf1,srvlin.shpnte,srvlin.ntetxt");

							// Cut and Delete stay available only while Text1[52] evaluates to
							// zero. Any non-zero value there disables both for statuses 1 to 3.
							bool serviceTicketIsNew = (MBString.Str_Num_Val(Text1[52].Text) == decimal.Zero);

							mbToolBar1.SetCommandButtonEnablement("btnCut", serviceTicketIsNew);
							Mnu_Delete.Enabled = serviceTicketIsNew;

							// Period, Calculate, PstRec, NewWkOrd and DeleteRec are all switched
							// off for statuses 1 to 3. The posted-edit block further down may turn
							// Period back on.
							mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
							Mnu_Period.Enabled = false;

							mbToolBar1.SetCommandButtonEnablement("btnCalculate", false);
							Mnu_Calculate.Enabled = false;

							Mnu_PstRec.Enabled = false;

							Mnu_NewWkOrd.Enabled = false;

							Mnu_DeleteRec.Enabled = false;
							break;
						case 4: //Ready For Invoice;
							
							// Status 4 matches statuses 1 to 3 except for three things: Text1[39]
							// takes the form's colour instead of Window, ServInvComb[1] is
							// disabled after its items are set, and Cut and Delete are off
							// regardless of Text1[52].
							Text1[1].BackColor = Text1[1].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[1].FindForm().BackColor;
							Text1[45].BackColor = Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].FindForm().BackColor;
							Text1[106].BackColor = Text1[106].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].BackColor;
							Text1[41].BackColor = Text1[41].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].FindForm().BackColor;
							Text1[100].BackColor = Text1[100].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].BackColor;
							Text1[39].BackColor = Text1[39].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[39].FindForm().BackColor;
							Text1[101].BackColor = Text1[101].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[39].BackColor;
							Text1[28].BackColor = Text1[28].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[28].FindForm().BackColor;
							Text1[29].BackColor = Text1[29].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[29].FindForm().BackColor;
							Text1[30].BackColor = Text1[30].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[30].FindForm().BackColor;
							Text1[55].BackColor = Text1[55].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[55].FindForm().BackColor;
							CycleCmb.Enabled = false;
							Enable_Markup(false);

							setItem = "1,2,3,5,6,7,8,9,10";
							ListBoxManager.Lst_Set_Itm(ServInvComb[1], ref setItem);
							ServInvComb[1].Enabled = false;

							GridManager.Grd_Set_Edt(Grid1, "none");
							GridManager.Grd_Set_Edt(Grid2, "srvlin.dscrpt,srvlin.usrdf1,srvlin.shpnte,srvlin.ntetxt");

							mbToolBar1.SetCommandButtonEnablement("btnCut", false);
							Mnu_Delete.Enabled = false;

							mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
							Mnu_Period.Enabled = false;

							mbToolBar1.SetCommandButtonEnablement("btnCalculate", false);
							Mnu_Calculate.Enabled = false;

							Mnu_PstRec.Enabled = false;

							Mnu_NewWkOrd.Enabled = false;

							Mnu_DeleteRec.Enabled = false;
							break;
						case 5: // Suspended;
							

							// Status 5 follows the status 4 layout, but both grids get "none", so
							// no line column stays editable.
							Text1[1].BackColor = Text1[1].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[1].FindForm().BackColor;
							Text1[45].BackColor = Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].FindForm().BackColor;
							Text1[106].BackColor = Text1[106].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].BackColor;
							Text1[41].BackColor = Text1[41].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].FindForm().BackColor;
							Text1[100].BackColor = Text1[100].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].BackColor;
							Text1[39].BackColor = Text1[39].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[39].FindForm().BackColor;
							Text1[101].BackColor = Text1[101].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[39].BackColor;
							Text1[28].BackColor = Text1[28].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[28].FindForm().BackColor;
							Text1[29].BackColor = Text1[29].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[29].FindForm().BackColor;
							Text1[30].BackColor = Text1[30].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[30].FindForm().BackColor;
							Text1[55].BackColor = Text1[55].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[55].FindForm().BackColor;
							CycleCmb.Enabled = false;
							Enable_Markup(false);

							setItem = "1,2,3,4,6,7,8,9,10";
							ListBoxManager.Lst_Set_Itm(ServInvComb[1], ref setItem);
							ServInvComb[1].Enabled = false;


							//Suspended Invoices Are Not Editable...
							GridManager.Grd_Set_Edt(Grid1, "none");
							// Grid2 gets "none" here, unlike statuses 1 to 4, which keep four
							// srvlin columns listed.
							GridManager.Grd_Set_Edt(Grid2, "none");

							mbToolBar1.SetCommandButtonEnablement("btnCut", false);
							Mnu_Delete.Enabled = false;

							mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
							Mnu_Period.Enabled = false;

							mbToolBar1.SetCommandButtonEnablement("btnCalculate", false);
							Mnu_Calculate.Enabled = false;

							Mnu_PstRec.Enabled = false;

							Mnu_NewWkOrd.Enabled = false;

							Mnu_DeleteRec.Enabled = false;
							break;
						case 6: //A/R Invoice;
						case 7: //Open Invoice;
							
							// Statuses 6 and 7 leave Text1[1] and Text1[101] untouched, so they
							// keep whatever colour they already had. Text1[41] gets the Window
							// colour only while it is empty.
							Text1[45].BackColor = Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].FindForm().BackColor;
							Text1[106].BackColor = Text1[106].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].BackColor;
							if (Text1[41].Text.Length == 0) Text1[41].BackColor = Text1[41].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							else Text1[41].BackColor = Text1[41].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].FindForm().BackColor;
							Text1[100].BackColor = Text1[100].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].BackColor;
							Text1[39].BackColor = Text1[39].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[28].BackColor = Text1[28].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[28].FindForm().BackColor;
							Text1[29].BackColor = Text1[29].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[29].FindForm().BackColor;
							Text1[30].BackColor = Text1[30].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[30].FindForm().BackColor;
							Text1[55].BackColor = Text1[55].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[55].FindForm().BackColor;
							CycleCmb.Enabled = false;
							// Markup is turned on and both grids get an empty column list instead
							// of "none". Cut, Delete, Period, Calculate and DeleteRec are all
							// enabled.
							Enable_Markup(true);

							ServInvComb[1].Enabled = true;
							setItem = "1,2,3,4,5,9,10";
							ListBoxManager.Lst_Set_Itm(ServInvComb[1], ref setItem);


							GridManager.Grd_Set_Edt(Grid1, "");
							GridManager.Grd_Set_Edt(Grid2, "");

							mbToolBar1.SetCommandButtonEnablement("btnCut", true);
							Mnu_Delete.Enabled = true;

							mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
							Mnu_Period.Enabled = true;

							mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);
							Mnu_Calculate.Enabled = true;

							Mnu_DeleteRec.Enabled = true;

							// Of the two statuses sharing this case, only 7 enables PstRec and
							// NewWkOrd.
							if (LstSts == 7)
							{
								Mnu_PstRec.Enabled = true;
								Mnu_NewWkOrd.Enabled = true;
							}
							else
							{
								Mnu_PstRec.Enabled = false;
								Mnu_NewWkOrd.Enabled = false;
							}


							// Text1[4] gets the Window colour unless srvinv.clnnum is locked after
							// save. Otherwise it keeps its existing colour.
							if (!FormManager.IsFieldLockAfterSave("srvinv.clnnum"))
							{
								Text1[4].BackColor = Text1[4].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							}

							// Text1[74] gets the Window colour only when all three conditions
							// hold: the United States edition, srvinv.taxdst not locked after
							// save, and srvinv.taxdst not restricted by security for ScrLst.
							if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates
							&& !FormManager.IsFieldLockAfterSave("srvinv.taxdst")
							&& !ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Fld_Restricted_Security("srvinv.taxdst", GlobalConstants.ScrLst))
							{
								Text1[74].BackColor = Text1[74].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							}
							break;
						case 8: // Commission Invoice;
							
							// Status 8 keeps the header fields in the form's colour and leaves the
							// grids with an empty column list. It allows Cut, Delete and DeleteRec
							// but not Period, Calculate, PstRec or NewWkOrd.
							Text1[45].BackColor = Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].FindForm().BackColor;
							Text1[106].BackColor = Text1[106].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].BackColor;
							Text1[41].BackColor = Text1[41].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].FindForm().BackColor;
							Text1[100].BackColor = Text1[100].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].BackColor;
							Text1[39].BackColor = Text1[39].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[39].FindForm().BackColor;
							Text1[101].BackColor = Text1[101].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[39].BackColor;
							Text1[28].BackColor = Text1[28].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[28].FindForm().BackColor;
							Text1[29].BackColor = Text1[29].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[29].FindForm().BackColor;
							Text1[30].BackColor = Text1[30].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[30].FindForm().BackColor;
							Text1[55].BackColor = Text1[55].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[55].FindForm().BackColor;
							CycleCmb.Enabled = false;
							Enable_Markup(false);

							setItem = "1,2,3,4,5,6,7,9,10";
							ListBoxManager.Lst_Set_Itm(ServInvComb[1], ref setItem);
							ServInvComb[1].Enabled = false;

							GridManager.Grd_Set_Edt(Grid1, "");
							GridManager.Grd_Set_Edt(Grid2, "");

							mbToolBar1.SetCommandButtonEnablement("btnCut", true);
							Mnu_Delete.Enabled = true;

							mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
							Mnu_Period.Enabled = false;

							mbToolBar1.SetCommandButtonEnablement("btnCalculate", false);
							Mnu_Calculate.Enabled = false;

							Mnu_PstRec.Enabled = false;

							Mnu_NewWkOrd.Enabled = false;

							Mnu_DeleteRec.Enabled = true;
							break;
						case 9: // Contract Invoice;

							// Status 9 gives Text1[28], Text1[29], Text1[30] and Text1[55] the
							// Window colour and enables CycleCmb. It also enables Period and
							// Calculate alongside Cut and Delete.
							Text1[45].BackColor = Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].FindForm().BackColor;
							Text1[106].BackColor = Text1[106].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].BackColor;
							Text1[41].BackColor = Text1[41].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].FindForm().BackColor;
							Text1[100].BackColor = Text1[100].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].BackColor;
							Text1[39].BackColor = Text1[39].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[101].BackColor = Text1[101].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[39].BackColor;
							Text1[28].BackColor = Text1[28].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[29].BackColor = Text1[29].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[30].BackColor = Text1[30].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[55].BackColor = Text1[55].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							CycleCmb.Enabled = true;
							Enable_Markup(true);

							setItem = "1,2,3,4,5,6,7,8,10";
							ListBoxManager.Lst_Set_Itm(ServInvComb[1], ref setItem);
							
							ServInvComb[1].Enabled = false;

							GridManager.Grd_Set_Edt(Grid1, "");
							GridManager.Grd_Set_Edt(Grid2, "");

							mbToolBar1.SetCommandButtonEnablement("btnCut", true);
							Mnu_Delete.Enabled = true;

							mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
							Mnu_Period.Enabled = true;

							mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);
							Mnu_Calculate.Enabled = true;

							Mnu_PstRec.Enabled = false;

							Mnu_NewWkOrd.Enabled = false;

							Mnu_DeleteRec.Enabled = true;
							break;
						case 10: // History;

							// Status 10 matches status 9 except for two things: Text1[28] keeps
							// the form's colour, and Cut and Delete are disabled while DeleteRec
							// stays enabled.
							Text1[45].BackColor = Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].FindForm().BackColor;
							Text1[106].BackColor = Text1[106].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[45].BackColor;
							Text1[41].BackColor = Text1[41].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].FindForm().BackColor;
							Text1[100].BackColor = Text1[100].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[41].BackColor;
							Text1[39].BackColor = Text1[39].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[101].BackColor = Text1[101].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[39].BackColor;
							Text1[28].BackColor = Text1[28].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[28].FindForm().BackColor;
							Text1[29].BackColor = Text1[29].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[30].BackColor = Text1[30].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							Text1[55].BackColor = Text1[55].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
							CycleCmb.Enabled = true;
							Enable_Markup(true);

							setItem = "1,2,3,4,5,6,7,8,9";
							ListBoxManager.Lst_Set_Itm(ServInvComb[1], ref setItem);
							
							ServInvComb[1].Enabled = false;

							GridManager.Grd_Set_Edt(Grid1, "");
							GridManager.Grd_Set_Edt(Grid2, "");

							mbToolBar1.SetCommandButtonEnablement("btnCut", false);
							Mnu_Delete.Enabled = false;

							mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
							Mnu_Period.Enabled = true;

							mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);
							Mnu_Calculate.Enabled = true;

							Mnu_PstRec.Enabled = false;

							Mnu_NewWkOrd.Enabled = false;

							Mnu_DeleteRec.Enabled = true;
							break;
					}

					//Payroll FICA Tax Invoice
					if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.UnitedStates)
						Mnu_TaxDetail.Enabled = (Text1[53].Text.Length > 0 && LstSts < 6) ? true : false;

					//Go To Related Invoice
					if (Text1[60].Text.Length > 0) Mnu_GoTrans.Enabled = true;
					// GoTrans and PayHist are only switched on here. When their source field is
					// empty, the existing Enabled value is left as it is.
					if (Text1[52].Text.Length > 0) Mnu_PayHist.Enabled = true;
					// Of all statuses, only 5 disables the purchase-order menu.
					if (LstSts == 5) Mnu_PurchOrd.Enabled = false;
					else Mnu_PurchOrd.Enabled = true;

					// The flag is set from whether Text1[41] has any text, not from its numeric
					// value.
					hasSavedDepositAmount = Text1[41].Text.Length > 0;

					// Paste is turned off for every freshly displayed record.
					mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
					Mnu_Paste.Enabled = false;

					Mnu_ExptCopy.Enabled = true;

					Mnu_WrkOrder.Enabled = true;

					// SSTab1.Tag holds the marker string only while Grd_Arw runs and is reset to
					// null right after it.
					SSTab1.Tag = "PreventTabIndexChange";
					GridManager.Grd_Arw(Grid2, 2, Mnu_HideAssembly.Checked, Mnu_HideLaborParts.Checked);
					SSTab1.Tag = null;

					Get_Typ_Dft(0);

					//*** Format Override Tax & Non Tax...
					if (this.chkOverride_Taxable.CheckState == System.Windows.Forms.CheckState.Checked ||
						this.chkOverride_NonTax.CheckState == System.Windows.Forms.CheckState.Checked ||
						(MBString.Str_Num_Val(Text1[86].Text) + MBString.Str_Num_Val(Text1[89].Text)) != decimal.Zero)
					{
						// Currency formatting is applied only when an override box is checked or
						// the two amounts sum to something other than zero. Two zero amounts with
						// both boxes unchecked are left as loaded.
						Text1[86].Text = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(Text1[86].Text));
						Text1[89].Text = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(Text1[89].Text));
					}

					// When field history is being shown, the indicators are refreshed for the new
					// record on the form and, if visible, on the bolted custom fields screen.
					if (IsShowingFieldHistory)
					{
						this.SetFieldHistoryIndicators();

						if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
						{
							customFields.SetFieldHistoryIndicators();
						}					
					}

					Mnu_ViewRecordHistory.Enabled = true;
					Mnu_ViewFieldHistory.Enabled = true;
					this.sortedEditableGridWithLineNum = false;

					DisplayImportantNote("");
				}
				catch (Exception ex)
				{
					// A failure anywhere after the load is logged and shown to the user. Changes
					// is then zeroed before New_Rcd resets the form, and the return skips the
					// finalization below.
					Log.Exception(ex, "", "");
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to display the record due to the following error: " + ex.Message);
					Changes = 0;
					New_Rcd();
					return;
				}
			}
			else if (dsprcdretval == 0)
			{
				// No more records to display
				headerHistories = new List<ZalriRix.MasterBuilder.UIManagement.FieldChange>();
				// Each history list is replaced with a new empty list rather than cleared.
				scheduleGridHistories = new List<ZalriRix.MasterBuilder.UIManagement.FieldChange>();
				invoiceGridHistories = new List<ZalriRix.MasterBuilder.UIManagement.FieldChange>();

				ImportantNotes.Visible = false;
				Mnu_ViewEmailHistory.Enabled = false;

				// _udfMan.ParentRecordExists is set false on this path, the reverse of the success
				// path.
				this.RefreshCustomFields(); // This will clear the custom fields on the screen.
				_udfMan.ParentRecordExists = false;

				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					// A visible bolted custom fields screen is re-parented to the number in
					// Text1[0] and shown again.
					_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
					ShowCustomFieldsScreen(true, false);					
				}
			}
			else
			{
				// Error Displaying the Record
				Changes = 0;
				// Any return other than -1 or 0 is treated as a failed load. The form is reset
				// with Changes at zero.
				New_Rcd();
				return;
			}

			// On the no-more-records path, LstSts was not re-read in this call, so Status here
			// carries the value it held before.
			if (Text1[0].Text.Length > 0 && GlobalConstants.EditingPostedTransactionsEnabled)
			{
				_serviceInvoiceDisplayed = new ZalriRix.BusinessObjects.Service.ServiceInvoice();
				_serviceInvoiceDisplayed.Status = LstSts;
				_serviceInvoiceDisplayed.Period = (int)MBString.Str_Num_Val(Text1[47].Text);
				_serviceInvoiceDisplayed.PostingYear = (int)MBString.Str_Num_Val(Text1[95].Text);

				// Period can be re-enabled only for statuses below 4 that have Delete enabled and
				// text in Text1[60]. For statuses 1 to 3, Delete is enabled only when Text1[52]
				// evaluates to zero.
				if (Mnu_Delete.Enabled && Text1[60].Text.Length > 0 && LstSts < 4)
				{
					// Supervisors pass this check directly. Other users pass only when FrmVoid,
					// FrmSave and FrmPrd all equal -1.
					if (ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor
						|| (FrmVoid == -1
						    && FrmSave == -1
						    && FrmPrd == -1))
					{
						Mnu_Period.Enabled = true;
						mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
					}
				}
			}

			//Finalization...
			blnDisplayingRcdNewRcd = false;
			Mnu_Template.Enabled = false;

			// EntDta captures Grid2's CtlText after all grid and control updates.
			EntDta = Grid2.CtlText;

			// Changes is zeroed after all the control writes above, so the form starts this record
			// with a count of zero.
			Changes = 0;

			// Each Btn_Gtx button is positioned against its grid and edit box: [1] with Grid1 and
			// Text2, [2] with Grid2 and Text3.
			GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
			GridManager.Grt_Mve_Pos(Btn_Gtx[2], Grid2, Text3, true);

			if (GlobalConstants.EditingPostedTransactionsEnabled)
			{
				Mnu_ViewRelatedRecords.Enabled = Text1[93].Text.Length > 0;
				// IsEditableRecord uses Mnu_Delete.Enabled as computed by the status switch,
				// together with Text1[60], FrmSave and FrmVoid. This line must stay after that
				// switch.
				_userCanEditPostedRecord = LedgerProcessor.IsEditableRecord(Mnu_Delete.Enabled, Text1[60].Text, FrmSave, FrmVoid);
			}
		}
	}
}
