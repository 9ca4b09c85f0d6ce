/*
 * Reads the schedule lines of one job that are active today or tomorrow, and fills caller-supplied
 * parallel arrays with up to six tasks, one per row starting at index 1. TaskQuerying builds a
 * single query from the job number and an optional extra filter. It then walks the returned rows
 * in order, looking up each phase name and working out which day of its duration each task has
 * reached. The return value tells the caller whether more rows came back than the six it shows.
 */
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Reporting;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.Jobs
{
    public class ScheduleTaskData
    {
        /// <summary>
        /// The ref arrays are written at indexes 1 through 6, so each must hold at least seven
        /// elements. phaseQuery is appended as raw SQL after "And", and an empty string adds no
        /// filter.
        /// </summary>
        public static bool TaskQuerying(Connection connection, bool todaysTasks, decimal jobNumber, string phaseQuery, ref decimal[] taskNumber, 
            ref string[] taskName, ref decimal[] phaseNumber, ref string[] phaseName, ref int[] taskDay, ref int[] taskLength)
        {
            bool hasMoreTasks = false;
            string fields = string.Empty;
            string query = string.Empty;
            int tmpDte = 0, expStart = 0, expEnd = 0;
            decimal phase = 0, prevPhase = 0;
            int dys = 0;

            string tmpStrg = string.Empty, strDte;

            //==============================================
            // See if this is for the schedule for today
            //==============================================
            if (todaysTasks)
            {
                // Today
                strDte = MBDate.CurDte();
            }
            else
            {
                // Tomorrow
                strDte = MBDate.Tomorrow();
            }

            // This is the day number of the chosen date, compared below with each task's finish
            // day.
            tmpDte = MBDate.Date2Num(strDte);
            //Gets the task number and the phase number out of the db.
            tmpStrg = "schlin.recnum = " + jobNumber.ToString();
            if (phaseQuery.Length > 0)
            {
                tmpStrg += " And " + phaseQuery;
            }
            fields = "schlin.phsnum,schlin.tsknum,schtsk.tsknme,schlin.strdte,schlin.findte,schlin.tskdur,schlin.recnum";
            // A line counts as active when its start is on or before the chosen date and its
            // finish is on or after it, with the date wrapped in # delimiters.
            query = "Select " + fields + " From schlin,schtsk,schlin inner join schtsk on schlin.tsknum = schtsk.recnum " +
                    "Where schlin.strdte <= #" + strDte + "# and schlin.findte >= #" + strDte + "# And " + tmpStrg;

            RowData results = connection.ReadData(query);
            List<string> resultsFields = results.GetFieldData();

            // The seven fields have six commas, so numItems is 7 and arr gets eight slots. Fields
            // are read from index 1 (phsnum) to index 7 (recnum).
            int numItems = MBString.Str_Ins_Cnt(fields, ",") + 1;
            string[] arr = new string[numItems + 1];
            
            int row = 1; //To
            int resultIndex = 0; //From
            // Stopping when row reaches 7 means at most six tasks are stored.
            while (resultIndex < resultsFields.Count && row < 7)
            {
                arr = MBString.ConvertToStringArray(resultsFields[resultIndex]);
                phase = MBString.Str_Num_Val(arr[1]);
                prevPhase = phase;
                // The inner loop keeps filling rows while the next result has the same phase. When
                // the phase changes, control returns to the outer loop, which reloads that same
                // row.
                while (phase == prevPhase && row < 7)
                {
                    phaseNumber[row] = phase;

                    // A phase of 0 or below has no phase record and is labelled "None".
                    if(phase > 0)
                    {
                        var queryParams = new Dictionary<string, string>();
                        queryParams.Add("phsnum", phase.ToString());
                        // This should come back with only one result
                        queryParams.Add("recnum", jobNumber.ToString());

                        phaseName[row] = MiddleMan.GetField(connection, "jobphs", "phsnme", queryParams);
                    }
                    else
                    {
                        phaseName[row] = "None";
                    }

                    // A finish date that does not parse counts as 0.
                    if (MBDate.MbIsDate(arr[5]))
                    {
                        expEnd = MBDate.Date2Num(arr[5]);
                    }
                    else
                    {
                        expEnd = 0;
                    }

                    taskNumber[row] = MBString.Str_Num_Val(arr[2]);
                    taskName[row] = arr[3];
                    if (MBDate.MbIsDate(arr[4]))
                    {
                        expStart = MBDate.Date2Num(arr[4]);
                    }
                    else
                    {
                        expStart = 0;
                    }

                    dys = SchedulingReports.Get_Exp_Day(connection, jobNumber, tmpDte, expEnd, phase);
                    // This is the days left in the task counting today, less the adjustment from
                    // Get_Exp_Day. For example, finish day 105, today 103 and dys 0 give 3; with a
                    // duration of 5, taskDay is 5 - 3 + 1 = 3.
                    int tmpFnlDys = expEnd - tmpDte - dys + 1;

                    taskLength[row] = (int)MBString.Str_Num_Val(arr[6]);
                    taskDay[row] = taskLength[row] - tmpFnlDys + 1;
                    arr = new string[arr.GetUpperBound(0) + 1];
                    
                    resultIndex++;

                    // Peek at the next row's phase to decide whether the inner loop goes on.
                    if (resultIndex < resultsFields.Count())
                    {
                        arr = MBString.ConvertToStringArray(resultsFields[resultIndex]);
                        prevPhase = MBString.Str_Num_Val(arr[1]);
                    }
                    else
                    {
                        // With no rows left, -1 ends the inner loop for any non-negative phase.
                        // The outer loop then ends too, because resultIndex has reached the count.
                        prevPhase = -1;
                    }

                    //move to next row of tasks
                    row++;
                }
            }

            //If there are more than 6 tasks, report that not all of them could be shown.
            if (resultsFields.Count > 6)
            {
                // This compares the total row count with the six-row cap, so rows the loop never
                // stored still set the flag.
                hasMoreTasks = true;
            }

            return hasMoreTasks;
        }

    }
}
