/*
 * Prints one pay statement per pay record selected by the report's SQL, and also supplies two
 * payroll data helpers. For each record, the statement method prints the state and state ID lines
 * from GetStateIDs and the record's header lines. It then prints deductions and additions in two
 * columns and one detail line per time card line, and closes the statement with Rpt_End_Rpt.
 * Shared report state in GlobalValues (RptSql, RptOpt, RptHdr, GlbFld, GlbDta) is read and written
 * along the way, and PrintingStopLight.IsRed is set to stop the run or checked to cancel it.
 * LoadACAPayrollData and GetTimeCardLinesCompAmount read pay records and time card lines into
 * objects or summed totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
 using ZalriRix.BusinessObjects.Payroll;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// RptLns is a 1-based array of layout lines. Index 1 is the state line, 2 and 8 to 10 are
        /// record header lines, and 11 is the two-column deduction line. Index 7 and 3 to 5 follow
        /// the deductions, and 6 is the time card detail line. One connection is opened for the
        /// whole run and disposed by the using block, even when an exception is thrown.
        /// </summary>
        public static void Rpt05020741(string[] RptLns)
        {
            using (Connection dbConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string ded_Name = string.Empty;
                string g_DedAdd = string.Empty;
                string s_From = string.Empty;
                int i_DedAdd = 0;
                string ded_Amount = string.Empty;
                int dedCount = 0;
                string s_Where = string.Empty;
                string dedAddFields = string.Empty;
                int dedLine = 0;
                decimal ded_TotalAmt;
                ded_TotalAmt = default(decimal);
                int qtdCount = 0;
                int fieldCount = 0;
                
                string _qtrByQtr_fstQtr = string.Empty;
                int _dedCompPayXRef = 0;
                int lineCount = 0;
                string printData = string.Empty;
                int empNumCol = 0;
                int chkDateCol = 0;
                int columnCount = 0;
                string _locTaxType = string.Empty;
                int _startupTop = 0;
                int _topMargin = 0;
                // fld is 1-based. It first carries the state and state ID pair, and is later
                // recreated for each time card line.
                string[] fld = new string[8];
                // The field list starts from GlobalValues.AllFld. Extra columns, calculated fields
                // and where fields are appended to it before Rpt_Chk_Scr validates it.
                string _allDedFields = GlobalValues.AllFld;
                
                _allDedFields = _allDedFields + ",tmcdln.dtewrk,tmcdln.jobnum,actrec.jobnme,tmcdln.eqpnum,eqpmnt.eqpnme," +
                                 "tmcdln.cstcde,cstcde.cdenme,tmcdln.paytyp,tmcdln.payrte,tmcdln.pcerte,tmcdln.hrswrk,tmcdln.pieces" +
                                 "empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr,empqtd.clcnum,payded.clctyp" +
                                  ",tmcdln.loctax,loctax.inctax,stetax.stetax";
    

                // The calculated-field and where-field strings are appended in this order, so
                // Rpt_Chk_Scr sees the complete list.
                string s = StandardReports.Rpt_Fld_Clc();
                string s2 = StandardReports.Rpt_Whr_Fld();
                _allDedFields = _allDedFields + s + s2;
                // Rpt_Chk_Scr takes the list by reference and may change it. A return of -1 sets
                // the stop light and ends the report before any data is read.
                int num = StandardReports.Rpt_Chk_Scr(ref _allDedFields);
                if (num == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // The top margin is the difference between the printer's full height and its
                // printable area height.
                _topMargin = (int)(PrinterSetup.GetPrinterHeight() - PrinterSetup.GetPrintableAreaHeight());
                // _dedCompPayXRef only holds the Rpt_Fnd_Det result for the next line. Further
                // down it is reassigned to the column position of payrec.recnum.
                _dedCompPayXRef = ReportUtilities.Rpt_Fnd_Det(1, GlobalValues.ObjDta);
                _startupTop = GlobalValues.ObjDta[_dedCompPayXRef].Height - GlobalValues.ObjDta[_dedCompPayXRef].Top - _topMargin;
                string rptSql = GlobalValues.RptSql;
                // RptOpt picks the sort order: 1 by record number, 2 by employee name, 3 by
                // position and then name. Every option ends with the record number, so the order
                // is stable. Any other value adds no order by clause.
                switch (GlobalValues.RptOpt)
                {
                    case 1:
                        rptSql += " order by payrec.recnum";
                        break;
                    case 2:
                        rptSql += " order by employ.lstnme,employ.fstnme,payrec.recnum";
                        break;
                    case 3:
                        rptSql += " order by employ.paypst,employ.lstnme,employ.fstnme,payrec.recnum";
                        break;
                }

                // _locTaxType receives the comma-separated column list of the result as an out
                // value. All later column lookups and every Rpt_Usg_Str call on the pay record row
                // use that list.
                RowData rowData = MiddleMan_Extensions.ReadData(dbConnection, rptSql, false, out _locTaxType, false, false);

                // These are positions in the column list, and they are used directly as indexes
                // into each 1-based row array.
                _dedCompPayXRef = MBString.Str_Ins_Col(_locTaxType.ToLower(), "payrec.recnum", ",");
                empNumCol = MBString.Str_Ins_Col(_locTaxType.ToLower(), "payrec.empnum", ",");
                chkDateCol = MBString.Str_Ins_Col(_locTaxType.ToLower(), "payrec.chkdte", ",");
                List<string> fieldData = rowData.GetFieldData();
                
                fieldCount = fieldData.Count;
                // Column count is one more than the number of commas. For example, "a,b,c" has two
                // commas and so three columns.
                columnCount = MBString.Str_Ins_Cnt(_locTaxType, ",") + 1;
                string[] array = new string[columnCount + 1];

                // Time card columns cannot go on this form. The run is stopped and an error is
                // raised that names the first match. Thirteen characters cover the table name, the
                // dot and a six-letter field, such as "tmcdln.hrswrk".
                if (GlobalValues.RptSql.ToLower().IndexOf("tmcdln") >= 0)
                {
                    PrintingStopLight.IsRed = true;
                    string s3 = GlobalValues.RptSql.ToLower().Substring(GlobalValues.RptSql.ToLower().IndexOf("tmcdln"), 13);
                    throw new CustomErrorException("Unable to print report. Field '" + s3 + "' is not allowed on pay statement forms.");
                }

                
                
                // An empty result sets the stop light and throws, so nothing is printed.
                if (fieldCount == 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
                
                // GlbFld is published before the loop, so code that reads GlobalValues during
                // printing sees this column list.
                GlobalValues.GlbFld = _locTaxType;
                // The current payroll year is read once. It decides, for each record, whether
                // year-to-date amounts come from the snapshot tables or the live tables.
                int payrollYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(dbConnection, "dbprps", "pryear", "", ""));
                int idx = 0;
                while (idx < fieldData.Count)
                {
                    array = MBString.ConvertToStringArray(fieldData[idx]);
                    // DoEvents lets the window process pending messages, which can set the stop
                    // light. A set light ends the run at the next record boundary.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    
                    // GlbDta is a 1-based copy of the current row. Index 0 is left null.
                    GlobalValues.GlbDta = new string[array.GetUpperBound(0) + 1];
                    for (int p = 1; p <= array.GetUpperBound(0); p++)
                    {
                        GlobalValues.GlbDta[p] = array[p];
                    }
                    // decimal.Parse throws if the record number column is not numeric. Str_Num_Val
                    // is used elsewhere for the other columns.
                    decimal recNum = decimal.Parse(array[_dedCompPayXRef]);
                   
                    // Special Handling for State and State ID
                    Dictionary<string, string> payRecordData = GetStateIDs(dbConnection, recNum);
                    // Each state found for the record prints its own line from RptLns[1]. The two
                    // values are mapped to the field names payrec*state_ and payrec*steid_.
                    foreach (var item in payRecordData)
                    {
                        fld[1] = item.Key;
                        fld[2] = item.Value;
                        ReportUtilities.Rpt_Usg_Str(dbConnection, "payrec*state_,payrec*steid_", RptLns[1], fld, ref printData, ref lineCount, ref GlobalValues.RptHdr);
                    }
                    // These four header lines print for every record, before the deduction
                    // section.
                    ReportUtilities.Rpt_Usg_Str(dbConnection, _locTaxType, RptLns[2], array, ref printData, ref lineCount, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(dbConnection, _locTaxType, RptLns[8], array, ref printData, ref lineCount, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(dbConnection, _locTaxType, RptLns[9], array, ref printData, ref lineCount, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(dbConnection, _locTaxType, RptLns[10], array, ref printData, ref lineCount, ref GlobalValues.RptHdr);
                    
                    // Year-to-date rows have six columns: the four quarter amounts, then the
                    // deduction record number (clcnum) and its type (clctyp).
                    _qtrByQtr_fstQtr = "empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr,empqtd.clcnum,payded.clctyp";

                    RowData rowData_DedAdd = new RowData();

                    
                    // For any prevous Payroll year pulling to snapshot
                    int payRecordYear = MBDate.GetYearValue(array[chkDateCol]);
                    // A check dated in an earlier year reads that year's rows from the snapshot
                    // schema, filtered by payrollyear. Current or later years read the live
                    // tables. Only deductions with dspchk = 1 are included, ordered by deduction
                    // number.
                    if(payRecordYear < payrollYear)
                    {
                       
                        s_From = "Select Distinct " + _qtrByQtr_fstQtr;
                        s_From += " from [dbo_SnapShot].[empqtd] join [dbo_SnapShot].[payded] On [empqtd].[clcnum] = [payded].[recnum] Where [payded].[dspchk] = 1 And [empqtd].[recnum] = "
                                            + MBString.Str_Num_Val(array[empNumCol]).ToString() + " And [empqtd].[payrollyear] = " + payRecordYear
                                            + " Order By [empqtd].[clcnum]";
                         rowData_DedAdd = MiddleMan.ReadData_FromSnapShot_NoSecurity(dbConnection, s_From, _qtrByQtr_fstQtr);
                    }
                    // For the current payroll year
                    else 
                    {
                        s_From = "Select " + _qtrByQtr_fstQtr;
                        s_From += " from empqtd,payded,empqtd inner join payded on empqtd.clcnum = payded.recnum where payded.dspchk = 1 And empqtd.recnum = "
                                  + MBString.Str_Num_Val(array[empNumCol]).ToString() + " order by empqtd.clcnum";

                         rowData_DedAdd = MiddleMan_Extensions.ReadData( dbConnection, s_From);
                    }

                    string[] fields_y = new string[7];
                    List<string> fieldData_DedAdd = rowData_DedAdd.GetFieldData();
                    

                    qtdCount = fieldData_DedAdd.Count;
                    // The total and the line counter are reset for each pay record. dedLine
                    // numbers the deduction lines from 1 across all year-to-date rows.
                    ded_TotalAmt = default(decimal);
                    dedLine = 0;
                    if (qtdCount > 0)
                    {
                        // temp_fields is 1-based and sized for one line per year-to-date row; it
                        // grows when a row has several check-level lines, and for odd-count padding.
                        string[] temp_fields = new string[qtdCount + 1];
                        
                        foreach (string text2 in fieldData_DedAdd)
                        {
                            fields_y = MBString.ConvertToStringArray(text2);
                            // The year-to-date total is the sum of the four quarter columns. For
                            // example, 10 + 20 + 0 + 5 gives 35. It is only printed when no
                            // check-level line is found for this deduction.
                            ded_TotalAmt = MBString.Str_Num_Val(fields_y[1]) + MBString.Str_Num_Val(fields_y[2]) + MBString.Str_Num_Val(fields_y[3]) + MBString.Str_Num_Val(fields_y[4]);
                            dedAddFields = "payded.recnum,payded.clctyp,tmcddd.amount,tmcddd.ytdamt";
                        
                            // Finds the check-level detail for this deduction on this pay record,
                            // with non-zero amounts only. Columns 3 and 4 are the check amount and
                            // the year-to-date amount.
                            s_Where = "Select " + dedAddFields + " from tmcddd,payded,tmcddd inner join payded on tmcddd.clcnum = payded.recnum where payded.recnum = " + MBString.Str_Num_Val(fields_y[5]).ToString() 
                                          + " And tmcddd.recnum = " + MBString.Str_Num_Val(array[_dedCompPayXRef]).ToString()+ " And tmcddd.amount <> 0";
                            

                            string[] returnValues = new string[5];
                        
                            RowData rowData_TmcDdd =  MiddleMan_Extensions.ReadData( dbConnection, s_Where );
                            List<string> fieldData_Tmcdddd = rowData_TmcDdd.GetFieldData();
                            dedCount = fieldData_Tmcdddd.Count;
                            if (dedCount > 0)
                            {
                                foreach (string text3 in fieldData_Tmcdddd)
                                {
                                    returnValues = MBString.ConvertToStringArray(text3);
                                    // A line is added when either the check amount or the
                                    // year-to-date amount is non-zero.
                                    if (MBString.Str_Num_Val(returnValues[3]) != decimal.Zero || MBString.Str_Num_Val(returnValues[4]) != decimal.Zero)
                                    {
                                        dedLine++;
                                        ded_Name = MiddleMan.GetField(dbConnection, "payded", "clcnme", returnValues[1], "recnum");
                                        i_DedAdd = (int)(MBString.Str_Num_Val(returnValues[2]));
                                        // Type codes 1 to 5 map to short labels. Any other code
                                        // keeps the label of the previous line, because g_DedAdd
                                        // is declared outside the loops.
                                        switch (i_DedAdd)
                                        {
                                            case 1:
                                                g_DedAdd = "Ded";
                                                
                                                break;
                                            case 2:
                                                g_DedAdd = "Add";
                                                
                                                break;
                                            case 3:
                                                g_DedAdd = "Acc";
                                                
                                                break;
                                            case 4:
                                                g_DedAdd = "A/D";
                                                
                                                break;
                                            case 5:
                                                g_DedAdd = "Hrs";
                                                
                                                break;
                                        }
                                        // The array is grown one slot past dedLine whenever more
                                        // lines are written than its starting size allows.
                                        if (temp_fields.Length <= dedLine) { Array.Resize<string>(ref temp_fields, dedLine + 1); }
                                        temp_fields[dedLine] = ded_Name + "\t" + g_DedAdd + "\t" + returnValues[3] + "\t" + returnValues[4];
                                    }
                            
                                }
                            
                                // When check-level lines exist, the year-to-date fallback below is
                                // skipped for this deduction.
                                continue;
                            
                            } 
                            
                            // With no check-level detail, a non-zero year-to-date total still gets
                            // a line. Its check amount is shown as 0.00 and the year-to-date
                            // column holds the formatted total.
                            if(ded_TotalAmt != decimal.Zero )
                            {
                                dedLine++;
                                ded_Amount = MBString.Str_Fmt_Cur(ded_TotalAmt);
                                ded_Name = MiddleMan.GetField(dbConnection, "payded", "clcnme", fields_y[5], "recnum");
                                i_DedAdd = (int)(MBString.Str_Num_Val(fields_y[6]));
                                switch (i_DedAdd)
                                {
                                    case 1:
                                        g_DedAdd = "Ded";
                                        
                                        break;
                                    case 2:
                                        g_DedAdd = "Add";
                                        
                                        break;
                                    case 3:
                                        g_DedAdd = "Acc";
                                        
                                        break;
                                    case 4:
                                        g_DedAdd = "A/D";
                                        
                                        break;
                                    case 5:
                                        g_DedAdd = "Hrs";
                                        
                                        break;
                                }
                                if (temp_fields.Length <= dedLine) { Array.Resize<string>(ref temp_fields, dedLine + 1); }
                                temp_fields[dedLine] = ded_Name + "\t" + g_DedAdd + "\t0.00\t" + ded_Amount;
                            }
                        }
                        // The lines print in two columns, so an odd count gets a blank four-field
                        // entry to even it out. For example, five lines become six.
                        if(dedLine % 2 != 0)
                        {
                        
                            dedLine++;
                            if (temp_fields.Length <= dedLine + 1) { Array.Resize<string>(ref temp_fields, dedLine + 1); }
                            temp_fields[dedLine] = "\t\t\t\t";
                        }
                        // s_From is reused here to name the eight fields of a two-column deduction
                        // line: name, type, check amount and year-to-date amount, twice.
                        s_From = "tmcddd*clcnme,tmcddd*clctyp,tmcddd*chkamt,tmcddd*ytdamt,tmcddd*clcnm2,tmcddd*clcty2,tmcddd*chkam2,tmcddd*ytdam2";
                        int index = 0;
                        // Searches downward for the last filled entry. Slots left empty from the
                        // initial sizing are trimmed away. If no entry is filled, index stays 0
                        // and no deduction line prints.
                        for (int i = temp_fields.GetUpperBound(0); i >= 1; i--)
                        {
                            if (String.IsNullOrEmpty(temp_fields[i]) == false)
                            {
                                if (temp_fields[i] != "\t")
                                {
                                    index = i;
                                    break;
                                }
                            }
                        }

                        Array.Resize(ref temp_fields, index + 1);
                        string[] temp_fields1 = new string[((temp_fields.GetUpperBound(0) / 2) + 1)];
                        for (int i = 1; i <= temp_fields1.GetUpperBound(0); i++)
                        {
                            // If the matching right-column slot would fall past the end of the
                            // array, the left line is printed alone.
                            if (((temp_fields.GetUpperBound(0) / 2) + i) > temp_fields.GetUpperBound(0))
                            {
                                temp_fields1[i] = temp_fields[i];
                            }
                            else
                            {
                                temp_fields1[i] = temp_fields[i] + "\t" + temp_fields[(temp_fields.GetUpperBound(0) / 2) + i];
                            }
                        }
                        for (int i = 1; i <= temp_fields1.GetUpperBound(0); i++)
                        {
                            string[] fieldData1 = new string[9];
                            // The combined row is passed by reference, and eight calls read its
                            // tab-separated pieces in turn into fieldData1[1..8].
                            for (int j = 1; j <= 8; j++)
                            {
                                fieldData1[j] = MBString.Str_Nxt_Str(1, ref temp_fields1[i], "\t");
                            }
                            GlobalValues.RptHdr = RptLns[8] + GlobalValues.CrtLnf
                                                 + RptLns[9] + GlobalValues.CrtLnf
                                                 + RptLns[10] + GlobalValues.CrtLnf;
                            bool val_Pos = false;
                            ReportUtilities.Rpt_Usg_Str(dbConnection, s_From, RptLns[11], fieldData1, ref printData, ref lineCount, ref GlobalValues.RptHdr, ref val_Pos);
                            GlobalValues.RptHdr = string.Empty;
                        }


                    }

                
                    ReportUtilities.Rpt_Usg_Str(dbConnection, _locTaxType, RptLns[7], array, ref printData, ref lineCount, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(dbConnection, _locTaxType, RptLns[3], array, ref printData, ref lineCount, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(dbConnection, _locTaxType, RptLns[4], array, ref printData, ref lineCount, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(dbConnection, _locTaxType, RptLns[5], array, ref printData, ref lineCount, ref GlobalValues.RptHdr);

                    // There are thirteen columns. By position they are: 1 date worked, 2 job
                    // number, 3 job name, 4 equipment number, 5 equipment name, 6 cost code, 7
                    // cost code name, 8 pay type name, 9 pay rate, 10 piece rate, 11 hours worked,
                    // 12 pieces, 13 system type.
                    s_From = "tmcdln.dtewrk,tmcdln.jobnum,actrec.jobnme,tmcdln.eqpnum,eqpmnt.eqpnme,tmcdln.cstcde,cstcde.cdenme,paytyp.typnme,tmcdln.payrte,tmcdln.pcerte," + "tmcdln.hrswrk,tmcdln.pieces,paytyp.systyp";


                    string s_From_DedAdd = "Select " + s_From + " from tmcdln,actrec,eqpmnt,cstcde,payrec,paytyp,systyp,tmcdln inner join payrec on tmcdln.recnum = payrec.recnum";
                    s_From_DedAdd += ",tmcdln inner join actrec on tmcdln.jobnum = actrec.recnum,tmcdln inner join eqpmnt on tmcdln.eqpnum = eqpmnt.recnum";
                    s_From_DedAdd += ",tmcdln inner join cstcde on tmcdln.cstcde = cstcde.recnum,tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum";
                    // Only this pay record's time card lines are selected, in line number order.
                    s_From_DedAdd = s_From_DedAdd + " Where tmcdln.recnum = " + recNum.ToString() + " Order By tmcdln.linnum";


                    RowData rowData_DedAdd1 = MiddleMan.ReadData(dbConnection, s_From_DedAdd);
                    List<string> fieldData_DedAdd1 = rowData_DedAdd1.GetFieldData();
                    string[] tdl_fields = new string[14];
                    
                    foreach (string text4 in fieldData_DedAdd1)
                    {
                        tdl_fields = MBString.ConvertToStringArray(text4);
                        decimal regHrs = MBString.Str_Num_Val(tdl_fields[2]);
                        decimal t45Hrs = MBString.Str_Num_Val(tdl_fields[4]);
                        decimal premHrs = MBString.Str_Num_Val(tdl_fields[6]);
                        decimal payRate = MBString.Str_Num_Val(tdl_fields[9]);
                        decimal pieces = MBString.Str_Num_Val(tdl_fields[11]);
                        fld = new string[8];
                        fld[1] = tdl_fields[1];
                        // The value named regHrs is the job number column. When it is positive,
                        // the job number and job name are shown. Otherwise, if the equipment
                        // number is positive, the equipment number and name are shown. If neither
                        // is positive, fld[2] stays empty.
                        if (regHrs > decimal.Zero)
                        {
                            fld[2] = regHrs.ToString() + " - " + tdl_fields[3];
                        }
                        else if (t45Hrs > decimal.Zero)
                        {
                            fld[2] = t45Hrs.ToString() + " - " + tdl_fields[5];
                        }
                        // When the cost code is positive, it is shown with its name. Otherwise
                        // fld[3] is left empty.
                        if (premHrs > decimal.Zero)
                        {
                            fld[3] = premHrs.ToString() + " - " + tdl_fields[7];
                        }
                        // A positive pay rate is shown formatted. Otherwise the raw piece rate
                        // text is used.
                        if (payRate > decimal.Zero)
                        {
                            fld[4] = MBString.Str_Fmt_Num(payRate);
                        }
                        else
                        {
                            fld[4] = tdl_fields[10];
                        }

                        string _systyp = string.Empty;
                        // System type codes 1 to 9 map to three-letter labels. Any other value
                        // leaves the label empty, which prints as "name ()".
                        decimal payType = MBString.Str_Num_Val(tdl_fields[13]);
                        if (payType == 1) { _systyp = "Reg"; }
                        else if (payType == 2) { _systyp = "Ovt"; }
                        else if (payType == 3) { _systyp = "Prm"; }
                        else if (payType == 4) { _systyp = "Sck"; }
                        else if (payType == 5) { _systyp = "Vac"; }
                        else if (payType == 6) { _systyp = "Hol"; }
                        else if (payType == 7)  { _systyp = "Pce"; }
                        else if (payType == 8)  { _systyp = "PDm"; }
                        else if (payType == 9)  { _systyp = "Msc"; }



                        fld[5] = tdl_fields[8] + " (" + _systyp + ")";
                        // A non-zero hours-worked value is shown formatted. Otherwise the raw
                        // pieces text is shown.
                        if (pieces != decimal.Zero)
                        {
                            fld[6] = MBString.Str_Fmt_Num(pieces);
                        }
                        else
                        {
                            fld[6] = tdl_fields[12];
                        }
                        GlobalValues.RptHdr = RptLns[3] + GlobalValues.CrtLnf + RptLns[4] + GlobalValues.CrtLnf + RptLns[5] + GlobalValues.CrtLnf;
                        ReportUtilities.Rpt_Usg_Str(dbConnection, "tmcdln*paydte,tmcdln*jobeqp,tmcdln*cstcde,tmcdln*rtepce,tmcdln*paytyp,tmcdln*hrspcs", RptLns[6], fld, ref printData, ref lineCount, ref GlobalValues.RptHdr);
                    }
                    // Each pay record is closed as its own statement before the next record is
                    // read.
                    ReportUtilities.Rpt_End_Rpt(dbConnection, ref printData);

                    lineCount = 0;
                    // lineCount and the row array are reset, so the next statement starts fresh.
                    array = new string[array.GetUpperBound(0) + 1];
                    

                    idx++;
                    // The next row is converted here as well as at the top of the loop. The loop
                    // ends when idx reaches the row count.
                    if (idx < fieldData.Count)
                    {
                        array = MBString.ConvertToStringArray(fieldData[idx]);
                    }
                }
            }
        }




        // Gets the states and state IDs for the given pay record number. The local taxes on the pay record's time card lines
        // give the states, and each state's ID is looked up in the state tax table. Returns the states with their state IDs.
        private static Dictionary<string, string> GetStateIDs(Connection connection, decimal payrollRecord)
        {
            Dictionary<string, string> stateIdsDictionary = new Dictionary<string, string>();
            string preFields = "tmcdln.loctax";
            string preSql = "Select " + preFields + " from tmcdln Where tmcdln.recnum = " + payrollRecord.ToString() + " And tmcdln.loctax > 0";
            const bool overRun = true;
            // overRun is passed as true to this read. GetTimeCardLinesCompAmount passes the same
            // flag.
            var preRowData = MiddleMan.ReadData(connection, preSql, overRun);
            List<string> preFieldData = preRowData.GetFieldData();
            string[] preFields2 = new string[2];
            string preValue = string.Empty;

            foreach (string line in preFieldData)
            {
                preFields2 = MBString.ConvertToStringArray(line);
                // Each local tax code is looked up in the local tax table to get its state. A code
                // that gives no state is skipped.
                preValue = MiddleMan.GetField(connection, "loctax", "inctax", preFields2[1], "recnum");
                if (preValue.Length > 0)
                {
                    string returnValue = MiddleMan.GetField(connection, "stetax", "stetax", preValue, "state_");
                    // Several lines can carry the same state, but only the first ID found for that
                    // state is kept.
                    if (!stateIdsDictionary.ContainsKey(preValue))
                    {
                        stateIdsDictionary.Add(preValue, returnValue);
                    }
                }
            }

            // If no state was found from the time card lines, use the tax state of the pay record itself.
            if (stateIdsDictionary.Count == 0)
            {
                // The fallback runs only when no time card line produced a state. If the pay
                // record's tax state is also empty, an empty dictionary is returned and no state
                // line prints.
                preValue =  MiddleMan.GetField(connection, "payrec", "taxste", payrollRecord.ToString(), "recnum");

                if (preValue.Length > 0)
                {
                    string returnValue = MiddleMan.GetField(connection, "stetax", "stetax", preValue, "state_");
                    stateIdsDictionary.Add(preValue, returnValue);
                }
            }

            return stateIdsDictionary;
        }





        // Load the ACA Payroll information from the database
        public static List<ACAPayrollInfo> LoadACAPayrollData(Connection connection, ref List<ACAPayrollInfo> ACAPayInfo, bool isCurrentLoggedInComapny, decimal employee)
        {
            string fields = string.Empty;
            string sql = string.Empty;
            string[] fields2 = new string[12];
            string employeeFilter = string.Empty;
            // A non-positive employee number means no filter, so all employees' records are
            // loaded.
            if (employee > 0)
            {
                employeeFilter = " And payrec.empnum = " + employee.ToString();
            }

            fields = "payrec.empnum,employ.fstnme,employ.lstnme,payrec.strprd,payrec.payprd,payrec.acahr1,payrec.acahr2,payrec.ttlhrs,payrec.grspay,payrec.paytyp,payrec.recnum";
            // Only pay records with status below 4 are included. Each one is joined to its
            // employee for the name.
            sql = "Select " + fields + " from payrec,employ,payrec Inner Join employ On payrec.empnum = employ.recnum Where payrec.status < 4" + employeeFilter;


            // When filtering by a specific employee sort by the pay period start, otherwise sort by the employee number.
            if(employeeFilter.Length > 0){ sql += " Order By payrec.strprd"; } else { sql += " Order By payrec.empnum"; }

            // Execute the SQL in the database
            var rowData = MiddleMan.ReadData(connection, sql);
            List<string> fieldData = rowData.GetFieldData();
            foreach (string text in fieldData)
            {   // Every time we find a result add the data to the ACAPayrollInfo object and add it to the List. At the end of this function return the list of those infos.
                // The row array is 1-based and follows the order of the select list: 1 employee
                // number through 11 record number.
                fields2 = MBString.ConvertToStringArray(text);

                ACAPayrollInfo ACAPayInfo2 = new ACAPayrollInfo();
                ACAPayInfo2.IsCurrentLoggedInCompany = isCurrentLoggedInComapny;
                ACAPayInfo2.PayrollRecordNumber = MBString.Str_Num_Val(fields2[11] );
                ACAPayInfo2.EmployeeNumber = MBString.Str_Num_Val(fields2[1] );
                ACAPayInfo2.EmployeeFirstName = fields2[2];
                ACAPayInfo2.EmployeeLastName = fields2[3];
                ACAPayInfo2.PayPeriodStart = fields2[4];
                ACAPayInfo2.PayPeriodEnd = fields2[5];
                ACAPayInfo2.ACAHours1 = MBString.Str_Num_Val(fields2[6] );
                ACAPayInfo2.ACAHours2 = MBString.Str_Num_Val(fields2[7] );
                ACAPayInfo2.TotalHours = MBString.Str_Num_Val(fields2[8] );
                ACAPayInfo2.GrossPay = MBString.Str_Num_Val(fields2[9] );
                ACAPayInfo2.PayType = (int)MBString.Str_Num_Val(fields2[10]);
                // Results are appended to the list passed in, so existing entries are kept. The
                // same list is returned.
                ACAPayInfo.Add(ACAPayInfo2);
            }

            return ACAPayInfo;
        }

        // calculate complementary amount and wages from child row/s of tmcdln
        private static decimal GetTimeCardLinesCompAmount(Connection connection, decimal payRcd, out decimal payRecordTimecardLinesCompWageAmount)
        {
            decimal payRecordTimecardLinesCompAmount = decimal.Zero;
            payRecordTimecardLinesCompWageAmount = decimal.Zero;
            string preFields = "tmcdln.cmpgrs,tmcdln.cmpwge";

            // Every time card line of the pay record is read, with no other filter.
            string sql = "Select " + preFields + " from tmcdLn Where recnum = " + payRcd.ToString();

            string[] fields2 = new string[3];

            const bool overrun = true;
            var rowData = MiddleMan.ReadData(connection, sql, overrun);
            List<string> fieldData = rowData.GetFieldData();

            // Both totals are sums over the lines, for example 100 + 50 on two lines gives 150.
            // With no lines, both stay zero.
            foreach (string line in fieldData)
            {
                fields2 = MBString.ConvertToStringArray(line);
                payRecordTimecardLinesCompAmount += MBString.Str_Num_Val(fields2[1]);
                payRecordTimecardLinesCompWageAmount += MBString.Str_Num_Val(fields2[2]);
            }

            // The compensation gross total is the return value. The wage total is handed back
            // through the out parameter.
            return payRecordTimecardLinesCompAmount;
        }
    
        public static void Rpt05010961(string[] RptLns)
        {
            // This one-argument overload forwards to the two-argument overload with null as the
            // second argument.
            PayrollReports.Rpt05010961(RptLns, null);
        }


    }

}
