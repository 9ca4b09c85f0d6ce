/*
 * Reads a report's email recipient list from the database and releases company caches, ending the
 * program on any error. Dbs_SARA_Get_MailTo returns tab-terminated entries and reports how many it
 * counted through its ref parameter.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using Sage.Diagnostics;
using ZalriRix.ReportManager;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using System.Windows.Forms;

namespace ZalriRix.Sara
{
    class Module6
    {
        public static string Dbs_SARA_Get_MailTo(NorveTor.SQL.Connection connection, string strReport, ref int intListCount)
        {
            try
            {
                StringBuilder stbMailTo = new StringBuilder();
                stbMailTo.Append(string.Empty);
                string strSQL = string.Empty;
                string ent_id = string.Empty;
                string strFields = string.Empty;
                string strReplyTo = string.Empty;
                // Reset before the parse, so an invalid report id returns with the count at zero.
                intListCount = 0;

                decimal decReport;
                // Only the parsed number, written out again with the invariant culture, reaches
                // the query text, so a culture-specific decimal separator never appears in it.
                if (!decimal.TryParse(strReport, NumberStyles.Number, CultureInfo.InvariantCulture, out decReport))
                    return string.Empty;

                strFields = "ent_id,enttyp,e_mail";
                strSQL = "SELECT " + strFields + " FROM emllst WHERE rpt_id = " + decReport.ToString(CultureInfo.InvariantCulture);

                string[] strSplit = new string[4];
                foreach (string str in connection.ReadData(strSQL).GetFieldData())
                {
                    strSplit = str.ConvertToStringArray();
                    // Rows whose address element is empty are skipped and not counted.
                    if (strSplit[3].Length > 0)
                    {
                        intListCount += 1;

                        // NOTE: separator for each element is a Tab as make fields are created
                        if (strSplit[2] == "Y")
                        {
                            // A row flagged Y is held back and placed after all the others; if
                            // several rows are flagged, only the last one read is kept.
                            strReplyTo = strSplit[1] + "," + strSplit[2] + "," + strSplit[3] + "\t";
                        }
                        else
                        {
                            stbMailTo.Append(strSplit[1] + "," + strSplit[2] + "," + strSplit[3] + "\t");
                        }
                    }
                }

                // Example: rows (A,N,a@x) then (B,Y,b@x) give "A,N,a@x\tB,Y,b@x\t" with a count of
                // 2.
                return stbMailTo.ToString() + strReplyTo;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                CEventHandler.AddEvent(false, Event_Types.ReportCustomErrorMsg, "Error in Dbs_SARA_Get_MailTo. " + ex.Message);
                // Close_Program exits the process, so after an error control never returns to the
                // caller.
                Module13.Close_Program();
            }
            return string.Empty;
        }
        public static void Close_Company()
        {
            try
            {
                // Clears the field library cache, passing true; a failure is logged and ends the
                // program, as in the mail list read.
                MiddleMan.ClearFieldLibraryCache(true);
            }
            catch (Exception ex)
            {

                Sage.Diagnostics.Log.Exception(ex, "", "");
                CEventHandler.AddEvent(false, Event_Types.ReportCustomErrorMsg, "Error in Close_Company. " + ex.Message);
                Module13.Close_Program();
            }

        }

    }
}
