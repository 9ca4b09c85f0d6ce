/*
 * Static, string-keyed caches of per-field and per-column metadata, plus lookups built on them:
 * mapping a parent table to its user-defined-field child table, reading table-level settings from
 * the field-number-0 entry, and detecting an "inactv" column. FieldValueHasChanged reads one
 * record through a Connection and compares it with expected decimal values. The dictionaries are
 * only read in this part of MiddleMan, so they must be filled before these lookups return
 * anything. The small types at the end support this: a null-substituting SqlParameter helper, a
 * numbered query parameter, a field/value pair and a list of row strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using NorveTor.SQL;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.DataAccess
{
    public partial class MiddleMan
    {

        public static Dictionary<string, FldPrp> fieldProps = new Dictionary<string, FldPrp>();
        /// <summary>
        /// Keys are the lowercased table name, "¦" and the field number, e.g. "employ¦0" for table
        /// Employ. The number-0 entry carries table-wide values such as TblDsc and RptMn1..RptMn3,
        /// which GetTableDescription and GetMenuNumbersForTable read.
        /// </summary>
        public static Dictionary<string, FldPrp> fieldProps_ByTableAndFieldNum = new Dictionary<string, FldPrp>(); //use field num of 0 for table record
        public static Dictionary<string, StaticColumnInfo> columnProps = new Dictionary<string, StaticColumnInfo>();
        public static Dictionary<string, List<StaticColumnInfo>> columnProps_ByTableName = new Dictionary<string, List<StaticColumnInfo>>();
        public static Dictionary<string, string> identityFields = new Dictionary<string, string>();
        public static Dictionary<string, string> tableFieldList = new Dictionary<string, string>();
        public static bool _IsAPI = false;
        private static bool isEncrypted = true;
        private static char[] symbols = { '<', '>', '=' };

        /// <summary>
        /// A struct, so a lookup that finds nothing yields a default instance with null strings and
        /// zero numbers; TableHasInactiveColumn relies on this to detect a miss.
        /// </summary>
        public struct FldPrp
        {
            public string TblNme;
            public int FldNum;
            public string FldNme;
            public string FldDsc;
            public string CanDsc;
            public string FldTyp;  // C, B, Bit, D + Staged, N, L, M, F, Encs, EncN
            public int FldLen;
            public int FldDec;
            public decimal LowVal;
            public decimal HghVal;
            public string RelFld;
            public int FldReq;
            public int WndBtn;
            public int ShtBtn;
            public int FndBtn;
            public int QwkLst; // means no Qwklst function checkbox on maintain tables
            public int PckLst;
            public int OutBtn;
            public int UsrEdt;
            public int GrdDsp;
            public int SepDsc;
            public int GrdTtl;
            public int ScnRel;
            public int Dsply0;
            public int DspDsc;
            public int ReqUnq; // means field must be unique in that table
            public int IsCryp;
            public int LckEdt;
            public string Defalt;
            public string TblDsc;
            public string XmlTag;
            public string CanXml;
            public int CanDrl;
            public string DrlInc;
            public int RptMn1;
            public int RptMn2;
            public int RptMn3;
            public int Intrnl;
            public string Prompt;
            public string CanPrm;
            public int NatKey;
            public int RecDsc;
            public int UsrUnq;  //  1 - must be unique      0 - no uniqueness requirement   -1 - must NOT be unique
            public int FldCse;  // 1 - upper case only
            public int UsrReq;  // 1 - required to modify fldrp
            public int UsrSkp;  // 1 - skip in change
            public int LckLst;  // 1 = remove qwklst
            public string UsrPrm;
            public string UsrDsc;
            public int SolFld;  // 1 - inform Solomon of changes
            public int SplChk;  // 1 - handled in routine SpellCheck in DataEntry3.cs
            public int HasGrp; // 1 - has group_access_name
            public string GrpAcs; // group_access_name
            public int QwkMtc; // 1 - similar to Copy_User_Fld_Attributes
            public int DelFld; // 1 - field will be deleted in next release
            public string Author;
        }
        /// <summary>
        /// returns an empty UDF table name if udf parent table name does not exist
        /// </summary>
        /// <param name="udfParentTableName"></param>
        /// <returns></returns>
        public static string GetUDFChildTableName(string udfParentTableName)
        {
            string UDFChildTable = string.Empty;

            // Matching is case-sensitive and against a fixed list: "employ" gives "empl_u", but
            // "Employ" or any unlisted name gives an empty string, and a null name matches no case
            // and also gives an empty string. Each child name here is the parent's first four
            // letters plus "_u"; the same 32 names are listed in IsUDFTableName, so a new table
            // has to be added to both switches.
            switch (udfParentTableName)
            {
                case "acpinv":
                    UDFChildTable = "acpi_u";
                    break;
                case "acrinv":
                    UDFChildTable = "acri_u";
                    break;
                case "actpay":
                    UDFChildTable = "actp_u";
                    break;
                case "actrec":
                    UDFChildTable = "actr_u";
                    break;
                case "aiafrm":
                    UDFChildTable = "aiaf_u";
                    break;
                case "assemb":
                    UDFChildTable = "asse_u";
                    break;
                case "budget":
                    UDFChildTable = "budg_u";
                    break;
                case "coresp":
                    UDFChildTable = "core_u";
                    break;
                case "employ":
                    UDFChildTable = "empl_u";
                    break;
                case "eqpmnt":
                    UDFChildTable = "eqpm_u";
                    break;
                case "fldrpt":
                    UDFChildTable = "fldr_u";
                    break;
                case "invalc":
                    UDFChildTable = "inva_u";
                    break;
                case "lonfrm":
                    UDFChildTable = "lonf_u";
                    break;
                case "payded":
                    UDFChildTable = "payd_u";
                    break;
                case "payrec":
                    UDFChildTable = "payr_u";
                    break;
                case "pchlst":
                    UDFChildTable = "pchl_u";
                    break;
                case "pchord":
                    UDFChildTable = "pcho_u";
                    break;
                case "plnrcd":
                    UDFChildTable = "plnr_u";
                    break;
                case "prmchg":
                    UDFChildTable = "prmc_u";
                    break;
                case "propsl":
                    UDFChildTable = "prop_u";
                    break;
                case "ptotkf":
                    UDFChildTable = "ptot_u";
                    break;
                case "reccln":
                    UDFChildTable = "recc_u";
                    break;
                case "reqinf":
                    UDFChildTable = "reqi_u";
                    break;
                case "reqprp":
                    UDFChildTable = "reqp_u";
                    break;
                case "schedl":
                    UDFChildTable = "sche_u";
                    break;
                case "srvinv":
                    UDFChildTable = "srvi_u";
                    break;
                case "subcon":
                    UDFChildTable = "subc_u";
                    break;
                case "submtl":
                    UDFChildTable = "subm_u";
                    break;
                case "tkfprt":
                    UDFChildTable = "tkfp_u";
                    break;
                case "trnmtl":
                    UDFChildTable = "trnm_u";
                    break;
                case "untbll":
                    UDFChildTable = "untb_u";
                    break;
                case "untprp":
                    UDFChildTable = "untp_u";
                    break;
            }
            return UDFChildTable;
        }
        public static bool IsUDFTableName(string tableName)
        {
            bool exists = false;

            // Lowercased first, so "EMPL_U" counts as a child table, unlike the case-sensitive
            // match in GetUDFChildTableName; a null name throws here.
            switch (tableName.ToLower())
            {
                case "acpi_u":
                case "acri_u":
                case "reqi_u":
                case "srvi_u":
                case "actp_u":
                case "prop_u":
                case "reqp_u":
                case "tkfp_u":
                case "untp_u":
                case "actr_u":
                case "fldr_u":
                case "payr_u":
                case "plnr_u":
                case "aiaf_u":
                case "lonf_u":
                case "asse_u":
                case "core_u":
                case "sche_u":
                case "budg_u":
                case "empl_u":
                case "pchl_u":
                case "eqpm_u":
                case "subm_u":
                case "trnm_u":
                case "inva_u":
                case "payd_u":
                case "pcho_u":
                case "prmc_u":
                case "recc_u":
                case "subc_u":
                case "ptot_u":
                case "untb_u":
                    exists = true;
                    break;
                default:
                    exists = false;
                    break;
            }
            return exists;
        }
        public static string GetTableDescription(string tableName)
        {
            string desc = string.Empty;
            MiddleMan.FldPrp props;
            // A missing table yields an empty string rather than an error.
            if (fieldProps_ByTableAndFieldNum.TryGetValue(tableName.ToLower() + "¦" + 0, out props))
            {
                desc = props.TblDsc;
            }
            return desc;
        }

        /// <summary>
        /// All three outputs are zero when the table has no number-0 entry. The result depends only
        /// on menu1: a table whose menu1 is 0 returns false even if menu2 or menu3 is set.
        /// </summary>
        public static bool GetMenuNumbersForTable(string tableName, out int menu1, out int menu2, out int menu3)
        {
            menu1 = 0;
            menu2 = 0;
            menu3 = 0;
            MiddleMan.FldPrp props;
            if (fieldProps_ByTableAndFieldNum.TryGetValue(tableName.ToLower() + "¦" + 0, out props))
            {
                menu1 = props.RptMn1;
                menu2 = props.RptMn2;
                menu3 = props.RptMn3;
            }

            return (menu1 > 0);
        }
        /// <summary>
        /// has inactive column
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public static bool TableHasInactiveColumn(string table)
        {           
            // The field type from the second overload is discarded; only the presence test is
            // returned.
            string notNeeded = string.Empty;
            return TableHasInactiveColumn(table, out notNeeded);
        }


        public static bool TableHasInactiveColumn(string table, out string fieldType)
        {
            fieldType = string.Empty;
            // Scans every cached field, with exact, case-sensitive comparisons on both the table
            // and the field name, so "Employ" will not match an entry stored as "employ".
            var q = fieldProps.Values.Where(tableFields => tableFields.TblNme == table && tableFields.FldNme == "inactv").FirstOrDefault();
            // A default FldPrp has a null FldNme, so this separates a real match from the empty
            // value FirstOrDefault returns.
            if (q.FldNme != null)
            {
                fieldType = q.FldTyp;
                return true;
            }
            return false;
        }
        /// <summary>
        ///  Returns True if fieldNane is valid UDF field in any UDF Parent table
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public static bool IsExistingUDFFieldName(string fieldName)
        {
            bool exists = false;
            // This check is case-sensitive even though the switch below lowercases, so "USRDF1" is
            // rejected before reaching it.
            if (fieldName.IndexOf("usrdf") > -1)
            {
                if (fieldName.Contains("."))
                {
                    // Drops everything up to the first dot, so "acpinv.usrdf3" becomes "usrdf3"
                    // and returns true.
                    fieldName = fieldName.Substring(fieldName.IndexOf(".") + 1);
                }

                // usrdf6 to usrdf9 return false; any other name containing "usrdf", such as
                // "usrdf12", returns true.
                switch (fieldName.ToLower())
                {
                    case "usrdf6":
                    case "usrdf7":
                    case "usrdf8":
                    case "usrdf9":
                        break;

                    default:
                        exists = true;
                        break;
                }
            }
            return exists;
        }

        public static bool FieldValueHasChanged(Connection connection, Dictionary<string, decimal> fieldNameValues, string tableName, decimal recordNumber)
        {
            bool hasChanged = false;
            // With no fields to check, or when no record is found, the result stays false.
            if (fieldNameValues.Count > 0)
            {
                //Create comma delimited list of field names.
                string fieldNames = string.Empty;
                string separator = string.Empty;
                foreach (KeyValuePair<string, decimal> item in fieldNameValues)
                {
                    fieldNames = fieldNames + separator + item.Key.ToString();
                    separator = ",";
                }

                // Field names and the table name go straight into the SQL text. Example:
                // {"amount", "qty"}, table "actpay" and record 42 produce "select amount,qty from
                // actpay  Where recnum = 42".
                string sqlStatement = string.Format("select {0} from {1} {2}", fieldNames, tableName, " Where recnum = " + recordNumber.ToString());
                RowData data = connection.ReadData(sqlStatement, true, false);
                List<string> fieldData = null;
                // This sizing only matters when no row comes back; otherwise the array is replaced
                // below.
                string[] fieldValues = new string[fieldNameValues.Count + 1];
                if (data.Count() > 0)
                {
                    fieldData = data.GetFieldData();
                    // Only the first returned row is compared. Both loops enumerate the same
                    // unchanged dictionary, so the selected columns and the expected values stay
                    // in the same order.
                    fieldValues = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData[0]);
                    int counter = 0;
                    foreach (KeyValuePair<string, decimal> item in fieldNameValues)
                    {
                        // Incremented before use, so the comparisons read indexes 1 to n and index
                        // 0 of the converted array is never compared.
                        ++counter;
                        // Each stored value is converted to decimal before comparing. Example:
                        // expected amount 10 and qty 2 against stored "10" and "3" returns true at
                        // qty.
                        if (ZalriRix.StringUtilities.MBString.Str_Num_Val(fieldValues[counter]) != item.Value)
                        {
                            hasChanged = true;
                            break;
                        }
                    }
                }
            }
            return hasChanged;
        }

        private static SortedDictionary<string, string> productShareNameCache = new SortedDictionary<string, string>();
    }
    /// <summary>
    /// Extension methods for SqlParameterCollection that add a parameter with a fallback for null
    /// values.
    /// </summary>
    public static class SqlParameterCollectionExtensions
    {
        /// <summary>
        /// Adds a parameter to the end of the System.Data.SqlClient.SqlParameterCollection with a specified System.Data.SqlDbType, parameter name and value.
        /// </summary>
        /// <param name="target">The collection to add to.</param>
        /// <param name="parameterName">The name of the parameter.</param>
        /// <param name="value">The parameter value.</param>
        /// <param name="nullValue">The value to use if <paramref name="value"/> is <see langword="null"/>.</param>
        /// <returns>The newly added System.Data.SqlClient.SqlParameter object.</returns>
        public static SqlParameter AddWithValue(this SqlParameterCollection target, string parameterName, object value, object nullValue)
        {
            // A null value is replaced by nullValue, and by DBNull.Value if that is also null.
            // Example: (name, null, "") adds "", and (name, null, null) adds DBNull. The
            // two-argument calls resolve to the collection's own AddWithValue, so this method does
            // not call itself.
            if (value == null)
            {
                return target.AddWithValue(parameterName, nullValue ?? DBNull.Value);
            }

            return target.AddWithValue(parameterName, value);
        }
    }
    public class Param
    {
        //Constructor for the Param class
        public Param(int paramNumber, string paramValue, bool isDateType, bool isLikeOperator, bool isStringSearch)
        {
            this.ParamNumber = paramNumber;
            // The name is fixed from the number at construction, e.g. 3 gives "Param3". Changing
            // ParamNumber later does not update ParamName.
            this.ParamName = "Param" + paramNumber.ToString();
            this.ParamValue = paramValue;
            this.IsDateType = isDateType;
            this.IsLikeOperator = isLikeOperator;
            this.IsStringSearch = isStringSearch;
        }

        public int ParamNumber { get; set; }

        public string ParamName { get; set; }

        public string ParamValue { get; set; }

        public bool IsDateType { get; set; }

        public bool IsLikeOperator { get; set; }

        public bool IsStringSearch { get; set; }

    }
    public class RecordDataInfo
    {
        /// <summary>
        /// FieldName and DataValue stay null; RowNumber is 0 and GUID null unless set through the
        /// properties.
        /// </summary>
        public RecordDataInfo()
        {

        }
        public RecordDataInfo(string field, string data)
        {
            this.FieldName = field;
            this.DataValue = data;
        }
        public string FieldName { get; set; }
        public int RowNumber { get; set; }
        public string DataValue { get; set; }
        public string GUID { get; set; }
    }
    /// <summary>
    /// Holds each row as a single string; FieldValueHasChanged splits the first row into field
    /// values with MBString.ConvertToStringArray.
    /// </summary>
    public class RowData
    {
        private List<string> rows = new List<string>();

        public RowData() { }

        public void AddRow(string data)
        {
            rows.Add(data);
        }

        public List<string> GetFieldData()
        {
            // Returns the internal list itself, so adding to or clearing the returned list changes
            // this RowData and its Count().
            return rows;
        }

        public int Count() { return rows.Count; }
    }
}
