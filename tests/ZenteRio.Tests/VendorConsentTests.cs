/*
 * Creates a uniquely named company database on the SqlStub server, inserts one vendor with record
 * number 7 into actpay, and runs the vendor electronic consent report for just that number. The
 * single RCP line of consent.auf is split on tabs, and its fields are found through the eRCP enum.
 * The test checks that the owner's name is split into first, middle and last names while the full
 * name is kept as well. Cleanup in finally drops the database and deletes the temporary folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NorveTor.SQL;
using Xunit;
using ZalriRix.IxteDex;
using ZalriRix.ZenteRio;
using Data.Tests;

namespace ZenteRio.Tests
{
    /// <summary>
    /// The vendor electronic consent run on a company made with the project's scripts on the SQL
    /// Server stand-in: each vendor becomes an RCP record of the readable AUF file.
    /// </summary>
    public class VendorConsentTests
    {
        [SqlStubFact]
        public void AUsVendorsRecipientCarriesItsOwnersName()
        {
            string name = "zenterio_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string folder = Path.Combine(Path.GetTempPath(), name);
            Directory.CreateDirectory(folder);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    using (var database = NorveTor.Database.Server_Extensions.CreateNewRalviZoDatabase(server, name, false, NorveTor.Database.LocalizedVersion.UnitedStates))
                    using (var connection = database.CreateConnection())
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // vndnme differs from ownnme, so the assertions show that the
                            // recipient's names come from the owner column, not the vendor name.
                            command.SetParameter("vndnme", "Smith Framing");
                            command.SetParameter("ownnme", "John Q Smith");
                            command.SetParameter("state_", "IL");
                            command.SetParameter("fedidn", "123-45-6789");
                            command.ExecuteNonQuery("INSERT INTO [dbo].[actpay] ([recnum],[vndnme],[ownnme],[state_],[fedidn]) VALUES (7,@vndnme,@ownnme,@state_,@fedidn)");
                        }
                        ZalriRix.DataAccess.MiddleMan.LoadStaticColumnProperties(connection);

                        ZalriRix.DateUtilities.MBDate.SetDateFormat("US");
                        var manager = new QueryManager(database, "01/01/2024", "12/31/2024", 2024, 0, 0, Path.Combine(folder, "consent"));
                        manager.Key = "0123456789ABCDEF0123456789ABCDEF";
                        manager.IncludeReadableOutput = true;
                        // The list holds 7, the recnum inserted above, so that vendor is the one
                        // reported; Single then needs exactly one RCP line.
                        manager.RunVendorElectronicConsentReport(connection, new List<decimal> { 7 });

                        string[] rcp = File.ReadAllLines(Path.Combine(folder, "consent.auf")).Single(l => l.StartsWith("RCP\t")).Split('\t');
                        // The three words of ownnme land in FirstName, MiddleName and LastName in
                        // order, while Name keeps the whole string unchanged.
                        Assert.Equal("John", rcp[(int)eRCP.FirstName]);
                        Assert.Equal("Q", rcp[(int)eRCP.MiddleName]);
                        Assert.Equal("Smith", rcp[(int)eRCP.LastName]);
                        Assert.Equal("John Q Smith", rcp[(int)eRCP.Name]);
                    }
                }
                finally
                {
                    using (var master = server.GetMasterDatabase())
                    using (var connection = master.CreateConnection())
                    using (var command = connection.CreateCommand())
                        command.ExecuteNonQuery("DROP DATABASE [" + name + "]");
                    Directory.Delete(folder, true);
                }
            }
        }
    }
}
