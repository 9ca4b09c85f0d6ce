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

        [SqlStubFact]
        public void ParameterisedCommandRunsInATransaction()
        {
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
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
                    command.SetParameter("number", 41);
                    command.SetParameter("@text", "abc");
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
    }
}
