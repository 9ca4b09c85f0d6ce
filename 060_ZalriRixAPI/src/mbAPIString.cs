/*
 * Splits "table.field" strings at the first dot. "cust.name" gives table "cust" and field "name";
 * "a.b.c" gives "a" and "b.c". A string with no dot gives "" for both parts.
 */
using ZalriRix.StringUtilities;
using System;

namespace ZalriRix.API
{

    internal class mbAPIString
    {
        static mbAPIString()
        {
            mbAPIGlobal mbAPIGbl = new mbAPIGlobal();
        }

        public static string GetTable(string strTableDotField)
        {
            string strTable = string.Empty;
            strTable = "";
            int dotLoc;
            dotLoc = strTableDotField.IndexOf(".") + 1;
            if (dotLoc > 0)
            {
                strTable = strTableDotField.Substring(0, dotLoc - 1);
            }
            return strTable;
        }

        public static string GetField(string strTableDotField)
        {
            string strField = string.Empty;
            strField = "";
            int dotLoc;
            dotLoc = strTableDotField.IndexOf(".") + 1;
            if (dotLoc > 0)
            {
                strField = strTableDotField.Substring(dotLoc);
            }
            return strField;
        }

        /// <summary>
        /// Returns false without reading either argument.
        /// </summary>
        public static bool ReplaceFields(string strEquation, mbAPIDataHandler dhRec)
        {
            return false;
        }

    }
}
