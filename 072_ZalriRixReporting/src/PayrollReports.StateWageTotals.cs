/*
 * Totals one employee's state wages, state income tax, employee and employer SUI tax and SDI tax
 * for one reporting state, across a reporting quarter or a pay-period and check-date range. A
 * first query over the employee's active empqtd rows sets two indicators from payded tax types 9
 * and 10 for the reporting state, and these decide whether SUI and SDI wages are counted at all. A
 * second query returns one row per check deduction line, ordered by check record number, and each
 * check's rows are consumed as a group. Gross pay is adjusted by each line's payded flags to build
 * state, SUI and SDI wage bases. Earlier-quarter SUI and SDI wages are gathered separately and
 * used with the wage maximums to work out the subject wages. When RcdLst is non-empty, one
 * tab-separated line per counted check is written to it.
 */
using System;



using System.Drawing.Printing;

using ZalriRix.DrillDown;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.DB;
using ZalriRix.FileUtilities;


namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{
    /// <summary>
    /// All ref totals are reset to zero before accumulation, so earlier values passed in are
    /// discarded; lastPayPeriod and lastCheckDate may be changed and handed back to the caller.
    /// </summary>
    public static void GetStateWages(decimal employee, int reportingQuarter, string firstPayPeriod, ref string lastPayPeriod, string firstCheckDate, ref string lastCheckDate, string reportingState, 
                   						 ref decimal stateWages, ref decimal incomeTax, ref decimal suiTaxEE, ref decimal suiTaxER, ref decimal sdiTax, ref decimal suiSubjectWages, ref decimal sdiSubjectWages, decimal suiWageMax, decimal sdiWageMax, ref decimal suiTotalWages, ref decimal sdiTotalWages, string RcdLst)
		{
		string taxState = string.Empty;
    int stedsb = 0;
    int steunp = 0;
    int stetax = 0;
    int unitype = 0;
    int stateMK = 0;
    int fwcIndicator = 0;
    int suiIndicator= 0;
    
    decimal sdiSubjWages = 0;
    decimal suiSubjWages = 0;
    
    string chkdte = string.Empty;
    string chknum = string.Empty;
    string payprd = string.Empty;
    string payState = string.Empty;
    
    decimal recnum = 0;
    decimal itemRecnum = 0;
    decimal currentRecnum = 0;
    
    decimal deductionEEAmt = 0;
    decimal suiEEAmt = 0;
    
    decimal suiERAmt = 0;
    decimal sdiAmt = 0;
    
    decimal incomeTaxAmt = 0;
    
    decimal suiSubjWages2 = 0;
    
    decimal checkStateWages = 0;
    decimal checkSuiWages = 0;
    decimal checkSdiWages = 0;
    
    int qTrnum = 0;
    int inQuarter = 0;
    int payType = 0;
    int active2 = 0;
    
    GenWriter sw = null;
    // The writer exists only when a record list path is given; every later write and the dispose
    // at the end test the same condition.
    if (RcdLst != "")
    {
      sw = new GenWriter(RcdLst);
    }
    
    //'Get the payroll records for this employee for the particular state
    if (firstPayPeriod != "" && lastPayPeriod == "")
    {
      lastPayPeriod = firstPayPeriod;
    }
    if (firstCheckDate != "" && lastCheckDate =="")
    {
      lastCheckDate = firstCheckDate;
    }
    
    string payded_fld = string.Empty;
    
    int empQtdCount = 0;
    int empQtdHandle = 0;
    string empQtdFlds = "payded.taxtyp,payded.taxste";
    string empQtdQry = string.Empty;
    empQtdQry += @"SELECT " + empQtdFlds + " ";
    empQtdQry += @"FROM payded,empqtd ";
    empQtdQry += @"LEFT JOIN payded ON empqtd.clcnum = payded.recnum ";
    // Only active empqtd rows of this employee are read; each joined payded row supplies its tax
    // type in empQtdRow[1] and its state in empQtdRow[2].
    empQtdQry += @"WHERE empqtd.recnum = " + employee.ToString() + " AND empqtd.active = 'Y '";
    
    string[] empQtdRow = new string[3];
    int[] empQtdLens = new int[3];
    string[] empQtdInfo = new string[3];
    
    int empQtdResult = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), empQtdQry, empQtdRow, ref empQtdFlds, ref empQtdHandle, ref empQtdLens, ref empQtdInfo, ref empQtdCount);
    
    while (empQtdResult != 0)
    {
      // The indicators use -1 for true and 0 for false, so they can be combined with a bitwise AND
      // below; duplicate matching rows just set the same value again.
      if (MBString.Str_Num_Val(empQtdRow[1]) == 9 && empQtdRow[2] == reportingState)
      {
      	fwcIndicator = -1;
      }
      
      if (MBString.Str_Num_Val(empQtdRow[1]) == 10 && empQtdRow[2] == reportingState)
      {
      	suiIndicator = -1;
      }
      empQtdResult = CBFunctions.Dbs_Nxt_Qry(0, empQtdRow, empQtdFlds, empQtdHandle, empQtdLens, empQtdInfo);
    }
    //'Close the database
    empQtdResult = CBFunctions.Dbs_Cls_Qry(ref empQtdHandle, empQtdInfo);
    
    incomeTax=0;
    stateWages=0;
    suiTaxEE=0;
    suiTaxER=0;
    sdiTax=0;
    suiTotalWages=0;
    suiSubjectWages=0;
    sdiTotalWages=0;
    sdiSubjectWages=0;
    
    string p_flds = "payrec.recnum,payrec.grspay,payrec.taxste,payrec.payprd,payrec.chkdte,payrec.chknum,payrec.qtrnum,payrec.strprd,tmcddd.clcnum,tmcddd.amount,tmcddd.stewge,tmcddd.stegrs,payrec.paytyp";
    
    // Rows are ordered by payrec.recnum so that all deduction lines of one check are adjacent; the
    // grouping loops below rely on that order to detect where a check ends.
    string sqlQ = "SELECT " + p_flds + " FROM payrec,tmcddd,payrec LEFT JOIN tmcddd ON payrec.recnum = tmcddd.recnum WHERE payrec.paytyp <> 5 AND (payrec.status = 2 OR payrec.status = 3) AND payrec.empnum = " + employee.ToString() + " ORDER BY payrec.recnum";
    
    string[] dr = new string[14];
    int[] payLens = new int[11];
    string[] payInfo = new string[11];
    int payCursor = 0;
    int payHandle = 0;
    int payCount = 0;
    
    int payResult = CBFunctions.Dbs_Opn_Qry(payCursor, DataFunctions.GetDataPath(), sqlQ, dr, ref p_flds, ref payHandle, ref payLens, ref payInfo, ref payCount);
    while (payResult != 0)
    {
      // The code reads dr[1] as the check record number, dr[2] as gross pay, dr[9] as the
      // deduction item number, dr[10] and dr[11] as its amount and state wage, and dr[13] as the
      // pay type.
      payState = dr[3].Substring(0, System.Math.Min(dr[3].Length, 2));
      payType = (int)MBString.Str_Num_Val(dr[13]);
      if (reportingState.ToUpper() == "NJ" && payType == 6)
      {
        //  Type 6 for settlement of final earnings so that it will not double count wages reported for that quarter
        payResult = CBFunctions.Dbs_Nxt_Qry(payCursor, dr, p_flds, payHandle, payLens, payInfo);
        continue;
      }
      recnum = MBString.Str_Num_Val(dr[1]);
      // All three wage bases start from the same gross pay and are then moved apart by the
      // per-line flags.
      checkStateWages = MBString.Str_Num_Val(dr[2]);
      checkSuiWages = MBString.Str_Num_Val(dr[2]);
      checkSdiWages = MBString.Str_Num_Val(dr[2]);
      payprd = dr[4];
      chkdte = dr[5];
      chknum = dr[6];
      qTrnum = (int)MBString.Str_Num_Val(dr[7]);
      inQuarter=0;
      active2=0;
      
      // With a quarter given, only the quarter number decides inclusion and the date arguments are
      // ignored; without one, an unset bound (numeric value not above zero) means no filter on
      // that date.
      if (reportingQuarter > 0)
      {
      	if (qTrnum == reportingQuarter)
      	{
      		inQuarter = -1;
      		active2=-1;
      	}
      }
      else
      {
        if (MBString.Str_Num_Val(firstPayPeriod) > 0 && MBString.Str_Num_Val(lastPayPeriod) > 0)
        {
          if (MBDate.Parse(payprd) >= MBDate.Parse(firstPayPeriod) && MBDate.Parse(payprd) <= MBDate.Parse(lastPayPeriod))
          {
          	inQuarter = -1;
          }
        }
        else
        {
          inQuarter = -1;
        }
          
        if (MBString.Str_Num_Val(firstCheckDate) > 0 && MBString.Str_Num_Val(lastCheckDate) > 0)
        {
          if (MBDate.Parse(chkdte) >= MBDate.Parse(firstCheckDate) && MBDate.Parse(chkdte) <= MBDate.Parse(lastCheckDate))
          {
          	active2=-1;
          }
        }
        else
        {
       		active2=-1;
        }
      }
          
      // A check counts only when both flags are -1: -1 & -1 is -1, while -1 & 0 is 0.
      if ((active2 & inQuarter) != 0)
      {
        suiSubjWages2 = 0;
        deductionEEAmt = 0;
        
        sdiAmt = 0;
        suiEEAmt = 0;
        
        suiERAmt = 0;
        incomeTaxAmt = 0;
        
        currentRecnum = recnum;
        // Consumes every row of the current check; the loop ends when the next row has a different
        // record number or the query runs out, which sets currentRecnum to -1.
        while (currentRecnum == recnum)
        {
          itemRecnum = MBString.Str_Num_Val(dr[9]);
          if (CBFunctions.Dbs_Rcd_Ext(DataFunctions.GetDataPath(), "payded", itemRecnum.ToString(), "recnum") != 0)
          {
            
            // The fields come back tab-separated and Str_Nxt_Str takes them off the front in the
            // order requested, so the six reads below must keep that order.
            payded_fld = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "taxtyp,clctyp,stetax,steunp,stedsb,taxste", itemRecnum.ToString(), "recnum");
            stateMK = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payded_fld, "\t"));
            unitype = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payded_fld, "\t"));
            stetax = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payded_fld, "\t"));
            steunp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payded_fld, "\t"));
            stedsb = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payded_fld, "\t"));
            taxState = MBString.Str_Nxt_Str(1, ref payded_fld, "\t");
          
            // Tax types 8, 9 and 10 add the line amount to employee SUI, employer SUI and SDI tax
            // for the reporting state, or for any state when reportingState is empty; type 7 is
            // state income tax.
            switch (stateMK) {
              case 8 :
                if (taxState == reportingState || reportingState == "")
                {
                  suiEEAmt = suiEEAmt + MBString.Str_Num_Val(dr[10]);
                }
                
                break;
              case 9 :
                if (taxState == reportingState || reportingState == "")
                {
                  suiERAmt = suiERAmt + MBString.Str_Num_Val(dr[10]);
                }
                
                break;
              case 10 :
                if (taxState == reportingState || reportingState == "")
                {
                  sdiAmt = sdiAmt + MBString.Str_Num_Val(dr[10]);
                }
                
                break;
              case 7 :
                if (taxState == reportingState || reportingState == "")
                {
                  deductionEEAmt = deductionEEAmt + MBString.Str_Num_Val(dr[11]);
                  
                  incomeTaxAmt = incomeTaxAmt + MBString.Str_Num_Val(dr[10]);
                }
                else
                {
                  // State wages of type-7 lines for other states are kept apart so they can be
                  // taken out of this state's wages when the check belongs to this state.
                  suiSubjWages2 = suiSubjWages2 + MBString.Str_Num_Val(dr[11]);
                }
                
                break;
              default: 
                // For other lines, calculation type 1 removes the amount from each wage base whose
                // flag is 0, and types 2 to 4 add it to each base whose flag is 1; for example
                // gross 1000 with a type 1 line of 50 and stetax 0 gives state wages 950.
                switch (unitype) {
                  case 1 :
                    if (stetax == 0)
                    {
                      checkStateWages = checkStateWages - MBString.Str_Num_Val(dr[10]);
                    }
                    
                    if (steunp == 0)
                    {
                      checkSuiWages = checkSuiWages - MBString.Str_Num_Val(dr[10]);
                    }
                    
                    if (stedsb == 0)
                    {
                      checkSdiWages = checkSdiWages - MBString.Str_Num_Val(dr[10]);
                    }
                    
                    break;
                  case 2 :
                  case 3 :
                  case 4 :
                    if (stetax == 1)
                    {
                      checkStateWages = checkStateWages + MBString.Str_Num_Val(dr[10]);
                    }
                    
                    if (steunp == 1)
                    {
                      checkSuiWages = checkSuiWages + MBString.Str_Num_Val(dr[10]);
                    }
                    
                    if (stedsb == 1)
                    {
                      checkSdiWages = checkSdiWages + MBString.Str_Num_Val(dr[10]);
                    }
                    
                    break;
                  default: 
                    break;
              	}
                break;
            }
          }
          
          payResult = CBFunctions.Dbs_Nxt_Qry(payCursor, dr, p_flds, payHandle, payLens, payInfo);
          
          if (payResult != 0)
          {
            currentRecnum = MBString.Str_Num_Val(dr[1]);
          }
          else
          {
            currentRecnum = -1;
          }
        }
        
        // With no reporting state the SUI and SDI totals stay zero and state wages are left as
        // built from the flags.
        if (reportingState != "")
        {
          if (suiIndicator == -1)
          {
            sdiTotalWages+=checkSdiWages;
          }
          
        	if (fwcIndicator == -1)
        	{
            suiTotalWages+=checkSuiWages;
          }
          
          // For a check of this state, other-state wages are subtracted, floored at zero. For
          // another state's check, state wages are replaced by the type-7 state wages when those
          // are smaller in magnitude: wages 1000 with 400 gives 400, and -500 with -200 gives
          // -200.
          if (payState == reportingState)
          {
            checkStateWages = checkStateWages - suiSubjWages2;
            if (checkStateWages<0)
            {
              checkStateWages = 0;
            }
          }
          else
          {
            if ((checkStateWages > 0 && deductionEEAmt < checkStateWages) || (checkStateWages < 0 && deductionEEAmt > checkStateWages))
            {
              checkStateWages = deductionEEAmt;
            }
          }
        }
          
        // Checks that contribute nothing are neither summed nor written to the record list.
        if (checkStateWages != 0 || incomeTaxAmt != 0 || suiEEAmt != 0 || suiERAmt != 0 || sdiAmt != 0)
        {
          stateWages = stateWages + checkStateWages;
          incomeTax = incomeTax + incomeTaxAmt;
          suiTaxEE = suiTaxEE + suiEEAmt;
          suiTaxER = suiTaxER + suiERAmt;
          sdiTax = sdiTax + sdiAmt;
          
          if (RcdLst != "")
          {
            sw.WriteLine(recnum.ToString() + "\t" + chknum + "\t" + chkdte + "\t" + MBString.Str_Fmt_Num(checkStateWages,0) + "\t" + MBString.Str_Fmt_Num(incomeTaxAmt,0) + "\t" + MBString.Str_Fmt_Num(suiEEAmt,0) + "\t" + MBString.Str_Fmt_Num(suiERAmt,0) + "\t" + MBString.Str_Fmt_Num(sdiAmt,0));
          }
        }  
      }
      else
      {
        // Checks from earlier quarters of a quarter report are not reported, but their SUI and SDI
        // wages are totalled so the wage maximums below can take prior earnings into account.
        if (reportingQuarter > 0 && qTrnum < reportingQuarter)
        {
          if (fwcIndicator == -1 || suiIndicator == -1)
          {
            if (suiIndicator == -1)
            {
              sdiSubjWages = sdiSubjWages+checkSdiWages;
            }
            
            if (fwcIndicator == -1)
            {
              suiSubjWages = suiSubjWages+checkSuiWages;
            }
            
            currentRecnum = recnum;
            while (currentRecnum == recnum)
            {
              itemRecnum = MBString.Str_Num_Val(dr[9]);
              if (CBFunctions.Dbs_Rcd_Ext(DataFunctions.GetDataPath(), "payded", itemRecnum.ToString(), "recnum") != 0)
              {
                // Only the unemployment and disability flags are read here, so the four reads
                // below must match this shorter field list.
                payded_fld = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "taxtyp,clctyp,steunp,stedsb", itemRecnum.ToString(), "recnum");
                stateMK = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payded_fld, "\t"));
                unitype = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payded_fld, "\t"));
                steunp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payded_fld, "\t"));
                stedsb = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payded_fld, "\t"));

                switch (unitype) {
                  case 1 :
                    if (steunp == 0)
                    {
                    	if (fwcIndicator == -1)
                      	suiSubjWages = suiSubjWages - MBString.Str_Num_Val(dr[10]);
                    }
                    
                    if (stedsb == 0)
                    {
                      if (suiIndicator == -1)
                      	sdiSubjWages = sdiSubjWages - MBString.Str_Num_Val(dr[10]);
                    }
                    
                    break;
                  case 2 :
                  case 3 :
                  case 4 :
                    if (steunp == 1)
                    {
                    	if (fwcIndicator == -1)
                      	suiSubjWages = suiSubjWages + MBString.Str_Num_Val(dr[10]);
                    }
                    
                    if (stedsb == 1)
                    {
                      if (suiIndicator == -1)
                        sdiSubjWages = sdiSubjWages + MBString.Str_Num_Val(dr[10]);
                    }
                    
                    break;
                  default: 
                    break;
              	}
              }
              
              payResult = CBFunctions.Dbs_Nxt_Qry(payCursor, dr, p_flds, payHandle, payLens, payInfo);
              if (payResult == -1)
              {
                currentRecnum = MBString.Str_Num_Val(dr[1]);
              }
              else
              {
              	currentRecnum = -1;
              }
            }
          }
          else
          {
            payResult = CBFunctions.Dbs_Nxt_Qry(payCursor, dr, p_flds, payHandle, payLens, payInfo);
          }
        }
        else
        {
          // Only one row is skipped here; later rows of the same check fail the same test and are
          // passed over one by one by the outer loop.
          payResult = CBFunctions.Dbs_Nxt_Qry(payCursor, dr, p_flds, payHandle, payLens, payInfo);
        }
      }
    }
    payResult = CBFunctions.Dbs_Cls_Qry(ref payHandle, payInfo);
		
		//'Subject wages
		suiSubjectWages = suiTotalWages;
    if (suiWageMax > 0 && (suiSubjectWages + suiSubjWages) > suiWageMax)
    {
      suiSubjectWages = suiWageMax - suiSubjWages;
      if (suiSubjectWages < 0)
      {
        suiSubjectWages = 0;
      }
    }
    
    // SDI subject wages follow the same capping rule using the SDI maximum and the earlier-quarter
    // SDI wages.
    sdiSubjectWages = sdiTotalWages;
    if (sdiWageMax > 0 && (sdiSubjectWages + sdiSubjWages) > sdiWageMax)
    {
      sdiSubjectWages = sdiWageMax - sdiSubjWages;
      if (sdiSubjectWages < 0)
      {
        sdiSubjectWages = 0;
      }
    }
    
    if (sw != null)
    {
      sw.Dispose();
    }
		}
	}
}
