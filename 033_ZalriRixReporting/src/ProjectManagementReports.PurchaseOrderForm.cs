/*
 * Fills in a purchase-order receipt form and prints its detail lines, and sums contract billing,
 * service invoice and job cost amounts for a job. The form routine reads tab-delimited text from
 * GlobalValues.PORcptDta and GlobalValues.RptHdr. It looks up vendor and job addresses by record
 * number, replaces the text of matching placeholder objects in GlobalValues.ObjDta, then hands
 * each detail row to Rpt_Usg_Str and closes with Rpt_End_Rpt on the same connection. The three
 * summing helpers share one pattern: build a SELECT on one table, set ReportObjects.DataField1[3]
 * to that table's period column and let Rpt_Whr_Rpt fill the caller's selection string by ref.
 * They then narrow that string when GlobalValues.RptCk1 is 1 and add one or two columns from each
 * returned row.
 */
using System;
using System.Collections.Generic;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using Sage.Diagnostics;
using NorveTor.SQL;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        // Summary: Print the purchase order receipt form.
        // Parameters:
        //  RptLns: [1] is passed on to the detail line printing.
        //  PORcptDta is retrieved from the GlobalValues class.
        public static void Rpt06060521(string[] RptLns)
        {
            string ln = String.Empty;
            string jobCityStateZip = String.Empty;
            string jobAddress2 = String.Empty;
            string jobAddress = String.Empty;
            string jobName = String.Empty;
            string job = String.Empty;
            decimal jobRecNum;
            jobRecNum = 0;
            string vendorCityStateZip = String.Empty;
            string vendorAddress2 = String.Empty;
            string vendorAddress = String.Empty;
            string vendorName = String.Empty;
            string vendor = String.Empty;
            decimal vendorRecNum;
            vendorRecNum = 0;
            string ordNum = String.Empty;
            string dueDte = String.Empty;
            string xmt = String.Empty;
            string hdrFlg = String.Empty;
            // lneAmt starts at 0, is summed from the header text below, and is then passed by ref
            // to every Rpt_Usg_Str call, which may change it between rows.
            int lneAmt;
            lneAmt = 0;
            string rptHdr;
            rptHdr = String.Empty;
            string[] fld;
            // Holds 21 slots, but this method fills only indices 1 to 6 for each detail row; index
            // 0 is never set here.
            fld = new string[21];
            string rptLns;
            rptLns = String.Empty;
            try
            {
                // The connection is disposed when the using block ends, after Rpt_End_Rpt, so
                // every lookup and print call below shares it.
                using (Connection sqlAdp = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Get the formatted output.
                    rptLns = GlobalValues.PORcptDta;
                    // rptHdr is the copy handed to the print calls by ref. ln also starts from the
                    // header, but the loop below consumes only the local ln, so
                    // GlobalValues.RptHdr is not changed by that loop.
                    rptHdr = GlobalValues.RptHdr;
                    ln = GlobalValues.RptHdr;
                    while (ln.Length > 0)
                    {
                        // Each pass casts the running sum back to int, so fractions are dropped
                        // pass by pass: 5 plus 1.7 gives 6. hdrFlg is overwritten on each pass, so
                        // only the last value is kept.
                        lneAmt = (int)(lneAmt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref ln, "\t")));
                        hdrFlg = MBString.Str_Nxt_Str(2, ref ln, GlobalValues.CrtLnf);
                    }
                    // Get the ship number, due date, and order number
                    xmt = MBString.Str_Nxt_Str(1, ref rptLns, "\t");
                    dueDte = MBString.Str_Nxt_Str(1, ref rptLns, "\t");
                    ordNum = MBString.Str_Nxt_Str(1, ref rptLns, "\t");
                    // rptLns is consumed through ref, so these four reads and the job record
                    // number read after the vendor lookup must stay in this order; what remains
                    // afterwards is the detail rows.
                    vendorRecNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rptLns, "\t"));
                    // Get the vendor
                    vendor = MiddleMan.GetField(sqlAdp, "actpay", "vndnme,addrs1,addrs2,ctynme,state_,zipcde", vendorRecNum.ToString(), "recnum");
                    // The lookup result is read back piece by piece in the order the column list
                    // names them: name, two address lines, city, state, zip.
                    vendorName = MBString.Str_Nxt_Str(1, ref vendor, "\t");
                    vendorAddress = MBString.Str_Nxt_Str(1, ref vendor, "\t");
                    vendorAddress2 = MBString.Str_Nxt_Str(1, ref vendor, "\t");
                    // City, state and zip are joined with single spaces, e.g. "Austin", "TX",
                    // "78701" gives "Austin TX 78701"; three empty pieces still give two spaces.
                    vendorCityStateZip = MBString.Str_Nxt_Str(1, ref vendor, "\t") + " " 
                        + MBString.Str_Nxt_Str(1, ref vendor, "\t") + " " 
                        + MBString.Str_Nxt_Str(1, ref vendor, "\t");
                        
                    // Get the job
                    jobRecNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rptLns, "\t"));
                    // Same lookup as for the vendor, against actrec by the job record number.
                    job = MiddleMan.GetField(sqlAdp, "actrec", "jobnme,addrs1,addrs2,ctynme,state_,zipcde", jobRecNum.ToString(), "recnum");
                    jobName = MBString.Str_Nxt_Str(1, ref job, "\t");
                    jobAddress = MBString.Str_Nxt_Str(1, ref job, "\t");
                    jobAddress2 = MBString.Str_Nxt_Str(1, ref job, "\t");
                    jobCityStateZip = MBString.Str_Nxt_Str(1, ref job, "\t") + " " 
                        + MBString.Str_Nxt_Str(1, ref job, "\t") + " " 
                        + MBString.Str_Nxt_Str(1, ref job, "\t");

                    // Replace the place holders.
                    for (int i = 0; i < GlobalValues.ObjDta.Count; i++)
                    {
                        // Matching is on the object's whole text, lowercased, so "PO*VndNme" also
                        // matches. Objects whose text matches no case keep their text.
                        switch (GlobalValues.ObjDta[i].Text.ToLower())
                        {
                            case "po*shpnum":
                                GlobalValues.ObjDta[i].Text = xmt;
                                break;
                            case "po*ordnum":
                                GlobalValues.ObjDta[i].Text = ordNum;
                                break;
                            case "po*duedte":
                                GlobalValues.ObjDta[i].Text = dueDte;
                                break;
                            case "po*vndnme":
                                GlobalValues.ObjDta[i].Text = vendorName;
                                break;
                            case "po*addrss":
                                GlobalValues.ObjDta[i].Text = vendorAddress;
                                break;
                            case "po*addrs2":
                                // When the second address line is blank, city/state/zip moves up
                                // into this slot and the "po*ctyste" slot below is emptied, so the
                                // form has no gap between lines.
                                if (vendorAddress2.Trim().Length == 0)
                                    GlobalValues.ObjDta[i].Text = vendorCityStateZip;
                                else
                                    GlobalValues.ObjDta[i].Text = vendorAddress2;
                                break;
                            case "po*ctyste":
                                // Shows city/state/zip only when the second address line was
                                // printed above; otherwise it was already moved up.
                                if (vendorAddress2.Trim().Length > 0)
                                    GlobalValues.ObjDta[i].Text = vendorCityStateZip;
                                else
                                    GlobalValues.ObjDta[i].Text = "";
                                break;
                            case "po*jobnme":
                                GlobalValues.ObjDta[i].Text = jobName;
                                break;
                            case "po*jobadd":
                                GlobalValues.ObjDta[i].Text = jobAddress;
                                break;
                            case "po*jobad2":
                                // Same line shift as the vendor address, applied to the job
                                // address.
                                if (jobAddress2.Trim().Length == 0)
                                    GlobalValues.ObjDta[i].Text = jobCityStateZip;
                                else
                                    GlobalValues.ObjDta[i].Text = jobAddress2;
                                break;
                            case "po*jobcty":
                                if (jobAddress2.Trim().Length > 0)
                                    GlobalValues.ObjDta[i].Text = jobCityStateZip;
                                else
                                    GlobalValues.ObjDta[i].Text = "";
                                break;
                        }
                    }

                    // Print the details contained in rptLns
                    while (rptLns.Length > 0)
                    {
                        // Detail rows end at "\r". All six fields are overwritten on each row, so
                        // no value carries over from the previous row; pieces beyond the sixth are
                        // dropped when ln is reassigned.
                        ln = MBString.Str_Nxt_Str(1, ref rptLns, "\r");
                        for (int rLn = 1; rLn <= 6; rLn++)
                        {
                            fld[rLn] = MBString.Str_Nxt_Str(1, ref ln, "\t");
                        }
                        // The six fields fill the six placeholders in the listed order. RptLns[1]
                        // is the method parameter, not the local rptLns. The header text and
                        // lneAmt pass by ref so page state carries from row to row.
                        ReportUtilities.Rpt_Usg_Str(sqlAdp, "po*prtnum,po*dscrpt,po*unit,po*quanty,po*invloc,po*serial", RptLns[1], fld, ref rptHdr, ref lneAmt, ref GlobalValues.RptHdr);
                    }
                    // Close out the report.
                    ReportUtilities.Rpt_End_Rpt(sqlAdp, ref rptHdr);
                }
            }
            catch (CustomErrorException cexc)
            {
                // Custom and no-records exceptions are logged and rethrown as the same type, so
                // callers can still tell them apart.
                Log.Exception(cexc, "", "");
                throw cexc;
            }
            catch (NoRecordsFoundException ncexc)
            {
                Log.Exception(ncexc, "", "");
                throw ncexc;
            }
            catch (Exception exc)
            {
                // Any other failure is logged and turned into a CustomErrorException whose message
                // starts with the method name.
                Log.Exception(exc, "", "");
                throw new CustomErrorException("Error in Rpt06060521. " + exc.Message);
            }
        }

        /// <summary>
        /// Sums acrinv amounts for one job over invoices with status up to 4 and invtyp 1. The
        /// optional phase filter applies only when hasPhaseSelection is true. arSelection returns
        /// to the caller holding the criteria actually used.
        /// </summary>
        private static decimal ContractBilling(Connection connection, decimal job, decimal jobPhase,
                                                bool hasPhaseSelection, ref string arSelection)
        {
            string[] vString = new string[4];
            string aString = string.Empty;
            decimal total = 0;

            // Get Contract Billing Amount.
            string sqlFields = "acrinv.taxabl,acrinv.nontax,acrinv.subttl";
            // Decimal ToString keeps the job number as typed, e.g. 1042 gives "jobnum = 1042".
            string cst = "Select " + sqlFields + " From acrinv Where jobnum = " +
                job.ToString() + " And status <= 4 And invtyp = 1";

            // DataField1[3] and the column passed to Rpt_Whr_Rpt name the same period column; keep
            // the two in step if either changes.
            ReportObjects.DataField1[3] = "acrinv.actper";
            ReportUtilities.Rpt_Whr_Rpt(connection, "acrinv.actper", ref arSelection, true);

            // From CDCSTO.ASC, substitute actper wildcard for postyr
            if (GlobalValues.RptCk1 == 1)
            {
                // With no criteria, the query is limited to the current fiscal year and later via
                // postyr instead.
                if (arSelection.Length == 0)
                {
                    // CDCSTO.ASC only removes the actper part of the criteria when we are in this if statement.
                    int currFiscalYear = ReportUtilities.GetCurrentFiscalYear();
                    arSelection = "acrinv.postyr >= " + currFiscalYear.ToString();
                }
                else
                {
                    // "Or (((" indicates detail criteria.
                    int detailCriteriaStart = arSelection.IndexOf(" Or (");
                    // Example: "(((A) Or ((B)))" is cut to "(((A)", becomes "(((A))" with the
                    // added parenthesis, then drops one leading parenthesis to give "((A))". A
                    // selection without " Or (" is left as is.
                    if (detailCriteriaStart > -1)
                    {
                        // Keep the master criteria. Add an additional parenthesis to close it. Remove the detail criteria.
                        arSelection = arSelection.Substring(0, detailCriteriaStart);
                        arSelection = arSelection + ")";
                        if (arSelection.StartsWith("((("))
                        {
                            // It has been observed (in testing) one parenthesis too many.
                            arSelection = arSelection.Substring(1);
                        }
                    }
                }
            }

            // Without criteria and with RptCk1 not 1, no period filter is added at all.
            if (arSelection.Length > 0)
            {
                cst = cst + " And " + arSelection;
            }

            // jobPhase is ignored unless hasPhaseSelection is true.
            if (hasPhaseSelection)
            {
                cst = cst + " And acrinv.phsnum = " + jobPhase.ToString();
            }

            // Each returned row is one string, split below into an array whose data starts at
            // index 1.
            RowData dbData = MiddleMan_Extensions.ReadData(connection, cst);
            List<string> dbRows = dbData.GetFieldData();

            foreach (string aRow in dbRows)
            {
                vString = MBString.ConvertToStringArray(aRow);

                // taxabl,nontax,subttl offset 1,2,3
                // ref CDCSTO.asc
                if (GlobalValues.IsCanadaVersion)
                {
                    // Canada adds the subtotal only; otherwise taxable plus non-taxable is added,
                    // e.g. 100 and 50 add 150.
                    total = total + MBString.Str_Num_Val(vString[3]); //subttl
                }
                else
                {
                    total += MBString.Str_Num_Val(vString[1]) + MBString.Str_Num_Val(vString[2]);
                }
            }

            // Returns 0 when no rows match.
            return total;
        } 

        // Summary: Service Invoice for Contract Billing
        private static decimal ServiceBilling(Connection connection, decimal job, ref string serviceSelection)
        {
            string[] vString = new string[4];
            string aString = string.Empty;
            decimal total = 0;

            string sqlFields = "srvinv.taxabl,srvinv.nontax,srvinv.invamt";    //Commmercial Service
            // Unlike ContractBilling, there is no invoice type or phase filter; only the job and
            // status up to 4.
            string cst = "Select " + sqlFields + " From srvinv Where jobnum = " + job.ToString() + " And status <= 4";

            // The period column here is srvinv.actper, and the fiscal-year fallback below uses
            // srvinv.postyr.
            ReportObjects.DataField1[3] = "srvinv.actper";
            ReportUtilities.Rpt_Whr_Rpt(connection, "srvinv.actper", ref serviceSelection, true);

            // From CDCSTO.ASC, substitute actper wildcard for postyr
            if (GlobalValues.RptCk1 == 1)
            {
                if (serviceSelection.Length == 0)
                {
                    // CDCSTO.ASC only removes the actper part of the criteria when we are in this if statement.
                    int currFiscalYear = ReportUtilities.GetCurrentFiscalYear();
                    serviceSelection = "srvinv.postyr >= " + currFiscalYear.ToString();
                }
                else
                {
                    // "Or (((" indicates detail criteria.
                    int detailCriteriaStart = serviceSelection.IndexOf(" Or (");
                    // Trims the detail criteria the same way as ContractBilling, e.g. "((A) Or
                    // ((B)))" becomes "((A))".
                    if (detailCriteriaStart > -1)
                    {
                        // Keep the master criteria. Add an additional parenthesis to close it. Remove the detail criteria.
                        serviceSelection = serviceSelection.Substring(0, detailCriteriaStart);
                        serviceSelection = serviceSelection + ")";
                        if (serviceSelection.StartsWith("((("))
                        {
                            // It has been observed (in testing) one parenthesis too many.
                            serviceSelection = serviceSelection.Substring(1);
                        }
                    }
                }
            }

            if (serviceSelection.Length > 0)
            {
                cst = cst + " And " + serviceSelection;
            }

            RowData dbData = MiddleMan_Extensions.ReadData(connection, cst);
            List<string> dbRows = dbData.GetFieldData();

            foreach (string aRow in dbRows)
            {
                vString = MBString.ConvertToStringArray(aRow);

                // taxabl,nontax,invamt offset 1,2,3
                if (GlobalValues.IsCanadaVersion)
                {
                    // Canada adds invamt; otherwise taxable plus non-taxable, as for contract
                    // billing.
                    total = total + MBString.Str_Num_Val(vString[3]); //invamt
                }
                else
                {
                    total = total + MBString.Str_Num_Val(vString[1]) + MBString.Str_Num_Val(vString[2]);
                }
            }

            // Returns 0 when no service invoices match.
            return total;
        } 

        /// <summary>
        /// Sums jobcst.cstamt for one job and one cost type over rows with status 1, optionally
        /// limited to one phase. cstSelection returns to the caller holding the criteria used.
        /// </summary>
        private static decimal JobCostsByType(Connection connection, decimal job, decimal jobPhase, decimal costType,
                                bool hasPhaseSelection, ref string cstSelection)
        {
            string[] vString = new string[2];
            string aString = string.Empty;
            decimal total = 0;

            string sqlFields = "jobcst.cstamt";
            string cst = "Select " + sqlFields + " From jobcst Where jobnum = " +
                job.ToString() + " And csttyp = " + costType.ToString() + " And status = 1";

            // The period column here is actprd, not actper as in the other two helpers, while the
            // fiscal-year fallback still uses postyr.
            ReportObjects.DataField1[3] = "jobcst.actprd";
            ReportUtilities.Rpt_Whr_Rpt(connection, "jobcst.actprd", ref cstSelection, true);

            // From CDCSTO.ASC, substitute actper wildcard for postyr
            if (GlobalValues.RptCk1 == 1)
            {
                if (cstSelection.Length == 0)
                {
                    // CDCSTO.ASC only removes the actper part of the criteria when we are in this if statement.
                    int currFiscalYear = ReportUtilities.GetCurrentFiscalYear();
                    cstSelection = "jobcst.postyr >= " + currFiscalYear.ToString();
                }
                else
                {
                    // "Or (((" indicates detail criteria.
                    int detailCriteriaStart = cstSelection.IndexOf(" Or (");
                    // Same trimming as above: the master criteria are kept and closed, and the
                    // detail criteria after " Or (" are dropped.
                    if (detailCriteriaStart > -1)
                    {
                        // Keep the master criteria. Add an additional parenthesis to close it. Remove the detail criteria.
                        cstSelection = cstSelection.Substring(0, detailCriteriaStart);
                        cstSelection = cstSelection + ")";
                        if (cstSelection.StartsWith("((("))
                        {
                            // It has been observed (in testing) one parenthesis too many.
                            cstSelection = cstSelection.Substring(1);
                        }
                    }
                }
            }

            if (cstSelection.Length > 0)
            {
                cst = cst + " And " + cstSelection;
            }

            if (hasPhaseSelection)
            {
                cst = cst + " And jobcst.phsnum = " + jobPhase.ToString();
            }

            RowData dbData = MiddleMan_Extensions.ReadData(connection, cst);
            List<string> dbRows = dbData.GetFieldData();

            foreach (string aRow in dbRows)
            {
                vString = MBString.ConvertToStringArray(aRow);

                // Only one column is selected, so index 1 is the cost amount; there is no Canada
                // branch here.
                total = total + MBString.Str_Num_Val(vString[1]); //cstamt
            }

            // Returns 0 when no cost rows match the type and criteria.
            return total;
        }
    }
}
