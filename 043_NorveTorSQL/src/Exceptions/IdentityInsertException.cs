/*
 * Wraps a SQL Server error about an explicit value for an identity column, reading the table name
 * from the server text with a one-placeholder template. The parse result is not checked, so
 * TableName holds whatever the parameter contains afterwards.
 */
using System.Data.SqlClient;

namespace NorveTor.SQL.Exceptions
{
    using System.Collections.Generic;
    public class IdentityInsertException : SQLException
    {
        internal IdentityInsertException(
                SqlException sqlX,
                Command command) : base(sqlX, command)
        {
            var parameters = new List<Parameter>();
            parameters.Add(new StringParameter("TableName"));

            SQLExceptionFactory.ParseExceptionString(
                "Cannot insert explicit value for identity column in table '%.*ls' when IDENTITY_INSERT is set to OFF.",
                sqlX.Message,
                parameters);
            this.TableName = parameters[0].Value;
        }

        public string TableName { get; protected set; }
    }
}
