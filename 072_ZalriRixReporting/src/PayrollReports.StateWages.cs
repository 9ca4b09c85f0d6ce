/*
 * Totals one employee's state or provincial wages and withholdings for a quarter, or for a
 * pay-period and check-date range, by walking that employee's posted paychecks joined to their
 * deduction lines. Rows come back ordered by check record number, so each check's deduction lines
 * sit next to each other. An inner loop consumes those lines, turning the check's gross into
 * state, unemployment and disability wage bases and summing tax amounts by tax type. A check's
 * results reach the ref totals only when at least one amount is nonzero, and can also be written
 * as a tab-separated line to a record list file. In quarter mode, earlier quarters build prior
 * wage totals that cap the unemployment and disability wages against SuiMax and SdiMax at the end.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using System.Windows.Forms;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
namespace ZalriRix.Reporting {
public partial class PayrollReports {
/// <summary>
/// Txs names the one state or province being reported; when it is empty, deductions of every state
/// count. Month flags and the local range flags use -1 for true and 0 for false.
/// </summary>
public
static void Ste_Wge( decimal Emp, string Mo1, string Mo2, string Mo3, ref int Mn1, ref int Mn2, ref int Mn3, int Qtr, string FstPrd, ref string LstPrd, string FstDte, ref string LstDte, string Txs, ref decimal SteWge, ref decimal SteTax, ref decimal SteSui, ref decimal SteSur, ref decimal SteSdi, ref decimal SteSuw, ref decimal SteSdw, decimal SuiMax, decimal SdiMax, ref decimal SuiTwg, string RcdLst, ref int WksWrk, ref decimal provinceEmployeeEI, ref decimal provinceEmployerEI, ref decimal employeePPIP, ref decimal employerPPIP, ref decimal employeeQPP, ref decimal employerQPP, bool useTaxableGross, int ehtCalcRecnum, ref decimal ehtDeduction ) {
// Accumulates the state wage and tax totals of one employee's posted paychecks.
decimal priorSdiWages = 0m, priorSuiWages = 0m;
string deductionState = "";
int disabilityFlag = 0, unemploymentFlag = 0, stateTaxFlag = 0, calcType = 0, taxType = 0;
string fieldValues = "";
decimal deductionRecnum = 0m, currentCheck = 0m;
decimal stateTax = 0m, stateSur = 0m, stateSui = 0m, stateSdi = 0m;
decimal otherStateTaxable = 0m, stateTaxable = 0m, stateWageAmount = 0m, otherStateWages = 0m;
string periodEnd = "", periodStart = "";
int dateInRange = 0, periodInRange = 0, quarterNumber = 0;
string checkNumber = "", checkDate = "", payPeriod = "", checkState = "";
decimal sdiWages = 0m, suiWages = 0m, grossWages = 0m, stateWages = 0m, checkRecnum = 0m;
int queryStatus = 0, queryCount = 0, queryHandle = 0, queryConnection = 0;
string sql = "", fieldList = "";
ZalriRix.FileUtilities.GenWriter oFile = null;
// The writer exists only when a record list path is given; the write and the dispose further down
// test the same condition.
if ( RcdLst != ( "" )) {
    oFile = new GenWriter( RcdLst );
}
// A single bound becomes a one-value range. LstPrd and LstDte are ref, so the caller sees the
// filled-in end.
if ( FstPrd != ( "" ) && LstPrd == ( "" )) {
    LstPrd = FstPrd;
}
if ( FstDte != ( "" ) && LstDte == ( "" )) {
    LstDte = FstDte;
}
// Every output is zeroed here, so callers need not clear their totals first and the values they
// pass in are discarded.
WksWrk = 0;
SteTax = 0;
SteWge = 0;
SteSui = 0;
SteSdi = 0;
SteSur = 0;
SteSdw = 0;
SteSuw = 0;
SuiTwg = 0;
provinceEmployeeEI = 0;
provinceEmployerEI = 0;
employeePPIP = 0;
employerPPIP = 0;
employeeQPP = 0;
employerQPP = 0;
ehtDeduction = 0;
Mn1 = 0;
Mn2 = 0;
Mn3 = 0;
fieldList = "payrec.recnum,payrec.grspay,payrec.taxste,payrec.payprd,payrec.chkdte,payrec.chknum"
    + ",payrec.qtrnum,payrec.strprd,tmcddd.clcnum,tmcddd.amount,tmcddd.stewge,tmcddd.stegrs,payrec.paytyp";
// Sorting by payrec.recnum keeps all joined deduction rows of a check together, which the inner
// per-check loops rely on.
sql = "Select " + fieldList + " From payrec,tmcddd,payrec Left Join tmcddd On payrec.recnum = tmcddd.recnum Where "
+ "payrec.paytyp <> 5 And (payrec.status = 2 or payrec.status = 3) And payrec.empnum = " + Emp.ToString() + " Order By payrec.recnum";
string[] row = new string[14]; /* 1->recnum, 2->grspay, 3->taxste, 4->payprd, 5->chkdte, 6->chknum, 7->qtrnum, 8->strprd, 9->clcnum, 10->amount, 11->stewge, 12->stegrs, 13->paytyp */
int[] fieldTypes = new int[11];
string[] fieldNames = new string[11];
// The outer loop runs while the status is nonzero, with row holding the current record. Branches
// that consume a check leave row on the next check's first line, so the outer loop does not
// advance by itself.
queryStatus = CBFunctions.Dbs_Opn_Qry( queryConnection, DataFunctions.GetDataPath(), sql, row, ref fieldList, ref queryHandle, ref fieldTypes, ref fieldNames, ref queryCount );
while ( queryStatus != 0 ) {
    // The check's state is the first two characters of taxste, or fewer if the field is shorter.
    checkState = row[3].Substring( 0, Math.Min( row[3].Length, 2 ) );
    int payType = (int)MBString.Str_Num_Val( row[13] );
    // New Jersey records of pay type 6 are skipped.
    if ( checkState.ToUpper() == "NJ" && payType == 6 ) {
        queryStatus = CBFunctions.Dbs_Nxt_Qry( queryConnection, row, fieldList, queryHandle, fieldTypes, fieldNames );
        continue;
    }
    // The four wage bases all start from the check's gross pay and are then adjusted line by line
    // below.
    checkRecnum = MBString.Str_Num_Val( row[1] );
    stateWages = MBString.Str_Num_Val( row[2] );
    grossWages = MBString.Str_Num_Val( row[2] );
    suiWages = MBString.Str_Num_Val( row[2] );
    sdiWages = MBString.Str_Num_Val( row[2] );
    payPeriod = row[4];
    checkDate = row[5];
    checkNumber = row[6];
    quarterNumber = (int)MBString.Str_Num_Val( row[7] );
    periodInRange = 0;
    dateInRange = 0;
    // A positive Qtr selects by quarter number alone and ignores the period and date ranges.
    if ( Qtr > 0 ) {
        if ( Qtr == quarterNumber ) {
            periodInRange = -1;
            dateInRange = -1;
        }
    }
    else {
        // If either period bound is empty or zero, the period filter passes. For example, FstPrd
        // empty accepts every pay period.
        if ( MBString.Str_Num_Val( FstPrd ) > 0 && MBString.Str_Num_Val( LstPrd ) > 0 ) {
            if ( ZalriRix.DateUtilities.MBDate.Parse( payPeriod ) >= ZalriRix.DateUtilities.MBDate.Parse( FstPrd ) && ZalriRix.DateUtilities.MBDate.Parse( payPeriod ) <= ZalriRix.DateUtilities.MBDate.Parse( LstPrd ) ) {
                periodInRange = -1;
            }
        }
        else {
            periodInRange = -1;
        }
        // The check-date filter works the same way, so a check is counted only when both filters
        // pass.
        if ( MBString.Str_Num_Val( FstDte ) > 0 && MBString.Str_Num_Val( LstDte ) > 0 ) {
            if ( ZalriRix.DateUtilities.MBDate.Parse( checkDate ) >= ZalriRix.DateUtilities.MBDate.Parse( FstDte ) && ZalriRix.DateUtilities.MBDate.Parse( checkDate ) <= ZalriRix.DateUtilities.MBDate.Parse( LstDte ) ) {
                dateInRange = -1;
            }
        }
        else {
            dateInRange = -1;
        }
    }
    if ( dateInRange != 0 && periodInRange != 0 ) {
        if ( Qtr > 0 ) {
            periodStart = row[8];
            periodEnd = payPeriod;
            // Weeks are counted per check from strprd to payprd: ends 13 apart give floor(13/7)+1
            // = 2, and ends 6 apart give 1. Each in-range check adds its own count.
            WksWrk = WksWrk + System.Convert.ToInt32( Math.Floor( ( MBDate.Date2Num( periodEnd ) - MBDate.Date2Num( periodStart ) ) / 7d ) ) + 1;
            // A month flag becomes -1 once any check's period spans that month's date. It is never
            // reset to 0, and the same test repeats for Mo2 and Mo3.
            if ( Mn1 == 0 && MBString.Str_Num_Val( Mo1 ) > 0 && MBString.Str_Num_Val( periodStart ) > 0 && MBString.Str_Num_Val( periodEnd ) > 0 && ZalriRix.DateUtilities.MBDate.Date2Num( periodStart ) <= ZalriRix.DateUtilities.MBDate.Date2Num( Mo1 ) && ZalriRix.DateUtilities.MBDate.Date2Num( periodEnd ) >= ZalriRix.DateUtilities.MBDate.Date2Num( Mo1 ) ) {
                Mn1 = -1;
            }
            if ( Mn2 == 0 && MBString.Str_Num_Val( Mo2 ) > 0 && MBString.Str_Num_Val( periodStart ) > 0 && MBString.Str_Num_Val( periodEnd ) > 0 && ZalriRix.DateUtilities.MBDate.Date2Num( periodStart ) <= ZalriRix.DateUtilities.MBDate.Date2Num( Mo2 ) && ZalriRix.DateUtilities.MBDate.Date2Num( periodEnd ) >= ZalriRix.DateUtilities.MBDate.Date2Num( Mo2 ) ) {
                Mn2 = -1;
            }
            if ( Mn3 == 0 && MBString.Str_Num_Val( Mo3 ) > 0 && MBString.Str_Num_Val( periodStart ) > 0 && MBString.Str_Num_Val( periodEnd ) > 0 && ZalriRix.DateUtilities.MBDate.Date2Num( periodStart ) <= ZalriRix.DateUtilities.MBDate.Date2Num( Mo3 ) && ZalriRix.DateUtilities.MBDate.Date2Num( periodEnd ) >= ZalriRix.DateUtilities.MBDate.Date2Num( Mo3 ) ) {
                Mn3 = -1;
            }
        }
        // Per-check accumulators are cleared here, so each check's amounts are judged on their own
        // before being added to the totals.
        otherStateWages = 0;
        stateWageAmount = 0;
        stateTaxable = 0;
        otherStateTaxable = 0;
        stateSdi = 0;
        stateSui = 0;
        stateSur = 0;
        stateTax = 0;
        decimal employeeQPPTemp = 0m;
        decimal employerQPPTemp = 0m;
        decimal provinceEmpEITemp = 0m;
        decimal provinceErEITemp = 0m;
        decimal employeePPIPTemp = 0m;
        decimal employerPPIPTemp = 0m;
        currentCheck = checkRecnum;
        bool hasAmounts;
        // Consumes every row of the current check. The loop stops when the next row has a
        // different recnum or the query is exhausted, which sets currentCheck to -1.
        while ( currentCheck == checkRecnum ) {
            deductionRecnum = MBString.Str_Num_Val( row[9] );
            // Lines whose clcnum has no payded record are passed over without touching any amount.
            if ( ZalriRix.DB.CBFunctions.Dbs_Rcd_Ext( ZalriRix.DB.DataFunctions.GetDataPath(), "payded", deductionRecnum.ToString(), "recnum" ) != 0 ) {
                fieldValues = ZalriRix.DB.CBFunctions.Dbs_Get_Fld( ZalriRix.DB.DataFunctions.GetDataPath(), "payded", "taxtyp,clctyp,stetax,steunp,stedsb,taxste,fedtax", deductionRecnum.ToString(), "recnum" );
                // Fields are taken in the order they were requested, tab-separated, each call
                // removing the leading field from fieldValues.
                taxType = (int)MBString.Str_Num_Val( MBString.Str_Nxt_Str( 1, ref fieldValues, "\t" ) );
                calcType = (int)MBString.Str_Num_Val( MBString.Str_Nxt_Str( 1, ref fieldValues, "\t" ) );
                stateTaxFlag = (int)MBString.Str_Num_Val( MBString.Str_Nxt_Str( 1, ref fieldValues, "\t" ) );
                unemploymentFlag = (int)MBString.Str_Num_Val( MBString.Str_Nxt_Str( 1, ref fieldValues, "\t" ) );
                disabilityFlag = (int)MBString.Str_Num_Val( MBString.Str_Nxt_Str( 1, ref fieldValues, "\t" ) );
                deductionState = MBString.Str_Nxt_Str( 1, ref fieldValues, "\t" );
                // Only the Canadian build reads the seventh field, fedtax, and uses it as the tax
                // flag.
                if ( GlobalValues.IsCanadaVersion ) {
                    // The federal tax flag takes the place of the state tax flag.
                    stateTaxFlag = (int)MBString.Str_Num_Val( MBString.Str_Nxt_Str( 1, ref fieldValues, "\t" ) );
                    // The EHT amount is added as soon as it is read, before the hasAmounts test,
                    // so it counts even for checks that add nothing else.
                    if ( ehtCalcRecnum > 0 && (int)deductionRecnum == ehtCalcRecnum ) {
                        if ( deductionState == Txs || Txs == "" ) {
                            ehtDeduction = ehtDeduction + MBString.Str_Num_Val( row[10] );
                        }
                    }
                }
                bool taxHandled = true;
                switch ( taxType ) {
                    case 2:
                        // EI lines with no state count when reporting any province other than QC;
                        // QC EI counts only when reporting QC.
                        if ( ( deductionState == "" && Txs != "QC" ) || ( Txs == "QC" && deductionState == "QC" ) ) {
                            provinceEmpEITemp = provinceEmpEITemp + MBString.Str_Num_Val( row[10] );
                        }
                        break;
                    case 4:
                        if ( ( deductionState == "" && Txs != "QC" ) || ( Txs == "QC" && deductionState == "QC" ) ) {
                            provinceErEITemp = provinceErEITemp + MBString.Str_Num_Val( row[10] );
                        }
                        break;
                    // PPIP amounts are summed regardless of the deduction's state or of Txs.
                    case 12:
                        employeePPIPTemp = employeePPIPTemp + MBString.Str_Num_Val( row[10] );
                        break;
                    case 13:
                        employerPPIPTemp = employerPPIPTemp + MBString.Str_Num_Val( row[10] );
                        break;
                    // State tax lines split by state. For matching lines, stegrs supplies the
                    // taxable wage unless it is zero, in which case stewge is used. Lines for
                    // other states feed the other-state totals that are used to reduce this
                    // check's wages later.
                    case 7:
                        if ( deductionState == Txs || Txs == "" ) {
                            stateWageAmount = stateWageAmount + MBString.Str_Num_Val( row[11] );
                            if ( MBString.Str_Num_Val( row[12] ) == 0 ) {
                                stateTaxable = stateTaxable + MBString.Str_Num_Val( row[11] );
                            }
                            else {
                                stateTaxable = stateTaxable + MBString.Str_Num_Val( row[12] );
                            }
                            stateTax = stateTax + MBString.Str_Num_Val( row[10] );
                        }
                        else {
                            otherStateWages = otherStateWages + MBString.Str_Num_Val( row[11] );
                            if ( MBString.Str_Num_Val( row[12] ) == 0 ) {
                                otherStateTaxable = otherStateTaxable + MBString.Str_Num_Val( row[11] );
                            }
                            else {
                                otherStateTaxable = otherStateTaxable + MBString.Str_Num_Val( row[12] );
                            }
                        }
                        break;
                    // Tax types 8 and 9 feed both the state SUI or surcharge total (when the state
                    // matches) and, unconditionally, the employee or employer QPP total.
                    case 8:
                        if ( deductionState == Txs || Txs == "" ) {
                            stateSui = stateSui + MBString.Str_Num_Val( row[10] );
                        }
                        employeeQPPTemp = employeeQPPTemp + MBString.Str_Num_Val( row[10] );
                        break;
                    case 9:
                        if ( deductionState == Txs || Txs == "" ) {
                            stateSur = stateSur + MBString.Str_Num_Val( row[10] );
                        }
                        employerQPPTemp = employerQPPTemp + MBString.Str_Num_Val( row[10] );
                        break;
                    case 10:
                        if ( deductionState == Txs || Txs == "" ) {
                            stateSdi = stateSdi + MBString.Str_Num_Val( row[10] );
                        }
                        break;
                    default:
                        taxHandled = false;
                        break;
                }
                // Only lines whose tax type matched none of the cases above adjust the wage bases.
                if ( !taxHandled ) {
                    switch ( calcType ) {
                        // Calc type 1 subtracts the amount from each base whose flag is 0. In the
                        // Canadian build this happens only when useTaxableGross is set.
                        case 1:
                            if ( !GlobalValues.IsCanadaVersion || useTaxableGross ) {
                                if ( stateTaxFlag == 0 ) {
                                    stateWages = stateWages - MBString.Str_Num_Val( row[10] );
                                }
                                if ( unemploymentFlag == 0 ) {
                                    suiWages = suiWages - MBString.Str_Num_Val( row[10] );
                                }
                                if ( disabilityFlag == 0 ) {
                                    sdiWages = sdiWages - MBString.Str_Num_Val( row[10] );
                                }
                            }
                            break;
                        // Calc types 2 to 4 add the amount to each base whose flag is 1. Gross
                        // grows by the amount once if any of the flags is set.
                        case 2:
                        case 3:
                        case 4:
                            if ( stateTaxFlag == 1 || unemploymentFlag == 1 || disabilityFlag == 1 ) {
                                grossWages = grossWages + MBString.Str_Num_Val( row[10] );
                            }
                            if ( stateTaxFlag == 1 ) {
                                stateWages = stateWages + MBString.Str_Num_Val( row[10] );
                            }
                            if ( unemploymentFlag == 1 ) {
                                suiWages = suiWages + MBString.Str_Num_Val( row[10] );
                            }
                            if ( disabilityFlag == 1 ) {
                                sdiWages = sdiWages + MBString.Str_Num_Val( row[10] );
                            }
                            break;
                    }
                }
            }
            // Reading the next row here is what moves the outer loop forward once this check is
            // finished.
            queryStatus = CBFunctions.Dbs_Nxt_Qry( queryConnection, row, fieldList, queryHandle, fieldTypes, fieldNames );
            if ( queryStatus != 0 ) {
                currentCheck = MBString.Str_Num_Val( row[1] );
            }
            else {
                currentCheck = -1;
            }
        }
        // With an empty Txs the wages are kept exactly as adjusted above.
        if ( Txs != "" ) {
            if ( checkState == Txs ) {
                // Unemployment and disability wages are added before the hasAmounts test, so a
                // matching check adds to them even when every other amount is zero. SuiTwg is not
                // capped below.
                SteSuw = SteSuw + suiWages;
                SuiTwg = SuiTwg + suiWages;
                SteSdw = SteSdw + sdiWages;
                // Except for KY, wages taxed by other states are removed from this state's wages.
                // Results at or below 0.01 become zero.
                if ( checkState != "KY" ) {
                    stateWages = stateWages - otherStateWages;
                }
                if ( stateWages <= 0.01m ) {
                    stateWages = 0;
                }
                if ( checkState != "KY" ) {
                    grossWages = grossWages - otherStateTaxable;
                }
                if ( grossWages <= 0.01m ) {
                    grossWages = 0;
                }
            }
            else if ( ( stateWages > 0 && stateWageAmount < stateWages ) || ( stateWages < 0 && stateWageAmount > stateWages ) ) {
                // For a check from another state, the wages are limited to what this state's tax
                // lines recorded. For example, stateWages 1000 with NJ lines showing 400 gives
                // 400; with no matching lines it gives 0.
                stateWages = stateWageAmount;
                grossWages = stateTaxable;
            }
        }
        // A check with nothing to report adds nothing and writes no record line. The Canadian
        // build tests QPP, EI and PPIP in place of SUI, surcharge and SDI.
        hasAmounts = false;
        if ( GlobalValues.IsCanadaVersion ) {
            if ( stateWages != 0 || stateTax != 0 || employeeQPPTemp != 0 || employerQPPTemp != 0 || provinceEmpEITemp != 0 || provinceErEITemp != 0 || employeePPIPTemp != 0 || employerPPIPTemp != 0 ) {
                hasAmounts = true;
            }
        }
        else if ( stateWages != 0 || stateTax != 0 || stateSui != 0 || stateSur != 0 || stateSdi != 0 ) {
            hasAmounts = true;
        }
        if ( hasAmounts ) {
            SteWge = SteWge + stateWages;
            SteTax = SteTax + stateTax;
            SteSui = SteSui + stateSui;
            SteSur = SteSur + stateSur;
            SteSdi = SteSdi + stateSdi;
            employeeQPP = employeeQPP + employeeQPPTemp;
            employerQPP = employerQPP + employerQPPTemp;
            provinceEmployeeEI = provinceEmployeeEI + provinceEmpEITemp;
            provinceEmployerEI = provinceEmployerEI + provinceErEITemp;
            employeePPIP = employeePPIP + employeePPIPTemp;
            employerPPIP = employerPPIP + employerPPIPTemp;
            if ( RcdLst != ( "" )) {
                if ( GlobalValues.IsCanadaVersion ) {
                    // Canadian record lines have eleven tab-separated columns: check recnum,
                    // number, date, wages, tax, then EI, QPP and PPIP, each as an employee and
                    // employer pair.
                    oFile.WriteLine( checkRecnum.ToString() + "\t" + checkNumber + "\t" + checkDate + "\t" + MBString.Str_Fmt_Num( stateWages, 0 ) + "\t" + MBString.Str_Fmt_Num( stateTax, 0 ) + "\t" + MBString.Str_Fmt_Num( provinceEmpEITemp, 0 ) + "\t" + MBString.Str_Fmt_Num( provinceErEITemp, 0 ) + "\t" + MBString.Str_Fmt_Num( employeeQPPTemp, 0 ) + "\t" + MBString.Str_Fmt_Num( employerQPPTemp, 0 ) + "\t" +
                        MBString.Str_Fmt_Num( employeePPIPTemp, 0 ) + "\t" + MBString.Str_Fmt_Num( employerPPIPTemp, 0 ) );
                }
                else {
                    // Other record lines have eight columns, ending with SUI, surcharge and SDI.
                    oFile.WriteLine( checkRecnum.ToString() + "\t" + checkNumber + "\t" + checkDate + "\t" + MBString.Str_Fmt_Num( stateWages, 0 ) + "\t" + MBString.Str_Fmt_Num( stateTax, 0 ) + "\t" + MBString.Str_Fmt_Num( stateSui, 0 ) + "\t" + MBString.Str_Fmt_Num( stateSur, 0 ) + "\t" +
                        MBString.Str_Fmt_Num( stateSdi, 0 ) );
                }
            }
        }
    }
    else if ( Qtr > 0 && quarterNumber < Qtr && checkState == Txs ) {
        // Earlier quarters of the year count toward the unemployment and disability wage limits.
        priorSuiWages = priorSuiWages + suiWages;
        priorSdiWages = priorSdiWages + sdiWages;
        // Consumes the rest of this earlier-quarter check. Unlike the in-range pass, every
        // deduction goes through the calc-type rules whatever its tax type, and no state tax base
        // is kept.
        currentCheck = checkRecnum;
        while ( currentCheck == checkRecnum ) {
            deductionRecnum = MBString.Str_Num_Val( row[9] );
            if ( ZalriRix.DB.CBFunctions.Dbs_Rcd_Ext( ZalriRix.DB.DataFunctions.GetDataPath(), "payded", deductionRecnum.ToString(), "recnum" ) != 0 ) {
                fieldValues = ZalriRix.DB.CBFunctions.Dbs_Get_Fld( ZalriRix.DB.DataFunctions.GetDataPath(), "payded", "taxtyp,clctyp,steunp,stedsb", deductionRecnum.ToString(), "recnum" );
                taxType = (int)MBString.Str_Num_Val( MBString.Str_Nxt_Str( 1, ref fieldValues, "\t" ) );
                calcType = (int)MBString.Str_Num_Val( MBString.Str_Nxt_Str( 1, ref fieldValues, "\t" ) );
                unemploymentFlag = (int)MBString.Str_Num_Val( MBString.Str_Nxt_Str( 1, ref fieldValues, "\t" ) );
                disabilityFlag = (int)MBString.Str_Num_Val( MBString.Str_Nxt_Str( 1, ref fieldValues, "\t" ) );
                switch ( calcType ) {
                    case 1:
                        if ( unemploymentFlag == 0 ) {
                            priorSuiWages = priorSuiWages - MBString.Str_Num_Val( row[10] );
                        }
                        if ( disabilityFlag == 0 ) {
                            priorSdiWages = priorSdiWages - MBString.Str_Num_Val( row[10] );
                        }
                        break;
                    case 2:
                    case 3:
                    case 4:
                        if ( unemploymentFlag == 1 ) {
                            priorSuiWages = priorSuiWages + MBString.Str_Num_Val( row[10] );
                        }
                        if ( disabilityFlag == 1 ) {
                            priorSdiWages = priorSdiWages + MBString.Str_Num_Val( row[10] );
                        }
                        break;
                }
            }
            // This loop continues only while the next-row status is exactly -1.
            queryStatus = CBFunctions.Dbs_Nxt_Qry( queryConnection, row, fieldList, queryHandle, fieldTypes, fieldNames );
            if ( queryStatus == -1 ) {
                currentCheck = MBString.Str_Num_Val( row[1] );
            }
            else {
                currentCheck = -1;
            }
        }
    }
    else {
        // Rows outside the range and not from an earlier matching quarter are skipped one at a
        // time, so each row of such a check is tested on its own.
        queryStatus = CBFunctions.Dbs_Nxt_Qry( queryConnection, row, fieldList, queryHandle, fieldTypes, fieldNames );
    }
}
// The query is closed before the caps are applied, since they use only the accumulated totals.
queryStatus = CBFunctions.Dbs_Cls_Qry( ref queryHandle, fieldNames );
// The cap limits this period's SUI wages to what remains under SuiMax after earlier quarters. With
// SuiMax 7000, prior 5000 and current 3000, the result is 2000; with prior 8000 it would be -1000,
// which becomes 0. A SuiMax of zero means no cap.
if ( SuiMax > 0 && SteSuw + priorSuiWages > SuiMax ) {
    SteSuw = SuiMax - priorSuiWages;
    if ( SteSuw < 0 ) SteSuw = 0;
}
// The same cap applies to SDI wages using SdiMax.
if ( SdiMax > 0 && SteSdw + priorSdiWages > SdiMax ) {
    SteSdw = SdiMax - priorSdiWages;
    if ( SteSdw < 0 ) SteSdw = 0;
}
if ( oFile != null ) {
    oFile.Dispose();
}
return;
}
} //class PayrollReports
} //namespace ZalriRix.Reporting
