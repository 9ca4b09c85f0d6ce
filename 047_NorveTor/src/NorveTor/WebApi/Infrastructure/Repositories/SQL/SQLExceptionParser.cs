/*
 * Turns a SqlException into one of the application's own exception types, picked by severity class
 * and then error number, and returns null when no case applies. For duplicate-key and constraint
 * errors it gets the English message template for the error and turns each printf-style
 * placeholder into a named regex group through Parameter.Parse. It then matches that pattern
 * against the actual message and reads constraint, table and column names back out. Those names
 * drive lookups of index, foreign-key and check-constraint details in database tables, with column
 * names rewritten through a fixed map. Templates and lookup results are cached per connection
 * string in static concurrent dictionaries for the life of the process.
 */
using NorveTor.WebApi.Core.Exceptions;
using NorveTor.WebApi.Infrastructure.Entities;
using NorveTor.WebApi.Infrastructure.Repositories.SQL;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace NorveTor.WebApi.Infrastructure.Repositories.SQL
{
    public static class SQLExceptionParser
    {
        /// <summary>
        /// This static dictionary allows definition of standard
        /// database column name (key) mapping to different column names
        /// (value) for exception string translation.
        /// </summary>
        private static readonly Dictionary<string, string> standardColumnNameMap = new Dictionary<string, string>();

        /// <summary>
        /// Schema and table of one constraint, plus its columns in the order the lookup reader
        /// returned them; Columns starts empty and is only appended to.
        /// </summary>
        private class ConstraintInformation
        {
            public string           Schema  { get; set; }
            public string           Table   { get; set; }
            public List<string>     Columns { get; } = new List<string>();
        } // class ConstraintInformation

        private static ConcurrentDictionary<string, string>     exceptionStringTemplateCache    = new ConcurrentDictionary<string, string>();
        private static ConcurrentDictionary<string, string>     ckCache                         = new ConcurrentDictionary<string, string>();
        private static ConcurrentDictionary<string, ConstraintInformation> fkCache              = new ConcurrentDictionary<string, ConstraintInformation>();
        private static ConcurrentDictionary<string, ConstraintInformation> indexViolationCache  = new ConcurrentDictionary<string, ConstraintInformation>();

        static SQLExceptionParser()
        {
            // The map is filled only here and only read afterwards, so sharing it across threads
            // needs no locking. Lookups use the default ordinal comparer, so a key matches only in
            // exactly this case.
            standardColumnNameMap.Add("_idnum", "CombGUID");
            standardColumnNameMap.Add("recnum", "Id");
            standardColumnNameMap.Add("jobnum", "JobId");
            standardColumnNameMap.Add("phsnum", "PhaseId");
            standardColumnNameMap.Add("ttlhrs", "TotalHours");
        } // static SQLExceptionParser

        /// <summary>
        /// A Class/Number pair not listed below, or a message the parsers cannot match, yields
        /// null, meaning no translated exception. The connectionString is passed to exceptions and
        /// used for metadata lookups; user is used only for the invalid-credentials case.
        /// </summary>
        public static Exception CtorCoreException(SqlException x, string connectionString, string user)
        {
            switch (x.Class)
            {
                case 11:

                    if (x.Number == 4060)
                    {
                        // Connection Denied
                        return new ConnectionDeniedException(connectionString, x);
                    }

                    return null;

                case 14:

                    if (x.Number == 2627)
                    {
                        // Duplicate primary key
                        return CtorDuplicatePrimaryKey(x, connectionString, SQLExceptionParser.standardColumnNameMap);
                    }

                    return null;

                case 15:

                    if (x.Number == 10744)
                    {
                        // Invalid paging statement
                        return new ZeroTakeException(x);
                    }

                    return null;

                case 16:

                    switch (x.Number)
                    {
                        case 547:

                            // Foreign Key or Check Constraint
                            return CtorForeignKey(x, connectionString, SQLExceptionParser.standardColumnNameMap);

                        case 8152:

                            // String length exceeded in insert or update
                            return new StringTooLongException(x);

                        case 15517:

                            // The credentials used are invalid!
                            return new InvalidSQLUserException(user);
                    }

                    return null;
            }

            return null;
        } // CtorCoreException

        private static Exception CtorDuplicatePrimaryKey(SqlException x, string connectionString, Dictionary<string, string> columnNameMap = null)
        {
            // Parameters must be added in the order their placeholders appear in the template,
            // because each Parse replaces only the first remaining occurrence of its pattern; the
            // indexes used below depend on this order.
            List<Parameter> parameters = new List<Parameter>();

            // Define the template parameters
            parameters.Add(new StringParameter("ConstraintType", "%ls", @"[A-Z\ ]+"));
            parameters.Add(new StringParameter("ConstraintName", "%.*ls"));
            parameters.Add(new StringParameter("Object", "%.*ls"));
            parameters.Add(new StringParameter("Value", "%ls"));

            // Now find the string template, match the template pattern against the message, extract columns and parse
            if (ParseExceptionString(GetExceptionStringTemplate(connectionString, x), x.Message, parameters) == true)
            {
                // parameters[1] is ConstraintName, the unique index looked up for its column list.
                ConstraintInformation   constraintInformation = GetIndexViolationInformation(connectionString, parameters[1].Value, columnNameMap);
                List<string>            columnValues = new List<string>();

                // For a Value of "(12, 7)." the trims give "12, 7" and the split gives "12" and "
                // 7"; the space after the comma is kept.
                columnValues.AddRange(parameters[3].Value.TrimEnd(new char[] { '.', ')' }).TrimStart(new char[] { '(' }).Split(new char[] { ',' }));

                // Column names and values are paired only by position, so both lists follow index
                // column order.
                return new DuplicatePrimaryKeyException(constraintInformation.Columns, columnValues, x);
            }

            // Reached when the message does not fit the template, in which case the parameter
            // values stay empty.
            return null;
        } // CtorDuplicatePrimaryKey

        /// <summary>
        /// Handles error 547 for both foreign-key and check violations; which one applies is read
        /// from the message itself.
        /// </summary>
        private static Exception CtorForeignKey(SqlException sqlException, string connectionString, Dictionary<string, string> columnNameMap = null)
        {
            string              exceptionStringTemplate = GetExceptionStringTemplate(connectionString, sqlException);
            List<Parameter>     parameters = new List<Parameter>();

            // Define the template parameters
            parameters.Add(new StringParameter("StatementType", "%ls", @"[A-Z]+"));
            parameters.Add(new StringParameter("ConstraintType", "%ls", @"[A-Z\ ]+"));
            parameters.Add(new StringParameter("ConstraintName", "%.*ls"));
            parameters.Add(new StringParameter("DatabaseName", "%.*ls"));
            parameters.Add(new StringParameter("TableName", "%.*ls"));

            // The template from GetExceptionStringTemplate for 547 always has the column clause,
            // so when the message has none, a template without it is used and no ColumnName
            // parameter is added, leaving five parameters instead of six.
            if (sqlException.Message.Contains(", column '") == false)
            {
                // No Column argument,
                exceptionStringTemplate = @"The %ls statement conflicted with the %ls constraint ""%.*ls"". The conflict occurred in database ""%.*ls"", table ""%.*ls"".";
            }
            else
            {
                // Added last so that, when present, ColumnName is parameters[5].
                parameters.Add(new StringParameter("ColumnName", "%ls"));
            }

            // Now find the string template, match the template pattern against the message, extract columns and parse
            if (ParseExceptionString(exceptionStringTemplate, sqlException.Message, parameters) == true)
            {
                // parameters[1] is ConstraintType, upper-cased so case in the message does not
                // matter; any type other than the two below gives null.
                switch (parameters[1].Value.ToUpperInvariant())
                {
                    case "CHECK":

                        // parameters[5] is ColumnName, which exists only when the message has a
                        // column clause; a CHECK message without one uses parameters[4], the
                        // TableName, instead. Otherwise the value is a column name even though
                        // it is stored in tableName.
                        string tableName = parameters.Count > 5 ? parameters[5].Value : parameters[4].Value;

                        // For example, a column "recnum" becomes "Id"; names not in the map are
                        // kept as they are.
                        if (columnNameMap != null && columnNameMap.TryGetValue(tableName, out string mappedName))
                        {
                            // Replace with the expected column name
                            tableName = mappedName;
                        }

                        // parameters[2] is ConstraintName, the key into the check-constraint
                        // table.
                        string checkConstraintInformation = GetCheckConstraintInformation(connectionString, parameters[2].Value, columnNameMap);

                        // An empty string means the constraint had no stored definition, so the
                        // exception is built without one.
                        if (string.IsNullOrEmpty(checkConstraintInformation) == true)
                        {
                            return new CheckConstraintException(tableName, sqlException);
                        }
                        else
                        {
                            return new CheckConstraintException(tableName, checkConstraintInformation, sqlException);
                        }

                    case "FOREIGN KEY":
                        // Columns is the cached list shared with every later caller for this
                        // constraint, so it is handed on rather than copied.
                        ConstraintInformation constraintInformation = GetForeignKeyInformation(connectionString, parameters[2].Value, columnNameMap);

                        return new ForeignKeyException(constraintInformation.Columns, sqlException);
                    default:

                        return null;
                }
            }

            return null;
        } // CtorForeignKey

        /// <summary>
        /// Parse a message based on expected message template and populated a list of typed parameters
        /// </summary>
        /// <param name="template">Expected template for the message</param>
        /// <param name="message">The actual message</param>
        /// <param name="parameters">A list of parameters</param>
        /// <returns>Boolean indicating the success of the parse operation</returns>
        public static bool ParseExceptionString(string template, string message, List<Parameter> parameters)
        {
            Match   match;

            // Each pass replaces one placeholder, so after the loop the template is a regex with
            // one named group per parameter.
            foreach (Parameter p in parameters)
            {
                template = p.Parse(template);
            }

            // The message is matched without anchors, and template text outside the groups is used
            // as regex, so a '.' in it matches any character.
            match = Regex.Match(message, template);

            if (match.Success == true)
            {
                foreach (var p in parameters)
                {
                    // Values are written only on success, so on failure every parameter keeps its
                    // previous value.
                    p.Value = match.Groups[p.Name].Value;
                }

                return true;
            }
            else
            {
                return false;
            }
        } // ParseExceptionString

        /// <summary>
        /// Returns the printf-style text SQL Server uses for this error, with %ls and %.*ls
        /// placeholders that the Parameter objects later replace.
        /// </summary>
        private static string GetExceptionStringTemplate(string connectionString, SqlException sqlException)
        {
            // Error 547 skips the database and cache and always gets this fixed template, which
            // ends with the column clause.
            if ((sqlException.Class == 16) && (sqlException.Number == 547))
            {
                // Unconventional case for Foreign Key with column named argument
                return @"The %ls statement conflicted with the %ls constraint ""%.*ls"". The conflict occurred in database ""%.*ls"", table ""%.*ls"", column '%ls'";
            }
            else
            {
                // Class and number are both in the key because the query below filters on both.
                string cacheKey = $"{connectionString}\u001F{sqlException.Class}\u001F{sqlException.Number}";
                if (exceptionStringTemplateCache.TryGetValue(cacheKey, out string template) == false)
                {
                    using (SqlConnection connection = new SqlConnection(connectionString))
                    {
                        connection.Open();

                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.CommandType = CommandType.Text;
                            // A timeout of 0 lets the command wait without limit.
                            command.CommandTimeout = 0;
                            command.CommandText = @"
SELECT
    [sys].[messages].[text]
FROM
    [sys].[messages]
WHERE 
(
    ([language_id] = 1033)
    AND ([severity] = @Class)
    AND ([message_id] = @Number)
);";
                            // The query uses 1033, US English, so the template matches the English
                            // message text being parsed.
                            command.Parameters.AddWithValue("@Class", sqlException.Class);
                            command.Parameters.AddWithValue("@Number", sqlException.Number);

                            // When no row matches, ExecuteScalar returns null, and that null is
                            // cached under the key like any other template.
                            template = (string)command.ExecuteScalar();
                            exceptionStringTemplateCache[cacheKey] = template;
                        }
                    }
                }

                return template;
            }
        } // GetExceptionStringTemplate

        /// <summary>
        /// Returns the stored definition text of the named check constraint, with bracketed column
        /// names rewritten through the map, or "" when none is found.
        /// </summary>
        private static string GetCheckConstraintInformation(string connectionString, string ckName, Dictionary<string, string> columnNameMap)
        {
            string cacheKey = connectionString + "\u001F" + ckName;
            if (ckCache.TryGetValue(cacheKey, out string result) == false)
            {
                // The "" default is also what gets cached when no definition exists, so a missing
                // constraint is not queried again.
                result = "";

                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();

                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandType = CommandType.Text;
                        command.CommandTimeout = 0;
                        command.CommandText = @"SELECT [Definition] FROM [Common].[CheckConstraints] WHERE [Name] = @CK;";

                        // Set instance parameters
                        command.Parameters.AddWithValue("@CK", ckName);
                        // A missing row or a non-string value both give "".
                        result = (command.ExecuteScalar() as string) ?? "";

                        // perform any column replacement
                        foreach (var map in columnNameMap)
                        {
                            // Only bracketed names are rewritten, so "[recnum] > 0" becomes "Id >
                            // 0" while an unbracketed recnum is left as is; a null map value
                            // removes the name.
                            result = result.Replace('['+map.Key+']', map.Value??"");
                        }
                    }
                }

                // Stored after the rewrite, so cache hits return already mapped text.
                ckCache[cacheKey] = result;
            }
            return result;
        } // GetCheckConstraintInformation

        /// <summary>
        /// Gets schema, table and mapped columns of a foreign key from one row per column; an
        /// unknown key yields an empty, cached result with null Schema and Table.
        /// </summary>
        private static ConstraintInformation GetForeignKeyInformation(string connectionString, string fkName, Dictionary<string, string> columnNameMap)
        {
            string cacheKey = connectionString + "\u001F" + fkName;
            ConstraintInformation fkInformation;

            if (fkCache.TryGetValue(cacheKey, out fkInformation) == false)
            {
                fkInformation = new ConstraintInformation();

                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();

                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandType = CommandType.Text;
                        command.CommandTimeout = 0;
                        command.CommandText = @"SELECT [Schema], [Table], [Column] FROM [Common].[ForeignKeys] WHERE [ForeignKey] = @FK;";
                        command.Parameters.AddWithValue("@FK", fkName);

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            // Every row overwrites Schema and Table, so they hold the values from
                            // the last row read.
                            while (reader.Read())
                            {
                                fkInformation.Schema = reader.GetString(0);
                                fkInformation.Table = reader.GetString(1);

                                string columnName = reader.GetString(2);

                                if (columnNameMap != null)
                                {
                                    if (columnNameMap.TryGetValue(columnName, out string mappedName))
                                    {
                                        // Replace this with the expected column name
                                        columnName = mappedName;
                                    }
                                }

                                fkInformation.Columns.Add(columnName);
                            }
                        }
                    }
                }

                // The same instance is returned to every later caller for this key, so its Columns
                // list must not be changed after this point.
                fkCache[cacheKey] = fkInformation;
            }
            return fkInformation;
        } // GetForeignKeyInformation

        /// <summary>
        /// Works like GetForeignKeyInformation but reads unique index columns, used to name the
        /// columns of a duplicate-key error.
        /// </summary>
        private static ConstraintInformation GetIndexViolationInformation(string connectionString, string indexName, Dictionary<string, string> columnNameMap)
        {
            string cacheKey = connectionString + "\u001F" + indexName;
            ConstraintInformation result;

            if (indexViolationCache.TryGetValue(cacheKey, out result) == false)
            {
                result = new ConstraintInformation();

                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();

                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandType = CommandType.Text;
                        command.CommandTimeout = 0;
                        command.CommandText = @"SELECT [Schema], [Table], [Column] FROM [Common].[UniqueIndexes] WHERE [Index] = @Index;";
                        command.Parameters.AddWithValue("@Index", indexName);

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read() == true)
                            {
                                result.Schema = reader.GetString(0);
                                result.Table = reader.GetString(1);

                                string       columnName = reader.GetString(2);

                                if (columnNameMap != null)
                                {
                                    if (columnNameMap.TryGetValue(columnName, out string value))
                                    {
                                        // Replace this with the expected column name
                                        columnName = value;
                                    }
                                }

                                // Column order here is what CtorDuplicatePrimaryKey relies on to
                                // pair names with values.
                                result.Columns.Add(columnName);
                            }
                        }
                    }
                }

                // Cache the result.
                indexViolationCache[cacheKey] = result;
            }

            return result;
        } // GetIndexViolationInformation
    } // class SQLExceptionParser

    /// <summary>
    /// Couples a printf-style placeholder with the named regex group that replaces it; after a
    /// successful match Value holds the captured text and is never null.
    /// </summary>
    public class Parameter
    {
        public string Name;
        public string Pattern;
        public string Value = string.Empty;
        /// <summary>
        /// The default group accepts letters, digits, spaces and a few punctuation marks. It has no
        /// double quote, so a capture cannot run past a closing quote of the template.
        /// </summary>
        public string RegExPattern = @"[A-Za-z0-9\(\)\-\ _\.\:\{\}\']+";

        public Parameter(string name, string pattern)
        {
            this.Name       = name;
            this.Pattern    = pattern;
        }

        public Parameter(string name, string pattern, string regex)
        {
            this.Name           = name;
            this.Pattern        = pattern;
            this.RegExPattern   = regex;
        }

        /// <summary>
        /// With Name "StatementType", Pattern "%ls" and regex "[A-Z]+", "The %ls statement" becomes
        /// "The (?&lt;StatementType&gt;[A-Z]+) statement". Only the first occurrence is replaced,
        /// and if the pattern is absent IndexOf gives -1 and Substring throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string Parse(string template)
        {
            return template.Substring(0, template.IndexOf(this.Pattern)) + "(?<" + this.Name + ">" + this.RegExPattern + ")" + template.Substring(template.IndexOf(this.Pattern) + this.Pattern.Length);
        }
    } // class Parameter

    /// <summary>
    /// A placeholder for %d that keeps the default regex of Parameter.
    /// </summary>
    public class Integer : Parameter
    {
        public Integer(string name) : base(name, "%d")
        {
        }
    } // class Integer
}
