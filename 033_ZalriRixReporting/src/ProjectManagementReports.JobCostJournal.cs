/*
 * Builds the printed lines of a job cost journal from a list of cost rows, keeping running amount
 * and hour totals at cost code, phase and grand levels. Fnd_Dsc copies a row's transaction fields
 * into the St print slots and sets a default description. Fnd_Vnd looks up a vendor, employee or
 * equipment name and may replace that description. Prt_Rcd prints the detail line, adds the row
 * into the totals, and loads the next row into CstDta. PrnPhsTtl prints the phase subtotal, adds
 * an over-budget line when limits are exceeded, then clears the phase accumulators.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.BusinessObjects;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;

namespace ZalriRix.Reporting
{
    /// <summary>
    /// Reports Management Class File
    /// </summary>
    public partial class ProjectManagementReports
    {
        #region private interface

        /// <summary>
        /// Prints a subtotal line.
        /// </summary>
        /// <param name="connection">Database connection</param>
        /// <param name="LstPhs">Last phase number</param>
        /// <param name="PhsTtl">Subtotal amount</param>
        /// <param name="PhsHrs">Subtotal hours</param>
        /// <param name="St">String arrary</param>
        /// <param name="RptLns">Report lines</param>
        /// <param name="DtlTxt">Print detail</param>
        /// <param name="TxtHgt">text height</param>
        /// <param name="RptHdr">Report header</param>
        /// <param name="PbgTtl">Budget amount</param>
        /// <param name="PbgHrs">Budget hours</param>
        /// <param name="PhsHrsFormula">Edit formula for actual hours</param>
        /// <param name="PbgHrsFormula">Edit formula for budgeted hours</param>
        /// <param name="PbgTtlFormula">Edit formula for budgeted amount</param>
        private static void Job_Cost_Journal_PrnPhsTtl(Connection connection, decimal LstPhs,
                            ref decimal PhsTtl, ref decimal PhsHrs, ref string[] St,
                            ref string[] RptLns, ref string DtlTxt, ref int TxtHgt,
                            ref string RptHdr,
                            decimal PbgTtl, decimal PbgHrs,
                            ref string PhsHrsFormula, ref string PbgHrsFormula,
                            ref string PbgTtlFormula)
        {
            // A last phase of -1 is taken as nothing to total, so nothing prints and the
            // accumulators and formula are left untouched.
            if (LstPhs == -1)
            {
                return;
            }
            // A phase with zero amount and zero hours prints nothing and returns before the reset
            // below; both totals are already zero in that case.
            if (PhsTtl == 0 && PhsHrs == 0)
            {
                return;
            }

            // Slots 1 and 2 hold the hours and amount for the subtotal layout in RptLns[9],
            // matching the order of the two field names passed below.
            St[1] = StringUtilities.MBString.Str_Fmt_Num(PhsHrs);
            St[2] = StringUtilities.MBString.Str_Fmt_Num(PhsTtl);
            // The edit formula pairs the hours field name with the accumulated phase hours
            // formula, joined by CHR164.
            string ReportEditFormula = "jobcst*ttlhrs" + GlobalValues.CHR164 + PhsHrsFormula;
            ReportUtilities.Rpt_Usg_Str(connection, "jobcst*ttlhrs,jobcst.cstamt", RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr, 
                "jobcst*ttlhrs,jobcst.cstamt", ReportEditFormula, PageObject.eRowType.PhaseTotal);

            // set report guid formula. The hours field GUID comes first, then the amount field GUID.
            string fieldGUIDs = ReportUtilities.GetLastReportGUIDs(2);
            // These stay empty when GetLastReportGUIDs returns nothing, and the overage formula
            // below is then built with empty references.
            string ttlHrsGUID = string.Empty;
            string cstAmtGUID = string.Empty;
            if (fieldGUIDs.Length > 0)
            {
                // Str_Nxt_Stx takes the GUIDs off the front of the comma list in turn: hours
                // first, then amount.
                ttlHrsGUID = StringUtilities.MBString.Str_Nxt_Stx(ref fieldGUIDs, ",");
                cstAmtGUID = StringUtilities.MBString.Str_Nxt_Stx(ref fieldGUIDs, ",");
            }

            // The overage line prints only when the amount, the hours, or both exceed budget.
            // Example: 120 hours against 100 budgeted and 900 against 1000 budgeted puts the
            // formatted 20 in slot 1 and leaves slot 2 empty.
            if (PhsTtl > PbgTtl || PhsHrs > PbgHrs)
            {
                // A fresh 11-slot array drops the subtotal values, so only the over-budget figures
                // print. St is by ref, so the caller's array is replaced as well.
                St = new string[11];
                //Subtotal amount Hours over budget Dollars over budget
                if (PhsHrs > PbgHrs)
                {
                    St[1] = StringUtilities.MBString.Str_Fmt_Num(PhsHrs - PbgHrs);
                }

                if (PhsTtl > PbgTtl)
                {
                    St[2] = StringUtilities.MBString.Str_Fmt_Num(PhsTtl - PbgTtl);
                }

                // The hours entry references the printed subtotal field by its GUID wrapped in
                // CHR167: IF actual > budget formula, actual minus budget, else 0. This mirrors
                // the St[1] calculation so an edited report gives the same figure.
                ReportEditFormula = "jobcst*ttlhrs" + GlobalValues.CHR164 + 
                    "IF(" + GlobalValues.CHR167 + ttlHrsGUID + GlobalValues.CHR167 + ">(" + PbgHrsFormula + ")," +
                            GlobalValues.CHR167 + ttlHrsGUID + GlobalValues.CHR167 + "-(" + PbgHrsFormula + "), 0)";
                // CHR177 separates the per-field entries; the amount entry uses the same IF
                // pattern against the budgeted amount formula.
                ReportEditFormula = ReportEditFormula +
                           GlobalValues.CHR177 +
                           "jobcst.cstamt" + GlobalValues.CHR164 +
                           "IF("+ GlobalValues.CHR167 + cstAmtGUID + GlobalValues.CHR167 + ">(" + PbgTtlFormula + ")," +
                            GlobalValues.CHR167 + cstAmtGUID + GlobalValues.CHR167 + "-(" + PbgTtlFormula + "), 0)";
                // The overage line uses layout RptLns[7] and is written without a row type, unlike
                // the subtotal line.
                ReportUtilities.Rpt_Usg_Str(connection, "jobcst*ttlhrs,jobcst.cstamt", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr, 
                    "jobcst*ttlhrs,jobcst.cstamt", ReportEditFormula);
            }

            // Zeroing here starts the next phase from nothing. PbgHrsFormula and PbgTtlFormula are
            // not cleared by this method.
            PhsTtl = 0;
            PhsHrs = 0;
            PhsHrsFormula = string.Empty;
        }

        /// <summary>
        /// Find name of vendor or employee and job.
        /// </summary>
        /// <param name="Cnm">Vendor or employee name</param>
        /// <param name="Cnn">Vendor name</param>
        /// <param name="CstDta">Cost data array</param>
        /// <param name="PayTyp">Pay types</param>
        /// <param name="Dsc">Description</param>
        /// <param name="systemPayTypes">System pay type by pay type number</param>
        /// <param name="connection">Database connection</param>
        private static void Job_Cost_Journal_Fnd_Vnd(Connection connection, ref string Cnm, ref string Cnn, ref string[] CstDta, ref string[] PayTyp, ref string Dsc, Dictionary<int, int> systemPayTypes)
        {
            decimal Num11 = 0;
            string Str32 = string.Empty;
            decimal Num13 = 0;

            // Clearing both means a row with no vendor, employee or equipment leaves them empty,
            // and Prt_Rcd then prints a blank name slot.
            Cnm = "";
            Cnn = "";

            decimal Num7 = StringUtilities.MBString.Str_Num_Val(CstDta[7]);
            int Num11Fld = (int)StringUtilities.MBString.Str_Num_Val(CstDta[11]);
            int SystemPayTypeId = 0;
            // When the pay type number is not in the map, SystemPayTypeId stays 0. That matches no
            // case in the employee switch, so Dsc keeps its earlier value.
            systemPayTypes.TryGetValue(Num11Fld, out SystemPayTypeId);

            // A vendor number in field 7 takes precedence over employee and equipment, and the
            // description is left unchanged.
            if (Num7 > 0)
            {
                Cnn = Num7.ToString();
                Cnm = MiddleMan.GetField(connection, "actpay", "vndnme", Num7.ToString(), "recnum");

                return;
            }

            string Str12 = "#,####.##";
            string tmpStr0 = string.Empty;
            // The quantity from field 12 is formatted with the "#,####.##" mask for use as a
            // description prefix.
            tmpStr0 = ReportUtilities.FUsing(StringUtilities.MBString.Str_Num_Val(CstDta[12]).ToString(), ref Str12);

            Num11 = StringUtilities.MBString.Str_Num_Val(CstDta[13]);
            if (Num11 > 0)
            {
                Str32 = MiddleMan.GetField(connection, "employ", "fstnme,midini,lstnme", Num11.ToString(), "recnum");
                // The employee lookup returns tab-separated first name, middle initial and last
                // name. The three by-ref Str_Nxt_Str calls read them in order and join them with
                // spaces.
                Cnm = StringUtilities.MBString.Str_Nxt_Str(1, ref Str32, "\t") + " " + StringUtilities.MBString.Str_Nxt_Str(1, ref Str32, "\t") + " " + StringUtilities.MBString.Str_Nxt_Str(1, ref Str32, "\t");
                Cnn = Num11.ToString();
                switch (SystemPayTypeId)
                {
                    // Mapped system pay types 1 to 6 describe hours: the formatted quantity, the
                    // pay type name, then "Hrs". PayTyp must have an entry at that index.
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                        Dsc = tmpStr0 + " " + PayTyp[SystemPayTypeId] + " Hrs";
                        break;
                    // Types 7 to 9 use the pay type name alone. Any other value keeps the
                    // description set by Fnd_Dsc.
                    case 7:
                    case 8:
                    case 9:
                        Dsc = PayTyp[SystemPayTypeId];
                        break;
                }

                return;
            }

            // The equipment number comes from field 8 and is reached only when both vendor and
            // employee numbers are zero or less.
            Num13 = StringUtilities.MBString.Str_Num_Val(CstDta[8]);
            if (Num13 > 0)
            {
                // For equipment, the raw field 11 value chooses operated, standby or idle, not the
                // mapped system pay type. Values outside 1 to 3 keep the existing description.
                switch (Num11Fld)
                {
                    case 1:
                        Dsc = tmpStr0 + " Operated Hrs";
                        break;
                    case 2:
                        Dsc = tmpStr0 + " Standby Hrs";
                        break;
                    case 3:
                        Dsc = tmpStr0 + " Idle Hrs";
                        break;
                }

                Cnn = Num13.ToString();
                Cnm = MiddleMan.GetField(connection, "eqpmnt", "eqpnme", Num13.ToString(), "recnum");

                return;
            }
        }

        /// <summary>
        /// Write out a data record line to the report.
        /// </summary>
        /// <param name="connection">Database connection</param>
        /// <param name="St">String array</param>
        /// <param name="Dsc">Description</param>
        /// <param name="Cnn">Name number</param>
        /// <param name="Cnm">Name</param>
        /// <param name="CstDta">Cost data array</param>
        /// <param name="CdeTtl">Cost Code Total</param>
        /// <param name="PhsTtl">Phase total</param>
        /// <param name="GrdTtl">Grand total</param>
        /// <param name="CdeHrs">Cost Code hours</param>
        /// <param name="PhsHrs">Phase hours</param>
        /// <param name="GrdHrs">Grand hours</param>
        /// <param name="RptLns">Report Lines</param>
        /// <param name="DtlTxt">Print detail</param>
        /// <param name="TxtHgt">Text Height</param>
        /// <param name="RptHdr">Report Header</param>
        /// <param name="RptCk2">Include action notes</param>
        /// <param name="costRows">Cost rows</param>
        /// <param name="Cde">Current cost code number</param>
        /// <param name="costRowCount">Current cost row</param>
        /// <param name="systemPayTypes">System pay type by pay type number</param>
        private static void Job_Cost_Journal_Prt_Rcd(Connection connection, ref string[] St, string Dsc, string Cnn, string Cnm, ref string[] CstDta, ref decimal CdeTtl,
                                ref decimal PhsTtl, ref decimal GrdTtl, ref decimal CdeHrs, ref decimal PhsHrs,
                                ref decimal GrdHrs, ref string[] RptLns, ref string DtlTxt, ref int TxtHgt,
                                ref string RptHdr, int RptCk2,
                                List<string> costRows, ref decimal Cde, ref int costRowCount, Dictionary<int, int> systemPayTypes)
        {
            // Slots 4 to 7 fill the description, name, cost type and amount columns of RptLns[3];
            // slots 1 to 3 were set earlier by Fnd_Dsc.
            St[4] = Dsc;
            if (Cnn != "" && Cnm != "")
            {
                // For example, number 42 and name N print as "42 - N". If either part is empty,
                // the slot is blank.
                St[5] = Cnn + " - " + Cnm;
            }
            else
            {
                St[5] = "";
            }
            St[6] = CstDta[9];
            St[7] = StringUtilities.MBString.Str_Fmt_Num(StringUtilities.MBString.Str_Num_Val(CstDta[10]));
            // The row amount is added to all three levels together, so cost code, phase and grand
            // totals stay in step.
            CdeTtl = CdeTtl + StringUtilities.MBString.Str_Num_Val(CstDta[10]);
            PhsTtl = PhsTtl + StringUtilities.MBString.Str_Num_Val(CstDta[10]);
            GrdTtl = GrdTtl + StringUtilities.MBString.Str_Num_Val(CstDta[10]);

            int Num11 = (int)StringUtilities.MBString.Str_Num_Val(CstDta[11]);
            int SystemPayTypeId = 0;
            systemPayTypes.TryGetValue(Num11, out SystemPayTypeId);
            // Hours accumulate only for cost type 2 rows whose mapped system pay type is below 7.
            // Unmapped pay types map to 0 and therefore count, while types 7 to 9 do not.
            if (StringUtilities.MBString.Str_Num_Val(CstDta[9]) == 2 && SystemPayTypeId < 7)
            {
                CdeHrs = CdeHrs + StringUtilities.MBString.Str_Num_Val(CstDta[12]);
                PhsHrs = PhsHrs + StringUtilities.MBString.Str_Num_Val(CstDta[12]);
                GrdHrs = GrdHrs + StringUtilities.MBString.Str_Num_Val(CstDta[12]);
            }

            ReportUtilities.Rpt_Usg_Str(connection, "jobcst.recnum,jobcst.trnnum,jobcst.trndte,jobcst.dscrpt,jobcst*veenum,jobcst.csttyp,jobcst.cstamt", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
            // A notes line prints only when RptCk2 is 1 and field 14 holds text. Reusing slot 1 is
            // harmless because the next row's Fnd_Dsc overwrites it.
            if (RptCk2 == 1)
            {
                St[1] = CstDta[14];
                if (St[1].Length > 0)
                {
                    ReportUtilities.Rpt_Usg_Str(connection, "jobcst.ntetxt", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                }
            }

            // The row cursor advances. Past the last row, Cde becomes -1 and CstDta keeps the row
            // just printed.
            costRowCount = costRowCount + 1;
            if (costRowCount == costRows.Count)
            {
                Cde = -1;
                return;
            }
            CstDta = StringUtilities.MBString.ConvertToStringArray(costRows[costRowCount]);

            // Cde receives the next row's cost code from field 6 after CstDta is reloaded from
            // costRows.
            Cde = StringUtilities.MBString.Str_Num_Val(CstDta[6]);
            return;
        }

        /// <summary>
        /// Determine the description.
        /// </summary>
        /// <param name="St">String array</param>
        /// <param name="CstDta">Cost data array</param>
        /// <param name="Dsc">Description</param>
        private static void Job_Cost_Journal_Fnd_Dsc(ref string[] St, ref string[] CstDta, ref string Dsc)
        {
            // Fields 1, 3 and 4 of the row fill the first three print slots.
            St[1] = CstDta[1];
            St[2] = CstDta[3];
            St[3] = CstDta[4];
            Dsc = "";
            // Field 5 is the default description, which Fnd_Vnd may replace for employee or
            // equipment rows.
            Dsc = CstDta[5];
        }

        #endregion
    }
}
