/*
 * Handles the focus, key, text and mouse events of the employee screen's Text1 field array, of the
 * Text2 and Text3 boxes that edit cells of Grid1 and Grid2, and of the form itself when it is
 * shown, when files are dropped on it and when the attachments menu is used. Each Text1 handler
 * finds its box by its position in the array, so behaviour is chosen by index: 0 loads an employee
 * record, 24 holds the pay group, 25, 16 and 28 hold the base and two overtime rates, and 96 to
 * 100 are the W-4 steps. Text1_Enter records OrgPayGrp, and Text1_Leave compares against it before
 * copying pay rates and benefit deductions from a new pay group into Grid1. Shared state includes
 * Changes, set to -1 when data is altered, and LstFcs, which several handlers set to 0 and which
 * lets one leave skip its common handling. Most field and grid work is passed to FormManager and
 * GridManager, and each database connection is opened and disposed within the handler that needs
 * it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using ZalriRix.BusinessObjects.E4Business;
using ZalriRix.VELNENIXOregon.BusinessLogic;
using ZalriRix.VELNENIXOregon.BusinessObjects;
using BDate = ZalriRix.DateUtilities.MBDate;
using ZalriRix.MasterBuilder.Forms.Common;
using System.Collections.Generic;
using ZalriRix.BusinessObjects;
using ZalriRix.MasterBuilder.InProductMessaging;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.Resource;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Properties;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.AddonSupport;

/**********************************************************************************************

 FILENAME :  Frm5_2_1.cs

 DESCRIPTION:  Miscellaneous employee information.

 FORM:  Frm5_2_1 - Employee Information Screen

***********************************************************************************************/
namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_2_1 : MasterBuilder.CodePort.Controls.VbxForm
	{
        #region Basic methods.

        /// <summary>
        /// Runs when any box of the Text1 array gets focus; the box is identified by its position
        /// in the array, so the case numbers below are array indexes and not control names.
        /// </summary>
        private void Text1_Enter(object eventSender, EventArgs eventArgs)
        {
            int Index = Array.IndexOf(Text1, eventSender);

			switch (Index)
			{
				//Call Computation -----------------------------------------------------------------------------------
				case 24:		//+++++PAYROLL GROUP+++++
					// Remembers the pay group number as it stood on entry; Text1_Leave compares
					// the edited value against it to decide whether the employee moved to another
					// group, and uses it to read the old group's benefits.
					OrgPayGrp = MBString.Str_Num_Val(Text1[24].Text).ToString();
					break;
				case 16:		//+++++OT RATE 1+++++
					// Only an empty overtime rate is filled in, so a rate the user typed is never
					// overwritten on entry. The default is the base rate in Text1[25] times 1.5: a
					// base of 20 gives 30.
					if (Text1[16].Text == "")
					{
						Text1[16].Text = ((double)MBString.Str_Num_Val(Text1[25].Text) * (double)1.5).ToString();
						// A product of 0, as when the base rate is zero, is turned back into an
						// empty box instead of showing 0.
						if ( double.Parse(Text1[16].Text) == 0)
						{
							Text1[16].Text = "";
						}
						if (Text1[16].Text.Trim() != "")
						{
							// Changes is set to -1 only when a default was actually written,
							// flagging the form as changed.
							Changes = -1;
						}
					}
					break;
				case 28:		//+++++OT RATE 2+++++
					// Same defaulting as overtime rate 1 but with a factor of 2: a base rate of 20
					// gives 40.
					if (Text1[28].Text == "")
					{
						Text1[28].Text = ((double)MBString.Str_Num_Val(Text1[25].Text) * 2).ToString();
						if ( double.Parse(Text1[28].Text) == 0)
						{
							Text1[28].Text = "";
						}
						if (Text1[28].Text.Trim() != "")
						{
							Changes = -1;
						}
					}
					break;
				case 96:		//+++++W-4 2021 STEP 3+++++
					// Entering a W-4 step box shows the matching step picture as the panel's
					// background; Text1_Leave puts back the blank picture for these same indexes
					// 96 to 100.
					pnlW4Image.BackgroundImage = Resources.W4_Step3;
					break;
				case 97:		//+++++W-4 STEP 4A+++++
					pnlW4Image.BackgroundImage = Resources.W4_Step4a;
					break;
				case 98:		//+++++W-4 STEP 4B+++++
					pnlW4Image.BackgroundImage = Resources.W4_Step4b;
					break;
				case 99:		//+++++W-4 STEP 4C+++++
					pnlW4Image.BackgroundImage = Resources.W4_Step4c;
					break;
				case 100:		//+++++W-4 STEP 5+++++
					pnlW4Image.BackgroundImage = Resources.W4_Step5;
					break;
			}

            // LstFcs is reset on every entry so the default branch of Text1_Leave runs its common
            // leave handling for this box; -1 there means skip it once.
            LstFcs = 0;
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
        }

        /// <summary>
        /// Routes a key press in a Text1 box: field-history mode and security mode intercept keys
        /// first, and every other key goes to FormManager.Frm_Key_Dwn with the modifier state
        /// passed as a number.
        /// </summary>
        private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            double KeyCode = (double)eventArgs.KeyCode;

            // Keys keeps Shift, Control and Alt in the high word of KeyData, so dividing by 65536
            // gives 1 for Shift, 2 for Control and 4 for Alt, summed when combined; Shift+A
            // (65601) gives 1.
            double Shift = (int)eventArgs.KeyData / 65536;

            LstFcs = 0;

            // While field history is shown, only F12 on a box with change history does anything,
            // opening that field's history for the employee whose number is in Text1[0]; every key
            // is then swallowed so nothing is typed or processed further.
            if (IsShowingFieldHistory)
            {
                if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxTextBox txt = (VbxTextBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, txt.DataField, "Employee", Text1[0].Text, this);
                }

                eventArgs.Handled = true;
                return;
            }
            else if (IsShowingSecurity)
            {
                //NOTE: This is the behavior of the skia software. We have to duplicate it until we can change them.
                if (eventArgs.KeyCode != Keys.F7)
                {
                    // In security mode every key except F7 is swallowed here, so only F7 reaches
                    // Frm_Key_Dwn below.
                    eventArgs.Handled = true;
                    return;
                }
            }

            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], (int)KeyCode, (int)Shift, ref Changes);

            // After Frm_Key_Dwn has handled F7 in security mode, the box's security indicator is
            // refreshed to match.
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
            }
        }

        /// <summary>
        /// Frm_Txt_Lng may change or reject the typed character through its ref argument; a result
        /// of 0 marks the event handled so nothing is typed, and the possibly changed code is
        /// copied back into KeyChar so the box receives the altered character.
        /// </summary>
        private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;

            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);

            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Runs when a Text1 box loses focus: index 0 loads the employee record, 24 handles a pay
        /// group change, 57 checks the ACH email, 96 to 100 reset the W-4 picture, and every other
        /// box goes through the common leave handling, with a birth date check for index 36.
        /// </summary>
        private void Text1_Leave(object eventSender, EventArgs eventArgs)
        {
            string tName = String.Empty;

            string tData = String.Empty;
            string tAdd = String.Empty;

            int C = 0;

            int i = 0;

            StringBuilder tTmp = new StringBuilder();
            tTmp.Append(String.Empty);
            string tCol = String.Empty;
            int Col = 0;

            string tDed = String.Empty;

            string tRow = String.Empty;
            string tSpt = String.Empty;
            string ded = String.Empty;
            string dct = String.Empty;
            string drt = String.Empty;
            string Tmp = String.Empty;
            string psg = String.Empty;
            string per = String.Empty;
            string uts = String.Empty;
            string dates = String.Empty;

            int tQty = 0;
            int r = 0;
            int k=0;      //FLCI-6113 - used in for loop

            // Record number read from Text1[0] for the load in case 0.
            Decimal iRcd;
            iRcd = 0;
            // The lists below are 1-based: slot 0 stays unused and each array grows by one per row
            // read. sCar and pAry hold the new pay group's deduction numbers and rates, uAry and
            // rAry those of the previous group.
            string[] sCar = null;   //FLCI-6113
            string[] pAry = null;   //FLCI-6113
            string[] qAry = null;   //FLCI-6113
            string[] uAry = null;   //FLCI-6113
            string[] rAry = null;   //FLCI-6113

            switch (Array.IndexOf(Text1, eventSender))
            {
                // FLCI-4924 - Begin
                case 0:
                    // The record is loaded only when this form is the active one, compared by
                    // window title, so focus lost to another form or popup coming forward does not
                    // trigger a load; Form.ActiveForm can be null, so that is checked first.
                    if (Form.ActiveForm != null)
                    {
                        if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
                        {
                            if (MBString.Str_Num_Val(Text1[0].Text) > 0)
                            {
                                if (Text1[0].Enabled == true)
                                {
                                    // Only a positive number in an enabled Text1[0] loads a
                                    // record, and the connection given to Dsp_Rcd is disposed as
                                    // soon as the load returns.
                                    iRcd = MBString.Str_Num_Val(Text1[0].Text);
                                    using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                                    {
                                        Dsp_Rcd(connection, iRcd);
                                    }
                                }
                            }
                        }
                    }
                    break;
                // FLCI-4924 - End
                //Paygroup --------------------------------------------------------------------------------------------
                case 24:        //+++++PAYROLL GROUP+++++
                    //FLCI-4436 Code uses Form.active which returns null because of Shifting context to the popup in the main menu
                    if (Form.ActiveForm != null)
                    {
                        if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
                        {
                            // psg is the pay group number as text, normalised through Str_Num_Val,
                            // and is used both for the lookups and for the comparison with
                            // OrgPayGrp.
                            psg = MBString.Str_Num_Val(Text1[24].Text).ToString();

                            if (MBString.Str_Num_Val(psg) > 0)
                            {
                                //FLCI-5862 - Begin
                                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    // An unknown pay group number offers to open the pay group
                                    // table with that number preset in GlobalConstants.DlgDrl;
                                    // either way the box is cleared and the break leaves the
                                    // switch, disposing the connection and skipping every update
                                    // below.
                                    if (!MiddleMan.RecordExists(connection, "paygrp", psg, "recnum"))
                                    {
                                        if (MBMessageBox.mbMsgBox("No matching record found.\n\nDo you want to open a new one?", MsgBoxConstants.vbYesNo | MsgBoxConstants.vbQuestion, "") == VbQueryResult.vbYes)
                                        {
                                            GlobalConstants.DlgDrl = psg;
                                            FormManager.Frm_Shw_Tbl("paygrp");
                                        }
                                        Text1[24].Text = "";
                                        break;
                                    }
                                    //FLCI-5862 - End

                                    if (psg != OrgPayGrp)
                                    {
                                        if (psg != "0")
                                        {
                                            //FLCI-4924 - Begin
                                            dates = MiddleMan.GetField(connection, "paygrp", "grpnme,payrt1,payrt2,payrt3", psg, "recnum");
                                            tName = MBString.Str_Nxt_Str(1, ref dates, "\t");
                                            per = MBString.Str_Nxt_Str(1, ref dates, "\t");
                                            uts = MBString.Str_Nxt_Str(1, ref dates, "\t");
                                            Tmp = MBString.Str_Nxt_Str(1, ref dates, "\t");
                                            //FLCI-4924 - End

                                            Text1[24].Text = psg + " - " + tName.Trim();

                                            // The box now shows the number and the group name,
                                            // such as 3 - Weekly. Rates are copied straight in
                                            // when the employee has no base rate yet; otherwise
                                            // the user is asked before all three rates are
                                            // replaced.
                                            if (Text1[25].Text == "")
                                            {
                                                Text1[25].Text = per;
                                                Text1[16].Text = uts;
                                                Text1[28].Text = Tmp;
                                            }
                                            else
                                            {
                                                if (MBMessageBox.mbMsgBox("Do you want to update this employee's PAYRATES from the paygroup?", MsgBoxConstants.vbYesNo | MsgBoxConstants.vbQuestion) == VbQueryResult.vbYes)
                                                {
                                                    Text1[25].Text = per;
                                                    Text1[16].Text = uts;
                                                    Text1[28].Text = Tmp;
                                                }
                                            }

                                            //FLCI-4924 - Begin
                                            if (psg != "0")
                                            {
                                                tSpt = "benfit.dednum,benfit.dedrte";

                                                // Reads the new group's benefit deductions in
                                                // deduction number order; in each converted row
                                                // index 1 is dednum and index 2 is dedrte, and tQty
                                                // ends as the number of rows found.
                                                tRow = "Select " + tSpt + " from benfit where benfit.paygrp = " + psg + " order by benfit.dednum";
                                                qAry = new String[3];
                                                RowData rowData = connection.ReadData(tRow);

                                                List<string> RowResults = rowData.GetFieldData();

                                                foreach (string rowResult in RowResults)
                                                {
                                                    qAry = MBString.ConvertToStringArray(rowResult);
                                                    tQty++;
                                                    Array.Resize(ref sCar, tQty + 1);
                                                    Array.Resize(ref pAry, tQty + 1);
                                                    sCar[tQty] = qAry[1];
                                                    pAry[tQty] = qAry[2];
                                                }
                                            }

                                            // The benefits question is asked only when the new
                                            // group has at least one benefit; with none, Grid1 is
                                            // left untouched.
                                            if (tQty > 0)
                                            {
                                                if (MBMessageBox.mbMsgBox("Do you want to update this employee's BENEFITS from the paygroup?", MsgBoxConstants.vbYesNo | MsgBoxConstants.vbQuestion) == VbQueryResult.vbYes)
                                                {
                                                    // The previous group's benefits are read only when
                                                    // the employee had a group before; with OrgPayGrp
                                                    // "0", r stays 0 and no deduction is deactivated.
                                                    if (OrgPayGrp != "0")
                                                    {
                                                        tSpt = "benfit.dednum,benfit.dedrte";
                                                        tRow = "Select " + tSpt + " from benfit where benfit.paygrp = " + OrgPayGrp + " order by benfit.dednum";
                                                        qAry = new string[3];
                                                        ZalriRix.DataAccess.RowData rowData1 = connection.ReadData(tRow);

                                                        List<string> RowResults1 = rowData1.GetFieldData();

                                                        foreach (string rowResult in RowResults1)
                                                        {
                                                            qAry = MBString.ConvertToStringArray(rowResult);
                                                            r++;
                                                            Array.Resize(ref uAry, r + 1);
                                                            Array.Resize(ref rAry, r + 1);
                                                            uAry[r] = qAry[1];
                                                            rAry[r] = qAry[2];
                                                        }
                                                    }


                                                    // Each deduction of the old group that is missing
                                                    // from the new group's list (Str_Sch_Lst returns 0)
                                                    // is looked up in Grid1; if found and active (column
                                                    // 2 "Yes") it is set to "No" and listed for the
                                                    // summary. Example: old group {10, 20}, new group
                                                    // {20, 30}: only 10 is deactivated.
                                                    if (r > 0)
                                                    {
                                                        for (k = 1; k <= r; k++)
                                                        {
                                                            ded = uAry[k].ToString();
                                                            C = 0;
                                                            C = C = MBString.Str_Sch_Lst(sCar, ded);
                                                            if (C == 0)
                                                            {
                                                                // Grd_Sch searches the column text in tCol for the
                                                                // deduction number and sets i to the matching grid
                                                                // row; only a value above 0 is treated as a match.
                                                                tCol = GridManager.Grd_Get(Grid1, 1, 0, 1, 1);
                                                                GridManager.Grd_Sch(2, ref i, tCol, ded);
                                                                if (i > 0)
                                                                {
                                                                    if (Grid1.get_TextMatrix(i, 2) == "Yes")
                                                                    {
                                                                        Grid1.set_TextMatrix(i, 2, "No");
                                                                        tData = Grid1.get_TextMatrix(i, 1);
                                                                        tTmp.Append("          #" + tData + "\r");
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }

                                                    // Every deduction of the new group is then made
                                                    // active with the group's rate in column 3: a row
                                                    // already in the grid is updated and listed as
                                                    // updated, while a missing deduction gets a new row
                                                    // filled from the payded table. Continuing the
                                                    // example, 20 is updated, and 30 is updated if
                                                    // already in the grid or added if not.
                                                    for (k = 1; k <= tQty; k++)
                                                    {
                                                        ded = sCar[k].ToString();
                                                        tCol = GridManager.Grd_Get(Grid1, 1, 0, 1, 1);
                                                        GridManager.Grd_Sch(2, ref i, tCol, ded);
                                                        if (i > 0)
                                                        {
                                                            Grid1.set_TextMatrix(i, 2, "Yes");
                                                            Grid1.set_TextMatrix(i, 3, pAry[k]);   //FLCI-6113
                                                            tData = Grid1.get_TextMatrix(i, 1);
                                                            tDed = tDed + "          #" + tData + "\r";
                                                        }
                                                        else
                                                        {
                                                            // The deduction's name and default maximum come back
                                                            // tab-separated like the pay group lookup; they fill
                                                            // columns 1 and 4 of the new row.
                                                            tRow = MiddleMan.GetField(connection, "payded", "clcnme,dftmax", ded, "recnum");
                                                            dct = MBString.Str_Nxt_Str(1, ref tRow, "\t");
                                                            drt = MBString.Str_Nxt_Str(1, ref tRow, "\t");
                                                            // Fnd_Lst gives the last used row and the new
                                                            // deduction goes in the row after it, held in Col;
                                                            // when that row is past Grid1.Rows - 1, a row is
                                                            // added and Grd_Ren is run on the grid before the
                                                            // cells are filled.
                                                            C = GridManager.Fnd_Lst(Grid1);
                                                            Col = C + 1;
                                                            if (Col > (Grid1.Rows - 1))
                                                            {
                                                                Grid1.AddItem("", Col);
                                                                GridManager.Grd_Ren(Grid1, 1);
                                                            }
                                                            Grid1.set_TextMatrix(Col, 1, ded + " - " + dct);
                                                            Grid1.set_TextMatrix(Col, 2, "Yes");
                                                            Grid1.set_TextMatrix(Col, 3, pAry[k]);    //FLCI-6113
                                                            Grid1.set_TextMatrix(Col, 4, drt);
                                                            tAdd = tAdd + "          #" + ded + " - " + dct + "\r";
                                                        }
                                                    }

                                                    // Empty lists become a None line so each of the
                                                    // three sections of the summary message has content.
                                                    if (tTmp.ToString().Trim().Length == 0)
                                                    {
                                                        tTmp = new StringBuilder("          None\r\n");
                                                    }
                                                    if (tDed.Trim().Length == 0)
                                                    {
                                                        tDed = "          None\r\n";
                                                    }
                                                    if (tAdd.Trim().Length == 0)
                                                    {
                                                        tAdd = "          None\r\n";
                                                    }

                                                    // The summary joins the deactivated, updated and
                                                    // added lists, in that order, into one information
                                                    // message.
                                                    tName = "The following Payroll Calculation(s) from the employee's previous paygroup are not part of the new paygroup, therefore were changed to 'Non-Active' status:\r" + tTmp.ToString() + "\r";
                                                    tName = tName + "The following Payroll Calculation(s) were updated from the paygroup:\r" + tDed + "\r";
                                                    tName = tName + "The following Payroll Calculation(s) were added to the employee's record:\r" + tAdd;
                                                    MBMessageBox.mbMsgBox(tName, MsgBoxConstants.vbInformation);
                                                }
                                            }
                                            //FLCI-4924 - End
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                case 57:
                    // When IsInvalidACHEmailAddress reports a problem, focus goes back to
                    // Text1[57] and the handler returns without further leave handling.
                    if (IsInvalidACHEmailAddress())
                    {
                        FormManager.Frm_Set_Fcs(Text1[57]);
                        return;
                    }
                    break;
                // W-4 Steps 3 to 5
                case 96:
                case 97:
                case 98:
                case 99:
                case 100:
                    // The W-4 step boxes get the common leave handling and restore the blank W-4
                    // picture replaced by Text1_Enter.
                    FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
                    pnlW4Image.BackgroundImage = Resources.W4_blank;
                    break;
                default:
                    // LstFcs of -1 skips the common leave handling once and resets the flag; 0
                    // runs it. Cases 0, 24 and 57 above never run Frm_Txt_Lfc.
                    if (LstFcs == -1)
                    {
                        LstFcs = 0;
                    }
                    else if (LstFcs == 0)
                    {
                        FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);

                        //FLCI-5378 - Begin
                        if (Array.IndexOf(Text1, eventSender) == 36)
                        {
                            // Text1[36] holds the birth date: a valid date later than now is
                            // rejected with a message and focus is returned to the box, while
                            // blank or non-date text passes here without a message.
                            if (Text1[36].Text.Length > 0 && BDate.MbIsDate(Text1[36].Text))
                            {
                                if (BDate.GetDateTime(Text1[36].Text) > DateTime.Now)
                                {
                                    MBMessageBox.mbMsgBox("The date you entered is not a valid birth date. Employee's birth date cannot be in the future.");
                                    FormManager.Frm_Set_Fcs(Text1[36]);
                                }
                            }
                        }
                        //FLCI-5378 - End
                    }
                    break;
            }
        }

        //FLCI-4924
        private void Text2_TextChanged(object eventSender, EventArgs eventArgs)
        {
            // Text2 is the in-cell editor over Grid1, and each edit is mirrored into the grid's
            // current cell text right away.
            Grid1.CtlText = Text2.Text;
        }

        private void Text2_Enter(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Fcs(Grid1, Text2);
        }

        //FLCI-4924
        private void Text2_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Key code 119 is Keys.F8; with exactly one cell selected (selection start and end
            // coincide) it opens the pick list for that cell, and any other key, or F8 over a
            // multi-cell selection, goes to the common grid key handling.
            if (KeyCode == 119 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
            {
                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pck_Lst(connection);
                }
            }
            else
            {
                GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
            }
        }

        //FLCI-4924
        private void Text2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            // Grd_Prt receives a connection on every key press, opened and disposed here; a result
            // of 0 cancels the character as in Text1_KeyPress.
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int KeyAscii = eventArgs.KeyChar;
                GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
        }

        private void Text2_Leave(Object eventSender, EventArgs eventArgs)
        {
            // Grid1_LeaveCell runs only when this form is the active one, compared by title; the
            // editor is then handed back to Grid1 with Btn_Gtx[1] and hidden.
            if (Form.ActiveForm != null)
            {
                if (this.Text == Form.ActiveForm.Text)
                    Grid1_LeaveCell(Grid1, eventArgs);
            }

            GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
            Text2.Visible = false;
        }

        private void Text2_MouseDown(Object eventSender, MouseEventArgs eventArgs)
        {
            // MouseButtons values are multiples of Left (1048576), so the division gives 1 for
            // left, 2 for right and 4 for middle, the number passed to Grt_Mse_Dwn.
            int Button = (int)eventArgs.Button / (int)MouseButtons.Left;

            GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, String.Empty, ref TextPop);
        }

        /// <summary>
        /// Runs when the form is displayed: sets the title from the caption and current size, opens
        /// the custom fields screen when needed, focuses the employee number box, then loads any
        /// record passed in through GlobalConstants.DlgDrl.
        /// </summary>
        private void Frm5_2_1_Shown(object sender, EventArgs e)
        {
            // FLCI-6071 and FLCI-6072
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
            // The maximized state is recorded on the custom fields manager before
            // ShowCustomFieldsScreen may use it.
            _udfMan.IsParentMaximized = WindowState == FormWindowState.Maximized;

            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, true);
            }
            FormManager.Frm_Tmp_Mnu(this, "M5M2M1");

            FormManager.Frm_Set_Fcs(Text1[0]);

            // A positive DlgDrl is a record number to open directly; it is cleared after loading
            // so it is not read again, and OnlFrm is set to -1. The value "-2" sets OnlFrm without
            // loading and leaves DlgDrl as it is.
            if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
            {
                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                }
                GlobalConstants.DlgDrl = "";
                OnlFrm = -1;                                //FLCI-4924 - Begin
            }
            else if (GlobalConstants.DlgDrl == "-2")
            {
                OnlFrm = -1;
            }                                               //FLCI-4924 - End

            // The attachment manager is populated after any record load, so it uses the employee
            // number now in Text1[0].
            _dropMan.Populate("employ", MBString.Str_Num_Val(Text1[0].Text), ThsFle, MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text, String.Empty);
        }

        private void Frm5_2_1_DragDrop(Object sender, DragEventArgs e)
        {
            // Only files that StoreFiles accepts show the attachment button and flag the form as
            // changed; otherwise nothing changes.
            if (_dropMan.StoreFiles(e))
            {
                FormManager.Frm_Load_Attachment_Button(true, this);
                Changes = -1;
            }
        }

        private void Frm5_2_1_DragEnter(Object sender, DragEventArgs e)
        {
            _dropMan.SetEffect(ref e);
        }

        private void Mnu_Attachments_Click(Object sender, EventArgs e)
        {
            bool hasExistingAttachments = false;
			// The attachment manager is pointed at the current employee number before the
			// attachments form is shown with it; once Frm_Shw_Frm returns, a change there flags
			// this form as changed, and the button reflects whether any undeleted attachments
			// remain.
			_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
			Attachments.DefInstance.SetDropManager(_dropMan);
            FormManager.Frm_Shw_Frm(Attachments.DefInstance, 1);
            if (_dropMan.Changes)
            {
				Changes = -1;
            }

			if (_dropMan.HasUndeletedItems())
			{
				hasExistingAttachments = true;
			}

			FormManager.Frm_Load_Attachment_Button(hasExistingAttachments, this);
		}

        /// <summary>
        /// Text3 is Grid2's in-cell editor; its handlers follow Text2's, passing Grid2 and
        /// Btn_Gtx[2] where needed, and have no pick-list key.
        /// </summary>
        private void Text3_TextChanged(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Tbc(Grid2, Text3);
        }

        private void Text3_Enter(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Fcs(Grid2, Text3);
        }

        private void Text3_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;

            GridManager.Grt_Dwn(Grid2, Text3, KeyCode, ref Changes);
        }

        private void Text3_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int KeyAscii = eventArgs.KeyChar;
                GridManager.Grd_Prt(connection, Grid2, Text3, ref Changes, ref KeyAscii);
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
        }

        private void Text3_Leave(Object eventSender, EventArgs eventArgs)
        {
            if (Form.ActiveForm != null)
            {
                if (this.Text == Form.ActiveForm.Text)
                    Grid2_LeaveCell(Grid2, eventArgs);
            }

            GridManager.Grt_Lfc(Text3, Grid2);
            Text3.Visible = false;
        }

        private void Text3_MouseDown(Object eventSender, MouseEventArgs eventArgs)
        {
            int Button = (int)eventArgs.Button / (int)MouseButtons.Left;

            GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text3, Grid2, this, String.Empty, ref TextPop);
        }

        private void Grid2_ColumnHeaderDblClick(object eventSender, EventArgs eventArgs)
        {
            // Sorting on a header double-click goes through Grd_Srt with
            // sortedEditableGridWithLineNum passed by reference; the multi-selection is then
            // cleared and the current row and headers repainted.
            GridManager.Grd_Srt(Grid2, false, ref sortedEditableGridWithLineNum);

            Grid2.ClearMultiSelect();
            Grid2.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid2_DblClick(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid2, Text3);
        }

        private void Grid2_ColResize(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[2], Grid2, Text3);
        }

        private void Grid2_MouseDownEvent(Object eventSender, MouseEventArgs eventArgs)
        {
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[2], Grid2, Text3, this, String.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup, true);
        }

        private void Grid2_Enter(Object eventSender, EventArgs eventArgs)
        {
            GlobalConstants.WndSql = "";
            GridManager.Grd_Gfc(Grid2);

            // While the grid is redrawing, entering it selects tab 5 of SSTab1; the check leaves
            // the tab alone when it is already 5.
            if (Grid2.Redraw)
            {
                if (SSTab1.SelectedIndex != 5 )
                {
                    SSTab1.SelectedIndex = 5;
                }
            }
        }

        private void Grid2_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
        {
            string columnDataField;
            int rowIdColumn;

            // F12 on a cell with change history shows that history: the last grid column holds the
            // row's record id, which together with the column's data field picks the matching
            // entries from contactsGridHistories. The key is swallowed even when no entry matches.
            if (eventArgs.KeyCode == Keys.F12 && Grid2.CurrentCellHasChangeHistory)
            {
                rowIdColumn = Grid2.Cols - 1;
                columnDataField = GridManager.GetFieldOfColumnNumber(Grid2, Grid2.Col);

                List<FieldChange> historyList = contactsGridHistories.FindAll(
                    delegate(FieldChange x) { return x.RecordID == Grid2.get_TextMatrix(Grid2.Row, rowIdColumn) && x.DataField == columnDataField; }
                    );

                if (historyList.Count > 0)
                {
                    RecordHistory.ShowFieldHistory(historyList, historyList[0].DataField, "Row", Grid2.Row.ToString(), this);
                }

                eventArgs.Handled = true;
                return;
            }

            // RowHeight and RowColor start at 0 and are passed to Grd_Dwn for every other key.
            int RowHeight = 0,
                RowColor = 0;
            GridManager.Grd_Dwn(ref RowHeight, RowColor, ref Changes, Grid2, Text3, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[2]);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Grid2);
            }
        }

        private void Grid2_KeyPressEvent(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            GridManager.Grd_Prs(ref KeyAscii, Grid2, Text3, ref Changes, Btn_Gtx[2]);
        }

        private void Grid2_LeaveCell(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lvc(Grid2);
        }

        private void Grid2_Leave(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid2);
        }

        private void Grid2_RowColChange(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Chg(Btn_Gtx[2], Text3, Grid2, Text1[0].Enabled);
        }

        private void Grid2_Scroll(Object eventSender, ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid2, Btn_Gtx[2], Text3);
        }

        /// <summary>
        /// Keeps the direct deposit boxes of the US tab (53 to 56) and the Canada tab (78 to 81)
        /// equal pair by pair, and resizes the status panel when the box at index 86 changes.
        /// </summary>
        private void Text1_TextChanged(object eventSender, EventArgs eventArgs)
        {
            //SYNCHRONIZE DIRECT DEPOSIT DATA BETWEEN US AND CANADA TABS
            switch (System.Array.IndexOf(Text1, eventSender))
            {
                case 53:
                case 54:
                case 55:
                case 56:
                    // Each copy can raise the target box's own TextChanged, which copies the same
                    // text back to the box it came from.
                    SyncDirectDepositFields(SyncDirection.UsaToCanada);
                    break;
                case 78:
                case 79:
                case 80:
                case 81:
                    SyncDirectDepositFields(SyncDirection.CanadaToUsa);
                    break;
                case 86:
                    // Any text in Text1[86] narrows pnlStatus by pnlInactive's width, and empty
                    // text restores it: with pnlStatusInactive 300 wide and pnlInactive 80, the
                    // width becomes 220 or 300.
                    pnlStatus.Width = Text1[86].Text.Length > 0 ? pnlStatusInactive.Width - pnlInactive.Width : pnlStatusInactive.Width;
                    break;
            }
        }

        /// <summary>
        /// Copies the four direct deposit boxes one way by index pair: 53 with 78, 54 with 79, 55
        /// with 80 and 56 with 81.
        /// </summary>
        private void SyncDirectDepositFields(SyncDirection syncDirection)
        {
            switch(syncDirection)
            {
                case SyncDirection.UsaToCanada:
                    Text1[78].Text = Text1[53].Text;
                    Text1[79].Text = Text1[54].Text;
                    Text1[80].Text = Text1[55].Text;
                    Text1[81].Text = Text1[56].Text;
                    break;
                case SyncDirection.CanadaToUsa:
                    Text1[53].Text = Text1[78].Text;
                    Text1[54].Text = Text1[79].Text;
                    Text1[55].Text = Text1[80].Text;
                    Text1[56].Text = Text1[81].Text;
                    break;
            }
        }

        /// <summary>
        /// Mirrors a rate type selection between the RteTyp and RteTypEFT lists at the same index:
        /// the Pro edition copies from RteTyp into RteTypEFT, Premium copies the other way, and
        /// other editions copy nothing. The sender is looked up in whichever array is the source
        /// for the current edition.
        /// </summary>
        private void SyncDirectDepositRateTypeFields(object eventSender)
        {
            int Index;

            if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Pro)
            {
                Index = Array.IndexOf(RteTyp, eventSender);
                RteTypEFT[Index].SelectedIndex = RteTyp[Index].SelectedIndex;
            }
            else if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Premium)
            {
                Index = Array.IndexOf(RteTypEFT, eventSender);
                RteTyp[Index].SelectedIndex = RteTypEFT[Index].SelectedIndex;
            }
        }

        #endregion
    }
}
