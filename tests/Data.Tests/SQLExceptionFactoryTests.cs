/*
 * Builds SqlException objects by reflection, through SqlClient's non-public constructors and
 * factory, and passes each one to SQLExceptionFactory.CreateException, which must throw. Map
 * catches whatever SQLException comes out, so each test can check which subclass was chosen by the
 * error's severity, number and message text. Identity-insert errors take the table name from the
 * quoted text. Number-50000 errors are read from the code in the message prefix. A failure inside
 * the mapping itself still gives the base SQLException with the original number.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using NorveTor.SQL.Exceptions;
using Xunit;

namespace Data.Tests
{
    public class SQLExceptionFactoryTests
    {
        /// <summary>
        /// A SqlException as the server would raise it, made through SqlClient's own non-public
        /// factory.
        /// </summary>
        private static SqlException ServerError(byte severity, int number, string message)
        {
            // The eight-parameter constructor is picked by its parameter count alone, so the
            // argument array below must follow that constructor's order.
            var errorCtor = typeof(SqlError).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance)
                .First(c => c.GetParameters().Length == 8);
            var error = (SqlError)errorCtor.Invoke(new object[] { number, (byte)1, severity, "server", message, "", 0, null });
            // SqlErrorCollection has no public constructor; passing true lets Activator use the
            // non-public one, and the error then goes in through the internal Add.
            var errors = (SqlErrorCollection)Activator.CreateInstance(typeof(SqlErrorCollection), true);
            typeof(SqlErrorCollection).GetMethod("Add", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(errors, new object[] { error });
            var create = typeof(SqlException).GetMethods(BindingFlags.NonPublic | BindingFlags.Static)
                .First(m => m.Name == "CreateException" && m.GetParameters().Length == 2);
            // The exception is created from the collection, so its Number, Class and Message are
            // those of the single error built above.
            return (SqlException)create.Invoke(null, new object[] { errors, "13.0" });
        }

        private static SQLException Map(byte severity, int number, string message)
        {
            // CreateException is called with no command and must throw; ThrowsAny accepts
            // SQLException or any subclass, so each caller checks the exact type itself.
            return Assert.ThrowsAny<SQLException>(() => SQLExceptionFactory.CreateException(ServerError(severity, number, message), null));
        }

        [Fact]
        public void IdentityInsertNamesTheTable()
        {
            // Severity 16 with number 544 selects the identity-insert case, and the table name is
            // the text between the first pair of quotes: payrec.
            var ex = Map(16, 544, "Cannot insert explicit value for identity column in table 'payrec' when IDENTITY_INSERT is set to OFF.");

            var identity = Assert.IsType<IdentityInsertException>(ex);
            Assert.Equal("payrec", identity.TableName);
        }

        [Fact]
        public void SageErrorsAreReadFromTheMessagePrefix()
        {
            // All three errors share number 50000, so the case is chosen by the code after the
            // prefix; for 50004 the quoted text becomes ApplicationName.
            var denied = Assert.IsType<ApplicationDeniedException>(Map(16, 50000, "SAGE ERROR 50004: The application 'Crystal Reports' is not allowed to connect to this server."));
            Assert.Equal("Crystal Reports", denied.ApplicationName);

            Assert.IsType<CriticalDataLockedException>(Map(16, 50000, "SAGE ERROR 50001: The record is locked."));
            Assert.IsType<LocalMachineOnlyException>(Map(16, 50000, "SAGE ERROR 50006: Local machine only."));
            // Without a readable code the error stays generic.
            Assert.IsType<SQLException>(Map(16, 50000, "Something else went wrong."));
        }

        [Fact]
        public void ErrorNumbersMapToTheirExceptions()
        {
            Assert.IsType<DataTruncationException>(Map(16, 8152, "String or binary data would be truncated."));
            Assert.IsType<CompressedDataDirectoryException>(Map(16, 5118, "The file is compressed."));
            // Severity 11 with number 0 maps to the cancelled-by-user exception, whatever the
            // message says.
            Assert.IsType<OperationCancelledByUserException>(Map(11, 0, "General network error."));
            Assert.IsType<SQLException>(Map(16, 99999, "Unknown."));
            // Number 544 at severity 12 falls back to the base type, so the identity-insert case
            // depends on severity as well as number.
            Assert.IsType<SQLException>(Map(12, 544, "Other severity."));
        }

        [Fact]
        public void FailureWhileMappingStillGivesTheGenericException()
        {
            // Disk-space errors look at the server edition through the command; without one the
            // mapping fails and the plain exception is raised instead.
            var ex = Map(17, 1105, "Could not allocate space.");

            Assert.IsType<SQLException>(ex);
            // The fallback exception still carries the server's number, 1105.
            Assert.Equal(1105, ex.Number);
        }
    }
}
