/*
 * Reads mail recipient rows for a report and closes an open company. Dbs_SARA_Get_MailTo parses
 * the report id, opens a query on emllst through CBFunctions, fetches rows with Dbs_Nxt_Qry until
 * the call returns 0, and closes the query with Dbs_Cls_Qry. Both methods handle any exception by
 * logging a ReportCustomErrorMsg event and calling Module13.Close_Program, which ends the process.
 */
using System;
using System.Globalization;
using ZalriRix.DB;

namespace ZalriRix.Sara
{
	internal class Module6
	{
        /// <summary>
        /// Returns tab-terminated "a,b,c" entries built from slots 1 to 3 of each row, and sets
        /// intListCount to the number of rows whose third value is non-empty.
        /// </summary>
        public static string Dbs_SARA_Get_MailTo(string strReport, ref int intListCount)
        {
            System.Text.StringBuilder sbrtn;
            string strstmt;
            string strReturn;
            try
            {
                sbrtn = new System.Text.StringBuilder();
                sbrtn.Append(string.Empty);

                strstmt = string.Empty;
                int nFldCnt = 0;
                int nError = 0;
                int hCursor = 0;
                string strFldLst = string.Empty;
                string strData = string.Empty;
                // Reset before validation, so an unparsable id returns empty with a count of 0.
                intListCount = 0;

                decimal decReport;
                // Thousands separators are rejected and the invariant culture is used, so "1,000"
                // fails while "12.5" parses; the parsed value is written back with the invariant
                // culture, so only numeric text reaches the SQL statement.
                if (!decimal.TryParse(strReport, NumberStyles.Number & ~NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out decReport))
                {
                    return string.Empty;
                }

                strFldLst = "ent_id,enttyp,e_mail";
                strstmt = "SELECT " + strFldLst + " FROM emllst WHERE rpt_id = " + decReport.ToString(CultureInfo.InvariantCulture);

                int[] nPosition;
                nPosition = new int[2];
                string[] strRtn;
                // The query fills slots 1 to 3 in field-list order; slot 0 is not read here.
                strRtn = new string[4];
                string[] strBuff;
                strBuff = new string[2];

                //Open cursor for the ent query- NOTE - strBuff DIMENSION IS 2 for Sql, CDB
                nError = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), strstmt, strRtn, ref strFldLst, ref nFldCnt, ref nPosition, ref strBuff, ref hCursor);
                while (nError != 0)
                {
                    // Rows with an empty third value are skipped and not counted.
                    if ((strRtn[3].Length > 0))
                    {
                        intListCount = intListCount + 1;
                        // A "Y" row is not appended; it overwrites strData, so only the last such
                        // row is kept and it goes after all other entries. For example, rows A,N,a
                        // / B,Y,b / C,Y,c give "A,N,a\tC,Y,c\t" with a count of 3.
                        if ((strRtn[2] == "Y"))
                        {
                            strData = strRtn[1] + "," + strRtn[2] + "," + strRtn[3] + "" + '\t';
                        }
                        else
                        {
                            sbrtn.Append(strRtn[1] + "," + strRtn[2] + "," + strRtn[3] + "" + '\t');
                        }
                    }
                    //Get next record in the ent query
                    nError = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0, strRtn, strFldLst, nFldCnt, nPosition, strBuff);
                }
                // The query is closed whether or not any rows were read.
                nError = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref nFldCnt, strBuff);
                strReturn = sbrtn.ToString() + strData;
            }
            catch (Exception ex)
            {
                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Error in Dbs_SARA_Get_MailTo. " + ex.Message);
                Module13.Close_Program();
                return string.Empty;
            }
            return strReturn;
        }
        /// <summary>
        /// Releases locks before closing all databases, then clears FldLib's elements (skipped when
        /// it is null; its length is kept) and empties FldLbl.
        /// </summary>
        public static void Close_Company()
        {
            try
            {
                ZalriRix.DB.CBFunctions.CloseLckCmp();
                ZalriRix.DB.CBFunctions.Dbs_Cls_All();
                if (ZalriRix.DB.DataFunctions.FldLib != null)
                    System.Array.Clear(ZalriRix.DB.DataFunctions.FldLib, 0, ZalriRix.DB.DataFunctions.FldLib.Length);
                ZalriRix.DB.DataFunctions.FldLbl = "";
            }
            catch (Exception ex)
            {
                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Error in Close_Company. " + ex.Message);
                Module13.Close_Program();
            }
        }
	}
}
