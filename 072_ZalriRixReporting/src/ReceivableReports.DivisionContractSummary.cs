/*
 * Prints, for each selected time-and-material job, a budget-versus-contract summary per cost code,
 * grouped under division headers with division subtotals and a job total. All cost codes are first
 * loaded into parallel arrays sorted by division. The filtered timmat records are then extracted
 * to a file and read one job at a time. For each job, every cost code triggers three queries:
 * approved change orders, project plan budget and job cost billings. The method overwrites
 * ReportObjects.DataField1[1] and DataField2[1] while it builds the filter, and puts the saved
 * values back on the normal and the early-return paths.
 */
using System;
using System.Linq;
using ZalriRix;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DB;
using ZalriRix.NumberUtilities;
using ZalriRix.Reporting;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting 
{
    /// <summary>
    /// The method shown is static; its state is its locals plus the shared ReportManager,
    /// ReportObjects and GlobalValues fields.
    /// </summary>
    public class ReceivableReports
    {
		///<summary>
		/// Summary:
		///  Budget and Contract Summary by Division
		///
		/// Module: 
		///  AR
		///
		/// File(s):
		///	timmat,cstcde,cstdiv,actrec,pmcgln,prmchg,prplin,jobcst
		///</summary>
		public static void Rpt03100836(string[] RptLns)
		{
            // Indexed by pmcgln.csttyp. Slot 0 holds the running sum of every approved price read
            // for the current cost code.
            decimal[] calcs = new decimal[10];      // Change order values
            // Slots 1 to 9 take the nine prplin plan columns in query order, and slot 0 takes
            // their sum. Reset for each cost code.
            decimal[] prplins = new decimal[10];    // Project Plan values
            // Indexed by jobcst.csttyp, with slot 0 as the total. Only billing statuses 1 and 3
            // add to it.
            decimal[] jobcsts = new decimal[10];    // Job Cost Values
            // Slots 1 to 4 hold budget, change, billed and balance for the division being printed,
            // and slot 0 is unused. Reset per job and whenever a new division header is printed.
            decimal[] opts = new decimal[5];        // Division totals
            // Same four slots as opts, but summed over every printed cost code of the current job.
            // They feed the job's grand total lines.
            decimal[] opts2 = new decimal[6];       // Used for totals
            // Values handed to Rpt_Usg_Str. Slot 0 is unused, and what slots 1 to 8 mean depends
            // on which report line is being written.
            string[] vlocals = new string[11];      // Output Values
            // cdes, cdes1 and nmes are parallel and 1-based, with element 0 unused. Entry i of
            // each describes the same cstcde row, in division then record order.
            decimal[] cdes = new decimal[0];        // Global cde filter
            decimal[] cdes1 = new decimal[0];       // Division of each cde
            string[] nmes = new string[0];          // Global cde filter
            string fhdr = String.Empty;             // File Header, used for checking filter
            string sql = String.Empty;              // Query text
            int retval = 0;                         // Return value
            // y is passed by reference to every query open. y2 is never assigned after this, so
            // every query passes 0 as its first argument.
            int y = 0, y2 = 0;                      // Query indexes
            // After loading, this is the number of cost codes. If it is 0, jobs get no detail or
            // total lines, only the end-of-report call.
            int x2 = 0;                             // Count of cde filter
            string rpt = String.Empty;              // Save RptHdr
            string rpt2 = String.Empty;             // Save RptHdr
            // Running page count, summed from the values in the report header.
            int py = 0;                             // Last page
            int ff = 0;                             // Return from query
            string f2 = String.Empty;
            string fld1 = String.Empty;
            string fld2 = String.Empty;
            int fil = 0;
            string qf = String.Empty;
            string wtmp = String.Empty;
            string wan2 = String.Empty;
            string fla2 = String.Empty;
            int cnt = 0, cnt2 = 0, cnt3 = 0;
            decimal engnum = 0;
            // Keeps the page count summed from the header, so py can be reset to it at the start
            // of every job.
            int pflag = 0;
            // Division of the last header printed. It starts at 0 for each job, so the first code
            // with a positive division prints a header, while codes whose division is 0 or less
            // never trigger one.
            decimal divnum = 0;
            decimal jobnum = 0;                     // Current job number
            string atmp = String.Empty;
            string atmp2 = String.Empty;
            string fil1 = String.Empty;
            int i = 0;
            decimal cdediv = 0;                     // Division of current cde
            // Set when cancel is seen inside the cost code loop, so the job loop can stop as well.
            bool cancelled = false;
            string fpct = String.Empty;             // Percent formula
            string fcon = String.Empty;             // Contract formula

            try
            {
                ///////////////////////////////////////////////////////////////////////////////
                //		GET GLOBAL DIVISION LIST CONTROLED BY CHECK SCREEN		     //
                //		Check for GLOBAL Engineer Filter				     //
                ///////////////////////////////////////////////////////////////////////////////
                fhdr = "cstcde.recnum,cstcde.cdenme,cstcde.divnum";
                // The division-then-record ordering is what lets the job loop detect a division
                // change by simply comparing cdediv with divnum.
                sql = "Select " + fhdr + " From cstcde order by cstcde.divnum,cstcde.recnum";
                string[] sfldval = new string[4];
                int[] fldlen = new int[11];
                string[] fldtyp = new string[11];
                // A nonzero return means a row is loaded. sfldval slots 1 to 3 then hold the
                // columns in the order listed in fhdr.
                retval = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sql, sfldval, ref fhdr, ref ff, ref fldlen, ref fldtyp, ref y);
                while (retval != 0)
                {
                    // Incrementing before storing keeps the arrays 1-based.
                    x2++;
                    
                    // Array.Resize keeps existing elements, so each row grows all three arrays by
                    // one slot.
                    Array.Resize(ref cdes, x2 + 1);
                    Array.Resize(ref nmes, x2 + 1);
                    Array.Resize(ref cdes1, x2 + 1);
                    cdes[x2] = MBString.Str_Num_Val(sfldval[1]);
                    nmes[x2] = sfldval[2].Trim();
                    cdes1[x2] = MBString.Str_Num_Val(sfldval[3]);
            
                    retval = CBFunctions.Dbs_Nxt_Qry(0, sfldval, fhdr, ff, fldlen, fldtyp);
                }
                retval = CBFunctions.Dbs_Cls_Qry(ref ff, fldtyp);
                // Since element 0 is unused, the upper bound equals the number of rows loaded. An
                // empty cstcde table leaves it at 0.
                x2 = cdes.GetUpperBound(0);
                
                ///Adjust header to cover only pages reporting ////////////////////////////////
                rpt = ReportManager.GlobalValues.RptHdr;
                // rpt2 is a working copy consumed line by line, so the global header is left
                // intact.
                rpt2 = ReportManager.GlobalValues.RptHdr;
                pflag = 0;
                // Each pass reads one numeric value from a header line, adds it to py and then
                // drops the rest of that line up to CrtLnf. For example, header lines carrying 2
                // and 3 leave py and pflag at 5.
                while (rpt2.Length > 0)
				{
					py = (int)(py + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref rpt2, "\t")));
					pflag = py;
					MBString.Str_Nxt_Str(2, ref rpt2, GlobalValues.CrtLnf);
				}
				// This query selects which timmat records become jobs in the report.
				ReportManager.GlobalValues.RptSql = "Select timmat.recnum From timmat";
                
				//Save Datafield  ////////////////////////////////////////////////////////////////////
				fld1 = ReportObjects.DataField1[1];
				fld2 = ReportObjects.DataField2[1];
				ReportObjects.DataField1[1] = "timmat.recnum";
				ReportObjects.DataField2[1] = "timmat.recnum";
				ReportUtilities.Rpt_Whr_Rpt("timmat.recnum", ref f2);
				// An empty filter string means no restriction, so every timmat record is included.
				if (f2 != "")
				{
					ReportManager.GlobalValues.RptSql += " Where " + f2 + " Order By timmat.recnum";
				}
				else
				{
					ReportManager.GlobalValues.RptSql += " Order By timmat.recnum";
				}
				
				//Build the extract qry
                fhdr = "timmat.recnum,cstcde.recnum,cstcde.cdenme,cstcde.divnum";
                fhdr += ",actrec.jobnme";
                // When RptCk2 is 1, the extra timmat cost columns are added to the field list
                // checked by Rpt_Chk_Scr.
                if (GlobalValues.RptCk2 == 1)
                {
                    fhdr += ",timmat.otrhdn,timmat.otrshw,timmat.otrovh,timmat.otrpft,timmat.cs6hdn,timmat.cs6shw,timmat.cs6ovh,timmat.cs6pft,timmat.cs7hdn,timmat.cs7shw,timmat.cs7ovh,timmat.cs7pft,timmat.cs8hdn,timmat.cs8shw,timmat.cs8ovh,timmat.cs8pft,timmat.cs9hdn,timmat.cs9shw,timmat.cs9ovh,timmat.cs9pft";
                }
				
				fhdr += ",pmcgln.csttyp,pmcgln.aprprc,prmchg.status,prmchg.jobnum,pmcgln.cstcde";
				fhdr += ",prplin.matprp,prplin.labprp,prplin.eqpprp,prplin.subprp,prplin.othprp,prplin.usrcs6,prplin.usrcs7,prplin.usrcs8,prplin.usrcs9,prplin.cstcde";
				fhdr += ",jobcst.bllsts,jobcst.blgamt,jobcst.csttyp,jobcst.status,jobcst.jobnum,jobcst.cstcde";
                
				// Text from the calculated-field and where-field routines is appended to the same
				// field list.
				qf = ReportManager.StandardReports.Rpt_Fld_Clc();
				wtmp = ReportManager.StandardReports.Rpt_Whr_Fld();
				fhdr += qf + wtmp;
                
				//Add fields
				if (ReportManager.StandardReports.Rpt_Chk_Scr(ref fhdr) == -1)
				{
					PrintingStopLight.IsRed = true;
					ReportObjects.DataField1[1] = fld1;
					ReportObjects.DataField2[1] = fld2;
					return;
				}
				
				// Runs RptSql into the file named by fil1, with fla2 receiving the field list. A
				// return of 0 means nothing matched: the file is deleted, the report is stopped,
				// and the exception passes unchanged through the handler at the end of the method.
				fil = CBFunctions.Dbs_Qry_Fil("T", y2, DataFunctions.GetDataPath(), ref wan2, ref ReportManager.GlobalValues.RptSql, ref fla2, ref fil1);
                if (fil == 0)
                {
                    FileUtilities.MBFile.Fil_Kil_Fle(fil1);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
                    
                // The field count is the number of commas plus one; for example, "a,b,c" gives 3.
                // aflds gets one more slot so it can be read 1-based.
                cnt2 = MBString.Str_Ins_Cnt(fla2, ",") + 1;             // # of fields

				string[] aflds = new string[cnt2 + 1];
				// cnt is nonzero while a record is available, and cnt3 is handed to Dbs_Nxt_Fil to
				// continue from this record.
				cnt = DataFunctions.Dbs_Fst_Fil(fil1, out cnt3, aflds);

				// Formulas for percent billed and contract
				fpct = "acrinv*percnt" + GlobalValues.CHR164 + "(100*" + GlobalValues.CHR167 + "acrinv*billamt" + GlobalValues.CHR167 + ")/(" + GlobalValues.CHR167 + "acrinv*budget" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*change" + GlobalValues.CHR167 + ")";
				// Contract is the sum of budget and change, expressed in the same formula layout.
				fcon = "acrinv*contrc" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acrinv*budget" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*change" + GlobalValues.CHR167;

				if (cnt != 0) // ff = 0
				{
					while (cnt != 0)
					{
						//Initialize loop
						System.Windows.Forms.Application.DoEvents();
						//Check Cancel
						if (PrintingStopLight.IsRed)
						{
							break;
						}
						
						// Every job restarts from the full header and the page count summed from
						// it.
						rpt = ReportManager.GlobalValues.RptHdr;
						py = pflag;
                        
						///Job Header /////////////////////////////////////////////////////////////////
                        jobnum = MBString.Str_Num_Val(aflds[1]);
						// Labels the current selection with the job number and its actrec job
						// name.
						ReportManager.GlobalValues.RepSel = "Job# " + jobnum.ToString() + " " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", jobnum.ToString(), "recnum");
						divnum = 0;
                        opts = new decimal[5];
						
						// Detail, division and job totals are produced only when at least one cost
						// code was loaded.
						if (x2 > 0)
						{
                            opts2 = new decimal[6];
							//Cde filter
							for (i = 1; i <= x2; i++)
							{
								System.Windows.Forms.Application.DoEvents();
								if (PrintingStopLight.IsRed)
								{
									// break only leaves the cost code loop, so this flag carries
									// the cancel out to the job loop.
									cancelled = true;
									break;
								}
								//Zero vars						
								engnum = cdes[i];
								// The division of this cost code is compared with divnum below to
								// decide when a new division section begins.
								cdediv = cdes1[i];
								calcs = new decimal[10];
                                prplins = new decimal[10];
                                jobcsts = new decimal[10];
                                				
								//Get Loads & Contract Check -----------------------------------------------------
                                // Sums amount of contracts with the pmchg>status = 1
								atmp = "pmcgln.csttyp,pmcgln.aprprc";
								// Sums the approved price of change-order lines whose header has
								// status 1 for this job and cost code, bucketed by pmcgln.csttyp.
								qf = "Select " + atmp + " From pmcgln,prmchg,pmcgln Inner Join prmchg On pmcgln.recnum = prmchg.recnum Where prmchg.status = 1 And prmchg.jobnum = " + jobnum.ToString() + " And pmcgln.cstcde = " + engnum.ToString();
								string[] vals = new string[4];
                                int[] lens = new int[11];
                                string[] typs = new string[11];
								retval = CBFunctions.Dbs_Opn_Qry(y2, DataFunctions.GetDataPath(), qf, vals, ref atmp, ref ff, ref lens, ref typs, ref y);
								while (retval != 0)
								{
									// csttyp becomes an array index, so it has to lie within 0 to
									// 9. Otherwise the IndexOutOfRangeException ends up rewrapped
									// as a CustomErrorException by the handler below.
									cnt = (int)MBString.Str_Num_Val(vals[1]);
                                    calcs[cnt] += (MBString.Str_Num_Val(vals[2]));
                                    calcs[0] += (MBString.Str_Num_Val(vals[2]));
									retval = CBFunctions.Dbs_Nxt_Qry(y2, vals, atmp, ff, lens, typs);
								}
								retval = CBFunctions.Dbs_Cls_Qry(ref ff, typs);
                                
                                ///////////////////////////////////////////////////////////////////////////////
                                //		GET LOADS						     //
                                ///////////////////////////////////////////////////////////////////////////////
                                atmp2 = "prplin.matprp,prplin.labprp,prplin.eqpprp,prplin.subprp,prplin.othprp,prplin.usrcs6,prplin.usrcs7,prplin.usrcs8,prplin.usrcs9";
                                // prplin rows are matched on recnum equal to the job number,
                                // together with the cost code.
                                qf = "Select " + atmp2 + " From prplin Where recnum = " + jobnum.ToString() + " And cstcde = " + engnum.ToString();
                                vals = new string[10];
                                lens = new int[11];
                                typs = new string[11];
                                retval = CBFunctions.Dbs_Opn_Qry(y2, DataFunctions.GetDataPath(), qf, vals, ref atmp2, ref ff, ref lens, ref typs, ref y);
                                while (retval != 0)
                                {
                                    // For example, matprp 100 and labprp 50 with the rest zero
                                    // give prplins[1]=100, prplins[2]=50 and prplins[0]=150.
                                    for (cnt2 = 1; cnt2 <= 9; cnt2++)
                                    {
                                        prplins[cnt2] += (MBString.Str_Num_Val(vals[cnt2]));
                                        prplins[0] += (MBString.Str_Num_Val(vals[cnt2]));
                                    }
                                    retval = CBFunctions.Dbs_Nxt_Qry(y2, vals, atmp2, ff, lens, typs);
                                }
                                retval = CBFunctions.Dbs_Cls_Qry(ref ff, typs);

                                
                                ///////////////////////////////////////////////////////////////////////////////
                                //		GET PO TOTALS						     //
                                ///////////////////////////////////////////////////////////////////////////////
                                atmp = "jobcst.bllsts,jobcst.blgamt,jobcst.csttyp,jobcst.shwamt";
                                // Only jobcst rows with status 1 for this job and cost code are
                                // read. vals holds the four selected columns in slots 1 to 4.
                                qf = "Select " + atmp + " From jobcst Where status = 1 and jobnum = " + jobnum.ToString() + " And cstcde = " + engnum.ToString();
                                vals = new string[5];
                                lens = new int[11];
                                typs = new string[11];
                                retval = CBFunctions.Dbs_Opn_Qry(y2, DataFunctions.GetDataPath(), qf, vals, ref atmp2, ref ff, ref lens, ref typs, ref y);
                                while (retval != 0)
                                {
                                    cnt = (int)MBString.Str_Num_Val(vals[3]);
                                    cnt2 = (int)MBString.Str_Num_Val(vals[1]);
                                    // The amount added is blgamt plus shwamt; for example, 200 and
                                    // 50 add 250. Status 1 counts only when RptCk1 is 1, status 3
                                    // always counts, and every other status is ignored.
                                    switch (cnt2)
                                    {
                                        case 1:             // P/O
                                            if (GlobalValues.RptCk1 == 1)
                                            { // Include all types
                                                jobcsts[cnt] += (MBString.Str_Num_Val(vals[2]) + MBString.Str_Num_Val(vals[4]));
                                                jobcsts[0] += (MBString.Str_Num_Val(vals[2]) + MBString.Str_Num_Val(vals[4]));
                                            }
                                            break;
                                        case 3:             // Special Material
                                            jobcsts[cnt] += (MBString.Str_Num_Val(vals[2]) + MBString.Str_Num_Val(vals[4]));
                                            jobcsts[0] += (MBString.Str_Num_Val(vals[2]) + MBString.Str_Num_Val(vals[4]));
                                            break;
                                        default:
                                            break;
                                    }                                    
                                    retval = CBFunctions.Dbs_Nxt_Qry(y2, vals, atmp, ff, lens, typs);
                                }
                                retval = CBFunctions.Dbs_Cls_Qry(ref ff, typs);
                                
                                // Check if we want
                                if (Math.Abs(jobcsts[0]) > 0 || Math.Abs(prplins[0]) > 0 || Math.Abs(calcs[0]) > 0)
                                {
                                	///Try for total /////////////////////////////////////////////////////////////
                                    if (cdediv > divnum)
                                    {
                                        if (Math.Abs(opts[1]) > 0 || Math.Abs(opts[2]) > 0 || Math.Abs(opts[3]) > 0 || Math.Abs(opts[4]) > 0)
                                        {
                                            vlocals[1] = MBString.Str_Fmt_Cur(opts[1]);
                                            vlocals[2] = MBString.Str_Fmt_Cur(opts[2]);
                                            vlocals[3] = MBString.Str_Fmt_Cur(opts[1] + opts[2]);
                                            string wcul1 = fcon;
                                            vlocals[4] = MBString.Str_Fmt_Cur(opts[3]);
                                            vlocals[6] = MBString.Str_Fmt_Cur(opts[4]);
                                            // The percent is printed only when the contract is
                                            // positive, and otherwise left blank without the
                                            // percent formula. For example, budget 800, change 200
                                            // and billed 250 give 25.
                                            if ((opts[1] + opts[2]) > 0)
                                            {
                                                vlocals[5] = MBString.Str_Fmt_Cur((100 * opts[3]) / (opts[1] + opts[2]));
                                                wcul1 += GlobalValues.CHR177 + fpct;
                                            }
                                            else
                                            {
                                                vlocals[5] = "";
                                            }
                                            // Execute Lines
                                            ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref rpt, ref py);
                                            ReportUtilities.Rpt_Usg_Str("", RptLns[3], vlocals, ref rpt, ref py, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str("acrinv*budget,acrinv*change,acrinv*contr,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[4], vlocals, ref rpt, ref py, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*contr,acrinv*billamt,acrinv*percnt,acrinv*balnce", wcul1, PageObject.eRowType.Total);
                                            ReportUtilities.Rpt_Usg_Str("", RptLns[5], vlocals, ref rpt, ref py, ref GlobalValues.RptHdr);
                                        }
                                        
                                        ///Header /////////////////////////////////////////////////////////////
                                        ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref rpt, ref py);
                                        // cdes1[i] is the same value as cdediv, so the header
                                        // shows the new division and its cstdiv name.
                                        vlocals[1] = cdes1[i].ToString();
                                        vlocals[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstdiv", "divnme", cdes1[i].ToString(), "recnum");
                                        ReportUtilities.Rpt_Usg_Str("acrinv*divnum,acrinv*divnme", RptLns[1], vlocals, ref rpt, ref py, ref GlobalValues.RptHdr, PageObject.eRowType.SubHdr);
                                        // The division totals restart here, and divnum records the
                                        // division now being printed.
                                        opts = new decimal[5];
                                        divnum = cdediv;
                                    }
                                    
                                    ///Detail //////////////////////////////////////////////////////////////////
                                    vlocals[1] = engnum.ToString("########0.000");
                                    vlocals[2] = nmes[i];
                                    vlocals[3] = MBString.Str_Fmt_Num(prplins[0]);
                                    vlocals[4] = MBString.Str_Fmt_Num(calcs[0]);
                                    vlocals[5] = MBString.Str_Fmt_Num(prplins[0] + calcs[0]);
                                    string wcul2 = fcon;
                                    vlocals[6] = MBString.Str_Fmt_Num(jobcsts[0]);
                                    // For example, budget 1000, change 0 and billed 400 give a
                                    // percent of 40 and a balance of 600. With a zero or negative
                                    // contract, the percent stays blank.
                                    if ((prplins[0] + calcs[0]) > 0)
                                    {
                                        vlocals[7] = MBString.Str_Fmt_Num((100 * jobcsts[0]) / (prplins[0] + calcs[0]));
                                        wcul2 += GlobalValues.CHR177 + fpct;
                                    }
                                    else
                                    {
                                        vlocals[7] = "";
                                    }
                                    vlocals[8] = MBString.Str_Fmt_Num(prplins[0] + calcs[0] - jobcsts[0]);
                                    // The balance formula mirrors the value in vlocals[8]: budget
                                    // plus change, minus billed.
                                    wcul2 += GlobalValues.CHR177 + "acrinv*balnce" + GlobalValues.CHR164 + "(" + GlobalValues.CHR167 + "acrinv*budget" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*change" + GlobalValues.CHR167 + ")-" + GlobalValues.CHR167 + "acrinv*billamt" + GlobalValues.CHR167;
                                    //Write detail line
                                    ReportUtilities.Rpt_Usg_Str("acrinv*cstcde,acrinv*cdenme,acrinv*budget,acrinv*change,acrinv*contrc,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[2], vlocals, ref rpt, ref py, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*contrc,acrinv*billamt,acrinv*percnt,acrinv*balnce", wcul2);
                                    
                                    ///Det totals /////////////////////////////////////////////////////////////////
                                    opts2[1] += prplins[0];
                                    opts2[2] += calcs[0];
                                    opts2[3] += jobcsts[0];
                                    opts2[4] += prplins[0] + calcs[0] - jobcsts[0];
                                    
                                    ///Totals /////////////////////////////////////////////////////////////////////
                                    opts[1] += prplins[0];
                                    opts[2] += calcs[0];
                                    opts[3] += jobcsts[0];
                                    opts[4] += prplins[0] + calcs[0] - jobcsts[0];
                                }
                            }

                            // Leaves the job loop without printing totals for the job that was
                            // interrupted.
                            if (cancelled)
                            {
                                break;
                            }
                            
                            ///Final div total ///////////////////////////////////////////////////////////
                            if (Math.Abs(opts[1]) > 0 || Math.Abs(opts[2]) > 0 || Math.Abs(opts[3]) > 0 || Math.Abs(opts[4]) > 0)
                            {
                                vlocals[1] = MBString.Str_Fmt_Cur(opts[1]);
                                vlocals[2] = MBString.Str_Fmt_Cur(opts[2]);
                                vlocals[3] = MBString.Str_Fmt_Cur(opts[1] + opts[2]);
                                string wcul1 = fcon;
                                vlocals[4] = MBString.Str_Fmt_Cur(opts[3]);
                                vlocals[6] = MBString.Str_Fmt_Cur(opts[4]);
                                if ((opts[1] + opts[2]) > 0)
                                {
                                    vlocals[5] = MBString.Str_Fmt_Cur((100 * opts[3]) / (opts[1] + opts[2]));
                                    wcul1 += GlobalValues.CHR177 + fpct;
                                }
                                else
                                {
                                    vlocals[5] = "";
                                }
                                // Execute Lines
                                ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref rpt, ref py);
                                ReportUtilities.Rpt_Usg_Str("", RptLns[3], vlocals, ref rpt, ref py, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str("acrinv*budget,acrinv*change,acrinv*contr,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[4], vlocals, ref rpt, ref py, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*contr,acrinv*billamt,acrinv*percnt,acrinv*balnce", wcul1, PageObject.eRowType.Total);
                                ReportUtilities.Rpt_Usg_Str("", RptLns[5], vlocals, ref rpt, ref py, ref GlobalValues.RptHdr);
                            }
                            
                            ///Grand Totals ///////////////////////////////////////////////////////////////////
                            vlocals[1] = MBString.Str_Fmt_Cur(opts2[1]);
                            vlocals[2] = MBString.Str_Fmt_Cur(opts2[2]);
                            vlocals[3] = MBString.Str_Fmt_Cur(opts2[1] + opts2[2]);
                            string wcul = fcon;
                            vlocals[4] = MBString.Str_Fmt_Cur(opts2[3]);
                            vlocals[6] = MBString.Str_Fmt_Cur(opts2[4]);
                            if ((opts2[1] + opts2[2]) > 0)
                            {
                                vlocals[5] = MBString.Str_Fmt_Cur((100 * opts2[3]) / (opts2[1] + opts2[2]));
                                wcul += GlobalValues.CHR177 + fpct;
                            }
                            else
                            {
                                vlocals[5] = "";
                            }
                            // Execute Lines
                            ReportUtilities.Rpt_Wid_Orp("6,7", RptLns, GlobalValues.RptHdr, ref rpt, ref py);
                            ReportUtilities.Rpt_Usg_Str("", RptLns[6], vlocals, ref rpt, ref py, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str("acrinv*budget,acrinv*change,acrinv*contrc,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[7], vlocals, ref rpt, ref py, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*contrc,acrinv*billamt,acrinv*percnt,acrinv*balnce", wcul, PageObject.eRowType.GrandTotal);
                        }
						
						//Write total for all
                        ReportUtilities.Rpt_End_Rpt(ref rpt);
                        // A fresh array of the same length is used, so values from the previous
                        // record do not remain.
                        aflds = new string[aflds.GetUpperBound(0) + 1];
                        // Advances the extract file. When it returns 0, the job loop ends.
                        cnt = DataFunctions.Dbs_Nxt_Fil(fil1, cnt3, ref aflds);
                    }	//End File loop
				} //End 'ff = 0
				// Restores the data fields saved before the filter was built, after all jobs or a
				// cancel.
				ReportObjects.DataField1[1] = fld1;
				ReportObjects.DataField2[1] = fld2;		
			}
			///////////////////////////////////////////////////////////////////////////////
			//		ERROR HANDLER					     //
			///////////////////////////////////////////////////////////////////////////////
			
			catch (CustomErrorException exc)
			{
			    // Custom errors are passed up as they are, without being wrapped again.
			    throw exc;
			}
			catch (NoRecordsFoundException exc)
			{
			    // The no-records case from the extract step also passes through unchanged.
			    throw exc;
			}
			catch (Exception e)
			{	
				// Any other failure, such as a bad array index from a cost type, is reported with
				// this method's name and the original message.
				throw new CustomErrorException("Error in Rpt03100836. " + e.Message);
			}
		}
        
    }
}
