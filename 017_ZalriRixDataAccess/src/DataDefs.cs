/*
 * Answers schema questions about the application's tables: column properties, identity,
 * natural-key, description and displayed key fields, valid table.field names, foreign-key source
 * columns, non-primary index names and child tables. Most answers come from dictionaries held on
 * MiddleMan rather than from the database. Several lookups lower-case the table name before keying
 * MiddleMan's maps, while others, such as GetFieldNameFromOrdinalPosition, GetChildTables and both
 * caches, use the name as passed. Only GetSourceColumnNameForRelation and GetIndexList query the
 * database, the first through a caller's transaction with results cached in a locked static
 * dictionary. GetChildTables is a fixed table of parent-to-child names.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using NorveTor.Database;
using NorveTor.SQL;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.DataAccess
{
    /// <summary>
    /// Every member is static, so the class is used without an instance; its only state is the two
    /// static caches for relation source columns and natural keys.
    /// </summary>
    public class DataDefs
    {
        /// <summary>Service invoice tables: the invoice, its lines and its schedule.</summary>
        public static class Srvinv { public const string Table = "srvinv"; }
        /// <summary>
        /// srvlin and srvsch are also among the children that GetChildTables returns for srvinv.
        /// </summary>
        public static class Srvlin { public const string Table = "srvlin"; }
        public static class Srvsch { public const string Table = "srvsch"; }

        /// <summary>
        /// Maps "source¦destination¦destinationColumn" to the source column found by
        /// GetSourceColumnNameForRelation; it is read and written only inside a lock on itself, and
        /// only successful lookups are stored.
        /// </summary>
        static SortedDictionary<string, string> sourceColumnNameForRelation_Cache = new SortedDictionary<string, string>();

        /// <summary>
        /// Same lookup as the one-argument overload: MiddleMan.identityFields under the lower-cased
        /// table name, or an empty string when the table has no entry.
        /// </summary>
        public static string GetIdentityFieldName(NorveTor.SQL.Transaction transaction, string tableName)
        {
            string ident = string.Empty;

            if (MiddleMan.identityFields.ContainsKey(tableName.ToLower())) { ident = MiddleMan.identityFields[tableName.ToLower()]; }

            return ident;
        }

        /// <summary>
        /// Builds ColumnInfo objects keyed by the column name as stored in MiddleMan's static
        /// metadata, copying each property across. An empty fieldList takes every column from
        /// columnProps_ByTableName, and a table with no entry there yields an empty dictionary
        /// rather than an error. A non-empty list is resolved one name at a time through
        /// columnProps and throws on the first unknown name. A name repeated in fieldList makes
        /// Dictionary.Add throw, because the same key is added twice.
        /// </summary>
        public static Dictionary<string, ColumnInfo> GetColumnsInfo(string tableName, bool isSaving, List<string> fieldList)
        {
            Dictionary<string, ColumnInfo> columnInfo = new Dictionary<string, ColumnInfo>();

            //empty fieldList => every column.

            if (fieldList.Count == 0)
            {
                List<StaticColumnInfo> tableColumnInfoList;

                var haveList = MiddleMan.columnProps_ByTableName.TryGetValue(tableName.ToLower(), out tableColumnInfoList);

                if (haveList)
                {
                    foreach (StaticColumnInfo column in tableColumnInfoList)
                    {
                        ColumnInfo newColumn = new ColumnInfo();
                        
                        newColumn.Name = column.ColumnName;
                        newColumn.DataType = column.DataType;
                        newColumn.OrdinalPosition = column.OrdinalPosition;
                        newColumn.IsNullable = column.IsNullable;
                        newColumn.IsMemoField = column.IsMemoField;
                        newColumn.IsYesNoField = column.IsYesNoField;
                        newColumn.CharacterMaxLength = column.CharacterMaxLength;
                        // A column counts as encrypted if it is always encrypted, or if it is
                        // encryptable and MiddleMan.GetEncryption() reports encryption on;
                        // short-circuiting means GetEncryption is called only for encryptable
                        // columns that are not always encrypted.
                        newColumn.IsEncryptedColumn = column.IsAlwaysEncrypted || (column.IsEncryptable && MiddleMan.GetEncryption());
                        
                        columnInfo.Add(newColumn.Name, newColumn);
                    }
                }
            }
            else
            {
                foreach (string column in fieldList)
                {
                    StaticColumnInfo colInfo;

                    // Per-column lookups use the composite key "table.column" in lower case, so
                    // table ACRINV with column InvNum looks up "acrinv.invnum".
                    var haveIt = MiddleMan.columnProps.TryGetValue(tableName.ToLower() + "." + column.ToLower(), out colInfo);

                    if (haveIt)
                    {
                        ColumnInfo newColumn = new ColumnInfo();
                        newColumn.Name = colInfo.ColumnName;
                        newColumn.DataType = colInfo.DataType;
                        newColumn.OrdinalPosition = colInfo.OrdinalPosition;
                        newColumn.IsNullable = colInfo.IsNullable;
                        newColumn.IsMemoField = colInfo.IsMemoField;
                        newColumn.IsYesNoField = colInfo.IsYesNoField;
                        newColumn.CharacterMaxLength = colInfo.CharacterMaxLength;
                        newColumn.IsEncryptedColumn = colInfo.IsAlwaysEncrypted || (colInfo.IsEncryptable && MiddleMan.GetEncryption());
            
                        columnInfo.Add(newColumn.Name, newColumn);
                    }
                    else
                    {
                        // An unknown column aborts the whole call, and nothing collected so far is
                        // returned; the message names both identifiers in lower case.
                        Exception ex = new Exception("Internal Error: An error occurred while gathering column properties of a query. The column name " + column.ToLower() + " does not exist in the table name " + tableName.ToLower() + ". Report this error to Customer Support.");
                        throw ex;
                    }
                }
            }

            return columnInfo;
        }

        /// <summary>
        /// Returns every column of the table by sending an empty list down the all-columns path of
        /// the three-argument overload.
        /// </summary>
        public static Dictionary<string, ColumnInfo> GetColumnsInfo(string tableName, bool isSaving) { return GetColumnsInfo(tableName, isSaving, new List<string>()); }

        /// <summary>
        /// Same check with any mscfld reference rejected.
        /// </summary>
        public static bool IsValidField(string tableDotField)
        {
            return IsValidField(tableDotField, false);
        }

        /// <summary>
        /// Accepts only names of exactly 13 characters with a dot at index 6, that is a
        /// six-character table, a dot and a six-character field such as "acrinv.invnum". The length
        /// test runs first, so Substring(6, 1) never reads past the end. Any mscfld name is
        /// answered by isMscfldTableValid alone, without consulting metadata; every other name must
        /// exist, lower-cased, as a key of MiddleMan.columnProps.
        /// </summary>
        public static bool IsValidField(string tableDotField, bool isMscfldTableValid)
        {
            if (tableDotField.Length != 13) return false;

            if (tableDotField.Substring(6, 1) != ".") return false;

            if (tableDotField.StartsWith("mscfld.", StringComparison.OrdinalIgnoreCase)) return isMscfldTableValid;

            return MiddleMan.columnProps.ContainsKey(tableDotField.ToLower());
        }

        /// <summary>
        /// Finds the column of sourceTableName that holds a foreign key referencing
        /// destinationColumnName of destinationTableName, by joining SQL Server's sys.foreign_keys,
        /// sys.foreign_key_columns, sys.objects and sys.columns catalog views. When no such key
        /// exists, the method returns null and caches nothing, so the same question queries the
        /// database again on the next call.
        /// </summary>
        public static string GetSourceColumnNameForRelation(NorveTor.SQL.Transaction transaction, string sourceTableName, string destinationTableName, string destinationColumnName)
        {
            // The ¦ separator keeps the three parts apart; names keep their given casing, so the
            // same relation asked with different casing gets separate cache entries.
            var cacheKey = sourceTableName + "¦" + destinationTableName + "¦" + destinationColumnName;

            // The lock covers both the cache check and the query, so concurrent callers wait on
            // each other while one of them reads the catalog.
            lock (sourceColumnNameForRelation_Cache)
            {
                string sourceColumnName;

                // On a miss, sourceColumnName is null at this point, and it stays null if the
                // query finds no row.
                if (!sourceColumnNameForRelation_Cache.TryGetValue(cacheKey, out sourceColumnName))
                {
                    using (var cmd = transaction.CreateCommand())
                    {
                        // The three names go in as command parameters rather than being pasted
                        // into the SQL text.
                        cmd.SetParameter("sourceTableName", sourceTableName);
                        cmd.SetParameter("destinationTableName", destinationTableName);
                        cmd.SetParameter("destinationColumnName", destinationColumnName);

                        using (var reader = cmd.ExecuteQuery(@"
SELECT
    [SourceColumns].[name]
FROM
    sys.foreign_keys
JOIN
    sys.objects [SourceTable] ON [SourceTable].[object_id] = sys.foreign_keys.[parent_object_id]
JOIN
    sys.foreign_key_columns ON sys.foreign_key_columns.constraint_object_id = sys.foreign_keys.object_id
JOIN
    sys.objects [DestinationTable] ON [DestinationTable].[object_id] = sys.foreign_key_columns.referenced_object_id
JOIN
    sys.columns [DestinationColumns] ON [DestinationColumns].column_id = sys.foreign_key_columns.referenced_column_id AND [DestinationColumns].object_id = sys.foreign_key_columns.referenced_object_id
JOIN
    sys.columns [SourceColumns] ON [SourceColumns].column_id = sys.foreign_key_columns.parent_column_id AND [SourceColumns].object_id = sys.foreign_key_columns.parent_object_id
WHERE
    [SourceTable].[name] = @sourceTableName AND [DestinationTable].[name] = @destinationTableName AND [DestinationColumns].[name] = @destinationColumnName
"))
                        {
                            // Only the first row is used, and the query has no ORDER BY; if
                            // several keys reference the same destination column, whichever row
                            // the server returns first wins.
                            if (reader.HasRows && reader.Read())
                            {
                                sourceColumnName = reader.GetString(0);

                                sourceColumnNameForRelation_Cache.Add(cacheKey, sourceColumnName);
                            }
                        }
                    }
                }

                return sourceColumnName;
            }
        }

        /// <summary>
        /// Scans every entry of MiddleMan.fieldProps for a field of the lower-cased table with
        /// NatKey 1, returning an empty string when there is none; if several match, the first in
        /// the dictionary's enumeration order is returned.
        /// </summary>
        public static string GetKeyFieldName(string table)
        {
            var fields = MiddleMan.fieldProps
                .Where(tableFields => tableFields.Value.NatKey == 1 && tableFields.Value.TblNme == table.ToLower())
                .Select(tableFields => new { FldNme = tableFields.Value.FldNme });

            string fieldName = "";

            if (fields != null && fields.Count() > 0)
            {
                fieldName = fields.FirstOrDefault().FldNme;
            }

            return fieldName;
        }

        /// <summary>
        /// Holds the "table.field" natural-key lists built by GetNaturalKeyColumnsForTables. Keys
        /// are table names exactly as callers passed them, only tables with at least one key field
        /// are stored, and access is guarded by a lock on the dictionary.
        /// </summary>
        static Dictionary<string, List<string>> nkCache = new Dictionary<string, List<string>>();

        //Returns NK fields in order. So there might be unused keys.
        //Example:
        //  acrinv
        //  nk1 acrinv.cslnum
        //  nk2 acrinv.invnum

        public static Dictionary<string, List<string>> GetNaturalKeyColumnsForTables(List<string> tables)
        {
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            foreach (string table in tables)
            {
                List<string> key;

                lock (nkCache)
                {
                // Tables without natural keys are never cached, so each request for one rescans
                // fieldProps.
                if (!nkCache.TryGetValue(table, out key))
                {
                    key = new List<string>();

                    // NatKey values need not be contiguous; only their relative order decides the
                    // position in the list.
                    var fields = MiddleMan.fieldProps.Where(tableFields => tableFields.Value.NatKey >= 1 && tableFields.Value.TblNme == table.ToLower()).OrderBy(tableFields => tableFields.Value.NatKey).Select(tableFields => new { FldNme = tableFields.Value.FldNme });

                    foreach (var field in fields)
                    {
                        key.Add(table + "." + field.FldNme);
                    }

                    if (key.Count > 0)
                    {
                        nkCache.Add(table, key);
                    }
                }
                }

                // This tests the list from the cache or from the fresh scan alike, so both paths
                // omit keyless tables.
                if (key.Count > 0)
                {
                    result.Add(table, key);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the field of the lower-cased table flagged RecDsc == 1, or an empty string; with
        /// several flagged fields, the first in enumeration order is returned.
        /// </summary>
        public static string GetDescriptionFieldName(string table)
        {
            var fields = MiddleMan.fieldProps
                .Where(tableFields => tableFields.Value.RecDsc == 1 && tableFields.Value.TblNme == table.ToLower())
                .Select(tableFields => new { FldNme = tableFields.Value.FldNme })
            ;

            string fieldName = "";

            if (fields != null && fields.Count() > 0)
            {
                fieldName = fields.FirstOrDefault().FldNme;
            }

            return fieldName;
        }

        /// <summary>
        /// Chooses the key field to show for a table from its NatKey 1 and 2 fields. A single
        /// candidate is returned whatever its NatKey, and among several, the last one with NatKey 2
        /// wins. A table keyed by cslnum (1) and invnum (2) yields invnum, while a table with only
        /// cslnum (1) yields cslnum. If several candidates exist but none has NatKey 2, the result
        /// is an empty string.
        /// </summary>
        public static string GetDisplayedNaturalKeyFieldName(string table)
        {
            var fields = MiddleMan.fieldProps
                .Where(tableFields => (tableFields.Value.NatKey == 1 || tableFields.Value.NatKey == 2) && tableFields.Value.TblNme == table.ToLower())
                .Select(tableFields => new { FldNme = tableFields.Value.FldNme, NatKey = tableFields.Value.NatKey });

            string fieldName = "";

            if (fields != null && fields.Count() > 0)
            {
                if (fields.Count() == 1)
                {
                    fieldName = fields.FirstOrDefault().FldNme;
                }
                else
                {
                    foreach (var field in fields)
                    {
                        if (field.NatKey == 2)
                        {
                            fieldName = field.FldNme;
                        }
                    }
                }
            }

            return fieldName;
        }

        /// <summary>
        /// Looks up the identity column in MiddleMan.identityFields under the lower-cased table
        /// name; the ContainsKey test avoids a KeyNotFoundException from the indexer, and tables
        /// without an entry give an empty string.
        /// </summary>
        public static string GetIdentityFieldName(string tableName)
        {
            string ident = string.Empty;

            if (MiddleMan.identityFields.ContainsKey(tableName.ToLower())) { ident = MiddleMan.identityFields[tableName.ToLower()]; }

            return ident;
        }

        /// <summary>
        /// Maps a type name such as "varchar" or "VarChar" to SqlDbType through case-insensitive
        /// Enum.Parse; a name that is not an enum member throws ArgumentException.
        /// </summary>
        static System.Data.SqlDbType ConvertType(string typeName)
        {
            return (System.Data.SqlDbType)Enum.Parse(typeof(System.Data.SqlDbType), typeName, true);
        }

        /// <summary>
        /// Reads the table's non-primary-key indexes from sys.indexes, resolving the lower-cased
        /// name through OBJECT_ID, and returns the last six characters of each index name in lower
        /// case. For example, an index named "IX_ACRINV_INVNUM" contributes "invnum". A name that
        /// OBJECT_ID cannot resolve matches no rows and gives an empty list.
        /// </summary>
        public static List<string> GetIndexList(NorveTor.SQL.Connection connection, string table)
        {
            List<string> indexList = new List<string>();

            using (NorveTor.SQL.Command cmd = connection.CreateCommand())
            {
                cmd.SetParameter("table", table.ToLower());

                using (NorveTor.SQL.Reader reader = cmd.ExecuteQuery("SELECT [name] FROM [sys].[indexes] WHERE [object_id] = OBJECT_ID(@table) AND [is_primary_key] = 0"))
                {
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            string indexName = reader.GetString(0);

                            //Last 6 characters are index string.

                            indexList.Add(indexName.Substring(indexName.Length - 6).ToLower());
                        }
                    }
                }
            }

            return indexList;
        }

        /// <summary>
        /// Finds a field name by its field number through MiddleMan.fieldProps_ByTableAndFieldNum,
        /// keyed "table¦position" without lower-casing the table, so ("acrinv", 3) looks up
        /// "acrinv¦3"; an unknown pair gives an empty string.
        /// </summary>
        public static string GetFieldNameFromOrdinalPosition(string table, int ordinalPos)
        {
            string fieldName = string.Empty;

            MiddleMan.FldPrp fieldProps;
            
            var haveIt = MiddleMan.fieldProps_ByTableAndFieldNum.TryGetValue(table + "¦" + ordinalPos.ToString(),out fieldProps);

            if (haveIt)
            {
                fieldName = fieldProps.FldNme;
            }

            return fieldName;
        }

        /// <summary>
        /// Returns the dependent tables of a parent from a fixed, case-sensitive switch, in the
        /// order listed. A table with no case here, or one passed in another casing, gets an empty
        /// list. Each call builds a new list, so callers may change it freely. schlin is both a
        /// child of schedl and a parent with its own children, so walking the results recursively
        /// reaches a second level.
        /// </summary>
        public static List<string> GetChildTables(string tableName)
        {
            List<string> childTables = new List<string>();

            switch (tableName)
            {
                case "acpinv":
                    childTables.Add("apivln");
                    childTables.Add("acppmt");


                    childTables.Add("scdpay");
                    childTables.Add("acpi_u");

                    break;
                case "acrinv":

                    childTables.Add("arivln");

                    childTables.Add("acrpmt");

                    childTables.Add("artxdt");
                    childTables.Add("acri_u");

                    childTables.Add("acrhst");
                    break;
                case "actpay":

                    childTables.Add("vndbal");
                    childTables.Add("vndcnt");
                    childTables.Add("vndcrt");
                    childTables.Add("vndrmt");
                    childTables.Add("vndytd");

                    childTables.Add("actp_u");

                    childTables.Add("vndeml");
                    childTables.Add("vnddoc");

                    break;
                case "actrec":

                    childTables.Add("biditm");
                    childTables.Add("export");

                    childTables.Add("jobcnt");
                    childTables.Add("jobpgp");
                    childTables.Add("jobphs");
                    childTables.Add("prelen");
                    childTables.Add("scdlen");

                    childTables.Add("actr_u");
                    childTables.Add("jobeml");
                    childTables.Add("jobdoc");
                    break;
                case "aiafrm":

                    childTables.Add("aialin");

                    childTables.Add("aiaf_u");
                    break;
                case "assemb":

                    childTables.Add("asmprt");

                    childTables.Add("asse_u");
                    break;
                case "atchmt":

                    childTables.Add("attdtl");
                    break;
                case "budget":
                    childTables.Add("bdglin");
                    childTables.Add("budg_u");

                    break;
                case "coresp":
                    childTables.Add("core_u");
                    break;
                case "cstcmp":
                    childTables.Add("cscpln");
                    break;
                case "employ":
                    childTables.Add("acaemp");
                    childTables.Add("acaind");
                    childTables.Add("alkdom");
                    childTables.Add("empcnt");
                    childTables.Add("emplic");
                    childTables.Add("emppay");
                    childTables.Add("emphre");
                    childTables.Add("empqtd");
                    childTables.Add("empque");
                    childTables.Add("emptrn");
                    childTables.Add("empl_u");
                    break;
                case "eqpmnt":

                    childTables.Add("eqpmln");

                    childTables.Add("eqpm_u");
                    break;
                case "fldrpt":
                    childTables.Add("fdrpeq");
                    childTables.Add("fdrpin");
                    childTables.Add("fdrpln");
                    childTables.Add("fdrpmt");
                    childTables.Add("fdrpor");
                    childTables.Add("fdrpsb");
                    childTables.Add("fdrpun");
                    childTables.Add("fldr_u");

                    break;
                case "hrscmp":
                    childTables.Add("hrcpln");
                    break;
               case "invalc":

                    childTables.Add("invtln");
                    childTables.Add("inva_u");
                    break;
                case "invbal":
                    childTables.Add("invout");

                    break;
                case "lgract":

                    childTables.Add("lgrbal");
                    childTables.Add("crcard");
                    break;
                case "lgrsub":
                    childTables.Add("subbal");
                    break;
                case "lgrtrn":
                    childTables.Add("lgtnln");
                    childTables.Add("elcrcp");
                    break;
                case "lonfrm":

                    childTables.Add("lonlin");
                    childTables.Add("lonf_u");

                    break;
                case "payded":
                    childTables.Add("payd_u");

                    break;
                case "paygrp":
                    childTables.Add("benfit");
                    break;
                case "payrec":

                    childTables.Add("pstpyr");
                    childTables.Add("tmcddd");
                    childTables.Add("tmcdln");
                    childTables.Add("tmcdtx");
                    childTables.Add("payr_u");
                    break;
                case "pchlst":
                    childTables.Add("pclsln");

                    childTables.Add("pchl_u");

                    break;
                case "pchord":
                    childTables.Add("pcorln");

                    childTables.Add("pcho_u");
                    break;
                case "plnrcd":
                    childTables.Add("plnrcv");
                    childTables.Add("pnrcln");

                    childTables.Add("plnr_u");

                    break;
                case "prmchg":
                    childTables.Add("pmcgln");
                    childTables.Add("sbcgln");

                    childTables.Add("prmc_u");
                    break;
                case "propsl":

                    childTables.Add("prplin");

                    childTables.Add("prop_u");
                    break;
                case "ptotkf":

                    childTables.Add("glbvar");
                    childTables.Add("tkflin");
                    childTables.Add("ptot_u");
                    break;
                case "rccpay":
                    childTables.Add("rcapln");
                    childTables.Add("rcapjb");
                    childTables.Add("rcapeq");

                    break;
                case "rccrec":
                    childTables.Add("rcarln");
                    childTables.Add("rcarjb");
                    childTables.Add("rcareq");

                    break;
                case "rcctrn":
                    childTables.Add("rctnln");
                    childTables.Add("rccjob");
                    break;
                case "reccln":

                    childTables.Add("clncnt");

                    childTables.Add("referl");
                    childTables.Add("srvloc");
                    childTables.Add("srveqp");

                    childTables.Add("recc_u");
                    childTables.Add("clneml");
                    childTables.Add("clndoc");

                    break;
                case "reqinf":
                    childTables.Add("reqi_u");
                    break;
                case "reqprp":

                    childTables.Add("rqprln");

                    childTables.Add("reqp_u");

                    break;
                case "schedl":

                    childTables.Add("schlin");
                    childTables.Add("schdte");

                    childTables.Add("sche_u");
                    break;
                case "schlin":
                    childTables.Add("schemp");
                    childTables.Add("scheqp");
                    childTables.Add("schprd");
                    childTables.Add("schsub");

                    break;
                case "srvcnt":
                    childTables.Add("srcneq");
                    childTables.Add("srcnlc");

                    break;
                case "srvinv":

                    childTables.Add("srvlin");
                    childTables.Add("srvsch");

                    childTables.Add("srvpmt");
                    childTables.Add("srtxdt");
                    childTables.Add("srvi_u");
                    childTables.Add("srvhst");
                    break;
                case "subcon":
                    childTables.Add("sbcnln");

                    childTables.Add("subc_u");
                    break;
                case "submtl":
                    childTables.Add("sbmtln");

                    childTables.Add("subm_u");
                    break;
                case "timemp":
                    childTables.Add("tmemln");
                    break;
                case "timeqp":
                    childTables.Add("tmeqln");
                    break;
                case "tkfprt":
                    childTables.Add("hiscst");
                    childTables.Add("invqty");
                    childTables.Add("invser");
                    childTables.Add("vndprc");
                    childTables.Add("tkfp_u");
                    break;
                case "trnmtl":
                    childTables.Add("tnmtln");
                    childTables.Add("trnm_u");

                    break;
                case "untbll":
                    childTables.Add("untlin");

                    childTables.Add("untb_u");
                    break;
                case "untcmp":
                    childTables.Add("uncpln");
                    break;
                case "untprp":
                    childTables.Add("unprln");
                    childTables.Add("untp_u");
                    break;
            }

            return childTables;
        }
    }
}
