/*
 * Copies a form's field values into one tab-separated string and pastes such a string back into a
 * form, walking the form's nested child controls in the same order both ways so each token lands
 * in the control it came from. The other helpers fill font lists, choose a posting period, edit
 * notes, check a nine-digit number's check digit, validate record numbers and open a quick list
 * for a field. Dialogs exchange data through shared GlobalConstants fields such as DlgTxt, OrgTxt,
 * NteEdt, PstPer and PstYear: the caller sets them, shows the dialog, then reads what the dialog
 * left there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort;

namespace ZalriRix.MasterBuilder.UIManagement
{
	internal partial class FormManager
	{
/// <summary>
/// Reads the record number in the form's first Text1 box and drops leading entries of LstRcd that
/// equal it. It then returns the next entry as a number, consuming it from LstRcd. Example: number
/// 5 and LstRcd "5\t5\t7\t9\t" skip both 5 entries and return 7.
/// </summary>
public static decimal Frm_Lst_Rcd(ref string LstRcd, Form FormX)
{
decimal TstNum = default(decimal);
VbxTextBox[] textboxArr = TypeResolver.GetReflectedFieldFromForm<VbxTextBox[]>(FormX, "Text1");
TstNum = MBString.Str_Num_Val(textboxArr[0].Text);
// The comparison includes the trailing tab, so 5 does not match an entry of 55. Math.Min keeps
// Substring in range when LstRcd is shorter than the number plus its tab.
while (TstNum.ToString().Trim() + "\t" == LstRcd.Substring(0, Math.Min(LstRcd.Length, (TstNum.ToString().Trim().Length + 1))))
{
// Called only for its effect on LstRcd through ref. Removing the leading entry is what moves the
// loop forward.
MBString.Str_Nxt_Str(1, ref LstRcd, "\t");
};
return MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref LstRcd, "\t"));
}
		/// <summary>
		/// Fills both lists, then selects the font whose name matches case-insensitively and the
		/// size equal to the rounded value. If nothing matches, the loader's selection stays.
		/// </summary>
		internal static void Frm_Lod_Fnt(VbxComboBox cmbFontName, VbxComboBox cmbFontSize, string name, string size)
		{
			int CmpNum = 0;
			Frm_Lod_Fnt(cmbFontName, cmbFontSize);
			for (CmpNum = 0; CmpNum <= cmbFontName.Items.Count - 1; CmpNum++)
			{
				if (cmbFontName.Items[CmpNum].ToString().ToLower() == name.ToLower())
				{
					cmbFontName.SelectedIndex = CmpNum;
					break;
				}
			};
			// Decimal.Parse throws on text that is not a number. Math.Round on a decimal rounds
			// halves to even, so "10.5" becomes "10" and "11.5" becomes "12".
			size = Math.Round(Decimal.Parse(size), 0).ToString();
			for (CmpNum = 0; CmpNum <= cmbFontSize.Items.Count - 1; CmpNum++)
			{
				if (cmbFontSize.Items[CmpNum].ToString() == size)
				{
					cmbFontSize.SelectedIndex = CmpNum;
					break;
				}
			};
		}
public static void Frm_Lod_Fnt(VbxComboBox FntNme, VbxComboBox FntSze)
{
Frm_Lod_Fnt(FntNme, FntSze, 0);
}
/// <summary>
/// Items are appended, not replaced, so a second call on the same combos lists every entry twice. A
/// selected value of -1 or less leaves the font name unselected.
/// </summary>
public static void Frm_Lod_Fnt(VbxComboBox FntNme, VbxComboBox FntSze, int selected)
{
foreach (System.Drawing.FontFamily fontFamily in FontFamily.Families)
{
 FntNme.Items.Add(fontFamily.Name);
}
if (selected > -1)
{
 FntNme.SelectedIndex = selected;
}
FntSze.Items.Add("8");
FntSze.Items.Add("9");
FntSze.Items.Add("10");
FntSze.Items.Add("11");
FntSze.Items.Add("12");
FntSze.Items.Add("14");
FntSze.Items.Add("16");
FntSze.Items.Add("18");
FntSze.Items.Add("20");
FntSze.Items.Add("24");
FntSze.Items.Add("28");
}
		/// <summary>
		/// Shows the period dialog only when the subscription is current and the user is a
		/// supervisor or PmPrd is nonzero.
		/// </summary>
		public static void Frm_Act_Prd(Form FormX, bool blnSkipMsg)
		{
			if (GlobalConstants.IsExpiredSubscription)
			{
				int TmpInt = 0;
				MessageStrings.Std_Msg(35, ref TmpInt, "");
				return;
			}
			if (Security.IsCurrentUserSupervisor == false && GlobalConstants.PmPrd == 0)
			{
				MBMessageBox.mbMsgBox("You have not been granted rights to change the posting period in this company!");
				return;
			}
			// Both values are reset first, so if they are still -1 after the dialog, it was closed
			// without choosing a period. The toolbar then stays unchanged.
			GlobalConstants.PstPer = -1;
			GlobalConstants.PstYear = -1;
			using(Forms.Common.PeriodSelection tempLoadForm3 = new Forms.Common.PeriodSelection()) {
			tempLoadForm3.blnSkipMsg = blnSkipMsg;
			tempLoadForm3.ShowDialog();
			}
			if (GlobalConstants.PstPer != -1 && GlobalConstants.PstYear != -1)
			{
				// The toolbar is looked up by field name. The is-check fails on null, so forms
				// without an mbToolBar1 field are skipped.
				MBToolBar mbToolBar1 = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(FormX, "mbToolBar1");
				if ((mbToolBar1 is MBToolBar) == true)
				{
					mbToolBar1.SetPostingPeriodOnButton(GlobalConstants.PstPer, GlobalConstants.PstYear);
				}
			}
		}
public static void Frm_Act_Prd(Form FormX)
{
Frm_Act_Prd(FormX, false);
}
		/// <summary>
		/// Passes the text to the Notes dialog in DlgTxt and keeps a copy in OrgTxt. NteEdt is read
		/// right after Frm_Shw_Frm, so the dialog must have closed by then. The dialog sets NteEdt
		/// to -1 to report an accepted edit.
		/// </summary>
		public static void Frm_Edt_Nte(VbxTextBox TextX, ref int Changes)
		{
			string HdrTbl = "";
			MBToolBar mbToolBar = default(MBToolBar);
			GlobalConstants.DlgTxt = TextX.Text;
			GlobalConstants.OrgTxt = GlobalConstants.DlgTxt;
			HdrTbl = "";
			// A header table name is passed only when the form has an ImportantNotes AlertNotes
			// field and DataField is longer than six characters. The name is the first six
			// characters, for example "abcdef" from "abcdef.ntetxt".
			if (!string.IsNullOrEmpty(TextX.DataField) && TextX.DataField.Length > 6)
			{
				AlertNotes HdrNte = TypeResolver.GetReflectedFieldFromForm<AlertNotes>(TextX.FindForm(), "ImportantNotes");
				if (HdrNte is AlertNotes)
				{
					HdrTbl = TextX.DataField.Substring(0, 6);
				}
			}
			GlobalConstants.NteEdt = 0;
			Forms.Common.Notes.DefInstance.HeaderTableName = HdrTbl;
			Frm_Shw_Frm(Forms.Common.Notes.DefInstance, 1);
			if (GlobalConstants.NteEdt == -1)
			{
				Changes = -1;
				TextX.Text = GlobalConstants.DlgTxt;
				mbToolBar = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(TextX.FindForm(), "mbToolBar1");
				// The notes icon shows whether any note text remains, so clearing the note turns
				// it off.
				if (GlobalConstants.DlgTxt.Length > 0)
				{
					if ((mbToolBar is MBToolBar) == true)
					{
						mbToolBar.SetNotesImage(true);
					}
				}
				else
				{
					if ((mbToolBar is MBToolBar) == true)
					{
						mbToolBar.SetNotesImage(false);
					}
				}
			}
			// Cleared so the next dialog that reads DlgTxt does not see this note.
			GlobalConstants.DlgTxt = "";
		}
		/// <summary>
		/// Same exchange as Frm_Edt_Nte, but it updates the alert notes icon. HeaderTableName is
		/// not set here, so Notes.DefInstance keeps whatever value was set last.
		/// </summary>
		public static void Frm_Edt_Nte_ForAlerts(VbxTextBox TextX, ref int Changes)
		{
			GlobalConstants.DlgTxt = TextX.Text;
			GlobalConstants.OrgTxt = GlobalConstants.DlgTxt;
			GlobalConstants.NteEdt = 0;
			Frm_Shw_Frm(Forms.Common.Notes.DefInstance, 1);
			if (GlobalConstants.NteEdt == -1)
			{
				Changes = -1;
				TextX.Text = GlobalConstants.DlgTxt;
				MBToolBar mbToolBar = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(TextX.FindForm(), "mbToolBar1");
				if (GlobalConstants.DlgTxt.Length > 0)
				{
					if ((mbToolBar is MBToolBar) == true)
					{
						mbToolBar.SetAlertNotesImage(true);
					}
				}
				else
				{
					if ((mbToolBar is MBToolBar) == true)
					{
						mbToolBar.SetAlertNotesImage(false);
					}
				}
			}
			GlobalConstants.DlgTxt = "";
		}
		/// <summary>
		/// Checks a nine-digit number: the first eight digits are weighted 3,7,1,3,7,1,3,7 and
		/// summed. The ninth digit must equal 10 minus the sum's last digit, or 0 when that last
		/// digit is 0. Example: "111111111" sums to 32, so the check digit must be 8 and
		/// "111111118" passes.
		/// </summary>
		internal static bool Frm_Vfy_Rou(string VfyTxt)
		{
			string TotAmt = "";
			int TmpInt = 0;
			int CrrNum = 0;
			string ChkDgt = "";
			string ChkNum = "";
			if (VfyTxt.Trim().Length != 9)
			{
				return false;
			}
			if (MBString.Str_Not_Ins(0, VfyTxt.Trim(), "1234567890"))
			{
				return false;
			}
			ChkDgt = VfyTxt.Substring(8);
			ChkNum = VfyTxt.Substring(0, 8);
			CrrNum = (int)MBString.Str_Num_Val(ChkDgt);
			TmpInt = 0;
			TmpInt = TmpInt + 3 * (int)MBString.Str_Num_Val(ChkNum[0].ToString());
			TmpInt = TmpInt + 7 * (int)MBString.Str_Num_Val(ChkNum[1].ToString());
			TmpInt = TmpInt + (int)MBString.Str_Num_Val(ChkNum[2].ToString());
			TmpInt = TmpInt + 3 * (int)MBString.Str_Num_Val(ChkNum[3].ToString());
			TmpInt = TmpInt + 7 * (int)MBString.Str_Num_Val(ChkNum[4].ToString());
			TmpInt = TmpInt + (int)MBString.Str_Num_Val(ChkNum[5].ToString());
			TmpInt = TmpInt + 3 * (int)MBString.Str_Num_Val(ChkNum[6].ToString());
			TmpInt = TmpInt + 7 * (int)MBString.Str_Num_Val(ChkNum[7].ToString());
			// Takes the last decimal digit of the sum. Mapping 0 to "10" makes the expected check
			// digit 0, so "123456780", whose weighted sum is 150, passes.
			TotAmt = TmpInt.ToString().Substring((TmpInt.ToString().Length - Math.Min(TmpInt.ToString().Length, 1)));
			if (MBString.Str_Num_Val(TotAmt) == 0)
			{
				TotAmt = "10";
			}
			TmpInt = 10 - (int)MBString.Str_Num_Val(TotAmt);
			if (CrrNum == TmpInt)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// Empty, zero, negative and non-numeric entries are all below 1. These show a message and
		/// return focus to the box.
		/// </summary>
		public static bool Frm_Vld_Rcd(VbxTextBox TextX)
		{
			if (MBString.Str_Num_Val(TextX.Text) < 1)
			{
				MBMessageBox.mbMsgBox("No valid record# entered!");
				Frm_Set_Fcs(TextX);
				return false;
			}
			else
			{
				return true;
			}
		}
		/// <summary>
		/// Enter is swallowed by zeroing KeyAscii and turned into Tab to move to the next control.
		/// Escape leaves KeyAscii as it is and sends Alt+F4 to close the window.
		/// </summary>
		public static void Frm_Cmb_Prs(ref int KeyAscii)
		{
			switch(KeyAscii)
			{
				case 13 : 
					KeyAscii = 0; 
					SendKeys.Send("{TAB}"); 
					break;
				case 27 : 
					SendKeys.Send("%{F4}"); 
					break;
			}
		}
		/// <summary>
		/// Reverses Frm_Cpy_Txt: tokens are taken from the front of PstTxt in the order the
		/// controls are walked, so both methods must skip and visit the same controls. On success
		/// the form is marked changed through Changes = -1.
		/// </summary>
		public static void Frm_Pst_Txt(string ThsFle, ref int Changes, Form FormX, string PstTxt, ref string EntDta)
		{
			string RelFld = "";
			int GrdNum = 0;
			int GrdCol = 0;
			string TmpStr = "";
			if (PstTxt.Length == 0)
			{
				MBMessageBox.mbMsgBox("No record data found to paste!");
				return;
			}
			VbxTextBox[] textboxArr = TypeResolver.GetReflectedFieldFromForm<VbxTextBox[]>(FormX, "Text1");
			// Pasting over a record number that already exists in ThsFle is refused. An empty
			// record number box skips the lookup.
			if (textboxArr[0].Text.Length > 0)
			{
				using(Connection dbConnection = DatabaseConnection.singleton.Database.CreateConnection())
				if (MiddleMan.RecordExists(dbConnection, ThsFle, textboxArr[0].Text, "RecNum") == true)
				{
					MBMessageBox.mbMsgBox("Existing records cannot be overwritten!");
					return;
				}
			}
			MBToolBar mbToolBar1System = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(FormX, "mbToolBar1");
			List<Control> childControlsList = new List<Control>();
			ControlArrays.GetNestedChildControls(FormX, childControlsList);
			foreach(Control CmpCtl in childControlsList)
			{
				{
					if (CmpCtl is VbxTextBox)
					{
						// Text2 to Text5 are skipped, exactly as in Frm_Cpy_Txt, to keep the
						// tokens aligned.
						if (CmpCtl.Name.ToUpper() != "TEXT2" && CmpCtl.Name.ToUpper() != "TEXT3" && CmpCtl.Name.ToUpper() != "TEXT4" && CmpCtl.Name.ToUpper() != "TEXT5")
						{
							if (CmpCtl.Name.ToUpper() == "_TEXT1_0")
							{
								// The record number token is consumed but not written, so the
								// pasted form keeps its own record number.
								TmpStr = MBString.Str_Nxt_Str(1, ref PstTxt, "\t");
							}
							else
							{
								((VbxTextBox)CmpCtl).Text = MBString.Str_Nxt_Str(1, ref PstTxt, "\t");
								// Drops the first seven characters, the table prefix and dot, so
								// "abcdef.ntetxt" gives "ntetxt". Shorter DataFields give an empty
								// string and match no case.
								RelFld = ((VbxTextBox)CmpCtl).DataField.Substring(Math.Min(((VbxTextBox)CmpCtl).DataField.Length, 7));
								Frm_Pst_Dft((VbxTextBox)CmpCtl);
								switch(RelFld)
								{
									case "ntetxt" : 
										if ((mbToolBar1System is MBToolBar) == true)
										{
											mbToolBar1System.SetNotesImage(((VbxTextBox)CmpCtl).Text != "");
										} 
										break;
									case "altnte" : 
										if ((mbToolBar1System is MBToolBar) == true)
										{
											mbToolBar1System.SetAlertNotesImage(((VbxTextBox)CmpCtl).Text != "");
										} 
										break;
									case "imgfle" : 
										// A non-empty image path is loaded into the picture box
										// bound to the same DataField. Only the first such box is
										// loaded.
										GlobalConstants.ImgPth = ((VbxTextBox)CmpCtl).Text.Trim();
										if (GlobalConstants.ImgPth.Length > 0)
										{
											List<Control> childControlsList2 = new List<Control>();
											ControlArrays.GetNestedChildControls(FormX, childControlsList2);
											foreach(Control CmpPic in childControlsList2)
											{
												if (((CmpPic is VbxPictureBox)) && (((VbxPictureBox)CmpPic).DataField == ((VbxTextBox)CmpCtl).DataField))
												{
													ZalriRix.MasterBuilder.IO.FileIO.Fil_Lod_Img((VbxPictureBox)CmpPic, GlobalConstants.ImgPth, ThsFle);
													break;
												}
											}
											childControlsList2.Clear();
										} 
										break;
								}
							}
						}
					}
					if (CmpCtl is WpfTextBox)
					{
						((WpfTextBox)CmpCtl).Text = MBString.Str_Nxt_Str(1, ref PstTxt, "\t");
					}
					if (CmpCtl is VbxComboBox)
					{
						ListBoxManager.Lst_Dft_Cmb(1, (VbxComboBox)CmpCtl, MBString.Str_Nxt_Str(1, ref PstTxt, "\t"));
					}
					if (CmpCtl is VbxCheckBox)
					{
						((VbxCheckBox)CmpCtl).Checked = System.Convert.ToBoolean(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref PstTxt, "\t")));
					}
					if (CmpCtl is MBGrid)
					{
						MBGrid tmpGrd = (MBGrid)CmpCtl;
						// Grid tokens come in triples of row, column and text until "EndGrid".
						// When the row equals the current row count, a row is added and column 0
						// gets its row number. Example: a grid with only its header row gets row 1
						// when it reads "1".
						while(PstTxt.Length > 0)
						{
							TmpStr = MBString.Str_Nxt_Str(1, ref PstTxt, "\t");
							if (TmpStr == "EndGrid")
							{
								break;
							}
							GrdNum = (int)MBString.Str_Num_Val(TmpStr);
							if (GrdNum == tmpGrd.Rows)
							{
								tmpGrd.Rows = tmpGrd.Rows + 1;
								tmpGrd.set_TextMatrix(GrdNum, 0, Convert.ToString(GrdNum));
							}
							GrdCol = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref PstTxt, "\t"));
							tmpGrd.set_TextMatrix(GrdNum, GrdCol, MBString.Str_Nxt_Str(1, ref PstTxt, "\t"));
						};
						tmpGrd.set_ColAlignment(0, 0);
						// Hands the grid's text back to the caller through EntDta. The overload
						// without EntDta discards it.
						EntDta = tmpGrd.CtlText;
					}
				}
			};
			childControlsList.Clear();
			Frm_Nxt_Tab(FormX);
			Changes = -1;
		}
		/// <summary>
		/// Only for a field whose DataField ends in "cstcde". Scans for the jobnum and phsnum
		/// fields and returns their numeric values as "job_phase", for example "12_3". It stops
		/// once both are found. A missing field leaves its side empty, as in "12_".
		/// </summary>
		internal static string FindJobAndPhase(Form FormX, VbxTextBox textX)
		{
			if (!textX.DataField.EndsWith("cstcde"))
			{
				return string.Empty;
			}
			string job = string.Empty;
			string phase = string.Empty;
			List<Control> childControlsList = new List<Control>();
			ControlArrays.GetNestedChildControls(FormX, childControlsList);
			foreach(Control CmpPic in childControlsList)
			{
				{
					if (CmpPic is VbxTextBox)
					{
						VbxTextBox tb = (VbxTextBox)CmpPic;
						if (tb.DataField.EndsWith("jobnum"))
						{
							job = MBString.Str_Num_Val(tb.Text).ToString();
						}
						if (tb.DataField.EndsWith("phsnum"))
						{
							phase = MBString.Str_Num_Val(tb.Text).ToString();
						}
					}
					if (!string.IsNullOrEmpty(job) && !string.IsNullOrEmpty(phase))
					{
						break;
					}
				}
			};
			return job + "_" + phase;
		}
		public static void Frm_Pst_Txt(string ThsFle, ref int Changes, Form FormX, string PstTxt)
		{
			string EntDta = string.Empty;
			Frm_Pst_Txt(ThsFle, ref Changes, FormX, PstTxt, ref EntDta);
		}
		/// <summary>
		/// Every visited control appends one tab-terminated token. A grid instead appends row,
		/// column and text triples followed by "EndGrid", which Frm_Pst_Txt reads back.
		/// </summary>
		public static string Frm_Cpy_Txt(Form FormX)
		{
			StringBuilder TxtStr = new StringBuilder();
			TxtStr.Append(string.Empty);
			int CmpNum = 0;
			List<Control> childControlsList = new List<Control>();
			ControlArrays.GetNestedChildControls(FormX, childControlsList);
			foreach(Control CmpCtl in childControlsList)
			{
				{
					if (CmpCtl is VbxTextBox)
					{
						if (CmpCtl.Name.ToUpper() != "TEXT2" && CmpCtl.Name.ToUpper() != "TEXT3" && CmpCtl.Name.ToUpper() != "TEXT4" && CmpCtl.Name.ToUpper() != "TEXT5")
						{
							TxtStr.Append(CmpCtl.Text + "\t");
						}
					}
					if (CmpCtl is WpfTextBox)
					{
						TxtStr.Append(CmpCtl.Text + "\t");
					}
					if (CmpCtl is VbxComboBox)
					{
						TxtStr.Append(ListBoxManager.Lst_Cmb_Val((VbxComboBox)CmpCtl).ToString() + "\t");
					}
					if (CmpCtl is VbxCheckBox)
					{
						TxtStr.Append(Convert.ToInt32(((VbxCheckBox)CmpCtl).CheckState).ToString() + "\t");
					}
					if (CmpCtl is MBGrid)
					{
						MBGrid tmpGrd = (MBGrid)CmpCtl;
						if (tmpGrd != null)
						{
							int ColNum = 0;
							string tgTag = "";
							string tblNme = "";
							// When the Tag is longer than six characters, its first six form a
							// table name. Str_Ins_Col on the comma-separated tag for that table's
							// _idnum entry then replaces the column limit. Otherwise all columns
							// are copied.
							tgTag = tmpGrd.Tag == null ? null : tmpGrd.Tag.ToString();
							ColNum = tmpGrd.Cols;
							if ((tgTag != null))
							{
								if (tgTag.Length > 6)
								{
									tblNme = tgTag.Substring(0, 6);
									ColNum = MBString.Str_Ins_Col(tgTag, tblNme + "._idnum", ",");
								}
							}
							// Row 0 and column 0 are left out. Paste rebuilds column 0 with row
							// numbers as it adds rows.
							for (int GrdNum = 1; GrdNum <= tmpGrd.Rows - 1; GrdNum++)
							{
								for (int GrdCol = 1; GrdCol <= ColNum - 1; GrdCol++)
								{
									TxtStr.Append(GrdNum.ToString() + "\t" + GrdCol.ToString() + "\t" + tmpGrd.get_TextMatrix(GrdNum, GrdCol) + "\t");
								}
							}
							TxtStr.Append("EndGrid" + "\t");
						}
					}
					CmpNum = CmpNum + 1;
				}
			};
			childControlsList.Clear();
			return TxtStr.ToString();
		}
		/// <summary>
		/// Returns the first space-separated word of the trimmed text, as split by Str_Nxt_Str.
		/// </summary>
		public static string Frm_Fst_Str(Control TextX)
		{
			string TxtStg = TextX.Text.Trim();
			return MBString.Str_Nxt_Str(1, ref TxtStg, " ");
		}
		/// <summary>
		/// A disabled control beeps and moves on with Tab. For a text box, a nonzero Frm_Vfy_Rel
		/// result ends the call before any list is shown. Fields without a quick list get F5
		/// instead.
		/// </summary>
		public static void Frm_Wnd_Clk(Control TextX, ref int Changes, string ChkDta, string VfyDta, string VfyNdt)
		{
			string RelFld = "";
			if (TextX.Enabled)
			{
				if (TextX is VbxTextBox)
				{
					if (Frm_Vfy_Rel((VbxTextBox)TextX, ChkDta, VfyDta, VfyNdt) != 0)
					{
						return ;
					}
				}
				string fldNme = TypeResolver.GetControlDataField(TextX);
				MiddleMan.FldPrp fldPrp = MiddleMan.Dbs_Get_Prp_New(fldNme);
				if (fldPrp.QwkLst != 0)
				{
					// A field colored like its form is treated as not editable, so no quick list
					// opens.
					if (TextX.BackColor == TextX.FindForm().BackColor)
					{
						return ;
					}
					RelFld = fldNme;
					// The quick list receives the field name and the current text, separated by a
					// tab. It leaves the chosen value in DlgTxt, or an empty string when nothing
					// was chosen.
					GlobalConstants.DlgTxt = RelFld + "\t" + TextX.Text;
					Frm_Set_Fcs(TextX);
					// A locked list blocks adding and deleting for non-supervisors. The buttons
					// are reset on every call because QuickList.DefInstance keeps its state
					// between uses.
					if (fldPrp.LckLst != 0 && Security.IsCurrentUserSupervisor == false)
					{
						QuickList.DefInstance.btnAdd.Enabled = false;
						QuickList.DefInstance.btnDelete.Enabled = false;
					}
					else
					{
						QuickList.DefInstance.btnAdd.Enabled = true;
						QuickList.DefInstance.btnDelete.Enabled = true;
					}
					Frm_Shw_Frm(QuickList.DefInstance, 1);
					Frm_Set_Fcs(TextX);
					Application.DoEvents();
					if (GlobalConstants.DlgTxt.Length > 0)
					{
						if (TextX.BackColor != TextX.FindForm().BackColor)
						{
							Changes = -1;
						}
						// The chosen value is written back and Enter is sent, so the field's own
						// key handling processes it. DoEvents lets those keystrokes run before the
						// method returns.
						TextX.Text = GlobalConstants.DlgTxt;
						SendKeys.Send("{ENTER}");
						Application.DoEvents();
					}
				}
				else
				{
					Frm_Set_Fcs(TextX);
					SendKeys.Send("{F5}");
					return ;
				}
			}
			else
			{
				System.Media.SystemSounds.Beep.Play();
				SendKeys.Send("{TAB}");
			}
		}
		/// <summary>
		/// The shorter overloads pass empty strings for the omitted checks.
		/// </summary>
		public static void Frm_Wnd_Clk(Control TextX, ref int Changes, string ChkDta, string VfyDta)
		{
			Frm_Wnd_Clk(TextX, ref Changes, ChkDta, VfyDta, string.Empty);
		}
		public static void Frm_Wnd_Clk(Control TextX, ref int Changes, string ChkDta)
		{
			Frm_Wnd_Clk(TextX, ref Changes, ChkDta, string.Empty, string.Empty);
		}
		public static void Frm_Wnd_Clk(Control TextX, ref int Changes)
		{
			Frm_Wnd_Clk(TextX, ref Changes, string.Empty, string.Empty, string.Empty);
		}
	}
}
