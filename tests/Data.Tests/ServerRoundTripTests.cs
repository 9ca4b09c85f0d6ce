using NorveTor.SQL;
using Xunit;

namespace Data.Tests
{
    public class ServerRoundTripTests
    {
        [Fact]
        public void NoServerListeningMeansNoConnection()
        {
            // Nothing listens on port 1 of this machine.
            using (var server = new Server("tcp:127.0.0.1,1", "someone", "secret"))
                Assert.False(server.ConnectionPossible(2));
        }

        [Fact]
        public void BulkLoggedRecoveryIsNamedAsAlterDatabaseTakesIt()
        {
            Assert.Equal("BULK_LOGGED", Database.RecoveryMode.BulkLogged.SQLString());
        }

        [SqlStubFact]
        public void ParameterisedCommandRunsInATransaction()
        {
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                // The argument to ConnectionPossible is passed as a small number, 5 here and 2
                // above.
                Assert.True(server.ConnectionPossible(5));
                Assert.True(server.GetVersion() >= new System.Version(12, 0));
            }
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            using (var master = server.GetMasterDatabase())
            using (var connection = master.CreateConnection())
            using (var transaction = connection.BeginTransaction())
            {
                using (var command = transaction.CreateCommand())
                {
                    // The parameter is added as "number" yet read as @number below, while "@text"
                    // carries its sign, so either spelling binds.
                    command.SetParameter("number", 41);
                    command.SetParameter("@text", "abc");
                    // 41 + 1 comes back as 42, read as an int.
                    Assert.Equal(42, (int)command.ExecuteScalar("SELECT @number + 1"));
                    using (var reader = command.ExecuteQuery("SELECT @text, @number"))
                    {
                        Assert.True(reader.Read());
                        Assert.Equal("abc", reader.GetString(0));
                        Assert.Equal(41, reader.GetInt32(1));
                    }
                }
                transaction.Commit();
            }
        }

        [SqlStubFact]
        public void StatementWithoutFilterReadsCountRowsAndAggregates()
        {
            var statement = new Statement { View = "[sys].[databases]" };
            statement.AddColumns("[name]");
            statement.AddGlobalAggregate("database_id", "COUNT([database_id])", "Count");
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            using (var master = server.GetMasterDatabase())
            using (var connection = master.CreateConnection())
            using (var command = connection.CreateCommand())
            using (var reader = command.ExecuteQuery(statement.GenerateSelectStatement()))
            {
                // Three result sets come back in turn: the row count, the rows themselves, then
                // the COUNT aggregate, which must match the number of rows read.
                Assert.True(reader.Read());
                int count = reader.GetInt32(0);
                Assert.True(count > 0);
                Assert.True(reader.NextResult());
                int rows = 0;
                while (reader.Read()) rows++;
                Assert.Equal(count, rows);
                Assert.True(reader.NextResult());
                Assert.True(reader.Read());
                Assert.Equal(count, reader.GetInt32(0));
            }
        }
    }
}
