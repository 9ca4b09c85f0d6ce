/*
 * Wraps a data truncation error with only the base class's copied error details and context.
 */
using System.Data.SqlClient;

namespace NorveTor.SQL.Exceptions
{
    public class DataTruncationException : SQLException
    {
        internal DataTruncationException
                ( SqlException sqlX
                , Command command
                ): base(sqlX, command)
        {
        }
    }
}
