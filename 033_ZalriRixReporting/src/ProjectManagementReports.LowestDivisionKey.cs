/*
 * Finds the smallest three-part numeric key across seven sets of string fields, each holding its
 * key in positions 1, 2 and 3, and also holds a one-argument report entry point. Srt_Low_Div first
 * seeds the key from the first set, in a fixed order, whose position 1 parses above zero. It then
 * checks every set except the budget one against the current key and takes any that is smaller.
 * Keys compare by position 1 first, then 2, then 3, so the result is the smallest key among all
 * sets whose first field is positive. The result goes back to the caller through three ref
 * arguments. Failures are logged, and the caller always gets either a CustomErrorException or a
 * NoRecordsFoundException.
 */
using System;
using System.Data.Odbc;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.Foundation;
using ZalriRix.PrintingUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessLogic;
using ZalriRix.StringUtilities;

// WARNING!!  DO NOT INCLUDE OTHER NAMESPACES AS THESE CAUSE AN ERROR WHEN
// YOU CREATE NEW CONTROLLER CODE WHEN RUNNING DATA MIGRATION.  ALSO, THIS
// INCLUDES THE FILE NAME AND USING STATEMENT.

namespace ZalriRix.Reporting {
    public partial class ProjectManagementReports {

        #region Srt_Low_Div
        /// <summary>
        /// Each array must be non-null and hold at least four entries, because indexes 1 to 3 are
        /// read and index 0 never is. Whatever the three ref values held on entry is overwritten,
        /// and all three come from the same array, so the caller always gets a key that appears as
        /// a whole in one input.
        /// </summary>
        public static void Srt_Low_Div(string[] BdgFil, string[] ChgFil, string[] SubFil, string[] JobFil,
                                     string[] PblFil, string[] TmcFil, string[] DlyFil, 
                                     ref decimal LowDiv, ref decimal LowCst, ref decimal LowJob) {

            // Everything sits inside the try, so a null array or one that is too short fails here.
            // That failure is then logged and rethrown as a CustomErrorException rather than
            // escaping as a raw runtime error.
            try {
                // Set the low job variables to zero.
                LowDiv = 0;
                // These zeros are the result when no array has a positive position 1, so callers
                // can test LowDiv for zero to see that nothing was found.
                LowCst = 0;
                LowJob = 0;

                // Check for a valid entry in the budget record.  If so, load the low numbers with the budget numbers.
                if (MBString.Str_Num_Val(BdgFil[1]) > 0) {
                    // The seeding chain gives the comparisons below a real starting key. If the
                    // key started at zero, no positive key could ever test lower, and the result
                    // would stay zero. The chain's order only decides which array seeds the key,
                    // and the budget array counts only here. A set whose position 1 is zero or
                    // less is passed over even if its other fields hold values.
                    LowDiv = MBString.Str_Num_Val(BdgFil[1]);
                    LowCst = MBString.Str_Num_Val(BdgFil[2]);
                    LowJob = MBString.Str_Num_Val(BdgFil[3]);
                } else if (MBString.Str_Num_Val(ChgFil[1]) > 0) {  // Else use the values from the change order.
                    LowDiv = MBString.Str_Num_Val(ChgFil[1]);
                    LowCst = MBString.Str_Num_Val(ChgFil[2]);
                    LowJob = MBString.Str_Num_Val(ChgFil[3]);
                } else if (MBString.Str_Num_Val(SubFil[1]) > 0) { // Else use the values from the subcontract.
                    LowDiv = MBString.Str_Num_Val(SubFil[1]);
                    LowCst = MBString.Str_Num_Val(SubFil[2]);
                    LowJob = MBString.Str_Num_Val(SubFil[3]);
                } else if (MBString.Str_Num_Val(JobFil[1]) > 0) { // Else use values from the job.
                    LowDiv = MBString.Str_Num_Val(JobFil[1]);
                    LowCst = MBString.Str_Num_Val(JobFil[2]);
                    LowJob = MBString.Str_Num_Val(JobFil[3]);
                } else if (MBString.Str_Num_Val(PblFil[1]) > 0) { // Else get values from pbl.
                    LowDiv = MBString.Str_Num_Val(PblFil[1]);
                    LowCst = MBString.Str_Num_Val(PblFil[2]);
                    LowJob = MBString.Str_Num_Val(PblFil[3]);
                } else if (MBString.Str_Num_Val(TmcFil[1]) > 0) { // Else get the value from Tmc.
                    LowDiv = MBString.Str_Num_Val(TmcFil[1]);
                    LowCst = MBString.Str_Num_Val(TmcFil[2]);
                    LowJob = MBString.Str_Num_Val(TmcFil[3]);
                } else if (MBString.Str_Num_Val(DlyFil[1]) > 0) { // Get it from the daily.
                    LowDiv = MBString.Str_Num_Val(DlyFil[1]);
                    LowCst = MBString.Str_Num_Val(DlyFil[2]);
                    LowJob = MBString.Str_Num_Val(DlyFil[3]);
                }

                // Now compare the change order fields.
                if (MBString.Str_Num_Val(ChgFil[1]) > 0) {
                    // If change order seeded the key, this test matches it against itself and
                    // changes nothing. An array replaces the key only when it is strictly smaller
                    // by position 1, or equal on 1 and smaller on 2, or equal on 1 and 2 and
                    // smaller on 3. Example: seed (5, 10, 3) with change order (5, 8, 7) gives (5,
                    // 8, 7), since position 1 ties and 8 < 10.
                    if (MBString.Str_Num_Val(ChgFil[1]) < LowDiv) {
                        LowDiv = MBString.Str_Num_Val(ChgFil[1]);
                        LowCst = MBString.Str_Num_Val(ChgFil[2]);
                        LowJob = MBString.Str_Num_Val(ChgFil[3]);
                    } else if (MBString.Str_Num_Val(ChgFil[1]) == LowDiv && MBString.Str_Num_Val(ChgFil[2]) < LowCst) {
                        LowDiv = MBString.Str_Num_Val(ChgFil[1]);
                        LowCst = MBString.Str_Num_Val(ChgFil[2]);
                        LowJob = MBString.Str_Num_Val(ChgFil[3]);
                    } else if (MBString.Str_Num_Val(ChgFil[1]) == LowDiv && MBString.Str_Num_Val(ChgFil[2]) == LowCst &&
                        MBString.Str_Num_Val(ChgFil[3]) < LowJob) {
                        LowDiv = MBString.Str_Num_Val(ChgFil[1]);
                        LowCst = MBString.Str_Num_Val(ChgFil[2]);
                        LowJob = MBString.Str_Num_Val(ChgFil[3]);
                    }
                }

                // Now the subcontract fields.
                if (MBString.Str_Num_Val(SubFil[1]) > 0) {
                    // Continuing the example, a subcontract key of (4, 20, 1) now wins outright
                    // because 4 < 5. Its larger later fields don't matter, so the key becomes (4,
                    // 20, 1).
                    if (MBString.Str_Num_Val(SubFil[1]) < LowDiv) {
                        LowDiv = MBString.Str_Num_Val(SubFil[1]);
                        LowCst = MBString.Str_Num_Val(SubFil[2]);
                        LowJob = MBString.Str_Num_Val(SubFil[3]);
                    } else if (MBString.Str_Num_Val(SubFil[1]) == LowDiv && MBString.Str_Num_Val(SubFil[2]) < LowCst) {
                        LowDiv = MBString.Str_Num_Val(SubFil[1]);
                        LowCst = MBString.Str_Num_Val(SubFil[2]);
                        LowJob = MBString.Str_Num_Val(SubFil[3]);
                    } else if (MBString.Str_Num_Val(SubFil[1]) == LowDiv && MBString.Str_Num_Val(SubFil[2]) == LowCst &&
                        MBString.Str_Num_Val(SubFil[3]) < LowJob) {
                        LowDiv = MBString.Str_Num_Val(SubFil[1]);
                        LowCst = MBString.Str_Num_Val(SubFil[2]);
                        LowJob = MBString.Str_Num_Val(SubFil[3]);
                    }
                }

                // Now the job fields.
                if (MBString.Str_Num_Val(JobFil[1]) > 0) {
                    // Equal keys never replace the current key, because every test is strict. The
                    // key still in place after a tie holds the same three numbers, so the result
                    // is the same.
                    if (MBString.Str_Num_Val(JobFil[1]) < LowDiv) {
                        LowDiv = MBString.Str_Num_Val(JobFil[1]);
                        LowCst = MBString.Str_Num_Val(JobFil[2]);
                        LowJob = MBString.Str_Num_Val(JobFil[3]);
                    } else if (MBString.Str_Num_Val(JobFil[1]) == LowDiv && MBString.Str_Num_Val(JobFil[2]) < LowCst) {
                        LowDiv = MBString.Str_Num_Val(JobFil[1]);
                        LowCst = MBString.Str_Num_Val(JobFil[2]);
                        LowJob = MBString.Str_Num_Val(JobFil[3]);
                    } else if (MBString.Str_Num_Val(JobFil[1]) == LowDiv && MBString.Str_Num_Val(JobFil[2]) == LowCst &&
                        MBString.Str_Num_Val(JobFil[3]) < LowJob) {
                        LowDiv = MBString.Str_Num_Val(JobFil[1]);
                        LowCst = MBString.Str_Num_Val(JobFil[2]);
                        LowJob = MBString.Str_Num_Val(JobFil[3]);
                    }
                }

                // Now the paybill fields.
                if (MBString.Str_Num_Val(PblFil[1]) > 0) {
                    // Each of these blocks reads only its own array and the running key. That
                    // makes the final result the minimum over all arrays with a positive first
                    // field, whatever order the blocks run in.
                    if (MBString.Str_Num_Val(PblFil[1]) < LowDiv) {
                        LowDiv = MBString.Str_Num_Val(PblFil[1]);
                        LowCst = MBString.Str_Num_Val(PblFil[2]);
                        LowJob = MBString.Str_Num_Val(PblFil[3]);
                    } else if (MBString.Str_Num_Val(PblFil[1]) == LowDiv && MBString.Str_Num_Val(PblFil[2]) < LowCst) {
                        LowDiv = MBString.Str_Num_Val(PblFil[1]);
                        LowCst = MBString.Str_Num_Val(PblFil[2]);
                        LowJob = MBString.Str_Num_Val(PblFil[3]);
                    } else if (MBString.Str_Num_Val(PblFil[1]) == LowDiv && MBString.Str_Num_Val(PblFil[2]) == LowCst &&
                        MBString.Str_Num_Val(PblFil[3]) < LowJob) {
                        LowDiv = MBString.Str_Num_Val(PblFil[1]);
                        LowCst = MBString.Str_Num_Val(PblFil[2]);
                        LowJob = MBString.Str_Num_Val(PblFil[3]);
                    }
                }

                // Now the timecard fields.
                if (MBString.Str_Num_Val(TmcFil[1]) > 0) {
                    if (MBString.Str_Num_Val(TmcFil[1]) < LowDiv) {
                        LowDiv = MBString.Str_Num_Val(TmcFil[1]);
                        LowCst = MBString.Str_Num_Val(TmcFil[2]);
                        LowJob = MBString.Str_Num_Val(TmcFil[3]);
                    } else if (MBString.Str_Num_Val(TmcFil[1]) == LowDiv && MBString.Str_Num_Val(TmcFil[2]) < LowCst) {
                        LowDiv = MBString.Str_Num_Val(TmcFil[1]);
                        LowCst = MBString.Str_Num_Val(TmcFil[2]);
                        LowJob = MBString.Str_Num_Val(TmcFil[3]);
                    } else if (MBString.Str_Num_Val(TmcFil[1]) == LowDiv && MBString.Str_Num_Val(TmcFil[2]) == LowCst &&
                        MBString.Str_Num_Val(TmcFil[3]) < LowJob) {
                        LowDiv = MBString.Str_Num_Val(TmcFil[1]);
                        LowCst = MBString.Str_Num_Val(TmcFil[2]);
                        LowJob = MBString.Str_Num_Val(TmcFil[3]);
                    }
                }

                // Now the daily fields.
                if (MBString.Str_Num_Val(DlyFil[1]) > 0) {
                    // Daily is the last array checked, so after this block the three ref values
                    // hold the final key.
                    if (MBString.Str_Num_Val(DlyFil[1]) < LowDiv) {
                        LowDiv = MBString.Str_Num_Val(DlyFil[1]);
                        LowCst = MBString.Str_Num_Val(DlyFil[2]);
                        LowJob = MBString.Str_Num_Val(DlyFil[3]);
                    } else if (MBString.Str_Num_Val(DlyFil[1]) == LowDiv && MBString.Str_Num_Val(DlyFil[2]) < LowCst) {
                        LowDiv = MBString.Str_Num_Val(DlyFil[1]);
                        LowCst = MBString.Str_Num_Val(DlyFil[2]);
                        LowJob = MBString.Str_Num_Val(DlyFil[3]);
                    } else if (MBString.Str_Num_Val(DlyFil[1]) == LowDiv && MBString.Str_Num_Val(DlyFil[2]) == LowCst &&
                        MBString.Str_Num_Val(DlyFil[3]) < LowJob) {
                        LowDiv = MBString.Str_Num_Val(DlyFil[1]);
                        LowCst = MBString.Str_Num_Val(DlyFil[2]);
                        LowJob = MBString.Str_Num_Val(DlyFil[3]);
                    }
                }
            } catch (CustomErrorException ex1) {
                // Exceptions this code already uses for its own errors are logged and then passed
                // on, so the caller sees the same exception object.
                Sage.Diagnostics.Log.Exception(ex1, "", "");
                throw ex1;
            } catch (NoRecordsFoundException ex2) {
                Sage.Diagnostics.Log.Exception(ex2, "", "");
                throw ex2;
            } catch (Exception ex) {
                // Any other failure, such as a bad index or a null array, is logged in full. The
                // caller then gets a new CustomErrorException that carries only the method name
                // and the original message text.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Srt_Low_Div. " + ex.Message);
            }
        }

        #endregion //End of Srt_Low_Div

        #region Rpt06010461
        /// <summary>
        /// A one-argument entry point for callers that have only the report lines.
        /// </summary>
        public static void Rpt06010461(string[] RptLns) {
            // The two-argument overload gets null as its second argument, so it must accept null
            // there.
            Rpt06010461(RptLns, null);
        }
        #endregion //End of Rpt06010461
    }
}
