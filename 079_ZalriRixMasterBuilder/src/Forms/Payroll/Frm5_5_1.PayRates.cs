/*
 * Fills in default pay rates and workers' compensation codes on the payroll entry grid, and
 * handles the form's menu commands: help, exit, find, toggle settings and an equipment totals
 * summary. Both fill-in methods can act on the grid row being edited or on a row number passed in
 * (a daily field report import). In the edited-row case they go through Text2, Grid1.Col and
 * GridManager.Grd_Dft; in the import case they write straight into that row's cells. Rates and
 * codes are read from the employ, paygrp, cstcde and wkrcmp tables through MiddleMan.GetField,
 * which returns the fields as one tab-separated string. The two toggle menus save their checked
 * state to MscTbl, and SetPayRate reads Mnu_UseHighRate and Mnu_AutofillPayRates each time it
 * runs.
 */
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using System;
using System.Linq;
using System.Windows.Forms;

using Sage.Diagnostics;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Payroll {
    partial class Frm5_5_1 : VbxForm {
        #region "methods"
        /// <summary>
        /// Puts a default rate into column 12 for system pay types 1 to 6 and does nothing for any
        /// other value. Rate slot 1 serves types 1, 4, 5 and 6, slot 2 serves type 2 and slot 3
        /// serves type 3. With a positive importDailyFieldReportRow the rate is written into that
        /// row. Otherwise it goes to the current row through the editor or the cell, depending on
        /// Grid1.Col.
        /// </summary>
        private void SetPayRate(int systemPayType, int importDailyFieldReportRow = 0) {
            // An import row skips the check that the current row's column 1 (employee record
            // number) is positive. A row with no employee and no import row is left unchanged.
            if (MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1)) > 0 || importDailyFieldReportRow > 0) {
                decimal rowEmployeeRecordNumber = 0;
                int payTypeSystemPayType = systemPayType;
                // Every later read uses the import row when one is given, so the same logic can
                // fill rows that are not selected.
                if (importDailyFieldReportRow > 0) {
                    rowEmployeeRecordNumber = MBString.Str_Num_Val(Grid1.get_TextMatrix(importDailyFieldReportRow, 1));
                } else {
                    rowEmployeeRecordNumber = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1));
                }
                // Set rate
                switch (payTypeSystemPayType) {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6: {
                        // Column 11 holds the pay group record number. Zero means no pay group,
                        // and then only the employee's own rates are looked at.
                        decimal rowPayGroupRecordNumber = 0;
                        if (importDailyFieldReportRow > 0) {
                            rowPayGroupRecordNumber = MBString.Str_Num_Val(Grid1.get_TextMatrix(importDailyFieldReportRow, 11));
                        } else {
                            rowPayGroupRecordNumber = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 11));
                        }
                        // All six rates start at zero, so a record that is not found (GetField
                        // returns an empty string) leaves them at zero, and zero rates are never
                        // written.
                        decimal pgrp1 = 0, pgrp2 = 0, pgrp3 = 0;
                        decimal emr1 = 0, emr2 = 0, emr3 = 0;
                        using (var conn = DatabaseConnection.singleton.Database.CreateConnection()) {
                            // The three fields come back tab-separated in the order asked for.
                            // Each Str_Nxt_Str call takes the next field off dupValue through the
                            // ref argument, so the three calls must stay in this order.
                            string dupValue = MiddleMan.GetField(conn, "paygrp", "payrt1,payrt2,payrt3", rowPayGroupRecordNumber.ToString(), "recnum");
                            if (dupValue != "") {
                                pgrp1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref dupValue, "\t"));
                                pgrp2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref dupValue, "\t"));
                                pgrp3 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref dupValue, "\t"));
                            }
                            dupValue = MiddleMan.GetField(conn, "employ", "payrt1,payrt2,payrt3", rowEmployeeRecordNumber.ToString(), "recnum");
                            if (dupValue != "") {
                                emr1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref dupValue, "\t"));
                                emr2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref dupValue, "\t"));
                                emr3 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref dupValue, "\t"));
                            }
                        }
                        // When a pay group exists, the group rate and the employee rate are
                        // compared, and the Use High Rate menu changes which one wins.
                        if (rowPayGroupRecordNumber > 0) {
                            switch (payTypeSystemPayType) {
                                case 1:
                                case 4:
                                case 5:
                                case 6: {
                                    // Without Use High Rate, a positive group rate always wins and
                                    // the employee rate is used only when the group rate is zero.
                                    // With it, the group rate wins only when it is strictly above
                                    // the employee rate. Example: group 25 and employee 30 with
                                    // the menu checked fails both group tests, so 30 is used. With
                                    // the menu unchecked, 25 is used.
                                    if (pgrp1 > 0 && !Mnu_UseHighRate.Checked) {
                                        // Import rows get the value straight into column 12
                                        // without going through the editor.
                                        if (importDailyFieldReportRow > 0) {
                                            Grid1.set_TextMatrix(importDailyFieldReportRow, 12, MBString.Str_Fmt_Num(pgrp1, 4));
                                        } else {
                                            // On column 12 the value goes into the Text2 editor.
                                            // Grd_Dft is also called with it only when Autofill
                                            // Pay Rates is off, so that menu decides whether this
                                            // extra call happens.
                                            if (Grid1.Col == 12) {
                                                Text2.Text = MBString.Str_Fmt_Num(pgrp1, 4);
                                                if (!Mnu_AutofillPayRates.Checked) {
                                                    GridManager.Grd_Dft(3, Text2, Grid1, MBString.Str_Fmt_Num(pgrp1, 4));
                                                }
                                            } else if (Grid1.Col == 13) {
                                                // On column 13 the rate cell in column 12 is filled
                                                // directly, without touching the editor.
                                                Grid1.set_TextMatrix(Grid1.Row, 12, MBString.Str_Fmt_Num(pgrp1, 4));
                                            }
                                        }
                                    } else if (pgrp1 > emr1 && Mnu_UseHighRate.Checked) {
                                        if (importDailyFieldReportRow > 0) {
                                            Grid1.set_TextMatrix(importDailyFieldReportRow, 12, MBString.Str_Fmt_Num(pgrp1, 4));
                                        } else {
                                            if (Grid1.Col == 12) {
                                                Text2.Text = MBString.Str_Fmt_Num(pgrp1, 4);
                                                if (!Mnu_AutofillPayRates.Checked) {
                                                    GridManager.Grd_Dft(3, Text2, Grid1, MBString.Str_Fmt_Num(pgrp1, 4));
                                                }
                                            } else if (Grid1.Col == 13) {
                                                Grid1.set_TextMatrix(Grid1.Row, 12, MBString.Str_Fmt_Num(pgrp1, 4));
                                            }
                                        }
                                    } else if (emr1 > 0) {
                                        if (importDailyFieldReportRow > 0) {
                                            Grid1.set_TextMatrix(importDailyFieldReportRow, 12, MBString.Str_Fmt_Num(emr1, 4));
                                        } else {
                                            if (Grid1.Col == 12) {
                                                Text2.Text = MBString.Str_Fmt_Num(emr1, 4);
                                                if (!Mnu_AutofillPayRates.Checked) {
                                                    GridManager.Grd_Dft(3, Text2, Grid1, MBString.Str_Fmt_Num(emr1, 4));
                                                }
                                            } else if (Grid1.Col == 13) {
                                                Grid1.set_TextMatrix(Grid1.Row, 12, MBString.Str_Fmt_Num(emr1, 4));
                                            }
                                        }
                                    }
                                }
                                break;
                                case 2: {
                                    // Same cascade as rate slot 1, using group rate 2 against
                                    // employee rate 2.
                                    if (pgrp2 > 0 && !Mnu_UseHighRate.Checked) {
                                        if (importDailyFieldReportRow > 0) {
                                            Grid1.set_TextMatrix(importDailyFieldReportRow, 12, MBString.Str_Fmt_Num(pgrp2, 4));
                                        } else {
                                            if (Grid1.Col == 12) {
                                                Text2.Text = MBString.Str_Fmt_Num(pgrp2, 4);
                                                if (!Mnu_AutofillPayRates.Checked) {
                                                    GridManager.Grd_Dft(3, Text2, Grid1, MBString.Str_Fmt_Num(pgrp2, 4));
                                                }
                                            } else if (Grid1.Col == 13) {
                                                Grid1.set_TextMatrix(Grid1.Row, 12, MBString.Str_Fmt_Num(pgrp2, 4));
                                            }
                                        }
                                    } else if (pgrp2 > emr2 && Mnu_UseHighRate.Checked) {
                                        if (importDailyFieldReportRow > 0) {
                                            Grid1.set_TextMatrix(importDailyFieldReportRow, 12, MBString.Str_Fmt_Num(pgrp2, 4));
                                        } else {
                                            if (Grid1.Col == 12) {
                                                Text2.Text = MBString.Str_Fmt_Num(pgrp2, 4);
                                                if (!Mnu_AutofillPayRates.Checked) {
                                                    GridManager.Grd_Dft(3, Text2, Grid1, MBString.Str_Fmt_Num(pgrp2, 4));
                                                }
                                            } else if (Grid1.Col == 13) {
                                                Grid1.set_TextMatrix(Grid1.Row, 12, MBString.Str_Fmt_Num(pgrp2, 4));
                                            }
                                        }
                                    } else if (emr2 > 0) {
                                        if (importDailyFieldReportRow > 0) {
                                            Grid1.set_TextMatrix(importDailyFieldReportRow, 12, MBString.Str_Fmt_Num(emr2, 4));
                                        } else {
                                            if (Grid1.Col == 12) {
                                                Text2.Text = MBString.Str_Fmt_Num(emr2, 4);
                                                if (!Mnu_AutofillPayRates.Checked) {
                                                    GridManager.Grd_Dft(3, Text2, Grid1, MBString.Str_Fmt_Num(emr2, 4));
                                                }
                                            } else if (Grid1.Col == 13) {
                                                Grid1.set_TextMatrix(Grid1.Row, 12, MBString.Str_Fmt_Num(emr2, 4));
                                            }
                                        }
                                    }
                                }
                                break;
                                case 3: {
                                    // Same cascade again, using group rate 3 against employee rate
                                    // 3.
                                    if (pgrp3 > 0 && !Mnu_UseHighRate.Checked) {
                                        if (importDailyFieldReportRow > 0) {
                                            Grid1.set_TextMatrix(importDailyFieldReportRow, 12, MBString.Str_Fmt_Num(pgrp3, 4));
                                        } else {
                                            if (Grid1.Col == 12) {
                                                Text2.Text = MBString.Str_Fmt_Num(pgrp3, 4);
                                                if (!Mnu_AutofillPayRates.Checked) {
                                                    GridManager.Grd_Dft(3, Text2, Grid1, MBString.Str_Fmt_Num(pgrp3, 4));
                                                }
                                            } else if (Grid1.Col == 13) {
                                                Grid1.set_TextMatrix(Grid1.Row, 12, MBString.Str_Fmt_Num(pgrp3, 4));
                                            }
                                        }
                                    } else if (pgrp3 > emr3 && Mnu_UseHighRate.Checked) {
                                        if (importDailyFieldReportRow > 0) {
                                            Grid1.set_TextMatrix(importDailyFieldReportRow, 12, MBString.Str_Fmt_Num(pgrp3, 4));
                                        } else {
                                            if (Grid1.Col == 12) {
                                                Text2.Text = MBString.Str_Fmt_Num(pgrp3, 4);
                                                if (!Mnu_AutofillPayRates.Checked) {
                                                    GridManager.Grd_Dft(3, Text2, Grid1, MBString.Str_Fmt_Num(pgrp3, 4));
                                                }
                                            } else if (Grid1.Col == 13) {
                                                Grid1.set_TextMatrix(Grid1.Row, 12, MBString.Str_Fmt_Num(pgrp3, 4));
                                            }
                                        }
                                    } else if (emr3 > 0) {
                                        if (importDailyFieldReportRow > 0) {
                                            Grid1.set_TextMatrix(importDailyFieldReportRow, 12, MBString.Str_Fmt_Num(emr3, 4));
                                        } else {
                                            if (Grid1.Col == 12) {
                                                Text2.Text = MBString.Str_Fmt_Num(emr3, 4);
                                                if (!Mnu_AutofillPayRates.Checked) {
                                                    GridManager.Grd_Dft(3, Text2, Grid1, MBString.Str_Fmt_Num(emr3, 4));
                                                }
                                            } else if (Grid1.Col == 13) {
                                                Grid1.set_TextMatrix(Grid1.Row, 12, MBString.Str_Fmt_Num(emr3, 4));
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        } else {
                            // With no pay group, the employee's own rate for the matching slot is
                            // used, and only when it is positive. Use High Rate plays no part
                            // here.
                            switch (payTypeSystemPayType) {
                                case 1:
                                case 4:
                                case 5:
                                case 6: {
                                    if (emr1 > 0) {
                                        if (importDailyFieldReportRow > 0) {
                                            Grid1.set_TextMatrix(importDailyFieldReportRow, 12, MBString.Str_Fmt_Num(emr1, 4));
                                        } else {
                                            if (Grid1.Col == 12) {
                                                Text2.Text = MBString.Str_Fmt_Num(emr1, 4);
                                                if (!Mnu_AutofillPayRates.Checked) {
                                                    GridManager.Grd_Dft(3, Text2, Grid1, MBString.Str_Fmt_Num(emr1, 4));
                                                }
                                            } else if (Grid1.Col == 13) {
                                                Grid1.set_TextMatrix(Grid1.Row, 12, MBString.Str_Fmt_Num(emr1, 4));
                                            }
                                        }
                                    }
                                }
                                break;
                                case 2: {
                                    if (emr2 > 0) {
                                        if (importDailyFieldReportRow > 0) {
                                            Grid1.set_TextMatrix(importDailyFieldReportRow, 12, MBString.Str_Fmt_Num(emr2, 4));
                                        } else {
                                            if (Grid1.Col == 12) {
                                                Text2.Text = MBString.Str_Fmt_Num(emr2, 4);
                                                if (!Mnu_AutofillPayRates.Checked) {
                                                    GridManager.Grd_Dft(3, Text2, Grid1, MBString.Str_Fmt_Num(emr2, 4));
                                                }
                                            } else if (Grid1.Col == 13) {
                                                Grid1.set_TextMatrix(Grid1.Row, 12, MBString.Str_Fmt_Num(emr2, 4));
                                            }
                                        }
                                    }
                                }
                                break;
                                case 3: {
                                    if (emr3 > 0) {
                                        if (importDailyFieldReportRow > 0) {
                                            Grid1.set_TextMatrix(importDailyFieldReportRow, 12, MBString.Str_Fmt_Num(emr3, 4));
                                        } else {
                                            if (Grid1.Col == 12) {
                                                Text2.Text = MBString.Str_Fmt_Num(emr3, 4);
                                                if (!Mnu_AutofillPayRates.Checked) {
                                                    GridManager.Grd_Dft(3, Text2, Grid1, MBString.Str_Fmt_Num(emr3, 4));
                                                }
                                            } else if (Grid1.Col == 13) {
                                                Grid1.set_TextMatrix(Grid1.Row, 12, MBString.Str_Fmt_Num(emr3, 4));
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        }
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// Chooses a workers' compensation code description ("record - name") for column 16 of the
        /// current row or of importDailyFieldReportRow. If the employee is flagged to use their own
        /// code (empcmp = 1), that code is applied right away. Otherwise the cost code in column 9
        /// supplies the code, and it switches to an alternate code when the row's wage is above the
        /// cost code's maximum. The employee's own code is the fallback when the cost code gives
        /// nothing.
        /// </summary>
        private void SetCompCode(int importDailyFieldReportRow = 0) {
            decimal sct = 0, emp = 0;
            string tmpWc1 = string.Empty;
            int wisemp = 0;
            decimal pgrp1 = 0;
            int tmpIdx = 0;
            // Indexes 1 to 3 hold the employee (iso) and pay group (ipcg) rate slots. Index 0 is
            // not used.
            decimal[] iso = new decimal[4];
            decimal[] ipcg = new decimal[4];
            string tmpwc2 = string.Empty;
            // Column 9 is the cost code record and column 1 is the employee record.
            if (importDailyFieldReportRow > 0) {
                sct = MBString.Str_Num_Val(Grid1.get_TextMatrix(importDailyFieldReportRow, 9));
                emp = MBString.Str_Num_Val(Grid1.get_TextMatrix(importDailyFieldReportRow, 1));
            } else {
                sct = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 9));
                emp = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1));
            }
            using (var conn = DatabaseConnection.singleton.Database.CreateConnection()) {
                // Fields come back in order: the employee's rate 1 (kept in pgrp1 despite the
                // name), the employee's comp code record, and the empcmp flag. Str_Nxt_Str takes
                // them off in that order.
                string dupValue = MiddleMan.GetField(conn, "employ", "payrt1,wrkcmp,empcmp", emp.ToString(), "recnum");
                pgrp1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref dupValue, "\t"));
                decimal emr4 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref dupValue, "\t"));
                wisemp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref dupValue, "\t"));
                // tmpWc1 stays empty when the employee has no comp code, which later blocks the
                // fallback.
                if (emr4 > 0) {
                    dupValue = MiddleMan.GetField(conn, "wkrcmp", "cdenme", emr4.ToString(), "recnum");
                    tmpWc1 = emr4.ToString().Trim() + " - " + dupValue;
                }
            }
            // When the employee's flag is set, the cost code is not looked at. The write here
            // passes 2 to Grd_Dft, while the later writes pass 3.
            if (wisemp == 1) {
                if (importDailyFieldReportRow > 0) {
                    Grid1.set_TextMatrix(importDailyFieldReportRow, 16, tmpWc1);
                } else {
                    GridManager.Grd_Dft(2, Text2, Grid1, tmpWc1);
                }
                return;
            } else if (sct > 0) {
                // This lookup runs only with a positive cost code. A row with neither the flag nor
                // a cost code leaves tmpwc2 empty and falls back to the employee's code.
                using (var conn = DatabaseConnection.singleton.Database.CreateConnection()) {
                    // cmpcde is the cost code's normal comp code. cmpcd2 is the alternate, used
                    // when the wage is above maxwge.
                    string dupValue = MiddleMan.GetField(conn, "cstcde", "cmpcde,cmpcd2,maxwge", sct.ToString(), "recnum");
                    decimal cmpcde = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref dupValue, "\t"));
                    decimal cmpcd2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref dupValue, "\t"));
                    decimal maxwge = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref dupValue, "\t"));
                    // The wage test applies only when the cost code has both a maximum wage and an
                    // alternate code. Otherwise cmpcde is used as read.
                    if (maxwge > 0 && cmpcd2 > 0) {
                        // Column 10 holds a pay type record number, which is turned into its
                        // system pay type through _payTypes. FirstOrDefault gives the type's
                        // default when no record matches, which is neither 2 nor 3.
                        int currentRow = importDailyFieldReportRow > 0 ? importDailyFieldReportRow : Grid1.Row;
                        int payTypeSystemPayType = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(currentRow, 10));
                        var payType = _payTypes.Where(x => x.RecordNumber == payTypeSystemPayType).Select(x => x.SystemPayType).FirstOrDefault();

                        // Column 11 is the pay group and column 12 is the rate now shown on the
                        // row.
                        decimal tmpPgr = MBString.Str_Num_Val(Grid1.get_TextMatrix(currentRow, 11));
                        decimal empr = MBString.Str_Num_Val(Grid1.get_TextMatrix(currentRow, 12));
                        // For system pay types 2 and 3, the shown rate belongs to that slot, so it
                        // is not compared to maxwge directly. A rate-1 value is worked out
                        // instead.
                        if (payType == 2 || payType == 3) {
                            // With a pay group, both sets of rates are loaded so the code can tell
                            // whether the shown rate came from the employee or from the group.
                            if (tmpPgr > 0) {
                                dupValue = MiddleMan.GetField(conn, "employ", "payrt1,payrt2,payrt3", emp.ToString(), "recnum");
                                iso[1] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref dupValue, "\t"));
                                iso[2] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref dupValue, "\t"));
                                iso[3] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref dupValue, "\t"));
                                dupValue = MiddleMan.GetField(conn, "paygrp", "payrt1,payrt2,payrt3", tmpPgr.ToString(), "recnum");
                                ipcg[1] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref dupValue, "\t"));
                                ipcg[2] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref dupValue, "\t"));
                                ipcg[3] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref dupValue, "\t"));

                                // If the shown rate matches the employee's rate for this slot and
                                // not the group's, the employee's rate 1 is used. Otherwise the
                                // group's rate 1 is used. Example: type 2, employee rates
                                // 20/30/40, group rates 22/33/44, shown 30 → empr = 20.
                                if (empr == iso[payType] && empr != ipcg[payType]) {
                                    empr = iso[1];
                                } else {
                                    empr = ipcg[1];
                                    // A zero group rate 1 clears cmpcde and sets tmpIdx to -1.
                                    // That stops both the cost code and the employee fallback, so
                                    // column 16 is left unchanged.
                                    if (empr == 0) {
                                        empr = 0;
                                        cmpcde = 0;
                                        tmpIdx = -1;
                                    }
                                }
                            } else {
                                // Without a pay group, the employee's rate 1 read earlier is used.
                                empr = pgrp1;
                            }
                        } else {
                            // For other pay types the shown rate is compared as it is, and the
                            // employee's rate 1 is used only when the row has no rate yet.
                            if (empr == 0) { empr = pgrp1; }
                        }

                        // Strictly above: with maxwge 30, a wage of 30 keeps cmpcde and 30.01
                        // switches to cmpcd2.
                        if (empr > maxwge) { cmpcde = cmpcd2; }
                    }
                    // A zero code leaves tmpwc2 empty, which lets the employee fallback run below
                    // unless tmpIdx was set to -1.
                    if (cmpcde > 0) {
                        dupValue = MiddleMan.GetField(conn, "wkrcmp", "cdenme", cmpcde.ToString(), "recnum");
                        tmpwc2 = cmpcde.ToString().Trim() + " - " + dupValue;
                    } else {
                        tmpwc2 = string.Empty;
                    }
                }
            }
            // A code from the cost code takes priority over the employee's own code.
            if (tmpwc2 != "") {
                if (importDailyFieldReportRow > 0) {
                    Grid1.set_TextMatrix(importDailyFieldReportRow, 16, tmpwc2);
                } else {
                    GridManager.Grd_Dft(3, Text2, Grid1, tmpwc2);
                }
            } else if (tmpWc1 != "" && tmpIdx == 0) {
                // The employee's own code is used only when the cost code gave nothing and tmpIdx
                // is still 0.
                if (importDailyFieldReportRow > 0) {
                    Grid1.set_TextMatrix(importDailyFieldReportRow, 16, tmpWc1);
                } else {
                    GridManager.Grd_Dft(3, Text2, Grid1, tmpWc1);
                }
            }
        }
        /// <summary>
        /// Passes the grid, Btn_Gtx[1] and the Text2 editor to GridManager.Grd_Scrl on every
        /// scroll.
        /// </summary>
        private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs) {
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }
        /// <summary>
        /// Opens the help topic for this form's HelpContextID, using the RalviZo help system and
        /// the product edition from AppInit.GateKeeper. The using block disposes the manager once
        /// ShowHelp returns.
        /// </summary>
        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs) {
            using (HelpViewer.HelpManager helpManager = new HelpViewer.HelpManager(HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition())) {
                helpManager.ShowHelp(this.HelpContextID);
            }
        }
        /// <summary>
        /// Passes 1 to GetDailyPayrollRecapsFromDay, which does all the work.
        /// </summary>
        public void Mnu_EmpDay_Click(System.Object eventSender, System.EventArgs eventArgs) {
            GetDailyPayrollRecapsFromDay(1);
        }
        /// <summary>
        /// Flips the equipment-default menu check and saves the new state in MscTbl.
        /// </summary>
        public void Mnu_EqpDefault_Click(System.Object eventSender, System.EventArgs eventArgs) {
            string dpon = string.Empty;
            // The check is flipped before the write, so the stored value is the new state.
            Mnu_EqpDefault.Checked = !Mnu_EqpDefault.Checked;
            dpon = "M5M5M1EqpDft";
            // Pads the setting name to 150 characters with Str_Pad_Wrd before it is used as the
            // dtanme key.
            dpon = MBString.Str_Pad_Wrd(dpon, 150, false);
            using (var conn = DatabaseConnection.singleton.Database.CreateConnection()) {
                try {
                    using (var tran = conn.BeginTransaction()) {
                        // Stores "True" or "False" (bool.ToString) in dtalin on the MscTbl row
                        // whose dtanme equals the padded key, inside a transaction that is
                        // committed right after.
                        MiddleMan.IsUpdatedRecord(tran, "MscTbl", "dtalin", Mnu_EqpDefault.Checked.ToString(), dpon, "dtanme");
                        tran.Commit();
                    }
                } catch (NorveTor.SQL.Exceptions.SQLException ex) {
                    // A SQL failure is logged and shown to the user, and the menu keeps its new
                    // check state.
                    Log.Exception(ex, "", "");
                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                }
            }
        }
        /// <summary>
        /// Shows total Operated, Standby and Idle amounts (columns 20, 21, 22) for each equipment
        /// value in column 18, plus grand totals, in the shared GridForm dialog. The text is built
        /// in GlobalConstants.DlgDta with tabs between cells and '\r' between rows.
        /// </summary>
        public void Mnu_EuipDay_Click(System.Object eventSender, System.EventArgs eventArgs) {
            decimal tot4 = 0;
            int tmpIdx = 0;
            string eqplst = string.Empty;
            int tmpIdx2 = 0;
            int nxteqp = 0;
            string cureqp = string.Empty;
            int tmpLst = 0;
            // DlgDta is cleared first so no earlier dialog data ends up in this summary.
            GlobalConstants.DlgDta = "";
            // Fnd_Lst gives the number of grid rows to total. Zero leaves DlgDta empty, and no
            // dialog is shown.
            tmpLst = GridManager.Fnd_Lst(Grid1);

            if (tmpLst > 0) {
                int[] tmpArr = new int[tmpLst + 1];
                // Fills tmpArr[1..tmpLst] with grid row numbers ordered by column 18. The grouping
                // below only adds up consecutive rows, so rows with the same equipment must be
                // next to each other.
                GridManager.Grd_Str_Srt(Grid1, 18, tmpArr, 1);

                string[] eqpprn = new string[tmpLst + 1];
                for (int i = 0; i < eqpprn.Length; i++) {
                    eqpprn[i] = string.Empty;
                }

                // tot[g, k, k, k] for k = 1..3 holds group g's sums of columns 20, 21 and 22.
                // tot[0,1,0,0], tot[0,0,1,0] and tot[0,0,0,1] hold the grand totals of those
                // columns. There are at most tmpLst groups, so the first dimension is large
                // enough.
                decimal[,,,] tot = new decimal[tmpLst + 1, 4, 4, 4];
                // Group numbers start at 1 (tmpIdx begins at 0 and is raised first), and slot 0 of
                // eqpprn stays empty.
                cureqp = Grid1.get_TextMatrix(tmpArr[1], 18);
                nxteqp = 1;

                // Each pass of the outer loop opens a new group named by the current equipment.
                // The inner loop adds rows until the equipment text changes.
                while (nxteqp < tmpLst + 1) {
                    tmpIdx++;
                    eqpprn[tmpIdx] = cureqp;
                    eqplst = cureqp;
                    // Each row adds to its group's three sums and to the matching grand totals.
                    // Example: rows A(2,1,0), A(3,0,0), B(1,1,1) give A = 5/1/0, B = 1/1/1 and
                    // totals 6/2/1.
                    while (eqplst == cureqp && nxteqp < tmpLst + 1) {
                        tot[tmpIdx, 1, 1, 1] = tot[tmpIdx, 1, 1, 1]
                                             + MBString.Str_Num_Val(Grid1.get_TextMatrix(tmpArr[nxteqp], 20));
                        tot[0, 1, 0, 0] = tot[0, 1, 0, 0]
                                        + MBString.Str_Num_Val(Grid1.get_TextMatrix(tmpArr[nxteqp], 20));
                        tot[tmpIdx, 2, 2, 2] = tot[tmpIdx, 2, 2, 2]
                                             + MBString.Str_Num_Val(Grid1.get_TextMatrix(tmpArr[nxteqp], 21));
                        tot[0, 0, 1, 0] = tot[0, 0, 1, 0]
                                        + MBString.Str_Num_Val(Grid1.get_TextMatrix(tmpArr[nxteqp], 21));
                        tot[tmpIdx, 3, 3, 3] = tot[tmpIdx, 3, 3, 3]
                                             + MBString.Str_Num_Val(Grid1.get_TextMatrix(tmpArr[nxteqp], 22));
                        tot[0, 0, 0, 1] = tot[0, 0, 0, 1]
                                        + MBString.Str_Num_Val(Grid1.get_TextMatrix(tmpArr[nxteqp], 22));
                        nxteqp++;
                        // After the last row, cureqp is set to empty so the inner loop stops even
                        // when the last equipment is also blank.
                        if (nxteqp <= tmpLst) {
                            cureqp = Grid1.get_TextMatrix(tmpArr[nxteqp], 18);
                        } else {
                            cureqp = string.Empty;
                        }
                    }
                }

                // The output loop walks slots 1..tmpLst. Slots past the last group are empty and
                // are skipped.
                nxteqp = 1;
                while (nxteqp < tmpLst + 1) {
                    tmpIdx2 = 1;
                    // A group with blank equipment text gets no line of its own, but its amounts
                    // are still in the grand totals.
                    if (eqpprn[nxteqp] != "") {
                        GlobalConstants.DlgDta = GlobalConstants.DlgDta + eqpprn[nxteqp] + '\t';
                        tot4 = 0;
                        while (tmpIdx2 < 4) {
                            // Each group line is the name, its three sums and their total, all
                            // formatted "0.00". For the A group above: A, 5.00, 1.00, 0.00, 6.00.
                            GlobalConstants.DlgDta = GlobalConstants.DlgDta + tot[nxteqp, tmpIdx2, tmpIdx2, tmpIdx2].ToString("0.00") + '\t';
                            tot4 = tot4 + tot[nxteqp, tmpIdx2, tmpIdx2, tmpIdx2];
                            tmpIdx2++;
                        }
                        GlobalConstants.DlgDta = GlobalConstants.DlgDta + tot4.ToString("0.00") + '\r';
                    }
                    nxteqp++;
                }

                // The last line holds the grand totals and their sum, e.g. Totals 6.00 2.00 1.00
                // 9.00.
                GlobalConstants.DlgDta = GlobalConstants.DlgDta
                       + "Totals\t";
                GlobalConstants.DlgDta = GlobalConstants.DlgDta
                       + tot[0, 1, 0, 0].ToString("0.00") + '\t'
                       + tot[0, 0, 1, 0].ToString("0.00") + '\t'
                       + tot[0, 0, 0, 1].ToString("0.00") + '\t'
                       + (tot[0, 0, 0, 1] + tot[0, 1, 0, 0] + tot[0, 0, 1, 0]).ToString("0.00") + '\r';
            } else {
                GlobalConstants.DlgDta = "";
            }

            // DlgTtl, DlgFmt, DlgTxt and DlgEdt are set before Frm_Shw_Frm opens "GridForm", which
            // shows this grid.
            if (GlobalConstants.DlgDta != "") {
                GlobalConstants.DlgTtl = "Payroll Totals by Operated Equipment";
                GlobalConstants.DlgFmt = "Row      |< Equipment             |> Operated      |> Standby        |> Idle        |>Total        ";
                GlobalConstants.DlgTxt = "";
                GlobalConstants.DlgEdt = 0;
                FormManager.Frm_Shw_Frm(null, 1, "GridForm");
            }
        }
        /// <summary>
        /// Asks through Frm_Ext_Msg what to do with unsaved changes, based on Changes. Cancel keeps
        /// the form open. Yes saves first, and any other answer closes without saving.
        /// </summary>
        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs) {
            switch (FormManager.Frm_Ext_Msg(Changes)) {
                case (int)DialogResult.Cancel:
                    {
                        return;
                    }
                case (int)DialogResult.Yes:
                    {
                        // After the save, the Changes counter is checked again. If it is still
                        // non-zero the save did not finish, so the form stays open and no edits
                        // are lost.
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (Changes != 0) {
                            return;
                        }
                    }
                    break;
            }
            this.Close();
        }
        /// <summary>
        /// Opens the Queries form in find mode for this form's file. The globals set here are how
        /// that form receives its settings.
        /// </summary>
        public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs) {
            // FndQry is -1 only while Frm_Shw_Frm runs and is set back to 0 after it returns.
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;
            FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;
        }
        #endregion

        /// <summary>
        /// Flips the Autofill Pay Rates menu check, which SetPayRate reads to decide whether to
        /// call Grd_Dft. It saves the state to MscTbl the same way the equipment-default toggle
        /// does.
        /// </summary>
        private void Mnu_AutofillPayRates_Click(object sender, System.EventArgs e) {
            string dpon = string.Empty;
            Mnu_AutofillPayRates.Checked = !Mnu_AutofillPayRates.Checked;
            dpon = "DailyPayrollAutofillPayRates";
            dpon = MBString.Str_Pad_Wrd(dpon, 150, false);
            using (var conn = DatabaseConnection.singleton.Database.CreateConnection()) {
                try {
                    using (var tran = conn.BeginTransaction()) {
                        // Saves "True" or "False" under the padded key. On a SQL error it logs and
                        // shows the message, and the menu keeps its new state.
                        MiddleMan.IsUpdatedRecord(tran, "MscTbl", "dtalin", Mnu_AutofillPayRates.Checked.ToString(), dpon, "dtanme");
                        tran.Commit();
                    }
                } catch (NorveTor.SQL.Exceptions.SQLException ex) {
                    Log.Exception(ex, "", "");
                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                }
            }
        }
    }
}
