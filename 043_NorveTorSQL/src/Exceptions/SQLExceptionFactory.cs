using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace NorveTor.SQL.Exceptions
{
    /// <summary>
    /// Maps a SqlException to an application exception by severity class, then by error number;
    /// every path ends in a throw.
    /// </summary>
    public static class SQLExceptionFactory
    {           
        /// <summary>
        /// Create an exception.  A call to this factory method will not return.
        /// </summary>
        /// <param name="sqlX">A database exception thrown during SQL direct or stored procedure call execution.</param>
        /// <param name="command">The command that generated the exception - optional</param>
        /// <param name="connection">The conneciton that generated the exception - optional</param>
        /// <param name="database">The database that generated the exception - optional</param>
        public static void CreateException(SqlException sqlX, Command command, Connection connection = null, Database database=null)
        {
            try
            {
                // A connection taken from the command lets login failures report it even when the
                // caller passed only the command.
                if (command != null && connection == null)
                {
                    connection = command.Connection;
                }

                switch (sqlX.Class)
                {
                    case 11: //(Msg 4060) Login failed; requested database doesn't exist.
                    {
                        switch (sqlX.Number) 
                        {
                            case 0:
                                // Number 0 with this HRESULT is treated as a user cancel rather
                                // than a server fault.
                                if (sqlX.ErrorCode == -2146232060) //"General network error. Check your network documentation."
                                {//Seen when the script execution window is cancelled.
                                    throw new OperationCancelledByUserException(sqlX, command);
                                }
                                else
                                {
                                    throw new SQLException(sqlX, command);
                                }
                            case 4060: throw LoginFailureException.Create(sqlX, command, connection, database);

                            default: throw new SQLException(sqlX, command);
                        }
                    };

                    case 14: //Permission errors
                    {
                        switch (sqlX.Number) 
                        {
                            case 18456: //"Login failed for user '%.*ls'." - username/pw
                            case 17892: throw LoginFailureException.Create(sqlX, command, connection, database);

                            default: throw new SQLException(sqlX, command);
                        }
                    };
                    
                    case 16: //General
                    {
                        switch (sqlX.Number) 
                        {
                            // Severity 16: General errors

                            case 544: throw new IdentityInsertException(sqlX, command);

                            // 547: "%ls statement conflicted with \"%ls\" constraint \"%.*ls\". The conflict occurred in database \"%.*ls\", table \"%.*ls\"%.*ls%.*ls."
                            case 547:
                                // Error 547 covers foreign key, check and other constraints, so
                                // the message text decides which exception is raised.
                                switch (GetIntegrityViolationType(sqlX))
                                {
                                    case IntegrityViolationType.ForeignKeyInsert: throw ForeignKeyException.Create(sqlX, command);
                                    case IntegrityViolationType.Check: throw new CheckContraintException(sqlX, command);
                                    default: throw new IntegrityViolation(sqlX, command);
                                }

                            case 5118: throw new CompressedDataDirectoryException(sqlX, command);
                            case 8152: throw new DataTruncationException(sqlX, command);
                            

                            // "%ls - %ls is an incompatible version of SQL Server. The earliest supported version is %ls."
                            case 3169: throw new IncompatibleServerVersionException(sqlX, command);
                            // "%.*ls is not a valid name because it contains the invalid character '\'."
                            case 15401: throw InvalidAccountNameException.Create(sqlX, command, connection, database);

                            // 50000 is the number for ad hoc RAISERROR messages; the real code is
                            // read from the "SAGE ERROR n" prefix of the message text.
                            case 50000:
                            { //Sage specific error number
                                switch (GetSageErrorType(sqlX))
                                {
                                    case 50001: throw new CriticalDataLockedException(sqlX, command);
                                    case 50002: throw new EnhancedConstraintViolationException(sqlX, command);
                                    case 50003: throw new ReservationViolationException(sqlX, command);
                                    case 50004: throw new ApplicationDeniedException(sqlX, command);
                                    case 50005: throw new WindowsGroupAsLoginException(sqlX, command);
                                    case 50006: throw new LocalMachineOnlyException(sqlX, command);
                                    case 50007: throw new DatabaseIntegrityException(sqlX, command);
                                    // A message without a readable code parses to 0 and lands here
                                    // as a plain SQLException.
                                    default: throw new SQLException(sqlX, command);

                                }
                            };

                            default: throw new SQLException(sqlX, command);

                        }
                    };
                    
                    case 17: //OS Errors
                    {
                        switch (sqlX.Number) 
                        {
                            case 1101:
                            case 1105:
                            case 1121:
                            {
                                // 1101, 1105 and 1121 all mean the server ran out of room for data
                                // or log files.
                                string message = "Insufficient disk space on the SQL Server to complete the SQL operation.";
                                //the disk space exhaustion exception table gives this error explanation if
                                //there is not enough disk space on the server.  However, if it is a SQL Express DB with too much DB data
                                //we want to give a different (specific) error explanation, so add this on:
                                if (command.Connection.Database.Server.IsExpressEdition()) //only applies if SQL Express DB
                                {
                                    // 8192 MB is 80% of the 10,240 MB Express limit named in the
                                    // message, so the advice appears only past that threshold.
                                    if (command.Connection.Database.GetDatabaseDataSizeInMB() > 8192)//interim solution to help diagnosis
                                        message += "\r\n\r\nOver 80% of the 10,240 MB of disk space available to this SQL Express database has been used.\r\n\r\nAt approximately 90% disk space consumption, nightly maintainence might not run successfully.\r\n\r\nArchive some previous years' data to a separate database or"+
                                            "\r\nconsider upgrading to a different edition of SQL Server (Enterprise, Standard, or Developer). ";
                                }
                                // Any failure in the Express checks above is caught below and
                                // turned into a plain SQLException, losing this message.
                                throw new DiskSpaceExhaustionException(sqlX, message, command);
                            };

                            default: throw new SQLException(sqlX, command);
                        }
                    };

                    case 20: //Connection/timeout errors
                    {
                        switch (sqlX.Number) 
                        {                        
                            // Class 20 connection failures carry network or Win32 codes as the
                            // number, so all of these are reported as login failures.
                            case -2146893019: //"SQL Server does not exist or access denied.\r\n"
                            case -1:
                            case 17892:
                            case 18456: //Login failed for user
                            case 20476: //"This SQL Server instance is paused. No new connections can be made to this instance at this time.
                            case 10013: //"Make sure that the network paths... Access is denied"
                            case 10054: //"Make sure that the network paths... An existing connection was forcibly closed by the remote host."
                            case 10060:
                            case 10061: //"Make sure that the network paths... No connection could be made because the target machine actively refused it."
                            case 2: case 53: case 233: throw LoginFailureException.Create(sqlX, command, connection, database);

                            default: throw new SQLException(sqlX, command);
                        }
                    };

                    // Severities not listed, including 11 to 16 numbers not listed, fall through
                    // to the generic exception.
                    default: throw new SQLException(sqlX, command);
                }
            }
            catch (SQLException) { throw; }
            catch (Exception) { throw new SQLException(sqlX, command); }
        }

        /// <summary>
        /// Parses the sql exception and returns the extended sql error number raised.
        /// </summary>
        /// <param name="sqlX">The sql exception thrown.</param>
        /// <returns>The sql error type raised, 0 if cannot be found, see sage error codes</returns>
        internal static int GetSageErrorType(SqlException sqlX)
        {
            // One integer parameter captures the digits after "SAGE ERROR".
            List<Parameter> parameters = new List<Parameter>();
            parameters.Add(new Integer("ErrorType"));

            //SAGE ERROR 50001
            ParseExceptionString("SAGE ERROR %d", sqlX.Message.Split(':')[0], parameters);

            int sageErrorType = 0;
            // The value stays empty when the template does not match, and TryParse then leaves 0.
            int.TryParse(parameters[0].Value, out sageErrorType);

            return sageErrorType;
        }

        /// <summary>
        /// Parses the sql exception and returns the integrity violation type.
        /// Messages look like this:
        ///    "The INSERT statement conflicted with the FOREIGN KEY constraint \"FK_DOCUMENT_ENTITY_TYPE#ENTITY_TYPE_ID_ENTITY_TYPE#ID\". The conflict occurred in database \"supplierportal\", table \"dbo.ENTITY_TYPE\", column 'ID'.\r\nThe statement has been terminated.\r\n"
        /// </summary>
        /// <param name="sqlX">The sql exception thrown.</param>
        /// <returns>A integrity violation type that the exception represents.</returns>
        internal static IntegrityViolationType GetIntegrityViolationType(SqlException sqlX)
        {
            List<Parameter> parameters = new List<Parameter>();
            // The statement is limited to capital letters so the match stops at the word before
            // "statement".
            parameters.Add(new StringParameter("Statement", "%ls", "[A-Z]+"));
            parameters.Add(new StringParameter("ConstraintType", "%ls"));
                
            // ParseExceptionString fills parameters in list order; on no match both values stay
            // empty and Unknown is returned.
            ParseExceptionString("The %ls statement conflicted with the %ls constraint", sqlX.Message, parameters);

            string statement = parameters[0].Value;
            switch (parameters[1].Value)
            {
                case "FOREIGN KEY": //ReferenceException
                    switch (statement) 
                    {
                        case "INSERT": return IntegrityViolationType.ForeignKeyInsert;
                        // DELETE conflicts map to ForeignKeyInsert as well, so the foreign key
                        // exception covers both directions.
                        case "DELETE": return IntegrityViolationType.ForeignKeyInsert;
                    } break;
                case "CHECK": return IntegrityViolationType.Check;
                case "REFERENCE": return IntegrityViolationType.ForeignKeyInsert;
            }

            return IntegrityViolationType.Unknown;
        }

        /// <summary>
        /// The kinds of integrity violation a sql exception can represent.
        /// </summary>
        internal enum IntegrityViolationType
        {
            ForeignKeyInsert,
            ForeignKeyDelete,
            /// <summary>Integrity violation type is check contraint.</summary>
            Check,
            /// <summary>The type integrity violation produced by the sql exception is unknown.</summary>
            Unknown
        }

        /// <summary>
        /// Parse the sql error exception string, populate the list of parameters which are passed in.
        /// Assumes the list of parameteres the caller passes in are in the same order as the placeholders specified
        /// in the exception error message.
        /// </summary>
        /// <param name="template">The template expected to conform with the sql exception message.</param>
        /// <param name="message">The sql exception message from a sql error.</param>
        /// <param name="parameters">The list of parameters in the message we are parsing.</param>
        /// <returns>True if the sql error message conformed with the template passed in, otherwise false is returned.</returns>
        internal static bool ParseExceptionString(string template, string message, List<Parameter> parameters)
        {
            //First, escape special characters with a \
            template = template.Replace("\\", "\\\\");
            // Only backslash and asterisk are escaped; other regex metacharacters in a template
            // keep their regex meaning.
            template = template.Replace("*", "\\*");

            // Each Parse replaces the first remaining placeholder, so list order must match
            // placeholder order in the template.
            foreach (Parameter p in parameters)
                template = p.Parse(template);

            // The match is unanchored, so the template may appear anywhere in the message.
            Match match = Regex.Match(message, template);

            if (match.Success)
            {
                foreach (Parameter p in parameters)
                    p.Value = match.Groups[p.Name].Value;

                return true;
            }

            return false;
        }
    }
}
