/*
 * Static helpers for combo boxes whose items begin with a numeric code, optionally followed by a
 * space and text. They open a table editor and refresh the list, read the selected code, select an
 * item by code or by text, and mark items as unavailable. Availability is stored in item data,
 * where a nonzero value marks an item and a '*' in its text shows it; Lst_Set_Itm sets these marks
 * and Lst_Vld_Itm rejects a marked selection. PopulateTableList fills a table picker from
 * MiddleMan.fieldProps, filtered through GateKeeper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using NorveTor.ORM.BusinessDate;
using S100CSQL = NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.SharedWithWebApi.Controllers;
using ZalriRix.SharedWithWebApi.Models.GetDataAPI;

namespace ZalriRix.MasterBuilder.UIManagement
{
    internal class ListBoxManager
    {
        /// <summary>
        /// The grid form's query, title and edit mode are placed in GlobalConstants before the form
        /// is shown, and the combo is reloaded from the table afterwards so it reflects any edits.
        /// </summary>
        public static void Lst_Edt_Lst(ref VbxComboBox ComboX, string TblNme, string WndTtl)
        {
            string TmpStr = string.Empty;

            TmpStr = MiddleMan.GetFieldList(TblNme);

            GlobalConstants.DlgTxt = "Select " + TmpStr + " From " + TblNme + " Order By Recnum";
            GlobalConstants.DlgTtl = WndTtl;
            GlobalConstants.DlgEdt = -1;
            GlobalConstants.DlgRtn = "";

            // For csttyp the query is replaced by one listing only records with recnum above 5.
            if (TblNme.ToLower() == "csttyp")
            {
                GlobalConstants.DlgTxt = "Select csttyp.recnum, csttyp.typnme from csttyp where csttyp.recnum > 5";
            }

            FormManager.Frm_Shw_Frm(null, 1, "GridForm");
            DBFunctions.Dbs_Tbl_Cmb(TblNme, ref ComboX);
            if (ComboX.Enabled)
                FormManager.Frm_Set_Fcs(ComboX);
        }

        /// <summary>
        /// Returns 0 when nothing is selected. For most combos it returns the leading code of the
        /// selected item, so "12 Net 30" gives Str_Num_Val("12"); for cmpany.acapoc it returns the
        /// selected index instead.
        /// </summary>
        public static long Lst_Cmb_Val(VbxComboBox ComboX)
        {
            long LstCmb = 0;
            int PrnPos = 0;
            string Temp = string.Empty;

            if (Convert.ToDouble(ComboX.SelectedIndex) > -1)
            {
                if (IsListByIndexValue(ComboX.DataField))
                {
                    LstCmb = ComboX.SelectedIndex;
                }
                else
                {
                    Temp = Convert.ToString(ComboX.Items[ComboX.SelectedIndex]).Trim();
                    // PrnPos is the 1-based position of the first space, so 0 means the item has
                    // no space and the whole text is the code.
                    PrnPos = Temp.IndexOf(' ') + 1;
                    if (PrnPos > 0)
                    {
                        LstCmb = (long)MBString.Str_Num_Val(Temp.Substring(0, Math.Min(Temp.Length, PrnPos - 1)));
                    }
                    else
                    {
                        LstCmb = (long)MBString.Str_Num_Val(Temp);
                    }
                }
            }

            return LstCmb;
        }

        public static bool IsListByIndexValue(string datafield)
        {
            bool isListByIndex = false;

            string datafieldLower = datafield.ToLower();

            if (datafieldLower == "cmpany.acapoc")
            {
                isListByIndex = true;
            }

            return isListByIndex;
        }

        public static void Lst_Dft_Cmb(int Opr, ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox ComboX, string Dft)
        {
            Lst_Dft_Cmb(Opr, ComboX, Dft, false);
        }

        /// <summary>
        /// With Opr 1 the item whose leading code equals Dft's numeric value is selected; with Opr
        /// 2 the item whose text equals Dft, ignoring case, is selected. Other Opr values leave the
        /// selection unchanged. An empty list always ends with no selection.
        /// </summary>
        public static void Lst_Dft_Cmb(int Opr, ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox ComboX, string Dft, bool setToFirstItem)
        {
            int LstCmx = 0;
            int PrnPos = 0;
            string DsrLst = string.Empty;
            double ItmPos = 0;

            if (ComboX.Items.Count > 0)
            {
                ItmPos = (double)MBString.Str_Num_Val(Dft);

                switch (Opr)
                {
                    case 1:
                        for (int i = 0; i <= ComboX.Items.Count - 1; i++)
                        {
                            DsrLst = ComboX.Items[i].ToString().Trim();
                            PrnPos = DsrLst.IndexOf(' ') + 1;
                            if (PrnPos > 0)
                            {
                                // This compares the text up to and including the first space
                                // against the numeric value of Dft.
                                if ((double)MBString.Str_Num_Val(DsrLst.Substring(0, Math.Min(DsrLst.Length, PrnPos))) == ItmPos)
                                {
                                    ComboX.SelectedIndex = i;
                                    LstCmx = -1;
                                    break;
                                }
                            }
                            else if ((double)MBString.Str_Num_Val(DsrLst) == ItmPos)
                            {
                                ComboX.SelectedIndex = i;
                                LstCmx = -1;
                                break;
                            }
                        }
                        // LstCmx is 0 until a match sets it to -1; ~0 is -1 and ~(-1) is 0, so
                        // this block runs only when no item matched. It then selects the first
                        // item or none, depending on setToFirstItem.
                        if (~LstCmx != 0)
                        {
                            if (setToFirstItem)
                            {
                                ComboX.SelectedIndex = 0;
                            }
                            else
                            {
                                ComboX.SelectedIndex = -1;
                            }
                        }
                        break;

                    // Search for exact string value
                    case 2:
                        for (int j = 0; j <= ComboX.Items.Count - 1; j++)
                        {
                            if (System.Convert.ToString(ComboX.Items[j]).ToUpper() == Dft.ToUpper())
                            {
                                ComboX.SelectedIndex = j;
                                LstCmx = -1;
                                break;
                            }
                        }
                        if (~LstCmx != 0)
                        {
                            if (setToFirstItem)
                            {
                                ComboX.SelectedIndex = 0;
                            }
                            else
                            {
                                ComboX.SelectedIndex = -1;
                            }
                        }
                        break;
                }
            }
            else
            {
                ComboX.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// The match is exact and case-sensitive; if no item matches, the current selection is
        /// kept.
        /// </summary>
        public static void Lst_Set_Itm(ref ComboBox ComboX, string text)
        {
            for (int i = 0; i < ComboX.Items.Count; i++)
            {
                if (ComboX.Items[i].ToString() == text)
                {
                    ComboX.SelectedIndex = i;

                    return;
                }
            }
        }

        /// <summary>
        /// First clears every existing mark: a nonzero item-data value is reset to 0 and the first
        /// '*' in that item's text becomes '-'. LstStr is then read as comma-separated 1-based
        /// positions, and each listed item gets item data -1 with its first '-' turned into '*'.
        /// Example: "2,4" marks the items at indexes 1 and 3. The caller's LstStr is used up by the
        /// loop.
        /// </summary>
        public static void Lst_Set_Itm(VbxComboBox ComboX, ref string LstStr)
        {
            int LstCmx = 0;
            string TmpLst = string.Empty;

            for (int LstCmb = 0; LstCmb <= (int)(Convert.ToDouble(ComboX.Items.Count) - 1); LstCmb++)
            {
                if (Convert.ToBoolean(ComboX.GetItemData(LstCmb)))
                {
                    TmpLst = Convert.ToString(ComboX.Items[LstCmb]);
                    if (TmpLst.IndexOf('*') > -1)
                        ComboX.Items[LstCmb] = TmpLst.Substring(0, Math.Min(TmpLst.Length, TmpLst.IndexOf('*'))) + "-" + TmpLst.Substring(TmpLst.IndexOf('*') + 1);
                    ComboX.SetItemData(LstCmb, 0);
                }
            }

            while (LstStr.Length > 0)
            {
                LstCmx = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref LstStr, ","));
                ComboX.SetItemData(LstCmx - 1, -1);
                TmpLst = Convert.ToString(ComboX.Items[LstCmx - 1]);
                if (TmpLst.IndexOf('-') > -1)
                {
                    ComboX.Items[LstCmx - 1] = TmpLst.Substring(0, Math.Min(TmpLst.Length, TmpLst.IndexOf('-'))) + "*" + TmpLst.Substring(TmpLst.IndexOf('-') + 1);
                }
            }
        }

        public static void Lst_Vld_Itm(VbxComboBox ComboX, ref int LstItm)
        {
            // A marked selection is rejected and set back to LstItm, the last accepted index;
            // LstItm then holds whatever index remains selected.
            if (Convert.ToDouble(ComboX.SelectedIndex) >= 0)
            {
                if (Convert.ToBoolean(ComboX.GetItemData(ComboX.SelectedIndex)))
                {
                    MBMessageBox.mbMsgBox("Your selection is not valid. Items with * are not available.");
                    ComboX.SelectedIndex = LstItm;
                }
                LstItm = Convert.ToInt32(ComboX.SelectedIndex);
            }
        }

        /// <summary>
        /// Only tables with a description and ScnRel of -1 or more are listed, sorted by
        /// description ignoring case. Each must pass GateKeeper.GK_Lod_Obj with code 9, and a
        /// description already in the list is skipped. The combo is cleared but _tableData is not,
        /// so a table name already in the dictionary makes Add throw ArgumentException.
        /// </summary>
        public static void PopulateTableList(ComboBox cmbTables, ref Dictionary<string, string> _tableData)
        {
            string tables = string.Empty;

            cmbTables.Items.Clear();

            var fetch = from tableFields in MiddleMan.fieldProps
                        where tableFields.Value.TblDsc.Length > 0 && tableFields.Value.ScnRel > -1
                        orderby tableFields.Value.TblDsc.ToUpper()
                        select new { tableFields.Value.TblNme, tableFields.Value.TblDsc };

            foreach (var dataRow in fetch)
            {
                if (dataRow.TblDsc.Length > 0)
                {
                    // Selectively show files
                    if (GateKeeper.GK_Lod_Obj(9, dataRow.TblNme, 0, string.Empty) &&
                        !cmbTables.Items.Contains(dataRow.TblDsc))
                    {
                        cmbTables.Items.Add(dataRow.TblDsc);
                        _tableData.Add(dataRow.TblNme, dataRow.TblDsc);
                    }
                }
            }
        }
    }
}
