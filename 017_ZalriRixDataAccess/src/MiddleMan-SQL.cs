/*
 * Loads column metadata into shared static caches, builds parameterized SQL update and where text,
 * filters company databases on a server, and reshapes field lists and search-clause text for the
 * rest of MiddleMan. LoadStaticColumnProperties fills the static caches (columnProps,
 * columnProps_ByTableName, identityFields) from a stored procedure, and FlushCaches empties them.
 * The update path splits tab-delimited field and value strings into RecordDataInfo items, turns
 * them into ColumnInfo through PopulateColumns, and builds SET and WHERE text on one Command
 * before calling Core.Update. BuildCommandParameter converts each string value into a typed
 * SqlParameter according to the column's SqlDbType. Product share names are cached per server data
 * source under a lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using NorveTor.Database;
using NorveTor.SQL;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.DataAccess
{
    public partial class MiddleMan
    {
        /// <summary>
        /// Rebuilds the column caches from the rows of the stored procedure. Each row supplies, in
        /// order: table, column, ordinal position, type name, a "YES"/other nullable text, max
        /// length, default text, numeric scale and a boolean identity flag. Table and column names
        /// are lowercased before they are stored or used as keys.
        /// </summary>
        public static void LoadStaticColumnProperties(Connection connection)
        {
            // Clearing all three caches first means a second call replaces the earlier entries
            // instead of adding to them.
            columnProps.Clear();
            columnProps_ByTableName.Clear();
            identityFields.Clear();
            using (Command command = connection.CreateCommand())
            {
                using (Reader reader = command.ExecuteStoredProcedure("[Common].[LoadStaticColumnProperties_dbo]"))
                {
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            string lower = reader.GetString(0).ToLower();
                            string str = reader.GetString(1).ToLower();
                            int num = reader.GetInt32(2);
                            // Enum.Parse ignores case, but a type name with no SqlDbType member
                            // throws ArgumentException, which ends the load with the caches only
                            // partly filled.
                            SqlDbType enumValue = (SqlDbType)Enum.Parse(typeof(SqlDbType), reader.GetString(3), true);
                            bool isNullable = reader.GetString(4).ToUpper() == "YES";
                            // A NULL length becomes 0, while -1 (the value reported for max-length
                            // types) is kept as it is.
                            int characterMaxLength = reader.IsDBNull(5) ? 0 : reader.GetInt32(5);
                            string str1 = reader.GetString(6);
                            int numericScale = reader.IsDBNull(7) ? 0 : reader.GetInt32(7);
                            bool boolean = reader.GetBoolean(8);
                            StaticColumnInfo staticColumnInfo = new StaticColumnInfo();
                            staticColumnInfo.TableName = lower;
                            staticColumnInfo.ColumnName = str;
                            staticColumnInfo.OrdinalPosition = num;
                            staticColumnInfo.DataType = enumValue;
                            staticColumnInfo.CharacterMaxLength = characterMaxLength;
                            staticColumnInfo.NumericScale = numericScale;
                            staticColumnInfo.IsNullable = isNullable;
                            // A memo field is exactly nvarchar with length -1, that is
                            // nvarchar(max).
                            staticColumnInfo.IsMemoField = enumValue == SqlDbType.NVarChar && characterMaxLength == -1;
                            // A yes/no field must be nvarchar(1) whose default text is exactly
                            // "('N')". A default of "('Y')" or an empty default gives false.
                            staticColumnInfo.IsYesNoField = (enumValue != SqlDbType.NVarChar || characterMaxLength != 1 || string.IsNullOrEmpty(str1) ? false : str1 == "('N')");
                            staticColumnInfo.IsEncryptable = MiddleMan.IsSecureField(lower, str);
                            staticColumnInfo.IsAlwaysEncrypted = MiddleMan.IsAlwaysEncrypted(lower, str);
                            // The cache key is "table.column" with both parts lowercase, for
                            // example "employ.recnum".
                            columnProps.Add(string.Concat(staticColumnInfo.TableName, ".", staticColumnInfo.ColumnName), staticColumnInfo);
                            List<StaticColumnInfo> strs = null;
                            // Groups columns per table; the table's list is created when its first
                            // column arrives.
                            if (!columnProps_ByTableName.TryGetValue(staticColumnInfo.TableName, out strs))
                            {
                                strs = new List<StaticColumnInfo>();
                                columnProps_ByTableName.Add(staticColumnInfo.TableName, strs);
                            }
                            strs.Add(staticColumnInfo);
                            // Records an identity column only when the flag is set and the table
                            // name and column name are both exactly six characters long. For
                            // example, table "employ" with column "_idnum" is recorded, while a
                            // seven-character table name is skipped.
                            if (!boolean || lower.Length != 6 || str.Length != 6)
                            {
                                continue;
                            }
                            identityFields.Add(lower, str);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empties the field-property caches and the column and identity caches;
        /// LoadStaticColumnProperties fills the column caches again.
        /// </summary>
        public static void FlushCaches()
        {
            MiddleMan.fieldProps.Clear();
            MiddleMan.fieldProps_ByTableAndFieldNum.Clear();
            MiddleMan.columnProps.Clear();
            MiddleMan.identityFields.Clear();
        }

        /// <summary>
        /// Forwards to the fuller ReadData overload, passing an empty string and false for its two
        /// extra flags.
        /// </summary>
        public static RowData ReadData(Transaction transaction, string sqlQuery, bool skipJobLevelSecurity, out string fieldList)
        {
            return MiddleMan.ReadData(transaction, sqlQuery, skipJobLevelSecurity, out fieldList, string.Empty, false, false);
        }

        /// <summary>
        /// Adds one "@"-prefixed parameter per Param. Date params are typed SqlDbType.Date with a
        /// value from MBDate.Parse. LIKE params are wrapped for a contains match, so "smith"
        /// becomes "%smith%". All others let AddWithValue infer the type.
        /// </summary>
        private static void AddSqlCommandParameters(ref SqlCommand myCommand, List<Param> parameters)
        {
            foreach (Param parameter in parameters)
            {
                if (parameter.IsDateType)
                {
                    SqlParameter sqlParameter = myCommand.Parameters.Add(string.Concat("@", parameter.ParamName), SqlDbType.Date);
                    object obj = ZalriRix.DateUtilities.MBDate.Parse(parameter.ParamValue);
                    sqlParameter.Value = obj;
                }
                else if (!parameter.IsLikeOperator)
                {
                    myCommand.Parameters.AddWithValue(string.Concat("@", parameter.ParamName), parameter.ParamValue);
                }
                else
                {
                    myCommand.Parameters.AddWithValue(string.Concat("@", parameter.ParamName), string.Concat("%", parameter.ParamValue, "%"));
                }
            }
        }

        /// <summary>
        /// Replaces each "(" ... ")" pair with the MBString.CHR164 and CHR165 characters so that
        /// later parsing does not see them as grouping. For example, "a(b)c" becomes "a", CHR164,
        /// "b", CHR165, "c".
        /// </summary>
        public static string MaskDataParens(string paramValue)
        {
            string str = paramValue;
            string str1 = string.Empty;
            int num = paramValue.IndexOf("(");
            // When there is no "(", num is -1, so the search for ")" starts at index 0.
            int num1 = paramValue.IndexOf(")", num + 1);
            // With no parentheses at all, the input is returned unchanged. A lone ")" also comes
            // back unchanged, because the loop never runs and the empty prefix is joined to the
            // input.
            if (num == -1 && num1 == -1)
            {
                return str;
            }
            // An unmatched "(" returns the input untouched, with no partial masking.
            if (num > -1 && num1 == -1)
            {
                return str;
            }
            // Works left to right, copying the text before each "(" and masking up to the first
            // ")" after it. Nesting is not balanced: "(a(b))" masks "a(b" and leaves the final ")"
            // in the tail.
            while (num > -1 && num1 > -1)
            {
                str1 = string.Concat(str1, paramValue.Substring(0, num), ZalriRix.StringUtilities.MBString.CHR164, paramValue.Substring(num + 1, num1 - num - 1), ZalriRix.StringUtilities.MBString.CHR165);
                paramValue = paramValue.Substring(num1 + 1);
                num = paramValue.IndexOf("(");
                num1 = paramValue.IndexOf(")", num + 1);
            }
            // Appends whatever text follows the last masked pair.
            return string.Concat(str1, paramValue);
        }

        /// <summary>
        /// Appends param to newWhere and adds " OR &lt;column&gt; is null)". The column is taken as
        /// the text after the last "(" in newWhere with the trailing operator removed. For example,
        /// newWhere "(qty =" and param " 0" give "(qty = 0 OR qty is null)". newWhere must
        /// therefore end with its comparison operator.
        /// </summary>
        public static string AddIsNullCriterium(string newWhere, string param)
        {
            string str = string.Concat(newWhere, param);
            string str1 = newWhere.TrimEnd();
            string str2 = str1.Substring(str1.LastIndexOf("(") + 1);
            string str3 = str1.Substring(str1.Length - 2);
            // Two-character operators (<>, <=, >=) drop two characters; any other ending drops
            // one. For "(qty =", the last two characters are " =", so only "=" is removed and the
            // trim leaves "qty".
            str2 = (str3 != "<>" && str3 != "<=" && str3 != ">=" ? str2.Substring(0, str2.Length - 1).TrimEnd() : str2.Substring(0, str2.Length - 2).TrimEnd());
            return string.Concat(str, " OR ", str2, " is null)");
        }

        /// <summary>
        /// Accepts date literals marked with "#". When the value ends with "#", the whole "#d#"
        /// form is only validated. Otherwise the text between the first and last "#" is validated
        /// and formatted, and a trailing day offset such as "#d#+5" is applied. paramValue is
        /// rewritten only in that offset case. Returns whether the date was valid.
        /// </summary>
        public static bool ValidateAndProcessDates(ref string paramValue)
        {
            bool flag = false;
            if (paramValue.TrimEnd().EndsWith("#"))
            {
                // Strips the first and last characters of the trimmed value, the two "#" markers,
                // before testing the inner text.
                flag = ZalriRix.DateUtilities.MBDate.MbIsDate(paramValue.Trim().Substring(1, paramValue.Trim().Length - 2));
            }
            else
            {
                // num points just past the first "#"; without any "#" it is 0. num1 must lie
                // beyond num, so the value needs two markers with at least one character between
                // them.
                int num = paramValue.IndexOf("#") + 1;
                int num1 = paramValue.LastIndexOf("#");
                if (num1 > num)
                {
                    string str = null;
                    if (ZalriRix.DateUtilities.MBDate.ValidateAndFormat(paramValue.Substring(num, num1 - num), out str))
                    {
                        // Any "+" or "-" anywhere in the value sends the text after the closing
                        // "#" to DoMath as the day offset.
                        if (paramValue.Contains("+") || paramValue.Contains("-"))
                        {
                            paramValue = MiddleMan.DoMath(str, paramValue.Substring(num1 + 1).Trim());
                        }
                        flag = true;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// int.Parse throws FormatException for text that is not a signed integer. For example,
        /// "+5" adds five days and "-2" subtracts two. The shifted date is wrapped in "#" markers
        /// again.
        /// </summary>
        private static string DoMath(string date, string math)
        {
            int num = int.Parse(math);
            date = ZalriRix.DateUtilities.MBDate.AddDays(date, num);
            return string.Concat("#", date, "#");
        }

        /// <summary>
        /// Counts the fields as the commas in the list plus one, so "a,b,c" gives 3. An empty list
        /// gives 0 rather than 1.
        /// </summary>
        public static int GetFieldCount(string table, bool excludeIdNum)
        {
            string fieldList = MiddleMan.GetFieldList(table, excludeIdNum);
            int num = 0;
            if (fieldList.Length > 0)
            {
                num = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(fieldList, ",") + 1;
            }
            return num;
        }

        /// <summary>
        /// Builds a comma-separated "table.column" list in GetColumnsInfo order. It leaves out memo
        /// columns, the named bookkeeping and colour columns, and encrypted columns. For EMPLOY
        /// (the table name is compared without regard to case), only the whitelisted columns are
        /// kept.
        /// </summary>
        public static string GetFieldListForLookup(string table)
        {
            List<ColumnInfo> list = DataDefs.GetColumnsInfo(table, false).Values.ToList<ColumnInfo>();
            string str = string.Empty;
            string str1 = string.Empty;
            int count = list.Count;
            List<string> strs = new List<string>();
            // The whitelist of columns allowed in an EMPLOY lookup, compared in lowercase.
            if (table.ToUpper() == "EMPLOY")
            {
                strs.Add("recnum");
                strs.Add("lstnme");
                strs.Add("fstnme");
                strs.Add("midini");
                strs.Add("status");
                strs.Add("ctynme");
                strs.Add("state_");
                strs.Add("zipcde");
                strs.Add("ncknme");
            }
            for (int i = 0; i < count; i++)
            {
                if (!list[i].IsMemoField)
                {
                    string lower = list[i].Name.ToLower();
                    if (lower == "_idnum" || lower == "_idref" || lower == "upddte" || lower == "updusr" || lower == "color_" || lower == "geoclr" || lower == "tskclr" || lower == "typclr" || lower == "insdte" || lower == "insusr" || lower == "inactv")
                    {
                        continue;
                    }
                    // Encrypted columns are left out of lookup lists, while GetUDFFieldList keeps
                    // them.
                    if (!list[i].IsEncryptedColumn)
                    {
                        bool flag = false;
                        if (table.ToUpper() != "EMPLOY")
                        {
                            flag = true;
                        }
                        else if (strs.Contains(list[i].Name.ToLower()))
                        {
                            flag = true;
                        }
                        else
                        {
                            flag = false;
                        }
                        if (flag)
                        {
                            // The separator starts empty and becomes a comma after the first
                            // field, so the list never starts with a comma.
                            str = string.Concat(str, str1, table, ".", list[i].Name);
                            str1 = ",";
                        }
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Like GetFieldListForLookup, but with a shorter exclusion list, no per-table whitelist,
        /// and encrypted columns included.
        /// </summary>
        public static string GetUDFFieldList(string table)
        {
            List<ColumnInfo> list = DataDefs.GetColumnsInfo(table, false).Values.ToList<ColumnInfo>();
            string str = string.Empty;
            string str1 = string.Empty;
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                if (!list[i].IsMemoField)
                {
                    string lower = list[i].Name.ToLower();
                    if (lower == "_idnum" || lower == "insdte" || lower == "insusr" || lower == "upddte" || lower == "updusr")
                    {
                        continue;
                    }
                    str = string.Concat(str, str1, table, ".", list[i].Name);
                    str1 = ",";
                }
            }
            return str;
        }

        /// <summary>
        /// Reorders a comma-separated list by the FldNum that Dbs_Get_Prp_New returns for each
        /// entry; that call may also rewrite the entry name itself. A name that appears twice makes
        /// SortedDictionary.Add throw ArgumentException. Entries with equal FldNum stay in the
        /// dictionary's key order, because OrderBy is stable.
        /// </summary>
        public static string GetUDFFieldListByDisplayOrder(string fieldList)
        {
            string str = string.Empty;
            SortedDictionary<string, int> strs = new SortedDictionary<string, int>();
            MiddleMan.FldPrp fldPrp = default(MiddleMan.FldPrp);
            while (fieldList.Length > 0)
            {
                string str1 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref fieldList, ",");
                MiddleMan.Dbs_Get_Prp_New(ref str1, ref fldPrp);
                strs.Add(str1, fldPrp.FldNum);
            }
            string empty = string.Empty;
            foreach (KeyValuePair<string, int> keyValuePair in 
                from value in strs
                orderby value.Value
                select value)
            {
                str = string.Concat(new string[] { str, empty, keyValuePair.Key });
                empty = ",";
            }
            return str;
        }

        /// <summary>
        /// Convenience overloads discard the not-upgraded list and use the cached enumeration
        /// unless skipCompanyCache is given.
        /// </summary>
        public static List<string> GetCompanyDatabases(Server server, bool onlyProductEdition, int productEdition, bool isArchiveOnly, bool latestUpdgradeOnly)
        {
            List<string> strs = [];
            return MiddleMan.GetCompanyDatabases(server, onlyProductEdition, productEdition, isArchiveOnly, latestUpdgradeOnly, out strs, false);
        }

        public static List<string> GetCompanyDatabases(Server server, bool onlyProductEdition, int productEdition, bool isArchiveOnly, bool latestUpdgradeOnly, bool skipCompanyCache)
        {
            List<string> strs = [];
            return MiddleMan.GetCompanyDatabases(server, onlyProductEdition, productEdition, isArchiveOnly, latestUpdgradeOnly, out strs, skipCompanyCache);
        }

        public static List<string> GetCompanyDatabases(Server server, bool onlyProductEdition, int productEdition, bool isArchiveOnly, bool latestUpdgradeOnly, out List<string> companiesNotUpgraded)
        {
            return MiddleMan.GetCompanyDatabases(server, onlyProductEdition, productEdition, isArchiveOnly, latestUpdgradeOnly, out companiesNotUpgraded, false);
        }

        /// <summary>
        ///     Enumerates the company database names present on the given database server.  The names
        ///     are then filtered depending on what was passed.
        /// </summary>
        /// <param name="server">The database server to enumerate.</param>
        /// <param name="onlyProductEdition">
        ///     If true, only (archived or active) databases with the same Contractor edition as the given
        ///     will be returned
        /// </param>
        /// <param name="productEdition">
        ///     The edition of Contractor to enumerate company databases for (ignored if onlyProductEdition=false)
        /// </param>
        /// <param name="isArchiveOnly">True to retrieve only archived Contractor databases</param>
        /// <param name="latestUpdgradeOnly">Set this value to true to return only the databases upgraded with the latest Contractor version</param>
        /// <param name="skipCompanyCache">Whether or not to skip the cache when enumerating Contractor databases</param>
        /// <param name="companiesNotUpgraded">The list of name of the databases that are not at the latest state</param>
        /// <returns>A collection of database names that meet the above filtering criteria</returns>
        public static List<string> GetCompanyDatabases(Server server, bool onlyProductEdition, int productEdition, bool isArchiveOnly, bool latestUpdgradeOnly, out List<string> companiesNotUpgraded, bool skipCompanyCache)
        {
            // Gathers candidate databases, using the cache unless skipCompanyCache is set.
            List<DatabaseInfo> databaseInfos = server.EnumerateValidRalviZoDatabases(skipCompanyCache, 10);
            // Each database version is compared with this required version to decide "latest
            // upgrade".
            NorveTor.SQL.Database.Version requiredDatabaseVersion = NorveTor.Database.Database_Extensions.GetRequiredDatabaseVersion();
            List<string> strs = [];
            companiesNotUpgraded = [];
            foreach (DatabaseInfo databaseInfo in databaseInfos)
            {
                // With an edition filter, the edition must match. isArchiveOnly then keeps only
                // archives; without it, archived and active databases are both kept.
                if (onlyProductEdition)
                {
                    if ((int)databaseInfo.Edition != productEdition)
                    {
                        continue;
                    }
                    if (isArchiveOnly)
                    {
                        if (!databaseInfo.IsArchive)
                        {
                            continue;
                        }
                        // Keeps only databases at the required version; older ones are dropped and
                        // not reported.
                        if (latestUpdgradeOnly)
                        {
                            if (!(databaseInfo.Version == requiredDatabaseVersion))
                            {
                                continue;
                            }
                            strs.Add(databaseInfo.DatabaseName);
                        }
                        else
                        {
                            // Keeps every matching database but also lists the outdated ones in
                            // companiesNotUpgraded.
                            strs.Add(databaseInfo.DatabaseName);
                            if (databaseInfo.Version != requiredDatabaseVersion)
                            {
                                companiesNotUpgraded.Add(databaseInfo.DatabaseName);
                            }
                        }
                    }
                    else if (latestUpdgradeOnly)
                    {
                        if (!(databaseInfo.Version == requiredDatabaseVersion))
                        {
                            continue;
                        }
                        strs.Add(databaseInfo.DatabaseName);
                    }
                    else
                    {
                        strs.Add(databaseInfo.DatabaseName);
                        if (databaseInfo.Version != requiredDatabaseVersion)
                        {
                            companiesNotUpgraded.Add(databaseInfo.DatabaseName);
                        }
                    }
                }
                else if (isArchiveOnly)
                {
                    // Without an edition filter, version is ignored and companiesNotUpgraded stays
                    // empty. Here only archives are kept.
                    if (!databaseInfo.IsArchive)
                    {
                        continue;
                    }
                    strs.Add(databaseInfo.DatabaseName);
                }
                else
                {
                    // Without an edition filter and without isArchiveOnly, only non-archived
                    // databases are returned.
                    if (databaseInfo.IsArchive)
                    {
                        continue;
                    }
                    strs.Add(databaseInfo.DatabaseName);
                }
            }
            return strs;
        }

        /// <summary>
        ///     Enumerates the company databases present on the given database server that are at the given version.  They
        ///     are then filtered depending on what was passed.
        /// </summary>
        /// <param name="server">The database server to enumerate.</param>
        /// <param name="onlyProductEdition">
        ///     If true, only (archived or active) databases with the same Contractor edition as the given will be returned
        /// </param>
        /// <param name="productEdition">
        ///     The edition of Contractor to enumerate company databases for (ignored if onlyProductEdition=false)
        /// </param>
        /// <param name="isArchiveOnly">True to retrieve only archived Contractor databases (ignored if onlyProductEdition=false)</param>
        /// <param name="version">Target database version.</param>
        /// <returns>A collection of databases that meet the above filtering criteria</returns>
        public static List<DatabaseInfo> GetCompanyDatabases(Server server, bool onlyProductEdition, int productEdition, bool isArchiveOnly, NorveTor.SQL.Database.Version version)
        {
            // Returns DatabaseInfo objects rather than names. The version must equal the given one
            // exactly. isArchiveOnly applies only together with onlyProductEdition; otherwise
            // archived and active databases are both returned.
            List<DatabaseInfo> databaseInfos = server.EnumerateValidRalviZoDatabases(10);
            List<DatabaseInfo> databaseInfos1 = [];
            foreach (DatabaseInfo databaseInfo in databaseInfos)
            {
                if (!(databaseInfo.Version == version))
                {
                    continue;
                }
                if (onlyProductEdition)
                {
                    if ((int)databaseInfo.Edition != productEdition)
                    {
                        continue;
                    }
                    if (isArchiveOnly)
                    {
                        if (!databaseInfo.IsArchive)
                        {
                            continue;
                        }
                        databaseInfos1.Add(databaseInfo);
                    }
                    else
                    {
                        databaseInfos1.Add(databaseInfo);
                    }
                }
                else
                {
                    databaseInfos1.Add(databaseInfo);
                }
            }
            return databaseInfos1;
        }

        /// <summary>
        /// Looks up the share once per server DataSource and then serves it from the cache.
        /// GetProductShare runs inside the lock, so concurrent callers for any server wait while
        /// one lookup is in progress.
        /// </summary>
        public static string GetProductShareName(Server server)
        {
            string productShare = null;
            lock (MiddleMan.productShareNameCache)
            {
                string dataSource = server.DataSource;
                if (!MiddleMan.productShareNameCache.TryGetValue(dataSource, out productShare))
                {
                    productShare = server.GetProductShare();
                    MiddleMan.productShareNameCache.Add(dataSource, productShare);
                }
            }
            return productShare;
        }

        public static string GetCompanyShareName(Server server, string databaseName)
        {
            return NorveTor.Database.Database_Extensions.GetCompanyUNCShare(server, databaseName);
        }

        /// <summary>
        /// fields and values are parallel tab-delimited lists; field names are lowercased and
        /// values are kept as given. For example, "name\tcity" with "A\tB" gives (name, A) and
        /// (city, B). The search pair becomes a criterion only when both parts are non-empty.
        /// </summary>
        public static bool IsUpdatedField(Transaction transaction, string table, string fields, string values, string searchValue, string searchField, bool skipRecordingToAuditTable = false)
        {
            List<RecordDataInfo> recordDataInfos = [];
            while (fields.Length > 0)
            {
                string lower = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref fields, "\t").ToLower();
                string str1 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref values, "\t");
                recordDataInfos.Add(new RecordDataInfo(lower, str1));
            }
            Dictionary<string, string> strs = new Dictionary<string, string>();
            if (searchField.Length > 0 && searchValue.Length > 0)
            {
                strs.Add(searchField.ToLower(), searchValue);
            }
            return MiddleMan.IsUpdatedField(transaction, table.ToLower(), recordDataInfos, strs, skipRecordingToAuditTable);
        }

        public static bool IsUpdatedField(Transaction transaction, string table, string fields, string values, Dictionary<string, string> searchCriteria, bool skipRecordingToAuditTable = false)
        {
            List<RecordDataInfo> recordDataInfos = [];
            while (fields.Length > 0)
            {
                string lower = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref fields, "\t").ToLower();
                string str1 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref values, "\t");
                recordDataInfos.Add(new RecordDataInfo(lower, str1));
            }
            return MiddleMan.IsUpdatedField(transaction, table.ToLower(), recordDataInfos, searchCriteria, skipRecordingToAuditTable);
        }

        /// <summary>
        /// Converts the record data to ColumnInfo through PopulateColumns, then builds SET and
        /// WHERE text on one command, so both sets of parameters share it. Returns true when
        /// Core.Update reports a positive count. With skipRecordingToAuditTable, the dbo table's
        /// audit trigger is disabled around the update.
        /// </summary>
        public static bool IsUpdatedField(Transaction transaction, string table, List<RecordDataInfo> recData, Dictionary<string, string> searchCriteria, bool skipRecordingToAuditTable = false)
        {
            string empty;
            bool flag;
            int num = 0;
            string empty1 = string.Empty;
            List<ColumnInfo> columnInfos = MiddleMan.PopulateColumns(transaction, table, recData, empty1, out flag, out empty);
            if (skipRecordingToAuditTable)
            {
                transaction.Connection.Database.DisableAuditTrigger(transaction, "dbo", table);
            }
            using (Command command = transaction.CreateCommand())
            {
                string str = MiddleMan.BuildUpdateCommand(command, table, columnInfos);
                str = string.Concat(str, MiddleMan.BuildWhereClauseForUpdate(command, table, searchCriteria));
                num = Core.Update(command, str);
            }
            if (skipRecordingToAuditTable)
            {
                transaction.Connection.Database.EnableAuditTrigger(transaction, "dbo", table);
            }
            return num > 0;
        }

        /// <summary>
        /// Snapshot variant of IsUpdatedField with the same tab-delimited parsing; it adds an
        /// optional payroll-year filter and never touches the audit trigger.
        /// </summary>
        public static bool IsUpdatedField_ForSnapShot(Transaction transaction, string table, string fields, string values, string searchValue, string searchField, int year = 0)
        {
            List<RecordDataInfo> recordDataInfos = [];
            while (fields.Length > 0)
            {
                string lower = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref fields, "\t").ToLower();
                string str1 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref values, "\t");
                recordDataInfos.Add(new RecordDataInfo(lower, str1));
            }
            Dictionary<string, string> strs = new Dictionary<string, string>();
            if (searchField.Length > 0 && searchValue.Length > 0)
            {
                strs.Add(searchField.ToLower(), searchValue);
            }
            return MiddleMan.IsUpdatedField_ForSnapShot(transaction, table.ToLower(), recordDataInfos, strs, year);
        }

        public static bool IsUpdatedField_ForSnapShot(Transaction transaction, string table, string fields, string values, Dictionary<string, string> searchCriteria, int year = 0)
        {
            List<RecordDataInfo> recordDataInfos = [];
            while (fields.Length > 0)
            {
                string lower = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref fields, "\t").ToLower();
                string str1 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref values, "\t");
                recordDataInfos.Add(new RecordDataInfo(lower, str1));
            }
            return MiddleMan.IsUpdatedField_ForSnapShot(transaction, table.ToLower(), recordDataInfos, searchCriteria, year);
        }

        public static bool IsUpdatedField_ForSnapShot(Transaction transaction, string table, List<RecordDataInfo> recData, Dictionary<string, string> searchCriteria, int year = 0)
        {
            string empty;
            bool flag;
            int num = 0;
            string empty1 = string.Empty;
            List<ColumnInfo> columnInfos = MiddleMan.PopulateColumns(transaction, table, recData, empty1, out flag, out empty);
            using (Command command = transaction.CreateCommand())
            {
                string str = MiddleMan.BuildUpdateCommand_ForSnapShot(command, table, columnInfos);
                str = string.Concat(str, MiddleMan.BuildWhereClauseForUpdate(command, table, searchCriteria));
                if (year > 0)
                {
                    // Chooses " WHERE" or " AND" by whether criteria exist, so the year filter
                    // joins a where clause built from non-empty criteria. For example, year 3 with
                    // one criterion appends " AND (payrollyear = 3)".
                    str = (searchCriteria.Count <= 0 ? string.Concat(str, " WHERE (payrollyear = ", year.ToString(), ")") : string.Concat(str, " AND (payrollyear = ", year.ToString(), ")"));
                }
                num = Core.Update(command, str);
            }
            return num > 0;
        }

        private static void BuildUpdateCommand(string updateCommand, List<ColumnInfo> columns, ref SqlCommand command)
        {
            foreach (ColumnInfo column in columns)
            {
                string str = updateCommand;
                string name = column.Name;
                string str1 = column.Name;
                updateCommand = string.Concat(new object[] { str, name, " = @", str1, ", " });
                MiddleMan.BuildCommandParameter(column, ref command, column.Name, column.DataValue);
            }
            command.CommandText = updateCommand.Substring(0, updateCommand.Length - 2);
        }

        private static List<string> GetColumnNames(string table)
        {
            List<string> strs = [];
            return strs;
        }

        /// <summary>
        /// Returns the index where the value part of a search clause starts. A LIKE position from
        /// Find_Like_SearchIfExists is used first. Next, a " '" marks a quoted string
        /// (isStringMatch is set), and QueryParseError is thrown when the quote positions disagree.
        /// Otherwise the result is one past the last character found from MiddleMan.symbols.
        /// </summary>
        public static int GetParameterValueStartPostiion(string searchClause, out bool isStringMatch)
        {
            isStringMatch = false;
            int num = MiddleMan.Find_Like_SearchIfExists(searchClause);
            if (num == -1)
            {
                int lastIndex = searchClause.LastIndexOf(" '");
                if (lastIndex <= -1)
                {
                    num = searchClause.LastIndexOfAny(MiddleMan.symbols) + 1;
                }
                else
                {
                    num = searchClause.LastIndexOf(" '", lastIndex - 1);
                    if (num == -1)
                    {
                        if (searchClause.LastIndexOf("'", lastIndex - 1) != searchClause.IndexOf("'"))
                        {
                            throw new QueryParseError();
                        }
                        num = searchClause.IndexOf("'");
                    }
                    isStringMatch = true;
                }
            }
            return num;
        }

        /// <summary>
        /// Detects a LIKE search only when " like " (any case) comes before "'%", which comes
        /// before "%'". Returns the index just past " like ". For "name like '%ab%'", " like " is
        /// at 4, so the result is 10, the opening quote.
        /// </summary>
        private static int Find_Like_SearchIfExists(string searchClause)
        {
            int num = searchClause.ToLower().IndexOf(" like ");
            int num1 = searchClause.IndexOf("'%");
            int num2 = searchClause.IndexOf("%'");
            if (num >= num1 || num1 >= num2)
            {
                return -1;
            }
            return num + 6;
        }

        public static string BuildWhereClause(string table, Dictionary<string, string> searchCriteria, ref SqlCommand command)
        {
            string str = string.Empty;
            List<string> strs = [];
            foreach (KeyValuePair<string, string> searchCriterium in searchCriteria)
            {
                strs.Add(searchCriterium.Key);
            }
            if (strs.Count > 0)
            {
                Dictionary<string, ColumnInfo> columnsInfo = DataDefs.GetColumnsInfo(table, false, strs);
                string str1 = " where ";
                int num = 0;
                foreach (KeyValuePair<string, string> searchCriterium1 in searchCriteria)
                {
                    ColumnInfo columnInfo = null;
                    if (!columnsInfo.TryGetValue(searchCriterium1.Key, out columnInfo))
                    {
                        throw new Exception(string.Concat("Internal Error: An error occurred while creating the where clause of a query. The column name ", searchCriterium1.Key.ToLower(), " does not exist in the table name ", table, ". Report this error to Customer Support."));
                    }
                    num++;
                    object name = str;
                    string str2 = str1;
                    string name1 = columnInfo.Name;
                    string name2 = columnInfo.Name;
                    int num1 = num;
                    str = string.Concat(new object[] { name, str2, name1, " = @", name2, num1.ToString() });
                    str1 = " and ";
                    MiddleMan.BuildCommandParameter(columnInfo, ref command, string.Concat(columnInfo.Name, num.ToString()), searchCriterium1.Value);
                }
            }
            return str;
        }

        /// <summary>
        /// Ordinal comparison, so the field must match the identity column name's case exactly.
        /// </summary>
        public static bool IsIdentityField(string tableName, string field)
        {
            return DataDefs.GetIdentityFieldName(tableName) == field;
        }

        /// <summary>
        /// Converts a string value into a parameter typed by the column's SqlDbType. Nullable
        /// numeric columns treat both an empty string and zero as null. Non-nullable integer
        /// columns cast the decimal from Str_Num_Val, which truncates toward zero (12.7 becomes 12)
        /// and throws OverflowException when out of range.
        /// </summary>
        private static void BuildCommandParameter(ColumnInfo ci, ref SqlCommand command, string paramName, string value)
        {
            switch (ci.DataType)
            {
                case SqlDbType.BigInt:
                {
                    if (ci.IsNullable && (string.IsNullOrEmpty(value) || ZalriRix.StringUtilities.MBString.Str_Num_Val(value) == decimal.Zero))
                    {
                        value = null;
                        SqlParameterCollectionExtensions.AddWithValue(command.Parameters, string.Concat("@", paramName), value, null);
                        break;
                    }
                    else
                    {
                        command.Parameters.AddWithValue(string.Concat("@", paramName), (long)ZalriRix.StringUtilities.MBString.Str_Num_Val(value));
                        break;
                    }
                }
                // No parameter is added for these types, for Binary, or for any type not listed.
                case SqlDbType.Bit:
                case SqlDbType.Char:
                case SqlDbType.DateTime:
                case SqlDbType.Float:
                case SqlDbType.Image:
                case SqlDbType.Money:
                case SqlDbType.NText:
                case SqlDbType.Real:
                case SqlDbType.SmallDateTime:
                case SqlDbType.SmallMoney:
                case SqlDbType.Text:
                case SqlDbType.Timestamp:
                case SqlDbType.VarBinary:
                case SqlDbType.VarChar:
                case SqlDbType.Variant:
                {
                    break;
                }
                case SqlDbType.Binary:
                {
                    break;
                }
                // For a nullable column an empty value becomes null; anything else, including
                // empty text for a non-nullable column, goes through MBDate.Parse.
                case SqlDbType.Date:
                {
                    if (ci.IsNullable && string.IsNullOrEmpty(value))
                    {
                        value = null;
                        SqlParameterCollectionExtensions.AddWithValue(command.Parameters, string.Concat("@", paramName), value, null);
                        break;
                    }
                    else
                    {
                        command.Parameters.AddWithValue(string.Concat("@", paramName), ZalriRix.DateUtilities.MBDate.Parse(value));
                        break;
                    }
                }
                // Unlike the integer cases, the decimal is kept without a cast, so the scale is
                // preserved.
                case SqlDbType.Decimal:
                {
                    if (ci.IsNullable && (string.IsNullOrEmpty(value) || ZalriRix.StringUtilities.MBString.Str_Num_Val(value) == decimal.Zero))
                    {
                        value = null;
                        SqlParameterCollectionExtensions.AddWithValue(command.Parameters, string.Concat("@", paramName), value, null);
                        break;
                    }
                    else
                    {
                        command.Parameters.AddWithValue(string.Concat("@", paramName), ZalriRix.StringUtilities.MBString.Str_Num_Val(value));
                        break;
                    }
                }
                case SqlDbType.Int:
                case SqlDbType.SmallInt:
                case SqlDbType.TinyInt:
                {
                    if (ci.IsNullable && (string.IsNullOrEmpty(value) || ZalriRix.StringUtilities.MBString.Str_Num_Val(value) == decimal.Zero))
                    {
                        value = null;
                        SqlParameterCollectionExtensions.AddWithValue(command.Parameters, string.Concat("@", paramName), value, null);
                        break;
                    }
                    else
                    {
                        command.Parameters.AddWithValue(string.Concat("@", paramName), (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(value));
                        break;
                    }
                }
                case SqlDbType.NChar:
                case SqlDbType.NVarChar:
                case SqlDbType.UniqueIdentifier:
                {
                    if (ci.IsNullable && string.IsNullOrEmpty(value))
                    {
                        value = null;
                        SqlParameterCollectionExtensions.AddWithValue(command.Parameters, string.Concat("@", paramName), value, null);
                        break;
                    }
                    else
                    {
                        // Memo text is reformatted by Str_Fmt_Mem before the trim.
                        if (ci.IsMemoField)
                        {
                            ZalriRix.StringUtilities.MBString.Str_Fmt_Mem(ref value);
                        }
                        if (ci.IsYesNoField)
                        {
                            // Yes/no values become "Y" when they start with "y" in any case and
                            // "N" otherwise, so "yes" gives "Y" and "no", "x" or "" give "N".
                            value = (value.Length <= 0 || !value.ToUpper().StartsWith("Y") ? "N" : "Y");
                        }
                        value = value.Trim();
                        // Trims and then truncates to the column length unless the column is
                        // encrypted or its length is not positive, so nvarchar(max) memo values
                        // are never cut. For example, "abcdefgh" in a length-6 column becomes
                        // "abcdef".
                        if (ci.CharacterMaxLength > 0 && !ci.IsEncryptedColumn && value.Length > ci.CharacterMaxLength)
                        {
                            value = value.Substring(0, Math.Min(ci.CharacterMaxLength, value.Length));
                        }
                        command.Parameters.AddWithValue(string.Concat("@", paramName), value);
                        break;
                    }
                }
                case SqlDbType.Time:
                {
                    if (ci.IsNullable && string.IsNullOrEmpty(value))
                    {
                        value = null;
                        SqlParameterCollectionExtensions.AddWithValue(command.Parameters, string.Concat("@", paramName), value, null);
                        break;
                    }
                    else
                    {
                        // Non-empty text, or empty text for a non-nullable column, is converted
                        // with MBDate.GetTimeFromString.
                        command.Parameters.AddWithValue(string.Concat("@", paramName), ZalriRix.DateUtilities.MBDate.GetTimeFromString(value));
                        break;
                    }
                }
                default:
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Raises a numeric value by one until it is in neither list, rendering the decimal back as
        /// text. Each raised candidate that already has a reservation is added to existingValues,
        /// so the next pass skips past it; the caller's list is changed. The starting value is not
        /// checked against reservations. For example, with existing "5" and "6", input "5" becomes
        /// "7" if "7" is not reserved.
        /// </summary>
        public static string ValidateOrCreateUniqueFieldValue(Transaction transaction, string result, List<string> existingValues, List<string> secondaryTableExistingValues, string tableDotField)
        {
            bool flag = false;
            while (!flag)
            {
                if (existingValues.Contains(result) || secondaryTableExistingValues.Contains(result))
                {
                    result = string.Concat(decimal.One + ZalriRix.StringUtilities.MBString.Str_Num_Val(result));
                    if (ReservationHost<string>.ReservationExists(transaction, result, tableDotField))
                    {
                        existingValues.Add(result);
                    }
                }
                else
                {
                    flag = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads one record by a single field and value and returns the table's column info with
        /// DataValue set for each selected field. Returns null when no row is read.
        /// </summary>
        public static Dictionary<string, ColumnInfo> ReadRecordForDisplay(Connection connection, string table, string field, string recordNumber, string fieldList)
        {
            string str = string.Format("select {0} from {1}", new object[] { fieldList, table });
            Dictionary<string, string> searchCriteria = new Dictionary<string, string>();
            searchCriteria.Add(field.ToLower(), recordNumber);
            string empty = string.Empty;
            string str1 = fieldList;
            // Any "." means the list is taken as already qualified; otherwise each name is
            // prefixed with "table." for Core.Read.
            if (!str1.Contains<char>('.'))
            {
                StringBuilder stringBuilder = new StringBuilder();
                while (str1.Length > 0)
                {
                    string str2 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref str1, ",");
                    stringBuilder.Append(string.Concat(table, ".", str2));
                    if (str1.Length > 0)
                    {
                        stringBuilder.Append(",");
                    }
                }
                empty = stringBuilder.ToString();
            }
            else
            {
                empty = str1;
            }
            RowData rowDatum = null;
            // The read runs in its own transaction, which is committed after Core.Read returns.
            using (Transaction transaction = connection.BeginTransaction())
            {
                using (Command command = transaction.CreateCommand())
                {
                    str = string.Concat(str, MiddleMan.BuildWhereClauseForUpdate(command, table.ToLower(), searchCriteria));
                    rowDatum = Core.Read(command, str, empty);
                    transaction.Commit();
                }
            }
            Dictionary<string, ColumnInfo> strs = null;
            if (rowDatum != null)
            {
                strs = DataDefs.GetColumnsInfo(table, false);
                // Names are looked up exactly as split from the raw fieldList, so a space after a
                // comma prevents a match and leaves that column's DataValue unset.
                string[] strArrays = fieldList.Split(new char[] { ',' });
                string[] strArrays1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(rowDatum.GetFieldData()[0]);
                for (int i = 0; i < strArrays.Length; i++)
                {
                    ColumnInfo columnInfo = null;
                    if (strs.TryGetValue(strArrays[i], out columnInfo))
                    {
                        // Field i takes row element i + 1, so element 0 of the converted row is
                        // never mapped to a column.
                        columnInfo.DataValue = strArrays1[i + 1];
                    }
                }
            }
            return strs;
        }
    }
}
