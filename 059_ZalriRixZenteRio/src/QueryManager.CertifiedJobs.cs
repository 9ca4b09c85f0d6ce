/*
 * Parses tab-delimited EJW rows into EJWMap records and builds the per-job lists of employees for
 * certified jobs. Each Create method hands one row to a chain of MBString.Str_Nxt_Stx calls by
 * ref, so the order of the SetData calls decides which field lands under which eEJW key.
 * GetCertifiedJobsWithEmployees reads certified time-card rows for a window ending at endDate and
 * groups them by job into tab-joined employee strings. It then calls
 * AddCurrentCertifiedJobsWithNoWOrk, which adds the remaining certified jobs with empty strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.NumberUtilities;
using ZalriRix.PayrollTax;
using ZalriRix.StringUtilities;
using ZalriRix.Reporting;
using ZalriRix.IxteDex;
using ZalriRix.IxteDex.Assemblers;

namespace ZalriRix.ZenteRio
{
public partial class QueryManager
{
	private EJWMap CreateEJWFederalRecord(string ejwData)
	{
		EJWMap mapping = new EJWMap();

		// Passing ejwData by ref lets each call move through the row, so the order of these calls
		// is the column order. Fields 0 to 4 go to ZERO to FOUR and field 5 goes to SIX, because
		// FIVE is never set.
		mapping.SetData(eEJW.ZERO, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.ONE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWO, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.THREE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FOUR, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.SIX, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.SEVEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.EIGHT, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.NINE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));


		mapping.SetData(eEJW.ELEVEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWELVE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.THIRTEEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FOURTEEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FIFTEEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.SIXTEEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.SEVENTEEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.EIGHTEEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.NINETEEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWENTY, MBString.Str_Nxt_Stx(ref ejwData, "\t"));

		mapping.SetData(eEJW.TWENTY_ONE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWENTY_TWO, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWENTY_THREE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWENTY_FOUR, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWENTY_FIVE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWENTY_SIX, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWENTY_SEVEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWENTY_EIGHT, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		// After TWENTY_EIGHT the keys jump to THIRTY_SEVEN, so the 29th field (position 28) lands
		// here. The federal row fills 33 keys in all.
		mapping.SetData(eEJW.THIRTY_SEVEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.THIRTY_EIGHT, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.THIRTY_NINE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FORTY, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FORTY_ONE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));

		return mapping;
	}

	private EJWMap CreateEJWStateRecord(string ejwData)
	{
		EJWMap mapping = new EJWMap();

		// Same scheme as the federal record, but 52 fields are read, running ZERO to FOUR and then
		// SIX to FIFTY_TWO. FIVE is skipped here too.
		mapping.SetData(eEJW.ZERO, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.ONE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWO, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.THREE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FOUR, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.SIX, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.SEVEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.EIGHT, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.NINE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));


		mapping.SetData(eEJW.ELEVEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWELVE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.THIRTEEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FOURTEEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FIFTEEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.SIXTEEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.SEVENTEEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.EIGHTEEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.NINETEEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWENTY, MBString.Str_Nxt_Stx(ref ejwData, "\t"));

		mapping.SetData(eEJW.TWENTY_ONE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWENTY_TWO, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWENTY_THREE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWENTY_FOUR, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWENTY_FIVE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWENTY_SIX, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWENTY_SEVEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWENTY_EIGHT, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.TWENTY_NINE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.THIRTY, MBString.Str_Nxt_Stx(ref ejwData, "\t"));

		mapping.SetData(eEJW.THIRTY_ONE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.THIRTY_TWO, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.THIRTY_THREE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.THIRTY_FOUR, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.THIRTY_FIVE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.THIRTY_SIX, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.THIRTY_SEVEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.THIRTY_EIGHT, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.THIRTY_NINE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FORTY, MBString.Str_Nxt_Stx(ref ejwData, "\t"));

		mapping.SetData(eEJW.FORTY_ONE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FORTY_TWO, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FORTY_THREE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FORTY_FOUR, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FORTY_FIVE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FORTY_SIX, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FORTY_SEVEN, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FORTY_EIGHT, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FORTY_NINE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FIFTY, MBString.Str_Nxt_Stx(ref ejwData, "\t"));

		mapping.SetData(eEJW.FIFTY_ONE, MBString.Str_Nxt_Stx(ref ejwData, "\t"));
		mapping.SetData(eEJW.FIFTY_TWO, MBString.Str_Nxt_Stx(ref ejwData, "\t"));

		return mapping;
	}

    private SortedDictionary<decimal, string> GetCertifiedJobsWithEmployees(string endDate, out int totalEmployeesReported)
	{
        SortedDictionary<decimal, string> empsPerCertifiedJob = 
			new SortedDictionary<decimal, string>();

        List<decimal> emps = new List<decimal>();
        totalEmployeesReported = 0;

        string[] Av_Fil = new string[3];
        int Av_Fil_Cnt = 0;
        int[] Av_Fil_Typ_Num = new int[3];
        string[] Av_Fil_Inx_Nam = new string[3];
        int Av_Stm_Cnt = 0;

        string Ts_Qry_Typ = string.Empty;
        string Sa_Fld = string.Empty;

        int Rzi_Sts;

        // The start date is six steps before endDate on the Date2Num scale. Both ends are used
        // inclusively in the query below (>= start, <= end).
        int endInt = endDate.Date2Num();
        endInt -= 6;
        string startDate = endInt.Num2Date();
        
        // The comparison value holds a trailing space inside the quotes, so only a crtfid whose
        // upper-cased text matches it exactly passes.
        string crftdFilter = " And UCase$(tmcdln.crtfid) = 'Y '";

        Sa_Fld = "tmcdln.jobnum,payrec.empnum";
        Ts_Qry_Typ =
            "Select " + Sa_Fld + " From tmcdln,payrec," +
            "tmcdln inner join payrec on tmcdln.recnum = payrec.recnum";
        // Keeps pay records with status 2 or 3, certified lines, a positive job number and
        // positive hours worked, so lines with zero hours add no employee.
        Ts_Qry_Typ += " Where (payrec.status = 2 or payrec.status = 3) " + crftdFilter + " And tmcdln.jobnum > 0 And tmcdln.hrswrk > 0";

        // The ORDER BY is required by the grouping loop below. It needs all rows of a job to be
        // adjacent, or the same job would be added twice and SortedDictionary.Add would throw.
        Ts_Qry_Typ += " And payrec.strprd >= #" + startDate + "# And payrec.payprd <= #" + endDate + "# Order By tmcdln.jobnum, payrec.empnum";

        // Av_Fil[1] and Av_Fil[2] receive jobnum and empnum in that order, matching Sa_Fld. A
        // nonzero status means a row is available.
        Rzi_Sts = CBFunctions.Dbs_Opn_Qry(0, this._dataPath, Ts_Qry_Typ, Av_Fil, ref Sa_Fld, ref Av_Fil_Cnt,
                      ref Av_Fil_Typ_Num, ref Av_Fil_Inx_Nam, ref Av_Stm_Cnt);

        while (Rzi_Sts != 0)
        {
            // jobId is fixed for the whole group and becomes the dictionary key. jId tracks the
            // current row and ends the inner loop when the job number changes.
            decimal jobId = Av_Fil[1].Str_Num_Val();
            decimal jId = jobId;
            while (Rzi_Sts != 0 && jId == jobId)
            {
                // Loop through each EE for that job, if unique,
                // add to list
                decimal empId = Av_Fil[2].Str_Num_Val();
                // Contains is a linear scan, which keeps each employee once per job even when that
                // employee has several lines on the job.
                if (!emps.Contains(empId))
                {
                    emps.Add(empId);
                }
                // Advancing the cursor here means the outer loop resumes on the first row of the
                // next job and needs no extra fetch.
                Rzi_Sts = CBFunctions.Dbs_Nxt_Qry(0, Av_Fil, Sa_Fld, Av_Fil_Cnt, Av_Fil_Typ_Num, Av_Fil_Inx_Nam);
                if (Rzi_Sts != 0)
                {
                    jId = Av_Fil[1].Str_Num_Val();
                }
                else
                {
                    // Setting -1 ends the inner loop once rows run out. The outer while then sees
                    // a zero status and stops as well.
                    jId = -1;
                }
            }

            // All employees for the job loaded into the list (emps).  Need to payout this list into the
            // storage for this job.  We will only payout unique employees for the job.
            string payoutStr = string.Empty;
            foreach (decimal emp in emps)
            {
                // Every id is followed by a tab, including the last. For example, employees 12 and
                // 40 give "12\t40\t".
                payoutStr += emp + "\t";
            }

            // A group always has at least one row, so jobs from this query never get an empty
            // string.
            empsPerCertifiedJob.Add(jobId, payoutStr);
            
            // The count is summed per job. An employee who worked on two certified jobs adds 2 to
            // totalEmployeesReported.
            totalEmployeesReported += emps.Count();
            // Clearing the list keeps one job's employees from carrying into the next group.
            emps.Clear();
        }

        // The query is closed before AddCurrentCertifiedJobsWithNoWOrk opens its own query with
        // the same index 0.
        Rzi_Sts = CBFunctions.Dbs_Cls_Qry(ref Av_Fil_Cnt, Av_Fil_Inx_Nam);

        // This runs after the time-card pass, so jobs already holding employees keep their
        // strings. Only certified jobs missing from the time-card pass are added.
        AddCurrentCertifiedJobsWithNoWOrk(ref empsPerCertifiedJob);


        // SortedDictionary orders the keys ascending, so callers receive jobs by number whatever
        // order the two queries returned them in.
        return empsPerCertifiedJob;
	}

    private void AddCurrentCertifiedJobsWithNoWOrk(ref SortedDictionary<decimal, string> certifiedJobEmployees)
    {
        string[] Av_Fil = new string[2];
        int Av_Fil_Cnt = 0;
        int[] Av_Fil_Typ_Num = new int[2];
        string[] Av_Fil_Inx_Nam = new string[2];
        int Av_Stm_Cnt = 0;

        string Sa_Fld = "actrec.recnum";


        // Selects job record numbers with status 3 or 4 whose crtfid is 1. These keys are matched
        // against the tmcdln.jobnum values used above.
        string Ts_Qry_Typ =
            "Select " + Sa_Fld + " From actrec where (status = 3 or status = 4) and crtfid = 1";

        int Rzi_Sts;
        Rzi_Sts = CBFunctions.Dbs_Opn_Qry(0, this._dataPath, Ts_Qry_Typ, Av_Fil, ref Sa_Fld, ref Av_Fil_Cnt,
                      ref Av_Fil_Typ_Num, ref Av_Fil_Inx_Nam, ref Av_Stm_Cnt);

        while (Rzi_Sts != 0)
        {
            decimal cert = Av_Fil[1].Str_Num_Val();
            // The ContainsKey check skips jobs that already have employees, so Add cannot throw on
            // a duplicate key.
            if (!certifiedJobEmployees.ContainsKey(cert))
            {
                // An empty string marks a certified job with no reported employees in the window,
                // unlike the tab-terminated lists above.
                certifiedJobEmployees.Add(cert, string.Empty);
            }

            Rzi_Sts = CBFunctions.Dbs_Nxt_Qry(0, Av_Fil, Sa_Fld, Av_Fil_Cnt, Av_Fil_Typ_Num, Av_Fil_Inx_Nam);
        }

        Rzi_Sts = CBFunctions.Dbs_Cls_Qry(ref Av_Fil_Cnt, Av_Fil_Inx_Nam);
    }
}
}
