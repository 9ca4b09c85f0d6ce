/*
 * Drives the report-printing form's selection-criteria rows, page-range checks, form-design
 * orientation, sample preview, toolbar state and saved-settings strings. Each criteria row is
 * addressed by the integer held in its control's Tag, which indexes the parallel Combo5
 * (operator), FirstCriteria and SecondCriteria lists. Leaving a criteria box validates it and
 * stores a single lookup record number (or "-1") in GlobalConstants. Select_Test and range_test
 * check and optionally swap reversed bounds before a report runs. Prt_Or_Lnd sets _isPortrait and
 * ForceLandscape from the design file, and Get_Printer_Settings later reads _isPortrait when it
 * builds the CHR165-delimited settings record.
 */
using GenReader = ZalriRix.MasterBuilder.IO.GenReader;
using MBAnswer = Microsoft.VisualBasic.MsgBoxResult;
using MBStyle = Microsoft.VisualBasic.MsgBoxStyle;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.DataAccess;
using static ZalriRix.DataAccess.MiddleMan;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIMessages;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.ReportSecurity;
using ZalriRix.RichTextBoxMB;
using ZalriRix.StringUtilities;
using NorveTor.SharedWithWebApi.Security.SageAuthentication.Fulfillment;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal partial class ReportPrinting: VbxForm
	{
        /// <summary>
        /// Runs when focus leaves a criteria text box. For the job, client, equipment and account
        /// rows it stores a single record number, or "-1" when the entry cannot name one record, in
        /// a lookup field and in GlobalConstants. It then rewrites a positive record-number field
        /// as "number - description".
        /// </summary>
        private void OnCriteriaText2Leave(Object eventSender, EventArgs eventArgs)
		{
			VbxTextBox textX = (VbxTextBox) eventSender;
			// Tag must hold the row index as digits; a null Tag or non-numeric text throws here.
			int row = Convert.ToInt32(textX.Tag.ToString());
			string X = string.Empty;
			string C = string.Empty;
			string P = string.Empty;

            // With no operator rows there is nothing to index, so the handler leaves before
            // reading Combo5[row].
            if (Combo5.Count == 0)
            {
                return;
            }

            // Captions are compared to check that the box's form is the active one, so losing
            // focus to another window skips the lookup assignment but still runs the description
            // step below.
            if ((Form.ActiveForm != null) && (textX.FindForm().Text == Form.ActiveForm.Text))
            {
                // A comma in an "In List" entry means several values, so no single record can be
                // chosen; for example "12,15" makes listData true and the record becomes "-1".
                bool listData = (Combo5[row].Text == "In List") && (FirstCriteria[row].Text.IndexOf(',') >= 0);

                if (row == JobRow)
                {
                    // For Between with first box "100" and this box "100" the record becomes
                    // "100"; with "100" and "200" the validator sets "-1" and the assignment is
                    // skipped.
                    if (IsValidJobClientOrEquipValuesForBetween(textX, ref JobLookUp, row))
                    {
                        AssignJobClientOrEquipValues(textX, ref JobLookUp, listData);
                    }

                    // The global is written even when validation failed, so it then carries the
                    // "-1" set by the validator.
                    GlobalConstants.JobAct = JobLookUp;
                }
                else if (row == ClnRow)
                {
                    if (IsValidJobClientOrEquipValuesForBetween(textX, ref ClientLookUp, row))
                    {
                        AssignJobClientOrEquipValues(textX, ref ClientLookUp, listData);
                    }

                    GlobalConstants.ClnLoc = ClientLookUp;
                }
                else if (row == EqpRow)
                {
                    if (IsValidJobClientOrEquipValuesForBetween(textX, ref ClientLookUp, row))
                    {
                        AssignJobClientOrEquipValues(textX, ref ClientLookUp, listData);
                    }

                    GlobalConstants.ClnEqp = ClientLookUp;
                }
                else if (row == ActRow)
                {
                    if (IsValidJobClientOrEquipValuesForBetween(textX, ref AccountLookUp, row))
                    {
                        AssignJobClientOrEquipValues(textX, ref AccountLookUp, listData);
                    }

                    GlobalConstants.CtlAct = AccountLookUp;
                }
            }

            // "In List" text is a value list and a period of "0" is left as typed, so neither is
            // reformatted.
            if (Combo5[row].Text != "In List" && ! IsPeriodZero(textX))
			{
				// Field properties for the box's DataField; fields whose related field is
				// "lgrtrn.lgrrec" are left untouched.
				FldPrp Arr0 = MiddleMan.Dbs_Get_Prp_New(textX.DataField);
				if (Arr0.RelFld != "lgrtrn.lgrrec")
				{
					// Despite its name this flag is true only for values strictly greater than
					// zero.
					bool passZeroOrPositiveValue = StringUtilities.MBString.Str_Num_Val(textX.Text) > 0;
					if (FormManager.Frm_Txt_Lfc(textX, false, passZeroOrPositiveValue) != 0)
					{
						// Only record-number fields with no related field and a positive value get
						// a description appended.
						if (textX.DataField.EndsWith("recnum") && StringUtilities.MBString.Str_Num_Val(textX.Text) > 0 && Arr0.RelFld.Length == 0)
						{
                            // The connection is opened for this single description read and
                            // disposed when the block ends.
                            using (NorveTor.SQL.Connection db = DatabaseConnection.singleton.Database.CreateConnection())
                            {
								// The first six characters of DataField are passed as the table
								// argument; a value of 42 turns the box text into "42 - " followed
								// by the description returned for that record.
								P = textX.DataField.Substring(0, Math.Min(textX.DataField.Length, 6));
								C = StringUtilities.MBString.Str_Num_Val(textX.Text).ToString().Trim();
								textX.Text = C + " - " + DBFunctions.Dbs_Red_Dsc(db, P, C);
                            }
						}
					}
				}
			}
		}

		/// <summary>
		/// Double-clicking a criteria box sends an F5 keystroke to the focused control, so it acts
		/// the same as pressing F5 there.
		/// </summary>
		private void Text2_DoubleClick(Object eventSender, EventArgs eventArgs)
		{
			System.Windows.Forms.SendKeys.Send("{F5}");
		}

		private void Text2_Enter(Object eventSender, EventArgs eventArgs)
		{
			// Same Tag-to-row rule as the leave handler; a non-numeric Tag throws.
			VbxTextBox textX = (VbxTextBox) eventSender;
			int row = Convert.ToInt32(textX.Tag.ToString());

			// Only Between has entry behaviour; the prompt update below runs whatever the
			// operator.
			switch (Combo5[row].Text)
			{
				case "Between" : 
					// An empty second bound is prefilled with the first bound only when
					// Frm_Txt_Lfc returns -1, and the whole text is selected so typing replaces
					// it.
					if (textX.Text.Length == 0 && FormManager.Frm_Txt_Lfc(textX) == -1)
					{
						textX.Text = FirstCriteria[row].Text;
						textX.SelectionStart = 0;
						textX.SelectionLength = textX.Text.Length;
					}
					break;
			}

            UpdatePrompt(textX);
        }

        /// <summary>
        /// Enter (13) moves to the next criteria row instead of being typed; every other key goes
        /// through Frm_Txt_Lng, which can set KeyAscii to 0 to reject it.
        /// </summary>
        private void Text2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			VbxTextBox textX = (VbxTextBox) eventSender;
			int KeyAscii = eventArgs.KeyChar;
			int Xtmp = 0;

			if (KeyAscii == 13)
			{
				KeyAscii = 0;
				SetFocusToNextFromCriteria(textX);
			}
			else
			{
				FormManager.Frm_Txt_Lng(ref Xtmp, ref KeyAscii, textX);
			}

			// A zero KeyAscii marks the key handled, and KeyChar is then set to the null character
			// so nothing is inserted.
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			};

			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}


        /// <summary>
        /// Scans rows after the caller's Tag row for the first FirstCriteria control that is both
        /// visible and enabled; for example from row 2 with row 3 hidden, focus goes to row 4. With
        /// none left, focus goes to the print preview button.
        /// </summary>
        private void SetFocusToNextFromCriteria(Control controlX)
        {
            int row = Convert.ToInt32(controlX.Tag.ToString());
            for (int rowX = row + 1; rowX < FirstCriteria.Count; rowX++)
            {
                if (FirstCriteria[rowX].Visible && FirstCriteria[rowX].Enabled)
                {
                    FormManager.Frm_Set_Fcs(FirstCriteria[rowX]);
                    return;
                }
            }
            FormManager.Frm_Set_Fcs(btnPrintPreview);
        }

        /// <summary>
        /// "-1" is the sentinel for no single record: it beeps and returns false. Any other value
        /// sets a record filter such as "recnum = 42" and sets WndSrc to 1.
        /// </summary>
        private bool SetLookUpValues(string record)
        {
            if (record == "-1")
            {
                System.Media.SystemSounds.Beep.Play();
                return false;
            }

            GlobalConstants.WndSql = "recnum = " + record;
            GlobalConstants.WndSrc = 1;
            return true;
        }

        /// <summary>
        /// A list entry always yields "-1"; otherwise the numeric value of the text is used, and a
        /// zero value also becomes "-1" so it is never treated as a record number.
        /// </summary>
        private void AssignJobClientOrEquipValues(VbxTextBox textX, ref string record, bool isListData)
        {
            if (isListData)
            {
                record = "-1";
                return;
            }

            // The text is reduced to its numeric value so an appended " - description" does not
            // end up in the record.
            record = StringUtilities.MBString.Str_Num_Val(textX.Text).ToString().Trim();
            if (record == "0")
            {
                record = "-1";
            }
        }

        /// <summary>
        /// A Between range names a single record only when both bounds have the same numeric value;
        /// 10 to 20 sets "-1" and returns false. Other operators always pass and leave the record
        /// unchanged.
        /// </summary>
        private bool IsValidJobClientOrEquipValuesForBetween(VbxTextBox textX, ref string record, int row)
        {
            bool isValid = true;
            if (Combo5[row].Text.ToUpper() == "BETWEEN" && StringUtilities.MBString.Str_Num_Val(FirstCriteria[row].Text) != StringUtilities.MBString.Str_Num_Val(textX.Text))
            {
                record = "-1";
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// Mirror of the check above for the first bound: it applies only when the second bound
        /// already holds a positive value different from this box.
        /// </summary>
        private bool IsValidJobClientOrEquipValuesForBetweenFirstEntry(VbxTextBox textX, ref string record, int row)
        {
            bool isValid = true;
            if (Combo5[row].Text.ToUpper() == "BETWEEN" && StringUtilities.MBString.Str_Num_Val(SecondCriteria[row].Text) > 0 && StringUtilities.MBString.Str_Num_Val(SecondCriteria[row].Text) != StringUtilities.MBString.Str_Num_Val(textX.Text))
            {
                record = "-1";
                isValid = false;
            }
            return isValid;
        }

        private bool IsPeriodZero(VbxTextBox textX)
        {
            // Field name is the part of DataField after its first seven characters, lower-cased.
            string fieldName = GetDatafieldFieldName(textX.DataField);
            // Only the exact text "0" counts; "00" does not match.
            return (fieldName == "actprd" || fieldName == "actper") && textX.Text == "0";
        }

        private string GetDatafieldFieldName(string dataField)
        {
            // DataField must be empty or at least seven characters long; a length of one to six
            // makes Substring(7) throw. For example "lgrtrn.actprd" yields "actprd".
            if (dataField != null && dataField.Length > 0)
            {
                return dataField.Substring(7).ToLower();
            }
            return string.Empty;
        }

		/// <summary>
		/// Checks the page range before printing. Exactly one filled page box shows a message and
		/// fails; two empty boxes have equal values and pass. A start above the end (5 to 2) asks
		/// to swap: yes turns it into 2 to 5, no returns false.
		/// </summary>
		public bool range_test()
		{
			string swap = string.Empty;
			if (txtFromPage.Text.Length > 0 && txtToPage.Text.Length == 0 || txtFromPage.Text.Length == 0 && txtToPage.Text.Length > 0)
			{
				MBMessageBox.mbMsgBox("You only entered one page number in the range to print. (If you want to print only one page then enter that number in both the 'from' and the 'to' boxes.)", MBStyle.OkOnly);
				return false;
			}
			else
			{
				if (StringUtilities.MBString.Str_Num_Val(txtFromPage.Text) > StringUtilities.MBString.Str_Num_Val(txtToPage.Text))
				{
					if (MBMessageBox.mbMsgBox("Your starting page is greater than your ending page.\n\nDo you want to swap them and continue with the report?", MBStyle.YesNo) == MBAnswer.Yes)
					{
						swap = txtToPage.Text;
						txtToPage.Text = txtFromPage.Text;
						txtFromPage.Text = swap;
					}
					else
					{
						return false;
					}
				}
			}
			return true;
		}


		/// <summary>
		/// Checks every Between row before the report runs. A missing bound is copied from the
		/// other so a single value becomes value-to-value, the bounds are compared by the field's
		/// type, and a reversed range is offered for swapping; declining stops the test with false.
		/// </summary>
		public bool Select_Test()
		{
            
            string swap = string.Empty;
			int criteriaError = 0;
            
            for (int row = 0; row < FirstCriteria.Count; row++)
            {
                if (Combo5[row].Text == "Between")
                {
					// Copying both ways means a row with one bound typed always ends up with equal
					// bounds, which can never be reversed.
					if(FirstCriteria[row].Text.Length > 0 && SecondCriteria[row].Text.Length == 0)
					{
						SecondCriteria[row].Text = FirstCriteria[row].Text;
					}

					if (FirstCriteria[row].Text.Length == 0 && SecondCriteria[row].Text.Length > 0)
					{
						FirstCriteria[row].Text = SecondCriteria[row].Text;
					}


					if (FirstCriteria[row].Text.Length > 0)
					{
						FldPrp ArrX = default(FldPrp);
						bool isPeriodCombo = false;
						// Field properties come from whichever control type holds the first bound;
						// a PeriodCombo also switches the numeric comparison to period-and-year.
						if (FirstCriteria[row] is VbxTextBox)
						{
							MiddleMan.Dbs_Get_Prp_New(((VbxTextBox)FirstCriteria[row]).DataField, ref ArrX);
						}
						else if(FirstCriteria[row] is PeriodCombo)
						{
							MiddleMan.Dbs_Get_Prp_New(((PeriodCombo)FirstCriteria[row]).DataField, ref ArrX);
							isPeriodCombo = true;
						}

						string criteriaType = ArrX.FldTyp;
						switch (criteriaType)
						{
							case "N" : 
								// Year is compared first and period only within the same year;
								// from period 11 of year 5 to period 2 of year 6 passes because
								// the later year wins.
								if (isPeriodCombo)
								{
									int fromPeriod = 0;
									int fromYear = 0;
									ReportUtilities.GetPeriodAndYearFromCriteria(FirstCriteria[row].Text, out fromPeriod, out fromYear);

									int toPeriod = 0;
									int toYear = 0;
									ReportUtilities.GetPeriodAndYearFromCriteria(SecondCriteria[row].Text, out toPeriod, out toYear);
									if (toYear < fromYear)
									{
										criteriaError = -1;
									}
									else if (toYear == fromYear && toPeriod < fromPeriod)
									{
										criteriaError = -1;
									}
								}
								else if (StringUtilities.MBString.Str_Num_Val(FirstCriteria[row].Text) > StringUtilities.MBString.Str_Num_Val(SecondCriteria[row].Text))
								{
									criteriaError = -1;
								}
								break;
							case "D" :
								// Dates are compared as the numbers Date2Num returns rather than
								// as text.
								if (DateUtilities.MBDate.Date2Num(FirstCriteria[row].Text) > DateUtilities.MBDate.Date2Num(SecondCriteria[row].Text))
								{
									criteriaError = -1;
								}
								break;
						}
					}
					
                    // The error flag is reset after a swap so the next row starts clean; the
                    // message shows the row one-based.
                    if (criteriaError == -1)
                    {
                        if (MBMessageBox.mbMsgBox("The start of the range is greater than the end on line " + (row + 1).ToString() + ".\n\nDo you want to swap the values and continue with the report?", MBStyle.YesNo) == MBAnswer.Yes)
                        {
                            swap = FirstCriteria[row].Text;
                            FirstCriteria[row].Text = SecondCriteria[row].Text;
                            SecondCriteria[row].Text = swap;
                            criteriaError = 0;
                        }
                        else
                        {
                            // Declining the swap on any row ends the whole test, leaving later
                            // rows unchecked.
                            return false;
                        }
                    }
                }
            }
            return true;
		}


        /// <summary>
        /// Works out page orientation and the memo-note flag from the selected form design file. An
        /// empty design name returns after clearing ForceLandscape, leaving _isPortrait as it was.
        /// </summary>
        private void Prt_Or_Lnd()
        {
            bool reportQapl = false;
            string reportFullPath = string.Empty;
            string X = String.Empty;

            ForceLandscape = false;
            if (cmbFormDesign.Text.Length == 0)
                return;

            //Added Drill Down manager to override the Form Design to Drill Down Design forms.            
            if (ZalriRix.DrillDown.DDManager.IsDrillDownInEffect())
            {
                // Under drill-down the design comes from the drill-down manager, not from the
                // combo box.
                X = ZalriRix.PathUtilities.PathHelper.GetReportFormPath(GlobalConstants.CurUsr, ZalriRix.DrillDown.DDManager.GetDrillDownFormDesign());
            }
            else
            {
                X = cmbFormDesign.Text.Trim();
            }
            
            //strip off -CHM, -PRO or -REV from front of form name, if it's there
            X = ReportUtilities.RemoveFormDesignScope(X);
            
            // A bare name is resolved to the current user's report form path; a rooted path is
            // used as given.
            if (!FileIO.IsPathRooted(X))
            {
                //else, assume it's a simple name and build the file path
                // find in user defined forms section
                reportFullPath = PathHelper.GetReportFormPath(GlobalConstants.CurUsr, X);
            }
            else
            {
                // if the path is rooted, use it as it is
                reportFullPath = X;
            }

            // Non-quick designs carry a page size header. A first line containing "version" marks
            // the format whose sizes are in 1/96-inch units and is followed by one skipped line;
            // the next line gives width as its first space-delimited token and height as the
            // following token, or as the first token of the next line when nothing remains.
            if(Label4.Text != "Quick Report")
            {
                using (GenReader cpRptDsgn = new GenReader(reportFullPath))
                {
                    string Line = cpRptDsgn.ReadLine();
                    if (Line.ToLower().Contains("version"))
                    {
                        reportQapl = true;
                        cpRptDsgn.ReadLine();
                    }

                    Line = cpRptDsgn.ReadLine().TrimStart();
                    // float.Parse throws on a non-numeric token and follows the current culture's
                    // decimal separator.
                    GlobalConstants.PgeWdt = float.Parse(StringUtilities.MBString.Str_Nxt_Stx(ref Line, " "));                   
                    Line = Line.TrimStart();

                    //If the next line is empty (has carriage return at beginning) then read the next line
                    if(Line.Length == 0)
                        Line = cpRptDsgn.ReadLine();

                    GlobalConstants.PgeHgt = float.Parse(StringUtilities.MBString.Str_Nxt_Stx(ref Line, " "));
                    _hasMemoNote = false;

                    // The rest of the file is scanned for a "cp^memnte" line in any letter case,
                    // and scanning stops at the first one.
                    while ((Line = cpRptDsgn.ReadLine()) != null)
                    {
                        if(Line.ToLower() == "cp^memnte")
                        {
                            _hasMemoNote = true;
                            break;
                        }
                    }                 
                }


                // For example 816 by 1056 becomes 8.5 by 11 inches (portrait), while 1056 by 816
                // becomes 11 by 8.5 (landscape with ForceLandscape set).
                if (reportQapl)
                {
                    GlobalConstants.PgeWdt /= 96;
                    GlobalConstants.PgeHgt /= 96;
                }
                // When either side is under 8.5 inches, _isPortrait keeps its previous value and
                // ForceLandscape stays false.
                if (GlobalConstants.PgeWdt >= 8.5 && GlobalConstants.PgeHgt >= 8.5)
                {
                    if (GlobalConstants.PgeWdt <= GlobalConstants.PgeHgt)
                    {
                        _isPortrait = true;
                    }
                    else
                    {
                        _isPortrait = false;
                        ForceLandscape = true;
                    }
                }

                SetOrientationPicture(_isPortrait);
			}
            else
            {
                // Quick report designs are only scanned for the memo marker; orientation comes
                // from GrdOrt, where any nonzero value means landscape.
                using (GenReader cpRptDsgn = new GenReader(reportFullPath))
                {
                    string Line = string.Empty;
                    _hasMemoNote = false;

                    while ((Line = cpRptDsgn.ReadLine()) != null)
                    {
                        if(Line.ToLower() == "cp^memnte")
                        {
                            _hasMemoNote = true;
                            break;
                        }
                    }
                }


                if(GlobalConstants.GrdOrt != 0)
                {
                    _isPortrait = false;
                    ForceLandscape = true;
                }
                else
                {
                    _isPortrait = true;
                }

                SetOrientationPicture(_isPortrait);
            }
        }

        /// <summary>
        /// When Option1[1] is visible and no visible option is checked, Option1[1] is checked as
        /// the default; with Option1[1] hidden nothing changes.
        /// </summary>
        private void Set_Opt_Btn()
        {
            if (Option1[1].Visible)
            {
                for (int N = 0; N < Option1.Length; N++)
                {
                    if (Option1[N].Visible && Option1[N].Checked)
                    {
                        return;
                    }
                }
                Option1[1].Checked = true;
            }
        }

        /// <summary>
        /// Shows the sample for the selected report. The key is the first two characters of the
        /// list text, or the whole text for GL financials, and the image path joins the three menu
        /// fields, the key and ".jpg". Without an image a custom note is shown, or else the shared
        /// "No Sample.jpg" when that file exists.
        /// </summary>
        public void Load_Sample_Report()
        {
            string temp = string.Empty;
            string X = string.Empty;
            string S = string.Empty;
            if (ReportManager.GlobalValues.PrintJobType != PrintJobType.GLFinancials)
            {
                S = lstReportSample.Text.Substring(0, Math.Min(lstReportSample.Text.Length, 2));
            }
            else
            {
                //In the previous "S" value, 2 characters would be enough but in GL sample reoprt
                //report name is 3 characters (ie: GAL) so will break the retrieving sample report
                //image operation. Therefore, on the GL sample reports, we need all the
                //characters to do a proper gathering of the drag drop report image.
                S = lstReportSample.Text;
            }

            SampleFile = FileIO.Combine(PathHelper.SampleReportsFolder, _menu001 + _menu002 + _menu003 + S + ".jpg");
            if (FileIO.Exist(SampleFile))
            {
                // Image.FromFile keeps the file open for as long as the image exists.
                pic_Sample.Image = Image.FromFile(SampleFile);
                pic_Sample.Visible = true;
                // Scroll bars are sized only after the new image is set, since both methods
                // measure pic_Sample.
                Set_Horz_Scroll();
                Set_Vert_Scroll();
                txtSample.Visible = false;
            }
            else
            {
                pic_Sample.Visible = false;
                HScroll1.Visible = false;
                VScroll1.Visible = false;
                // A missing key leaves reportNote at its default, so IsNullOrEmpty handles both a
                // missing and a blank note.
                customNotes.TryGetValue(S, out reportNote);
                if (string.IsNullOrEmpty(reportNote))
                {
                    txtSample.Visible = false;
                    SampleFile = FileIO.Combine(PathHelper.SampleReportsFolder, @"No Sample.jpg");
                    if (FileIO.Exist(SampleFile))
                    {
                        pic_Sample.Image = Image.FromFile(SampleFile);
                        pic_Sample.Visible = true;
                    }
                }
                else
                {
                    txtSample.Text = reportNote;
                    txtSample.Visible = true;
                    HScroll1.Visible = false;
                }
                pic_Hold.Invalidate();
            }
        }

        private void SetPicture2Size()
        {
            // Picture2 fills its frame apart from a 4-pixel right margin and a 6-pixel bottom
            // margin.
            Picture2.Width = _Frame1_0.Width - Picture2.Left - 4;
            Picture2.Height = _Frame1_0.Height - Picture2.Top - 6;
        }

        /// <summary>
        /// Shows a horizontal bar only when the image is more than 15 pixels wider than the
        /// viewport, taking the bar's height from the viewport. After both Maximum updates, Maximum
        /// equals overflow - 1 + N with LargeChange N, so the highest reachable value is the
        /// overflow; for an 800-pixel image in a 500-pixel viewport N is 790, Maximum 1089, and
        /// scrolling stops at 300.
        /// </summary>
        private void Set_Horz_Scroll()
        {
            int N = 0;
            try
            {
                if (pic_Sample.Width - pic_Hold.Width > 15)
                {
                    pic_Hold.Height = lstReportSample.Height - HScroll1.Height;
                    HScroll1.Maximum = (pic_Sample.Width - pic_Hold.Width) + HScroll1.LargeChange - 1;
                    N = pic_Sample.Width - 10;
                    HScroll1.Maximum = HScroll1.Maximum + N - HScroll1.LargeChange;
                    HScroll1.LargeChange = N;
                    // LargeChange is an int, so the division already truncates; SmallChange is a
                    // third of a page.
                    HScroll1.SmallChange = (int)Math.Floor((double)(HScroll1.LargeChange / 3));
                    HScroll1.SetBounds(pic_Hold.Left, pic_Hold.Top + pic_Hold.Height, pic_Hold.Width, HScroll1.Height);
                    HScroll1.Visible = true;
                }
                else
                {
                    pic_Hold.Height = lstReportSample.Height;
                    HScroll1.Visible = false;
                }
            }
            catch
            {
            }

            HScroll1.Refresh();
        }

        /// <summary>
        /// Vertical counterpart with a 150-pixel threshold; a visible bar narrows the viewport by
        /// its width plus a DPI-scaled 12-pixel margin. For a 1200-pixel image in a 600-pixel
        /// viewport N is 1190, Maximum 1789, and scrolling stops at 600.
        /// </summary>
        private void Set_Vert_Scroll()
        {
            int N = 0;
            try
            {
                if (pic_Sample.Height - pic_Hold.Height > 150)
                {
                    pic_Hold.Width = (Frame1[1].Width - pic_Slider2.Left) - VScroll1.Width - (int)(12 * GlobalConstants.dpiFactor);
                    VScroll1.Maximum = (pic_Sample.Height - pic_Hold.Height) + VScroll1.LargeChange - 1;
                    N = (pic_Sample.Height - 10);
                    VScroll1.Maximum = (VScroll1.Maximum + N) - VScroll1.LargeChange;
                    VScroll1.LargeChange = N;
                    // SmallChange is a fifth of a page, by integer division.
                    VScroll1.SmallChange = VScroll1.LargeChange / 5;
                    VScroll1.SetBounds(pic_Hold.Left + pic_Hold.Width, pic_Hold.Top, VScroll1.Width, pic_Hold.Height);
                    VScroll1.Visible = true;
                }
                else
                {
                    pic_Hold.Width = Frame1[1].Width - pic_Slider2.Left - (int)(12 * GlobalConstants.dpiFactor);
                    VScroll1.Visible = false;
                }
            }
            catch
            {
            }
            VScroll1.Refresh();
        }

        /// <summary>
        /// Sets toolbar buttons and menu items for the current tab and report. Short-form mode
        /// returns without changes, except for "13-3" and "13-4" with a non-empty Label4, which
        /// permanently clear mblnShortForm and carry on.
        /// </summary>
        private void Set_Buttons()
        {
            bool scheduleVal = false;
            bool faxVal = false;
            bool emailVal = false;
            bool excelVal = false;
            ReportOutputExclusions reportOutputExclusions;

            if (mblnShortForm)
            {
                // The job code is the caption up to its first space; "13-3 Payroll ..." gives
                // "13-3", and a caption without a space gives an empty string.
                string pnlPrintJobType = this.Text.Substring(0, Math.Min(this.Text.Length, this.Text.IndexOf(' ') + 1)).Trim();

                if (pnlPrintJobType == "13-3" || pnlPrintJobType == "13-4")
                {
                    // 13-3 (Payroll Comparison Report) and 13-4 (Payroll Registration Report)
                    // are the only reports that will still use the Print Options dialog;
                    // even when they are generated from a schedule.
                    // This is confusing for users and is not acceptible - but since this
                    // is Ship Mode we will accept the consequences and ship it as is.
                    if (Label4.Text != "")
                    {
                        mblnShortForm = false;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            reportOutputExclusions = new ReportOutputExclusions();

            // toolbars and menus ####################################################################
            if (SSTab1.SelectedIndex == 0)
            {
                // "Select Tab"

                mbToolBar1.SetCommandButtonEnablement("btnModifyReport", true);
                // On the first tab the core commands are always enabled; schedule, fax, email and
                // Excel then depend on what ReportOutputExclusions allows for RptFnm.
                mbToolBar1.SetCommandButtonEnablement("btnNew", true);
                mbToolBar1.SetCommandButtonEnablement("btnNotes", true);
                mbToolBar1.SetCommandButtonEnablement("btnPrintPreview", true);
                mbToolBar1.SetCommandButtonEnablement("btnPrint", true);
                mbToolBar1.SetCommandButtonEnablement("btnEmailReport", true);

                Mnu_Clear.Enabled = true;
                Mnu_Notes.Enabled = true;
                Mnu_View.Enabled = true;
                Mnu_Print.Enabled = true;
                mnuEmailDistList.Enabled = true;

                scheduleVal = reportOutputExclusions.Can_Schedule_Report(GlobalConstants.RptFnm);
 

                if (reportOutputExclusions.Can_Fax_Report(GlobalConstants.RptFnm))
                {
                    // Fax needs both the report's permission and the global fax flag.
                    faxVal = GlobalConstants.gblnFaxEnabled;
                }
                if (reportOutputExclusions.Can_Email_Report(GlobalConstants.RptFnm))
                {
                    emailVal = true;
                }

              
                if (reportOutputExclusions.Can_Export_To_Excel(GlobalConstants.RptFnm))
                {
                    // When the cloud check returns true, Excel export is allowed without the
                    // global Excel flag.
                    if (Sage.Cloud.IsSageCloud())
                    {
                        excelVal = true;
                    }
                    else
                    {
                        excelVal = GlobalConstants.gblnExcelEnabled;
                    }
                }
                else
                {
                    excelVal = false;
                }


                string pnlPrintJobType = this.Text.Substring(0, Math.Min(this.Text.Length, this.Text.IndexOf(' ') + 1)).Trim();
                // Schedule is always switched off for these two jobs, whatever the exclusions
                // allowed.
                if (pnlPrintJobType == "13-3" || pnlPrintJobType == "13-4")
                {
                    // 13-3 (Payroll Comparison Report) and 13-4 (Payroll Registration Report)
                    // are the only reports that will still use the Print Options dialog;
                    // even when they are generated from a schedule.
                    // This is confusing for users and is not acceptible - but since this
                    // is Ship Mode we will accept the consequences and ship it as is.
                    // Since no reports can be generated this way we will disable 
                    // the schedule report options.
                    scheduleVal = false;
                }

                mbToolBar1.SetCommandButtonEnablement("btnScheduleReport", scheduleVal);
                mnuScheduleReport.Enabled = scheduleVal;
                mbToolBar1.SetCommandButtonEnablement("btnFaxReport", faxVal);
                mnuFaxDistList.Enabled = faxVal;
                // This overrides the unconditional enablement set earlier, so email ends up
                // following the exclusion check.
                mbToolBar1.SetCommandButtonEnablement("btnEmailReport", emailVal);
                mnuEmailDistList.Enabled = emailVal;
                mbToolBar1.SetCommandButtonEnablement("btnSendToExcel", excelVal);
                mnu_SendToExcel.Enabled = excelVal;

                // Outlook needs email plus the global Outlook flag, and the basic-integration
                // toggle follows it.
                mnu_SendToOutlook.Enabled = (emailVal && GlobalConstants.gblnOutlookEnabled);
                mbToolBar1.SetCommandButtonEnablement("btnSendToOutlook", mnu_SendToOutlook.Enabled);
                // Add toggle to control Outlook integration type
                Mnu_UseBasicOutlookIntegration.Enabled = mnu_SendToOutlook.Enabled;

                // Word output needs an RTF printer and is blocked for dashboard prints.
                mnu_SendToWord.Enabled = (_foundRtfPrinter && !_isDashboardPrint) ? true : false;
                mbToolBar1.SetCommandButtonEnablement("btnSendToWord", mnu_SendToWord.Enabled);

                mnu_SendToAdobe.Enabled = _foundPdfPrinter;
                mbToolBar1.SetCommandButtonEnablement("btnSendToPdf", mnu_SendToAdobe.Enabled);

                mbToolBar1.SetCommandButtonEnablement("btnPageOrientation", OrtFlag);
            }
            else
            {
                // "Print Opt. Tab"

                // Turn off all items in toolbars and menu
                foreach (ToolStripItem eControl in mbToolBar1.toolStrip_CommandButtons.Items)
                {
                    // On the other tab every ToolStripButton in the command strip is disabled, and
                    // the menus are then cleared one by one.
                    if (eControl is ToolStripButton)
                    {
                        eControl.Enabled = false;
                    }
                }

                mnu_SendToOutlook.Enabled = false;
                mnu_SendToWord.Enabled = false;
                mnu_SendToAdobe.Enabled = false;
                // Add toggle to control Outlook integration type
                Mnu_UseBasicOutlookIntegration.Enabled = false;

                mbToolBar1.SetCommandButtonEnablement("btnModifyReport", false);
                Mnu_Clear.Enabled = false;
                Mnu_Notes.Enabled = false;
                Mnu_View.Enabled = false;
                Mnu_Print.Enabled = false;
                mnuFaxDistList.Enabled = false;
                mnuEmailDistList.Enabled = false;
                mnuScheduleReport.Enabled = false;
                mnu_SendToExcel.Enabled = false;
            }            
        }


        /// <summary>
        /// Builds the printer part of a saved settings record: printer name, then comma-separated
        /// orientation, an empty slot, duplex (2 or 1), tray and quality, then paper size, copies,
        /// from page and to page, with CHR165 closing the name and each of the last four fields.
        /// For example a portrait simplex job gives "P,,1," after the name.
        /// </summary>
        private string Get_Printer_Settings(bool isSavingDefaults)
        {
            //Encloses all the printing properties information that is used to replicate
            //on the schedular customized printers
            string temp = string.Empty;
            string orientationDesc = string.Empty;

            // PDF, email and fax output always record a fixed PDF export printer name and Word
            // output a fixed RTF one; default settings store the base printer name rather than the
            // displayed text.
            if (_isSilentPDF || _isEmailOrFax || _isCreatePDF)
            {
                temp = "Sage 100 Contractor PDF Export" + ReportManager.GlobalValues.CHR165;
            }
            else if(_isSendToWord)
            {
                temp = "Sage 100 Contractor RTF Export" + ReportManager.GlobalValues.CHR165;
            }
            else if (isSavingDefaults)
            {
                temp = PrinterSetup.GetBasePrinterName(this.PrinterList.Text) + ReportManager.GlobalValues.CHR165;
            }
            else
            {
                temp = this.PrinterList.Text + ReportManager.GlobalValues.CHR165;
            }

            // _isPortrait reflects the last Prt_Or_Lnd or orientation change, so that should have
            // run first.
            if(this._isPortrait)
            {
                orientationDesc = "P";
            }
            else
            {
                orientationDesc = "L";
            }


                    
            temp += orientationDesc + ",";
            // Leaves an empty field between orientation and duplex, which keeps the later
            // positions fixed.
            temp += ",";
            
            if(chkDuplex.Checked)
            {
                temp += "2,";
            }
            else
            {
                temp += "1,";
            }                    

            // Tray
            temp += this.cmbTray.Text + ",";

            // Resolution
            temp += this.cmbQuality.Text + ",";

            // Paper size
            temp += cmbPaperSize.Text + ReportManager.GlobalValues.CHR165;

            // Copies
            temp += this.UpDown1.Value.ToString() + ReportManager.GlobalValues.CHR165;

            temp += this.txtFromPage.Text + ReportManager.GlobalValues.CHR165;
   
            temp += this.txtToPage.Text + ReportManager.GlobalValues.CHR165;
       
	     return temp;
        }

        /// <summary>
        /// Writes ten fields: the Checked state of Check2[0..4] and then Option1[0..4] as "True" or
        /// "False", each followed by CHR165. Both arrays need at least five elements.
        /// </summary>
        string Get_Checks_And_Options()
        {
            var temp = new StringBuilder();

            // Checks
            temp.Append(string.Empty);
            for (int N = 0; N < 5; N++)
            {
                temp.Append(Check2[N].Checked + ReportManager.GlobalValues.CHR165);
            }

            // Options
            for (int N = 0; N < 5; N++)
            {
                temp.Append(Option1[N].Checked + ReportManager.GlobalValues.CHR165);
            }

            return temp.ToString();
        }

        /// <summary>
        /// Writes six CHR165-terminated fields per operator row: Combo6, Combo7 and Combo4 entries
        /// as their text, the selected operator, and two value fields.
        /// </summary>
        string Get_Selection_Criteria()
        {
            var temp = new StringBuilder();
           
            for (int N = 0; N < Combo5.Count; N++)
            {
                temp.Append(Combo6[N] + ReportManager.GlobalValues.CHR165);
                temp.Append(Combo7[N] + ReportManager.GlobalValues.CHR165);
                temp.Append(Combo5[N].SelectedItem + ReportManager.GlobalValues.CHR165);
                // Every operator combo needs a selected item; a null SelectedItem throws here.
                switch (Combo5[N].SelectedItem.ToString())
                {
                    case "Not Checked":
                    // Operators that take no value write two empty value fields so every row keeps
                    // six fields.
                    case "= Zero":
                    case "<> Zero":
                        temp.Append(ReportManager.GlobalValues.CHR165 + ReportManager.GlobalValues.CHR165);
                        break;
                    case "In List":
                        // List text is cleaned before saving and the second value field is left
                        // empty.
                        temp.Append(StringUtilities.MBString.CleanInListText(FirstCriteria[N].Text, "In List") + ReportManager.GlobalValues.CHR165 + ReportManager.GlobalValues.CHR165);
                        break;
                    default:
                        //Selection Criteria - Need full length fields.
                        temp.Append(FirstCriteria[N].Text + ReportManager.GlobalValues.CHR165);
                        // Only Between keeps the second bound; any other operator writes an empty
                        // second field even if the box holds text.
                        if (Combo5[N].Text == "Between")
                        {
                            temp.Append(SecondCriteria[N].Text + ReportManager.GlobalValues.CHR165);
                        }
                        else
                        {
                            temp.Append(ReportManager.GlobalValues.CHR165);
                        }
                        break;
                }

                temp.Append(Combo4[N] + ReportManager.GlobalValues.CHR165);

            }
            return temp.ToString();
        }
    }

}
