/*
 * Handles a cell change in Grid1, the row-based payroll entry grid, and proposes or blocks a value
 * for the cell just entered. The handler runs only while Text1[0] is disabled and Grid1.Redraw is
 * set. It opens one database connection for the whole change. It then branches on the column: it
 * either calls GridManager.Grd_Prop_Reset when a column the cell depends on is empty, or looks up
 * a default and offers it through GridManager.Grd_Dft. GetJobDefaults caches the job's local tax,
 * certification and department text in the shared fields LstJob, JobLcl, JobCert and JobDpt, which
 * columns 6, 7 and 17 read. Columns 11 to 15 look up the system pay type in _payTypes by the
 * record number typed into column 10.
 */
#pragma warning disable CS0108
#pragma warning disable IDE1006

using NorveTor.SQL;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using System;
using System.Linq;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Payroll {
  internal partial class Frm5_5_1 : VbxForm {

    /// <summary>
    /// Column 1 holds the employee number, column 4 the job and column 5 the equipment, as the
    /// lookups below show; most cases check those cells before offering anything.
    /// </summary>
    private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs) {
      // These locals are declared once for the whole switch and reused by several cases for
      // unrelated values; Equip, for instance, holds the employee number in cases 11 and 18 but
      // the equipment number in case 17.
      string newval = String.Empty;
      string JobEqp = String.Empty;
      decimal Equip = 0;
      string s2 = String.Empty;
      decimal r1 = 0;
      decimal Payst = 0;
      string s1 = String.Empty;
      decimal Dept = 0;
      string JobDefLoc = String.Empty;
      decimal JobPayState = 0;
      decimal LclTax = 0;
      string sLocCode = String.Empty;
      string[] v = new string[3];
      string x = String.Empty;
      string y = String.Empty;
      string z = String.Empty;
      string sGrw2 = String.Empty;
      string strCode = String.Empty;
      string strPayState = String.Empty;
      string Certify = String.Empty;
      string strState = String.Empty;
      string s_val = String.Empty;
      // All grid handling is skipped while Text1[0] is enabled; Grd_Chg is then always called with
      // false as its last argument.
      if (!Text1[0].Enabled) {
        GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
        if (Grid1.Redraw) {
          StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
          // WndSrc becomes 1 only when the new column is 3, and 0 otherwise. JobAct holds the
          // numeric value of column 4 as text, or stays empty when column 4 is blank.
          GlobalConstants.WndSrc = 0;
          GlobalConstants.JobAct = "";
          if (Grid1.Col == 3) {
            GlobalConstants.WndSrc = 1;
          }
          if (Grid1.get_TextMatrix(Grid1.Row, 4) != "") {
            GlobalConstants.JobAct = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 4)).ToString();
          }
          // A single connection serves every lookup in the switch, including the one in
          // GetJobDefaults, and is disposed when the switch ends.
          using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection()) {
            switch (Grid1.Col) {
              case 4: {
                  if (Grid1.get_TextMatrix(Grid1.Row, 5) != "") {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                  }

                  break;
                }

              case 5: {
                  if (Grid1.get_TextMatrix(Grid1.Row, 4) != "") {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                  }

                  break;
                }

              case 6: {
                  // The local-tax default is offered only for an empty cell. The job's local tax
                  // from GetJobDefaults takes priority over the employee's own record.
                  if (Grid1.get_TextMatrix(Grid1.Row, 6) == "") {
                    GetJobDefaults(connection);
                    if (JobLcl != "") {
                      GridManager.Grd_Dft(3, Text2, Grid1, JobLcl);
                    } else if (Grid1.get_TextMatrix(Grid1.Row, 1) != "") {
                      // GetField returns both requested columns tab-separated; the two Str_Nxt_Str
                      // calls consume them in order, so r1 gets locwrk and Payst gets loctax.
                      sLocCode = MiddleMan.GetField(connection, "employ", "locwrk,loctax", Grid1.get_TextMatrix(Grid1.Row, 1), "recnum");
                      r1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sLocCode, "\t"));
                      Payst = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sLocCode, "\t"));
                      // useEmpResLocale picks the loctax value instead of locwrk; a zero result
                      // offers nothing.
                      if (useEmpResLocale) {
                        LclTax = Payst;
                      } else {
                        LclTax = r1;
                      }
                      if (LclTax > 0) {
                        s1 = MiddleMan.GetField(connection, "loctax", "dscrpt", LclTax.ToString(), "recnum");
                        newval = LclTax.ToString().Trim() + " - " + s1;
                        GridManager.Grd_Dft(3, Text2, Grid1, newval);
                      }
                    }
                  }

                  break;
                }

              case 7: {
                  if (Grid1.get_TextMatrix(Grid1.Row, 1) != "" && Grid1.get_TextMatrix(Grid1.Row, 4) != "") {
                    if (Grid1.get_TextMatrix(Grid1.Row, 7) == "") {
                      var emp1 = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1));
                      // The job certification default is considered only when the employee's
                      // crtrpt value is 0, and then only "Yes" is offered, for a job with a
                      // non-empty certification id.
                      var certFlag = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "employ", "crtrpt", emp1.ToString(), "recnum"));
                      if (certFlag == 0) {
                        GetJobDefaults(connection);
                        if (JobCert != "") {
                          GridManager.Grd_Dft(3, Text2, Grid1, "Yes");
                        }
                      }
                    }
                  } else {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                  }

                  break;
                }

              case 8: {
                  if (Grid1.get_TextMatrix(Grid1.Row, 4) == "") {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                  }

                  break;
                }

              case 10: {
                  if (Grid1.get_TextMatrix(Grid1.Row, 1) == "") {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                  } else if (Grid1.get_TextMatrix(Grid1.Row, 10) == "") {
                    // The default pay type comes from the business layer with argument 1 and is
                    // passed to Grd_Dft with mode 2 rather than 3.
                    GridManager.Grd_Dft(2, Text2, Grid1, ZalriRix.BusinessLogic.Payroll.GetDefaultPayType(connection, 1));
                  }

                  break;
                }

              case 11: {
                  var payTypeRow = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10));
                  // FirstOrDefault yields 0 when no entry in _payTypes matches, so an unknown or
                  // blank pay type is treated like any type other than 7, 8 or 9.
                  var system_PayType = _payTypes.Where(p => p.RecordNumber == payTypeRow).Select(p => p.SystemPayType).FirstOrDefault();
                  if (Grid1.get_TextMatrix(Grid1.Row, 1) == "" || system_PayType == 8 || system_PayType == 9) {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                  } else if (Grid1.get_TextMatrix(Grid1.Row, 11) == "") {
                    if (MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1)) > 0) {
                      Equip = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1));
                      // The employee record supplies paypst and paygrp; strPayState receives the
                      // first and strState the second, which is the employee's own pay group.
                      s_val = MiddleMan.GetField(connection, "employ", "paypst,paygrp", Equip.ToString(), "recnum");
                      strPayState = MBString.Str_Nxt_Str(1, ref s_val, "\t");
                      strState = MBString.Str_Nxt_Str(1, ref s_val, "\t");
                      Dept = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 4));
                      // A pay group is derived only when the row has a job or the employee has a
                      // pay group. A job-specific pay group from jobpgp, keyed by job and reggrp
                      // equal to the employee's paypst, wins over the employee's own group.
                      if ((Dept > 0) | (MBString.Str_Num_Val(strState) > 0)) {
                        if (Dept > 0) {
                          strCode = "jobpgp.paygrp";
                          x = "Select " + strCode + " from jobpgp where recnum = " + Dept.ToString() + " And reggrp = " + MBString.Str_Num_Val(strPayState).ToString();
                          v = new string[2];
                          var data = MiddleMan_Extensions.ReadData(connection, x).GetFieldData();
                          if (data.Count > 0) {
                            // Element 1 of the converted row is read as the selected column.
                            v = MBString.ConvertToStringArray(data[0]);
                            z = v[1].Trim();
                          } else {
                            // With no jobpgp row for that job and pay state, the employee's group
                            // is used. Example: job 120, paypst 3, no matching row, paygrp 4 gives
                            // z = "4" and y = "4 - " followed by the paygrp grpnme.
                            z = strState.Trim();
                          }
                        } else {
                          z = strState.Trim();
                        }
                        if (z.Length > 0) {
                          sGrw2 = MiddleMan.GetField(connection, "paygrp", "grpnme", z, "recnum");
                          y = z.Trim() + " - " + sGrw2;
                        }
                      }
                    }
                    // y is empty when the employee number is 0 or no group was found, and then
                    // nothing is offered.
                    if (y != "") {
                      GridManager.Grd_Dft(3, Text2, Grid1, y);
                    }
                  }

                  break;
                }

              case 12: {
                  var payTypeRow = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10));
                  var system_PayType = _payTypes.Where(p => p.RecordNumber == payTypeRow).Select(p => p.SystemPayType).FirstOrDefault();
                  if (Grid1.get_TextMatrix(Grid1.Row, 1) == "" || system_PayType == 7) {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                  } else if (Grid1.get_ColWidth(12) > 0 && Grid1.get_TextMatrix(Grid1.Row, 12) == "") {
                    SetPayRate(system_PayType, 0);
                  }

                  break;
                }

              case 13: {
                  var payTypeRow = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10));
                  var system_PayType = _payTypes.Where(p => p.RecordNumber == payTypeRow).Select(p => p.SystemPayType).FirstOrDefault();
                  if (Grid1.get_TextMatrix(Grid1.Row, 1) == "" || system_PayType == 8 || system_PayType == 9) {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                  } else if (Grid1.get_TextMatrix(Grid1.Row, 13) == "") {
                    if (Mnu_AutofillPayRates.Checked) {
                      // With column 12 hidden, the rate goes into column 13 instead, and only when
                      // the autofill pay rates menu item is checked.
                      if (Grid1.get_ColWidth(12) == 0) {
                        SetPayRate(system_PayType, 0);
                      }
                    }
                  }

                  break;
                }

              case 14: {
                  var payTypeRow = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10));
                  var system_PayType = _payTypes.Where(p => p.RecordNumber == payTypeRow).Select(p => p.SystemPayType).FirstOrDefault();
                  // Columns 14 and 15 are usable only for system pay type 7, the reverse of the
                  // rule in column 12.
                  if (Grid1.get_TextMatrix(Grid1.Row, 1) == "" || system_PayType != 7) {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                  } else if (Grid1.get_TextMatrix(Grid1.Row, 14) == "") {
                    if (MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1)) > 0) {
                      r1 = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 4));
                      Payst = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 11));
                      strCode = "jobpgp.pcerte";
                      x = "Select " + strCode + " from jobpgp where recnum = ";
                      // The certification value is looked up for the pair job (column 4) and pay
                      // group (column 11); Payst is reused here for the pay group number.
                      x = x + r1.ToString() + " And paygrp = " + Payst.ToString();
                      v = new string[2];
                      var data = MiddleMan_Extensions.ReadData(connection, x).GetFieldData();
                      if (data.Count > 0) {
                        v = MBString.ConvertToStringArray(data[0]);
                        GridManager.Grd_Dft(3, Text2, Grid1, v[1].Trim());
                      }
                    }
                    // Text2 is checked afterwards, so the pay group's own pcerte is tried only
                    // when the job-level step left the editor empty.
                    if (Text2.Text == "") {
                      Payst = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 11));
                      Certify = MiddleMan.GetField(connection, "paygrp", "pcerte", Payst.ToString(), "recnum");
                      if (Certify != "") {
                        GridManager.Grd_Dft(3, Text2, Grid1, Certify.ToString().Trim());
                      }
                    }
                  }

                  break;
                }

              case 15: {
                  var payTypeRow = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10));
                  var system_PayType = _payTypes.Where(p => p.RecordNumber == payTypeRow).Select(p => p.SystemPayType).FirstOrDefault();
                  if (Grid1.get_TextMatrix(Grid1.Row, 1) != "" && system_PayType == 7) {
                    // OK to proceed
                  } else {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                  }

                  break;
                }

              case 16: {
                  if (Grid1.get_TextMatrix(Grid1.Row, 1) == "") {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                  } else if (Grid1.get_TextMatrix(Grid1.Row, 16) == "") {
                    // The empty comp-code cell is handed to SetCompCode with 0.
                    SetCompCode(0);
                  }

                  break;
                }

              case 17: {
                  if (Grid1.get_TextMatrix(Grid1.Row, 17) == "") {
                    // Several defaults may be offered here one after another. The equipment's
                    // department comes first; then the job department, the cost code (column 9)
                    // department, or the employee pay state's department is offered, in that order
                    // of preference.
                    if (Grid1.get_TextMatrix(Grid1.Row, 5) != "") {
                      Equip = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 5));
                      Dept = MBString.Str_Num_Val(MiddleMan.GetField(connection, "eqpmnt", "depmnt", Equip.ToString(), "recnum"));
                      if (Dept > 0) {
                        s1 = MiddleMan.GetField(connection, "dptmnt", "dptnme", Dept.ToString(), "recnum");
                        newval = Dept.ToString() + " - " + s1;
                        GridManager.Grd_Dft(3, Text2, Grid1, newval);
                      }
                    }
                    GetJobDefaults(connection);
                    if (JobDpt != "") {
                      GridManager.Grd_Dft(3, Text2, Grid1, JobDpt);
                    } else {
                      if (JobDpt == "") {
                        // JobDefLoc starts empty for each cell change, so a zero cost code or a
                        // cost code without a department falls through to the pay state lookup.
                        r1 = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 9));
                        if (r1 > 0) {
                          Dept = MBString.Str_Num_Val(MiddleMan.GetField(connection, "cstcde", "dptnum", r1.ToString(), "recnum"));
                          if (Dept > 0) {
                            s1 = MiddleMan.GetField(connection, "dptmnt", "dptnme", Dept.ToString(), "recnum");
                            JobDefLoc = Dept.ToString().Trim() + " - " + s1;
                          } else { JobDefLoc = ""; }
                        }
                      }
                      if (JobDefLoc != "") {
                        GridManager.Grd_Dft(3, Text2, Grid1, JobDefLoc);
                      } else {
                        Equip = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1));
                        JobPayState = MBString.Str_Num_Val(MiddleMan.GetField(connection, "employ", "paypst", Equip.ToString(), "recnum"));
                        if (JobPayState > 0) {
                          Dept = MBString.Str_Num_Val(MiddleMan.GetField(connection, "paypst", "dptmnt", JobPayState.ToString(), "recnum"));
                          if (Dept > 0) {
                            s1 = MiddleMan.GetField(connection, "dptmnt", "dptnme", Dept.ToString(), "recnum");
                            newval = Dept.ToString().Trim() + " - " + s1;
                            if (newval != "") {
                              GridManager.Grd_Dft(3, Text2, Grid1, newval);
                            }
                          }
                        }
                      }
                    }
                  }

                  break;
                }

              case 18: {
                  // The employee's default equipment is offered only while the equipment-default
                  // menu item is checked.
                  if (Grid1.get_TextMatrix(Grid1.Row, 18) == "" && Mnu_EqpDefault.Checked) {
                    Equip = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1));
                    if (Equip > 0) {
                      Payst = MBString.Str_Num_Val(MiddleMan.GetField(connection, "employ", "eqpnum", Equip.ToString(), "recnum"));
                      if (Payst > 0) {
                        s2 = MiddleMan.GetField(connection, "eqpmnt", "eqpnme", Payst.ToString(), "recnum");
                        JobEqp = Payst.ToString().Trim() + " - " + s2;
                        if (JobEqp != "") {
                          GridManager.Grd_Dft(3, Text2, Grid1, JobEqp);
                        }
                      }
                    }
                  }

                  break;
                }

              case 20: {
                  // Columns 20 to 22 need column 18 and column 19 filled, plus a job or an
                  // equipment. Column 20 then copies column 13 when column 18 is a positive
                  // number.
                  if (Grid1.get_TextMatrix(Grid1.Row, 18) == "" || (Grid1.get_TextMatrix(Grid1.Row, 4) == "" && Grid1.get_TextMatrix(Grid1.Row, 5) == "" || Grid1.get_TextMatrix(Grid1.Row, 19) == "")) {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                  } else if (Grid1.get_TextMatrix(Grid1.Row, 20) == "") {
                    if (MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 18)) > 0) {
                      GridManager.Grd_Dft(3, Text2, Grid1, Grid1.get_TextMatrix(Grid1.Row, 13));
                    }
                  }

                  break;
                }

              case 21: {
                  if (Grid1.get_TextMatrix(Grid1.Row, 18) == "" || ((Grid1.get_TextMatrix(Grid1.Row, 4) == "" && Grid1.get_TextMatrix(Grid1.Row, 5) == "") || Grid1.get_TextMatrix(Grid1.Row, 19) == "")) {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                  }

                  break;
                }

              case 22: {
                  if (Grid1.get_TextMatrix(Grid1.Row, 18) == "" || ((Grid1.get_TextMatrix(Grid1.Row, 4) == "" && Grid1.get_TextMatrix(Grid1.Row, 5) == "") || Grid1.get_TextMatrix(Grid1.Row, 19) == "")) {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                  }

                  break;
                }

              case 23: {
                  // Because && binds tighter than ||, this gate only needs column 18 plus a job or
                  // equipment; column 19 is not required here, unlike columns 20 to 22.
                  if (Grid1.get_TextMatrix(Grid1.Row, 18) == "" || Grid1.get_TextMatrix(Grid1.Row, 4) == "" && Grid1.get_TextMatrix(Grid1.Row, 5) == "") {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                  } else if (Grid1.get_TextMatrix(Grid1.Row, 23) == "") {
                    // Column 23 copies column 19 when that is a positive number; columns 24, 25
                    // and 26 likewise copy 20, 21 and 22, all gated on column 23 being filled.
                    if (MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 19)) > 0) {
                      GridManager.Grd_Dft(3, Text2, Grid1, Grid1.get_TextMatrix(Grid1.Row, 19));
                    }
                  }

                  break;
                }

              case 24: {
                  if (Grid1.get_TextMatrix(Grid1.Row, 23) == "") {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                  } else if (Grid1.get_TextMatrix(Grid1.Row, 24) == "") {
                    if (MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 20)) > 0) {
                      GridManager.Grd_Dft(3, Text2, Grid1, Grid1.get_TextMatrix(Grid1.Row, 20));
                    }
                  }

                  break;
                }

              case 25: {
                  if (Grid1.get_TextMatrix(Grid1.Row, 23) == "") {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                  } else if (Grid1.get_TextMatrix(Grid1.Row, 25) == "") {
                    if (MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 21)) > 0) {
                      GridManager.Grd_Dft(3, Text2, Grid1, Grid1.get_TextMatrix(Grid1.Row, 21));
                    }
                  }

                  break;
                }

              case 26: {
                  if (Grid1.get_TextMatrix(Grid1.Row, 23) == "") {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                  } else if (Grid1.get_TextMatrix(Grid1.Row, 26) == "") {
                    if (MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 22)) > 0) {
                      GridManager.Grd_Dft(3, Text2, Grid1, Grid1.get_TextMatrix(Grid1.Row, 22));
                    }
                  }

                  break;
                }
            }
          }
          // When a default text is pending and the current cell is partly scrolled out of view,
          // TextOffset is set back to 0.
          if (Convert.ToString(Grid1.TextDefault).Trim().Length > 0) {
            if (!Grid1.RowIsFullyVisible || !Grid1.ColIsFullyVisible) {
              Grid1.TextOffset = 0;
            }
          }
        }
      }
    }

    /// <summary>
    /// Loads the job-level defaults for the job number in column 4 into the shared fields, and
    /// reloads them only when that number differs from LstJob. Example: moving between cells of a
    /// row whose job is 120 queries actrec once, and later cells reuse JobLcl, JobCert and JobDpt.
    /// A blank column 4 clears all four fields, so the next job always reloads. A non-blank value
    /// that reads as 0 sets LstJob to 0 but leaves the three strings as they were.
    /// </summary>
    private void GetJobDefaults(Connection connection) {
      string s1;
      string lclDesc;
      decimal lclTax;
      decimal dptRef;
      if (Grid1.get_TextMatrix(Grid1.Row, 4) != "") {
        if (MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 4)) != LstJob) {
          LstJob = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 4));
          if (LstJob > 0) {
            // The three requested columns come back tab-separated and are read in order: local tax
            // number, certification id, department number.
            s1 = MiddleMan.GetField(connection, "actrec", "lcltax,crtfid,dptmnt", LstJob.ToString(), "recnum");
            lclTax = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref s1, "\t"));
            JobCert = MBString.Str_Nxt_Str(1, ref s1, "\t");
            dptRef = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref s1, "\t"));
            if (lclTax > 0) {
              lclDesc = MiddleMan.GetField(connection, "loctax", "dscrpt", lclTax.ToString(), "recnum");
              // Local tax and department are stored in the same "number - description" form the
              // grid displays, e.g. tax 12 becomes "12 - " followed by its loctax dscrpt; a zero
              // or missing reference stores an empty string, which callers treat as no default.
              JobLcl = lclTax.ToString().Trim() + " - " + lclDesc;
            } else {
              JobLcl = "";
            }
            if (dptRef > 0) {
              s1 = MiddleMan.GetField(connection, "dptmnt", "dptnme", dptRef.ToString(), "recnum");
              JobDpt = dptRef.ToString().Trim() + " - " + s1;
            } else {
              JobDpt = "";
            }
          }
        }
      } else {
        LstJob = 0;
        JobLcl = "";
        JobDpt = "";
        JobCert = "";
      }
    }
  }
}
