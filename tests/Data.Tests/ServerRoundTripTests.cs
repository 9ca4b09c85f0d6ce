using NorveTor.SQL;
using Xunit;

namespace Data.Tests
{
    public class ServerRoundTripTests
    {
        [SqlStubFact]
        public void ParameterisedCommandRunsInATransaction()
        {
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
