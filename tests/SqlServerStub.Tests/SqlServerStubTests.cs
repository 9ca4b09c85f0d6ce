/*
 * Checks that the server reached through StandInDatabase answers the ADO.NET client as SQL Server
 * would, covering login, T-SQL batches, parameterised commands, stored procedures, transactions,
 * padding rules, error numbers, foreign keys, backup and restore, and failed logins. All tests in
 * the class share one StandInDatabase fixture, so the constructor creates Customer and Invoice
 * only when they are absent. Each test also uses row codes that no other test writes. Scalar is
 * the common path: it runs one batch on the caller's connection, optionally inside the caller's
 * transaction, and returns the first column of the first row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Xunit;

namespace SqlServerStub.Tests
{
    public class SqlServerStubTests : IClassFixture<StandInDatabase>
    {
        /// <summary>
        /// The class fixture is created once before the first test and disposed after the last, so
        /// every test here shares one database and its rows.
        /// </summary>
        private readonly StandInDatabase _db;

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs once per test, and the IF
        /// OBJECT_ID guard turns every run after the first into a no-op. Invoice's foreign key to
        /// Customer is what the error and transaction tests use to make an insert fail.
        /// </summary>
        public SqlServerStubTests(StandInDatabase db)
        {
            _db = db;
            using (var c = _db.Open())
            using (var cmd = new SqlCommand(@"
IF OBJECT_ID('dbo.Customer') IS NULL
BEGIN
    CREATE TABLE [dbo].[Customer] ([ID] int IDENTITY(1,1) NOT NULL, [Code] nvarchar(8) NOT NULL, [Balance] money NULL,
        [Active] bit NOT NULL DEFAULT ((1)), [Opened] datetime NULL, CONSTRAINT [PK_Customer] PRIMARY KEY CLUSTERED ([ID] ASC));
    CREATE TABLE [dbo].[Invoice] ([ID] int NOT NULL PRIMARY KEY, [CustomerID] int NOT NULL
        CONSTRAINT [FK_Invoice_Customer] FOREIGN KEY REFERENCES [dbo].[Customer] ([ID]));
END", c))
                cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// ExecuteScalar returns null when the batch yields no result set, and callers that run
        /// INSERT or DDL through here ignore that result. Passing tx matters: SqlClient refuses a
        /// command on a connection with a pending local transaction unless the command carries that
        /// transaction.
        /// </summary>
        private static object Scalar(SqlConnection c, string sql, SqlTransaction tx = null)
        {
            using (var cmd = new SqlCommand(sql, c, tx)) return cmd.ExecuteScalar();
        }

        [Fact]
        public void Login_and_batch_answer_as_DatabasePing_asks()
        {
            using (var c = _db.Open())
            {
                // The login named the fixture's database as its initial catalog, so the session
                // must start there.
                Assert.Equal(_db.Name, c.Database);
                // SERVERPROPERTY returns sql_variant, which SqlClient hands back as its base type,
                // so the cast to string only works if the server sends nvarchar.
                Assert.StartsWith("13.", (string)Scalar(c, "SELECT SERVERPROPERTY('productversion')"));
                // T-SQL that the programs send: brackets, N'', TOP, IF EXISTS, @@ROWCOUNT, COUNT as int, bit.
                Scalar(c, "INSERT INTO [dbo].[Customer] ([Code]) VALUES (N'BATCH1'), (N'BATCH2')");
                // The LIKE character class [12] matches both rows just inserted, so @@ROWCOUNT is
                // 2. The UPDATE yields no result set, so ExecuteScalar reads the int from the
                // following SELECT.
                Assert.Equal(2, Scalar(c, "UPDATE [dbo].[Customer] SET [Balance] = 0 WHERE [Code] LIKE N'BATCH[12]'; SELECT @@ROWCOUNT"));
                // A CAST to bit arrives as a boolean, which is why the expected value is true
                // rather than 1.
                Assert.Equal(true, Scalar(c, "IF (EXISTS(SELECT * FROM [dbo].[Customer] WHERE [Code] = N'BATCH2')) SELECT CAST(1 AS bit) ELSE SELECT CAST(0 AS bit)"));
                // TOP (1) with ORDER BY [ID] DESC picks the highest ID among the BATCH rows, and
                // BATCH2 is expected as the later of the two VALUES. The NOLOCK table hint must
                // also be accepted.
                Assert.Equal("BATCH2", Scalar(c, "SELECT TOP (1) [Code] FROM [dbo].[Customer] WITH (NOLOCK) WHERE [Active] = 1 AND [Code] LIKE 'BATCH%' ORDER BY [ID] DESC"));
                // COUNT(*) must come back as a 32-bit int; a boxed long or decimal would also make
                // every Assert.Equal(1, ...) against a count fail.
                Assert.IsType<int>(Scalar(c, "SELECT COUNT(*) FROM [dbo].[Customer]"));
            }
        }

        [Fact]
        public void Parameterised_command_goes_through_sp_executesql_and_values_round_trip()
        {
            // The value has whole seconds, so a datetime column, which rounds fractions of a
            // second, gives back exactly the same value.
            var opened = new DateTime(2024, 2, 29, 13, 45, 10);
            using (var c = _db.Open())
            {
                // A text command with parameters is sent by SqlClient as an sp_executesql call,
                // with parameter types inferred from the .NET values.
                using (var insert = new SqlCommand("INSERT INTO [dbo].[Customer] ([Code], [Balance], [Active], [Opened]) VALUES (@code, @balance, @active, @opened)", c))
                {
                    insert.Parameters.AddWithValue("@code", "PARAM1");
                    // AddWithValue infers a decimal parameter, and four places fit the money
                    // column's scale, so the value reads back unchanged.
                    insert.Parameters.AddWithValue("@balance", 1234.5678m);
                    insert.Parameters.AddWithValue("@active", false);
                    insert.Parameters.AddWithValue("@opened", opened);
                    // ExecuteNonQuery returns the affected-row count, which is 1 for this
                    // single-row insert.
                    Assert.Equal(1, insert.ExecuteNonQuery());
                }
                using (var select = new SqlCommand("SELECT [Balance], [Active], [Opened] FROM [dbo].[Customer] WHERE [Code] = @code", c))
                {
                    select.Parameters.AddWithValue("@code", "PARAM1");
                    using (var r = select.ExecuteReader())
                    {
                        Assert.True(r.Read());
                        // SqlClient maps money to decimal, so GetDecimal works on this column.
                        Assert.Equal(1234.5678m, r.GetDecimal(0));
                        Assert.False(r.GetBoolean(1));
                        Assert.Equal(opened, r.GetDateTime(2));
                        // PARAM1 is inserted only by this test, so exactly one row matches.
                        Assert.False(r.Read());
                    }
                }
            }
        }

        [Fact]
        public void Stored_procedure_is_called_by_name_with_output_and_return_value()
        {
            using (var c = _db.Open())
            {
                // CREATE PROCEDURE fails on an existing name, so dropping first lets the next
                // batch succeed.
                Scalar(c, "IF OBJECT_ID('dbo.AddCustomer') IS NOT NULL DROP PROCEDURE [dbo].[AddCustomer]");
                // CREATE PROCEDURE must be alone in its batch, which is why it is sent by itself.
                // Only this test writes codes starting with PROC, so after one call @Count is 1.
                Scalar(c, @"CREATE PROCEDURE [dbo].[AddCustomer] @Code nvarchar(8), @Count int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO [dbo].[Customer] ([Code]) VALUES (@Code);
    SELECT @Count = COUNT(*) FROM [dbo].[Customer] WHERE [Code] LIKE 'PROC%';
    RETURN 5;
END");
                // With CommandType.StoredProcedure, SqlClient sends an RPC call by procedure name
                // instead of a text batch.
                using (var cmd = new SqlCommand("dbo.AddCustomer", c) { CommandType = CommandType.StoredProcedure })
                {
                    cmd.Parameters.AddWithValue("@Code", "PROC1");
                    var count = cmd.Parameters.Add("@Count", SqlDbType.Int);
                    count.Direction = ParameterDirection.Output;
                    // A ReturnValue parameter's name is not sent to the server; the client fills
                    // it from the procedure's RETURN status, which is 5 here.
                    var result = cmd.Parameters.Add("@RETURN_VALUE", SqlDbType.Int);
                    result.Direction = ParameterDirection.ReturnValue;
                    // Output and return values are filled only once the call has finished, which
                    // for ExecuteNonQuery is when it returns.
                    cmd.ExecuteNonQuery();
                    Assert.Equal(1, count.Value);
                    Assert.Equal(5, result.Value);
                }
            }
        }

        [Fact]
        public void Rolled_back_transaction_leaves_no_rows_and_committed_one_keeps_them()
        {
            using (var c = _db.Open())
            {
                // Both the isolation level and the transaction name must be accepted at BEGIN
                // TRANSACTION.
                using (var tx = c.BeginTransaction(IsolationLevel.ReadCommitted, "T1"))
                {
                    using (var cmd = new SqlCommand("INSERT INTO [dbo].[Customer] ([Code]) VALUES (@code)", c, tx))
                    {
                        cmd.Parameters.AddWithValue("@code", "TXROLL");
                        cmd.ExecuteNonQuery();
                    }
                    // With one explicit transaction open, @@TRANCOUNT is 1, and the query must
                    // carry tx to be allowed on this connection.
                    Assert.Equal(1, Scalar(c, "SELECT @@TRANCOUNT", tx));
                    // A failing statement inside the transaction does not end it.
                    Assert.Throws<SqlException>(() => Scalar(c, "INSERT INTO [dbo].[Invoice] ([ID], [CustomerID]) VALUES (1, -1)", tx));
                    // The foreign-key error aborted only its own statement, so the TXROLL insert
                    // is still visible inside the transaction.
                    Assert.Equal(1, Scalar(c, "SELECT COUNT(*) FROM [dbo].[Customer] WHERE [Code] = 'TXROLL'", tx));
                    // Rollback discards the insert, and disposing tx afterwards has nothing left
                    // to undo.
                    tx.Rollback();
                }
                // No transaction is open any more, so the query runs without tx.
                Assert.Equal(0, Scalar(c, "SELECT COUNT(*) FROM [dbo].[Customer] WHERE [Code] = 'TXROLL'"));
                // This transaction has no name and uses the default isolation level.
                using (var tx = c.BeginTransaction())
                {
                    Scalar(c, "INSERT INTO [dbo].[Customer] ([Code]) VALUES ('TXKEEP')", tx);
                    tx.Commit();
                }
                // After Commit, the row is visible outside any transaction.
                Assert.Equal(1, Scalar(c, "SELECT COUNT(*) FROM [dbo].[Customer] WHERE [Code] = 'TXKEEP'"));
            }
        }

        [Fact]
        public void Comparisons_ignore_trailing_spaces_and_LIKE_keeps_them()
        {
            using (var c = _db.Open())
            {
                // PAD1 has four characters, which fits the nvarchar(8) column.
                Scalar(c, "INSERT INTO [dbo].[Customer] ([Code]) VALUES ('PAD1')");
                // An equality comparison pads the shorter string with spaces, so 'a' equals 'a
                // '.
                Assert.Equal(1, Scalar(c, "SELECT CASE WHEN 'a' = 'a   ' THEN 1 ELSE 0 END"));
                using (var cmd = new SqlCommand("SELECT COUNT(*) FROM [dbo].[Customer] WHERE [Code] = @code", c))
                {
                    // Eight characters including four trailing spaces still match PAD1 under that
                    // padding rule, and only this test inserts PAD1, so the count is 1.
                    cmd.Parameters.AddWithValue("@code", "PAD1    ");
                    Assert.Equal(1, cmd.ExecuteScalar());
                }
                // In LIKE, trailing spaces in the pattern are significant, so 'a ' needs a space
                // after 'a' and the result is 0.
                Assert.Equal(0, Scalar(c, "SELECT CASE WHEN 'a' LIKE 'a ' THEN 1 ELSE 0 END"));
            }
        }

        /// <summary>
        /// Each row gives a batch, the expected SqlException.Number, the severity expected in
        /// Class, and a fragment of the message. CustomerID -1 matches no Customer, because
        /// IDENTITY starts at 1. The duplicate 9001 fails only on the second insert, since
        /// IDENTITY_INSERT is switched on in the same batch. The third row fails because
        /// IDENTITY_INSERT is off, and NINE-CHARS is longer than eight characters. RAISERROR with a
        /// literal message reports 50000 and fills %s from its argument.
        /// </summary>
        [Theory]
        [InlineData("INSERT INTO [dbo].[Invoice] ([ID], [CustomerID]) VALUES (100, -1)", 547, 16, "The INSERT statement conflicted with the FOREIGN KEY constraint")]
        [InlineData("SET IDENTITY_INSERT [dbo].[Customer] ON; INSERT INTO [dbo].[Customer] ([ID], [Code]) VALUES (9001, 'A'); INSERT INTO [dbo].[Customer] ([ID], [Code]) VALUES (9001, 'B')", 2627, 14, "Violation of PRIMARY KEY constraint")]
        [InlineData("INSERT INTO [dbo].[Customer] ([ID], [Code]) VALUES (9002, 'A')", 544, 16, "Cannot insert explicit value for identity column")]
        [InlineData("INSERT INTO [dbo].[Customer] ([Code]) VALUES ('NINE-CHARS')", 8152, 16, "String or binary data would be truncated")]
        [InlineData("RAISERROR('SAGE ERROR 50003: %s is reserved', 16, 1, N'Job 7')", 50000, 16, "SAGE ERROR 50003: Job 7 is reserved")]
        [InlineData("SELECT * FROM [dbo].[NoSuchTable]", 208, 16, "Invalid object name")]
        [InlineData("RESTORE FILELISTONLY FROM DISK = N'C:\\NoSuchFolder\\None.bak'", 3201, 16, "Cannot open backup device")]
        [InlineData("BACKUP DATABASE [NoSuchDatabase] TO DISK = N'C:\\None.bak'", 911, 16, "does not exist")]
        [InlineData("DBCC CHECKDB([NoSuchDatabase]) WITH NO_INFOMSGS", 2520, 16, "Could not find database 'NoSuchDatabase'")]
        public void Errors_carry_SQL_Server_numbers(string sql, int number, int severity, string message)
        {
            using (var c = _db.Open())
            {
                // Scalar raises the first error the batch returns, and Number and Class come from
                // the server's error.
                var e = Assert.Throws<SqlException>(() => Scalar(c, sql));
                Assert.Equal(number, e.Number);
                Assert.Equal(severity, e.Class);
                Assert.Contains(message, e.Message);
            }
        }

        [Fact]
        public void Named_foreign_key_cascades_shows_in_the_catalog_and_is_suspended_and_checked_again()
        {
            using (var c = _db.Open())
            {
                // The constraint names contain ':' and '.', which are allowed because they are
                // bracketed. The lin key spans both hdr key columns, and WITH NOCHECK means
                // existing rows are not validated when the key is added.
                Scalar(c, @"CREATE TABLE [dbo].[hdr] ([recnum] bigint NOT NULL, [postyr] int NOT NULL, CONSTRAINT [PK:hdr] PRIMARY KEY ([recnum], [postyr]));
CREATE TABLE [dbo].[lin] ([recnum] bigint NOT NULL, [postyr] int NOT NULL, [linnum] int NOT NULL);
INSERT INTO [dbo].[hdr] VALUES (1, 2024), (2, 2025); INSERT INTO [dbo].[lin] VALUES (1, 2024, 1), (1, 2024, 2), (2, 2025, 1);
ALTER TABLE [dbo].[lin] WITH NOCHECK ADD CONSTRAINT [FK:lin.recnum] FOREIGN KEY ([recnum], [postyr]) REFERENCES [dbo].[hdr] ([recnum], [postyr]) ON DELETE CASCADE");
                // A header's delete takes its lines with it.
                Scalar(c, "DELETE FROM [dbo].[hdr] WHERE [recnum] = 1");
                // Deleting header 1 cascades to its two lines, leaving only the line of header 2,
                // so the count is 1.
                Assert.Equal(1, Scalar(c, "SELECT COUNT(*) FROM [dbo].[lin]"));
                // The join of 017's DataDefs.GetSourceColumnNameForRelation finds a composite key's second column.
                Assert.Equal("postyr", Scalar(c, @"SELECT [SourceColumns].[name] FROM sys.foreign_keys
JOIN sys.objects [SourceTable] ON [SourceTable].[object_id] = sys.foreign_keys.[parent_object_id]
JOIN sys.foreign_key_columns ON sys.foreign_key_columns.constraint_object_id = sys.foreign_keys.object_id
JOIN sys.objects [DestinationTable] ON [DestinationTable].[object_id] = sys.foreign_key_columns.referenced_object_id
JOIN sys.columns [DestinationColumns] ON [DestinationColumns].column_id = sys.foreign_key_columns.referenced_column_id AND [DestinationColumns].object_id = sys.foreign_key_columns.referenced_object_id
JOIN sys.columns [SourceColumns] ON [SourceColumns].column_id = sys.foreign_key_columns.parent_column_id AND [SourceColumns].object_id = sys.foreign_key_columns.parent_object_id
WHERE [SourceTable].[name] = 'lin' AND [DestinationTable].[name] = 'hdr' AND [DestinationColumns].[name] = 'postyr'"));
                // 019's migration suspends the key, writes a line without its header, and checks the key again.
                Scalar(c, "ALTER TABLE [dbo].[lin] NOCHECK CONSTRAINT [FK:lin.recnum]; INSERT INTO [dbo].[lin] VALUES (9, 2024, 1)");
                // A restored copy keeps the key suspended.
                string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), _db.Name + ".bak"), copy = _db.Name + "_copy";
                // The backup file and the copy are removed in finally even if the backup, the
                // restore or the insert fails.
                try
                {
                    Scalar(c, "BACKUP DATABASE [" + _db.Name + "] TO DISK = N'" + file + "'; RESTORE DATABASE [" + copy + "] FROM DISK = N'" + file + "'");
                    using (var restored = StandInDatabase.Open(copy))
                        Scalar(restored, "INSERT INTO [dbo].[lin] VALUES (8, 2024, 1)");
                }
                finally
                {
                    // Pooled connections to the copy would keep it in use and make DROP DATABASE
                    // fail.
                    SqlConnection.ClearAllPools();
                    Scalar(c, "IF DB_ID('" + copy + "') IS NOT NULL DROP DATABASE [" + copy + "]");
                    // File.Delete does nothing if the file was never written.
                    System.IO.File.Delete(file);
                }
                var e = Assert.Throws<SqlException>(() => Scalar(c, "ALTER TABLE [dbo].[lin] WITH CHECK CHECK CONSTRAINT [FK:lin.recnum]"));
                Assert.Equal(547, e.Number);
                // The message must name the constraint, the database, the referenced table and its
                // first key column, in SQL Server's wording.
                Assert.Contains("constraint \"FK:lin.recnum\". The conflict occurred in database \"" + _db.Name + "\", table \"dbo.hdr\", column 'recnum'.", e.Message);
            }
        }

        [Fact]
        public void Backup_file_is_found_where_MONO_IOMAP_finds_a_Windows_path_and_lists_the_databases_files()
        {
            // A random folder name keeps repeated or parallel runs apart.
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "stubbackup" + Guid.NewGuid().ToString("N").Substring(0, 8));
            System.IO.Directory.CreateDirectory(folder);
            try
            {
                // For example, a temp folder /tmp/stubbackupab12cd34 becomes
                // C:\TMP\STUBBACKUPAB12CD34\Copy.BAK, so the server has to map the drive letter,
                // backslashes and upper case back to the real folder.
                string windowsPath = "C:" + folder.ToUpperInvariant().Replace('/', '\\') + "\\Copy.BAK";
                // The session is on master, so the database being backed up is not its current
                // one.
                using (var c = StandInDatabase.Open("master"))
                {
                    // NOFORMAT, NOINIT and SKIP must all be accepted, and the path arrives as a
                    // parameter rather than in the text.
                    using (var cmd = new SqlCommand("BACKUP DATABASE [" + _db.Name + "] TO DISK = @file WITH NOFORMAT, NOINIT, SKIP", c))
                    {
                        cmd.Parameters.AddWithValue("@file", windowsPath);
                        cmd.ExecuteNonQuery();
                    }
                    // The file must appear in the real folder under its original-case name.
                    Assert.True(System.IO.File.Exists(System.IO.Path.Combine(folder, "Copy.BAK")));
                    using (var cmd = new SqlCommand("RESTORE FILELISTONLY FROM DISK = @file", c))
                    {
                        cmd.Parameters.AddWithValue("@file", windowsPath);
                        using (var r = cmd.ExecuteReader())
                        {
                            Assert.True(r.Read());
                            // The logical names are the database name plus _Data and _Log, with
                            // types D and L, in that order and with no other files.
                            Assert.Equal(new object[] { _db.Name + "_Data", "D" }, new[] { r["LogicalName"], r["Type"] });
                            Assert.True(r.Read());
                            Assert.Equal(new object[] { _db.Name + "_Log", "L" }, new[] { r["LogicalName"], r["Type"] });
                            Assert.False(r.Read());
                        }
                    }
                }
            }
            finally
            {
                // The recursive delete also removes the backup file.
                System.IO.Directory.Delete(folder, true);
            }
        }

        [Theory]
        [InlineData(null, "wrong password", 18456, 14)]
        [InlineData("NoSuchDatabase", null, 4060, 11)]
        public void Failed_login_carries_SQL_Server_numbers(string database, string password, int number, int severity)
        {
            // A null database falls back to the fixture's, so only the password is wrong; a null
            // password falls back to the default, so only the database is wrong.
            using (var c = new SqlConnection(StandInDatabase.ConnectionString(database ?? _db.Name, password)))
            {
                // Both failures surface from Open itself, before any command is sent.
                var e = Assert.Throws<SqlException>(() => c.Open());
                Assert.Equal(number, e.Number);
                Assert.Equal(severity, e.Class);
            }
        }
    }
}
