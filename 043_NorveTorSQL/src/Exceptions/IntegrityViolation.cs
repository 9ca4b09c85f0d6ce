/*
 * Wraps a constraint conflict by reading only the statement verb and the constraint type, using
 * the opening words of the template that the foreign key and check parsers use in full.
 */
using System.Data.SqlClient;
using System.Collections.Generic;

namespace NorveTor.SQL.Exceptions
{
    public class IntegrityViolation : SQLException
    {
        internal IntegrityViolation(
                SqlException sqlX,
                Command command): base(sqlX, command)
        {
            var parameters = new List<Parameter>();
            parameters.Add(new StringParameter("Statement", "%ls", "[A-Z]+"));
            parameters.Add(new StringParameter("ConstraintType", "%ls"));

            SQLExceptionFactory.ParseExceptionString(
                "The %ls statement conflicted with the %ls constraint",
                sqlX.Message,
                parameters);
            this.Statement = parameters[0].Value;
            this.ConstraintType = parameters[1].Value;
        }

        /// <summary>
        /// Hides the base Statement, which returns the command text: through this type it yields
        /// the parsed verb, such as INSERT; through a SQLException reference it yields the text.
        /// </summary>
        public string Statement { get; protected set; }

        public string ConstraintType { get; protected set; }

        public string ConstraintName { get; protected set; }

        public string DatabaseName { get; protected set; }

        public string TableName { get; protected set; }
    }
}
