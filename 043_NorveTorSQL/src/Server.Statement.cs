using System;
using System.Collections.Generic;
namespace NorveTor.SQL
{
    /// <summary>
    /// Issues queries and processes results on the SQL server.
    /// </summary>
    public sealed partial class Server : IDisposable
    {
        /// <summary>
        /// Possible SQL Server protocols.
        /// </summary>
        public enum Protocol
        {
            /// <summary>
            /// TCP protocol (Port: 1433)
            /// </summary>
            TCP,

            /// <summary>
            /// NamedPipes protocol (Not used)
            /// </summary>
            NamedPipes,

            /// <summary>
            /// Multiprotocol (Not used)
            /// </summary>
            Multiprotocol,


            /// <summary>
            /// SharedMemory protocol (Not used)
            /// </summary>
            SharedMemory,


            /// <summary>
            /// NWlinkIPXSPX protocol (Not used)
            /// </summary>
            NWlinkIPXSPX,


            /// <summary>
            /// BanyanVINES protocol (Not used)
            /// </summary>
            BanyanVINES,


            /// <summary>
            /// AppleTalk protocol (Not used)
            /// </summary>
            AppleTalk,
        }

        /// <summary>
        /// Possible editions of SQL Server that may be installed.
        /// </summary>
        public enum Edition
        {
            /// <summary>
            /// Desktop engine edition.
            /// </summary>
            DesktopEngine,

            /// <summary>
            /// Developer edition.
            /// </summary>
            Developer,

            /// <summary>
            /// Developer 64bit edition.
            /// </summary>
            Developer64bit,

            /// <summary>
            /// Enterprise edition.
            /// </summary>
            Enterprise,

            /// <summary>
            /// Enterprise 64bit edition.
            /// </summary>
            Enterprise64bit,

            /// <summary>
            /// Enterprise evaluation edition.
            /// </summary>
            EnterpriseEvaluation,

            /// <summary>
            /// Enterprise evaluation 64bit edition.
            /// </summary>
            EnterpriseEvaluation64bit,

            /// <summary>
            /// Personal edition.
            /// </summary>
            Personal,

            /// <summary>
            /// Standard edition.
            /// </summary>
            Standard,

            /// <summary>
            /// Standard 64bit edition.
            /// </summary>
            Standard64bit,

            /// <summary>
            /// Express edition.
            /// </summary>
            Express,

            /// <summary>
            /// Express 64bit edition.
            /// </summary>
            Express64bit,

            /// <summary>
            /// Express (with advanced services) edition.
            /// </summary>
            ExpresswithAdvancedServices,

            /// <summary>
            /// Express (with advanced services) 64bit edition.
            /// </summary>
            ExpresswithAdvancedServices64bit,

            /// <summary>
            /// Workgroup edition.
            /// </summary>
            Workgroup,

            /// <summary>
            /// Workgroup 64bit edition.
            /// </summary>
            Workgroup64bit,

            /// <summary>
            /// Windows embedded SQL edition.
            /// </summary>
            WindowsEmbeddedSQL
        }

        /// <summary>
        /// Possible SQL Server languages.
        /// </summary>
        public enum Language
        {
            /// <summary>
            /// Default language of the client.
            /// </summary>
            ClientDefault,

            /// <summary>
            /// English language.
            /// </summary>
            English,

            /// <summary>
            /// German language.
            /// </summary>
            German,

            /// <summary>
            /// French language.
            /// </summary>
            French,

            /// <summary>
            /// Japanese language.
            /// </summary>
            Japanese,

            /// <summary>
            /// Danish language.
            /// </summary>
            Danish,

            /// <summary>
            /// Spanish language.
            /// </summary>
            Spanish,

            /// <summary>
            /// Italian language.
            /// </summary>
            Italian,

            /// <summary>
            /// Dutch language.
            /// </summary>
            Dutch,

            /// <summary>
            /// Norwegian language.
            /// </summary>
            Norwegian,

            /// <summary>
            /// Portuguese language.
            /// </summary>
            Portuguese,

            /// <summary>
            /// Finnish language.
            /// </summary>
            Finnish,

            /// <summary>
            /// Swedish language.
            /// </summary>
            Swedish,

            /// <summary>
            /// Czech language.
            /// </summary>
            Czech,

            /// <summary>
            /// Hungarian language.
            /// </summary>
            Hungarian,

            /// <summary>
            /// Polish language.
            /// </summary>
            Polish,

            /// <summary>
            /// Romanian language.
            /// </summary>
            Romanian,

            /// <summary>
            /// Croatian language.
            /// </summary>
            Croatian,

            /// <summary>
            /// Slovak language.
            /// </summary>
            Slovak,

            /// <summary>
            /// Slovenian language.
            /// </summary>
            Slovenian,

            /// <summary>
            /// Greek language.
            /// </summary>
            Greek,

            /// <summary>
            /// Bulgarian language.
            /// </summary>
            Bulgarian,

            /// <summary>
            /// Russian language.
            /// </summary>
            Russian,

            /// <summary>
            /// Turkish language.
            /// </summary>
            Turkish,

            /// <summary>
            /// British English language.
            /// </summary>
            British_English,

            /// <summary>
            /// Estonian language.
            /// </summary>
            Estonian,

            /// <summary>
            /// Latvian language.
            /// </summary>
            Latvian,

            /// <summary>
            /// Lithuanian language.
            /// </summary>
            Lithuanian,

            /// <summary>
            /// Brazilian language.
            /// </summary>
            Brazilian,

            /// <summary>
            /// Traditional Chinese language.
            /// </summary>
            Traditional_Chinese,

            /// <summary>
            /// Korean language.
            /// </summary>
            Korean,

            /// <summary>
            /// Simplified Chinese language.
            /// </summary>
            Simplified_Chinese,

            /// <summary>
            /// Arabic language.
            /// </summary>
            Arabic,

            /// <summary>
            /// Thai language.
            /// </summary>
            Thai
        }

        /// <summary>
        /// The system databases of SQL Server.
        /// </summary>
        public enum SystemDatabase
        {
            /// <summary>
            /// The central database that is always on the instance of SQLServer.
            /// It keeps track of information for all the other databases on the server.
            /// </summary>
            Master,

            /// <summary>
            /// A shared work database that isn’t recovered between uses.
            /// </summary>
            TempDB,

            /// <summary>
            /// Acts as a template for new databases when the CREATE DATABASE command is issued.
            /// At startup, TempDB is created as a copy of model.
            /// </summary>
            Model,

            /// <summary>
            /// Provides information necessary for database backups and SQL Server Agent features.
            /// </summary>
            MSDB
        }
    }

    /// <summary>
    /// Target requirements for an aggregation operation.
    /// </summary>
    public class Aggregate
    {
        /// <summary>
        /// The source column upon which to perform the aggregation.
        /// </summary>
        public string SourceColumn { get; set; }
        /// <summary>
        /// The aggregation function to perform on the source column.
        /// </summary>
        public string Function { get; set; }
        /// <summary>
        /// The name of the resultant column.
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// Represents an encapsulated query.
    /// </summary>
    public class Statement
    {
        /// <summary>
        /// The view from which to pull the records. This should be a scalar view.
        /// </summary>
        public string View;

        /// <summary>
        /// An expression with which to filter the results.
        /// </summary>
        public string Filter;

        /// <summary>
        /// The columns to select, emitted in insertion order; an empty list yields a SELECT with no
        /// column list.
        /// </summary>
        public readonly List<string> Columns = new List<string>();

        /// <summary>
        /// The page size to use when splitting the results.
        /// </summary>
        public int PageSize = 100;

        /// <summary>
        /// The page number to use when splitting the results.
        /// </summary>
        public int PageNumber = 1;

        /// <summary>
        /// The column to use when splitting the results into groups.
        /// </summary>
        public string Group;

        /// <summary>
        /// The number of groups to return in the results.
        /// </summary>
        public int GroupPageSize = 10;

        /// <summary>
        /// An expression with which to filter the groups.
        /// </summary>
        public string GroupFilter;

        /// <summary>
        /// The columns the results are ordered by, in priority order. Paging with OFFSET requires
        /// at least one entry, because SQL Server rejects OFFSET without ORDER BY.
        /// </summary>
        public readonly List<string> OrderBy = new List<string>();

        /// <summary>
        /// Aggregates to apply to each group.
        /// </summary>
        public readonly List<Aggregate> GroupAggregates = new List<Aggregate>();

        /// <summary>
        /// Aggregates to apply to the full result set.
        /// </summary>
        public readonly List<Aggregate> GlobalAggregates = new List<Aggregate>();

        /// <summary>
        /// An expression with which to order the groups.
        /// </summary>
        public string GroupOrder;

        /// <summary>
        /// Adds the columns to select.
        /// </summary>
        public void AddColumns(params string[] columns)
        {
            // Duplicates are kept as given; a null array from an explicit null argument throws
            // here.
            foreach (var column in columns)
            {
                Columns.Add(column);
            }
        }
        
        /// <summary>
        /// Adds the columns the results will be ordered by.
        /// </summary>
        public void AddOrderBy(params string[] columns)
        {
            foreach (var column in columns)
            {
                OrderBy.Add(column);
            }
        }

        /// <summary>
        /// Adds an aggregate to perform on each group.
        /// </summary>
        public void AddGroupAggregate(string sourceColumn, string function, string name)
        {
            var aggregate = new Aggregate();
            aggregate.SourceColumn = sourceColumn;
            aggregate.Function = function;
            aggregate.Name = name;

            GroupAggregates.Add(aggregate);
        }

        /// <summary>
        /// Adds an aggregate to perform on the full result set.
        /// </summary>
        public void AddGlobalAggregate(string sourceColumn, string function, string name)
        {
            var aggregate = new Aggregate();
            aggregate.SourceColumn = sourceColumn;
            aggregate.Function = function;
            aggregate.Name = name;

            GlobalAggregates.Add(aggregate);
        }

        /// <summary>
        /// Returns the list of columns.
        /// </summary>
        public string Columns_List(string separator = ",\r\n    ")
        {
            return String.Join(separator, Columns.ToArray());
        }

        /// <summary>
        /// Returns the list of columns to order the results by.
        /// </summary>
        public string OrderBy_List(string separator = ", ")
        {
            return String.Join(separator, OrderBy.ToArray());
        }

        /// <summary>
        /// Returns an empty string when Filter is null or empty, otherwise a WHERE clause. A filter
        /// already starting with WHERE, ignoring case and surrounding spaces, is used as is, so
        /// callers may pass either form.
        /// </summary>
        public string WhereClause()
        {
            string result = "";
            if (!string.IsNullOrEmpty(this.Filter))
            {
                if (this.Filter.Trim().StartsWith("WHERE", StringComparison.OrdinalIgnoreCase))
                { result = this.Filter; }
                else
                { result = " WHERE " + this.Filter; }
            }
            return result;
        }

        public string GroupAggregateWhereClause()
        {
            return this.GroupWhereClause();
        }

        public string GroupAggregateClause()
        {
            List<String> aggregateList = new List<string>();
            foreach (Aggregate aggregate in this.GroupAggregates)
            {
                // Each aggregate becomes e.g. "SUM(Amount) [Amount¦Total]" when Function is
                // "SUM(Amount)". The function text is emitted verbatim, so it must already include
                // its argument. The bracketed alias joins source column and name with a broken bar
                // so readers of the result can split them apart again.
                aggregateList.Add(string.Format(@"{0} [{1}¦{2}]", aggregate.Function, aggregate.SourceColumn, aggregate.Name));
            }
            string aggregateStatement = string.Join(", ", aggregateList.ToArray());
            // With no group aggregates the list is empty and the generated "SELECT  FROM" is not
            // valid SQL, so callers using groups are expected to add at least one.
            return String.Format("SELECT {0} FROM {1} {2}", aggregateStatement, this.View, this.GroupAggregateWhereClause());
        }

        public string GlobalAggregateClause()
        {
            List<String> aggregateList = new List<string>();
            foreach (Aggregate aggregate in this.GlobalAggregates)
            {
                aggregateList.Add(string.Format(@"{0} [{1}¦{2}]", aggregate.Function, aggregate.SourceColumn, aggregate.Name));
            }
            string aggregateStatement = string.Join(", ", aggregateList.ToArray());
            // Uses WhereClause, so a null or empty Filter adds no condition.
            return String.Format("SELECT {0} FROM {1} {2}", aggregateStatement, this.View, this.WhereClause());
        }

        public string OrderByClause()
        {
            string result = "";
            if (this.OrderBy.Count > 0)
            {
                result = " ORDER BY " + this.OrderBy_List(", ");
            }
            return result;
        }

        /// <summary>
        /// Unlike WhereClause, this does not guard against null or empty Filter: null throws
        /// NullReferenceException and empty yields "WHERE " with no condition.
        /// </summary>
        public string FilterClause()
        {
            string result = "";
            if (this.Filter.TrimStart().StartsWith("WHERE", StringComparison.OrdinalIgnoreCase))
            {
                result = this.Filter;
            }
            else
            { result = "WHERE " + this.Filter; }
            return result;
        }

        public string GroupWhereClause()
        {
            return this.GroupWhereClause("@Group");
        }

        /// <summary>
        /// Without a Filter this returns " WHERE (Group = name)"; with a Filter its condition is
        /// combined with the group test. groupName is inserted as raw
        /// SQL text, so a literal must arrive already quoted.
        /// </summary>
        public string GroupWhereClause(string groupName)
        {
            string result = this.WhereClause();
            if (String.IsNullOrEmpty(result))
            { result = String.Format(" WHERE ({0} = {1})", this.Group, groupName); }
            else
            { result = String.Format(" WHERE ({0}) AND ({1} = {2})", result.Trim().Substring(5), this.Group, groupName); }
            return result;
        }

        public string GroupOrderByClause()
        {
            string result = "";
            // GroupOrder must be non-null whenever a grouped statement is built; a null value
            // throws here.
            if (this.GroupOrder.TrimStart().StartsWith("ORDER BY", StringComparison.OrdinalIgnoreCase))
            { result = this.GroupOrder; }
            else
            { result = "ORDER BY " + this.GroupOrder; }
            return result;
        }

        public string GroupFilterClause()
        {
            string result = "";
            // A null or empty GroupFilter yields no HAVING clause.
            if (String.IsNullOrEmpty(this.GroupFilter))
            { return result; }
            if (this.GroupFilter != null && this.GroupFilter.TrimStart().StartsWith("HAVING", StringComparison.OrdinalIgnoreCase))
            { result = this.GroupFilter; }
            else
            { result = "HAVING " + this.GroupFilter; }
            return result;
        }

        /// <summary>
        /// Lists each distinct group value with its row count. Because GroupOrderByClause never
        /// returns empty, GroupOrder must be set.
        /// </summary>
        public string GenerateSelectGroupStatement()
        {
            return String.Format(@"
SELECT
    DISTINCT {0} [GroupName],
    COUNT(*) [GroupCount]
FROM
    {1}
{2}
GROUP BY {0}
{3}
{4}", this.Group, this.View, this.WhereClause(), this.GroupFilterClause(), this.GroupOrderByClause());
        }


        /// <summary>
        /// Without Group the batch returns three result sets: the total row count, the rows, then
        /// the global aggregates. With Group, a cursor walks each group and returns the cursor row
        /// count, then per group a name/count set, a page of rows and the group aggregates, then
        /// the global aggregates last. Readers must consume result sets in this order.
        /// </summary>
        public string GenerateSelectStatement()
        {
            string result = "";
            if (String.IsNullOrEmpty(this.Group))
            {
                result = @"
SELECT COUNT(*) FROM " + this.View + " " + this.WhereClause() + ";" + @"

SELECT
    " + this.Columns_List(",\r\n    ") + @"
FROM
    " + this.View + @"
" + this.WhereClause() + @"
" + this.OrderByClause() + @"

" + (this.GlobalAggregates.Count > 0 ? this.GlobalAggregateClause() : "");
            }
            else
            {
                // Brackets are stripped from view and group names so the cursor name can be
                // rewrapped in one pair; view [Jobs] grouped by [Status] gives
                // [CR:Jobs_GroupBy_Status].
                string cursorName = String.Format("[CR:{0}_GroupBy_{1}]", this.View.Replace("[", "").Replace("]", ""), this.Group.Replace("[", "").Replace("]", ""));
                result += String.Format(@"
DECLARE {0} CURSOR FOR
	SELECT
		DISTINCT {1}
	FROM {2}
	{3}
	GROUP BY {1}
    {4}
    {5}

DECLARE @Group sql_variant

OPEN {0}
SELECT @@CURSOR_ROWS [GroupCount]
FETCH NEXT FROM {0} INTO @Group
WHILE (@@FETCH_STATUS = 0)
BEGIN
", cursorName, this.Group, this.View, this.WhereClause(), this.GroupFilterClause(), this.GroupOrderByClause());
                // The page within each group uses GroupPageSize, not PageSize. With GroupPageSize
                // 10 and PageNumber 3 this skips 20 rows and fetches the next 10.
                result += @"
	SELECT @Group [GroupName], COUNT(*) [GroupRowCount] FROM " + this.View + " " + this.GroupWhereClause() + @";
	SELECT
    " + this.Columns_List(",\r\n    ") + @"
	FROM
" + this.View + @"
	" + this.GroupWhereClause() + @"
    " + this.OrderByClause() + @"
    OFFSET " + this.GroupPageSize.ToString() + " * (" + this.PageNumber.ToString() + " - 1) ROWS FETCH NEXT " + this.GroupPageSize.ToString() + " ROWS ONLY;" + @"

" + this.GroupAggregateClause() + @"

    FETCH NEXT FROM " + cursorName +  @" INTO @Group
END
CLOSE " + cursorName + @"
DEALLOCATE " + cursorName + @"
";
                result += this.GlobalAggregateClause();
            }
            return result;
        }

        /// <summary>
        /// Builds one page of a single group's rows. PageSize 100 and pageNumber 2 skips 100 rows
        /// and takes 100. A pageNumber below 1 gives a negative OFFSET, which SQL Server rejects.
        /// </summary>
        public string GenerateGroupSelect(string groupName, int pageNumber)
        {
            
    string result =  @"
	SELECT
    " + this.Columns_List(",\r\n    ") + @"
	FROM
" + this.View + @"
	" + this.GroupWhereClause(groupName) + @"
    " + this.OrderByClause() + @"
    OFFSET " + this.PageSize.ToString() + " * (" + pageNumber.ToString() + " - 1) ROWS FETCH NEXT " + this.PageSize.ToString() + " ROWS ONLY;";
            return result;
        }
    }

    /// <summary>
    /// A list of tables upon which a transaction is dependent.
    /// </summary>
    public class Table
    {
        /// <summary>
        /// Table names compared with ordinal equality in Contains, so case and bracket usage must
        /// match the caller's spelling.
        /// </summary>
        public readonly List<String> Tables = new List<String>();

        public Table()
        { }

        public Table(string table)
        { Tables.Add(table); }

        /// <summary>
        /// Sends every listed table name as one table-valued parameter named "members" typed
        /// [Common].[Members_TABLE]. With no tables the parameter is not set at all.
        /// </summary>
        public static void BindTables(Command command, params Table[] tables)
        {
            if (tables == null || tables.Length == 0)
            { return; }

            // The DataTable is disposed after SetParameter returns, so the command is expected to
            // have taken what it needs from it by then.
            using (System.Data.DataTable dataTable = new System.Data.DataTable("[Common].[Members_TABLE]"))
            {
                dataTable.Columns.Add("Member", typeof(System.String));

                foreach (Table table in tables)
                {
                    foreach (String tableName in table.Tables)
                    {
                        dataTable.Rows.Add(new Object[] { tableName });
                    }
                }

                command.SetParameter("members", dataTable);
            }
        }

        public static Boolean Contains(string target, params Table[] tables)
        {
            // No tables means no restriction, so every target counts as contained.
            if (tables == null || tables.Length == 0)
            { return true; }
            foreach (Table table in tables)
            {
                foreach (String t in table.Tables)
                {
                    if (t == target)
                    { return true; }
                }
            }
            return false;
        }
    }
}
