using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.CustomEntities;
using Act.Framework.Features;
using Act.Framework.Opportunities;
using Act.UI;
using Data.Tests;
using Microsoft.Win32;
using NorveTor.ActPlugin;
using NorveTor.ApiInterface;
using NorveTor.ApiInterface.XmlSerialization;
using NorveTor.Database;
using NorveTor.SQL;
using Xunit;
using ZalriRix.API;
using ZalriRix.DataAccess;

namespace Api.Tests
{
    /// <summary>
    /// The contact manager's plug-in (054) in its host's stand-in (stubs/Act): the host holds the
    /// logged-on database and the current company, and the plug-in's company tab (what
    /// CustomTabPagePlugin puts on a company's detail view) runs its "Create client..." job. The job
    /// first asks the licence service for the plug-in's entitlement (licence id ACT); with none it
    /// stops at its message, so nothing goes to the accounting company and no association is kept.
    /// </summary>
    [Collection("company")]
    public class ActPluginTests
    {
        [Fact]
        public void CreateClientStopsAtTheEntitlementCheckWithoutALicence()
        {
            var host = new ActApplication();
            var framework = new ActFramework("Chris");
            framework.Features.Grant(FeatureManager.Companies_CreateEdit, FeatureManager.Contact_CreateEdit);
            Company company = framework.Companies.CreateCompany();
            company.Name = "Main Street Builders";
            company.Fields["City"] = "Springfield";
            company.Update();
            // The association table, as the tab plug-in makes it at the first logon.
            framework.Database.LockDatabase(DatabaseLockReason.SchemaChange);
            framework.CustomEntities.CreateCustomSubEntity("S100CSQLCOMPANYASSOCIATIONS", "RENBEREN SQL Company Associations", ParentEntity.CompanyAssociated, true, "RENBEREN SQL Company Associations");
            framework.Database.UnlockDatabase();
            host.LogOn(framework);
            host.ApplicationState.CurrentCompany = company;

            var seen = new List<string>();
            using (var tab = new RENBERENActCompanyUserControl(host))
            using (var watch = new Timer { Interval = 300 })
            {
                // No one answers here: each modal window is noted and closed.
                watch.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    {
                        // Mono's message box draws its text; it keeps it in msgbox_text.
                        object text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
                        seen.Add(form.Text + ": " + (text ?? string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text))));
                        form.DialogResult = DialogResult.Cancel;
                    }
                };
                watch.Start();
                ((Button)tab.Controls["createClientButton"]).PerformClick();
            }

            Console.WriteLine("sent: Create client... for " + company.Name + "; came back: " + string.Join(" | ", seen));
            Assert.Single(seen);
            Assert.Contains("You do not have the correct Act Entitlement codes activated.", seen[0]);
            Assert.Empty(framework.CustomEntities.GetSubEntityManager<CustomSubEntity>("S100CSQLCOMPANYASSOCIATIONS").GetCustomSubEntities(company, null));
        }

        /// <summary>
        /// Behind the entitlement check (the licence service's answer cached as a licence with id ACT
        /// leaves it), with one company of this server enabled in the plug-in's settings: "Create
        /// vendor..." on the company tab adds the vendor and its contact to a company the scripts made
        /// (the required-information window answered with OK) and keeps the association; a second
        /// click answers that the company is already linked to that vendor. The host's part of the
        /// XML API (InitApp, the data source, the request document) is done as ClientListTests does it.
        /// </summary>
        /// <summary>
        /// The XML API leaves a null column out of its row. The duplicate check before a create finds
        /// nothing in an empty answer or in a row without a short name, and the salesperson list
        /// names an employee by the names the row has.
        /// </summary>
        [Fact]
        public void AnswersWithoutRowsOrColumnsAreReadAsEmpty()
        {
            const string head = "<MBXML><MBXMLMsgsRs><SQLRunRs statusCode=\"0\" statusSeverity=\"Info\" statusMessage=\"OK\"><xml xmlns:z=\"#RowsetSchema\">";
            const string tail = "</xml></SQLRunRs></MBXMLMsgsRs></MBXML>";

            Assert.False(ApiManager.FindEntityNameInResponseString(head + tail, "Acme Supply", ""));
            Assert.False(ApiManager.FindEntityNameInResponseString(head + "<z:row Name=\"ACME\"/>" + tail, "Acme Supply", "ACME"));
            Assert.Equal("Lee", ApiManager.ParseEmployeeListResponse(head + "<z:row ObjectID=\"7\" EmployeeStatus=\"1\" LastName=\"Lee\"/>" + tail)[7]);
        }

        /// <summary>
        /// At logon the tab plug-in moves the old links into its new tables: an opportunity's old
        /// link is moved even when no company has an old link, and the old row is marked deleted.
        /// </summary>
        [Fact]
        public void LogonMovesAnOpportunitysOldLinkWithoutOldCompanyLinks()
        {
            var host = new ActApplication();
            var framework = new ActFramework("Chris");
            Opportunity opportunity = framework.Opportunities.CreateOpportunity();
            opportunity.Update();
            framework.Database.LockDatabase(DatabaseLockReason.SchemaChange);
            framework.CustomEntities.CreateCustomSubEntity("S100CSQLCOMPANYASSOCIATIONS", "Companies", ParentEntity.CompanyAssociated, true, "Companies");
            framework.CustomEntities.CreateCustomSubEntity("S100CSQLOPPASSOCIATIONS", "Opportunities", ParentEntity.Opportunity, true, "Opportunities");
            framework.CustomEntities.CreateCustomSubEntity("S100COPPASSOCIATIONS", "Old opportunities", ParentEntity.Opportunity, true, "Old opportunities");
            framework.Database.UnlockDatabase();
            CustomSubEntity old = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>("S100COPPASSOCIATIONS").CreateCustomEntity();
            old.SetOpportunities(framework.Opportunities.GetOpportunityAsOpportunityList(opportunity));
            old.CustomEntityFields["RENBEREN_JOB_ID"] = 4;
            old.CustomEntityFields["RENBEREN_CLIENT_ID"] = 2;
            old.Update();
            host.LogOn(framework);

            object plugin = Activator.CreateInstance(typeof(RENBERENActCompanyUserControl).Assembly.GetType("NorveTor.ActPlugin.CustomTabPagePlugin"), true);
            plugin.GetType().GetField("_application", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(plugin, host);
            plugin.GetType().GetMethod("ApplicationAfterLogon", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, new object[] { host, EventArgs.Empty });

            CustomSubEntity moved = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>("S100CSQLOPPASSOCIATIONS").GetCustomSubEntities(opportunity, null).Single();
            Assert.Equal(4, moved.CustomEntityFields["RENBEREN_JOB_ID"]);
            Assert.Equal(1, old.CustomEntityFields["RENBEREN_DELETED"]);
        }

        /// <summary>
        /// A company's old link that its new table cannot take (a job's name runs to 50 characters,
        /// the new table's to 40) is not moved, and stays a live old link for a later logon.
        /// </summary>
        [Fact]
        public void LogonKeepsACompanysOldLinkThatCouldNotBeMoved()
        {
            var host = new ActApplication();
            var framework = new ActFramework("Chris");
            framework.Features.Grant(FeatureManager.Database_DefineFields);
            Company company = framework.Companies.CreateCompany();
            company.Update();
            Type factory = typeof(RENBERENActCompanyUserControl).Assembly.GetType("NorveTor.ActPlugin.RENBERENCompanyAssociationDescriptorFactory");
            ((RENBERENCompanySubEntityDescriptorFactory)Activator.CreateInstance(factory, framework)).CreateCustomSubEntity();
            framework.Database.LockDatabase(DatabaseLockReason.SchemaChange);
            framework.CustomEntities.CreateCustomSubEntity("S100CCOMPANYASSOCIATIONS", "Old companies", ParentEntity.Company, true, "Old companies");
            framework.Database.UnlockDatabase();
            CustomSubEntity old = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>("S100CCOMPANYASSOCIATIONS").CreateCustomEntity();
            old.SetCompanies(framework.Companies.GetCompanyAsCompanyList(company));
            old.CustomEntityFields["RENBEREN_COMPANY_NAME"] = "Acme";
            old.CustomEntityFields["RENBEREN_ENTITY_TYPE"] = "Job";
            old.CustomEntityFields["RENBEREN_ENTITY_ID"] = 4;
            old.CustomEntityFields["RENBEREN_ENTITY_NAME"] = "Riverside Elementary School Gymnasium Renovation";
            old.Update();
            host.LogOn(framework);

            LogOnThroughThePlugin(host);

            Assert.Empty(framework.CustomEntities.GetSubEntityManager<CustomSubEntity>("S100CSQLCOMPANYASSOCIATIONS").GetCustomSubEntities(company, null));
            Assert.Null(old.CustomEntityFields["RENBEREN_DELETED"]);
        }

        /// <summary>
        /// An opportunity's old link that its new table cannot take (a job's name over 40
        /// characters) is not moved, and stays a live old link for a later logon.
        /// </summary>
        [Fact]
        public void LogonKeepsAnOpportunitysOldLinkThatCouldNotBeMoved()
        {
            var host = new ActApplication();
            var framework = new ActFramework("Chris");
            framework.Features.Grant(FeatureManager.Database_DefineFields);
            Opportunity opportunity = framework.Opportunities.CreateOpportunity();
            opportunity.Update();
            Type factory = typeof(RENBERENActCompanyUserControl).Assembly.GetType("NorveTor.ActPlugin.RENBERENOpportunityAssociationDescriptorFactory");
            ((RENBERENOpportunitySubEntityDescriptorFactory)Activator.CreateInstance(factory, framework)).CreateCustomSubEntity();
            framework.Database.LockDatabase(DatabaseLockReason.SchemaChange);
            framework.CustomEntities.CreateCustomSubEntity("S100CSQLCOMPANYASSOCIATIONS", "Companies", ParentEntity.CompanyAssociated, true, "Companies");
            framework.CustomEntities.CreateCustomSubEntity("S100COPPASSOCIATIONS", "Old opportunities", ParentEntity.Opportunity, true, "Old opportunities");
            framework.Database.UnlockDatabase();
            CustomSubEntity old = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>("S100COPPASSOCIATIONS").CreateCustomEntity();
            old.SetOpportunities(framework.Opportunities.GetOpportunityAsOpportunityList(opportunity));
            old.CustomEntityFields["RENBEREN_COMPANY_NAME"] = "Acme";
            old.CustomEntityFields["RENBEREN_JOB_ID"] = 4;
            old.CustomEntityFields["RENBEREN_JOB_NAME"] = "Riverside Elementary School Gymnasium Renovation";
            old.CustomEntityFields["RENBEREN_CLIENT_ID"] = 2;
            old.Update();
            host.LogOn(framework);

            LogOnThroughThePlugin(host);

            Assert.Empty(framework.CustomEntities.GetSubEntityManager<CustomSubEntity>("S100CSQLOPPASSOCIATIONS").GetCustomSubEntities(opportunity, null));
            Assert.Null(old.CustomEntityFields["RENBEREN_DELETED"]);
        }

        /// <summary>
        /// Runs the tab plug-in's logon for the host; the migration's warning, when one shows, is closed.
        /// </summary>
        private static void LogOnThroughThePlugin(ActApplication host)
        {
            object plugin = Activator.CreateInstance(typeof(RENBERENActCompanyUserControl).Assembly.GetType("NorveTor.ActPlugin.CustomTabPagePlugin"), true);
            plugin.GetType().GetField("_application", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(plugin, host);
            using (var watch = new Timer { Interval = 300 })
            {
                watch.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                        form.DialogResult = DialogResult.OK;
                };
                watch.Start();
                plugin.GetType().GetMethod("ApplicationAfterLogon", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, new object[] { host, EventArgs.Empty });
            }
        }

        [SqlStubFact]
        public void CreateVendorAddsTheVendorWithItsContactAndKeepsTheAssociation()
        {
            CreateTwiceFromTheCompanyTab("Vendor", "vndtyp", "recnum\ttypnme", "3\tSupplier", command =>
            {
                var vendor = command.FillTable("select recnum, vndnme, addrs1, ctynme, zipcde, vndtyp from actpay").Rows.Cast<System.Data.DataRow>().Single();
                Assert.Equal("1|Acme Supply|9 Mill Lane|Salem|97301|3", string.Join("|", vendor.ItemArray));
                var line = command.FillTable("select recnum, linnum, cntnme, phnnum, e_mail from vndcnt").Rows.Cast<System.Data.DataRow>().Single();
                Assert.Equal("1|1|Bob Ray|555-0142|bob@acme.example", string.Join("|", line.ItemArray));
            });
        }

        /// <summary>
        /// "Create client..." likewise: the window lists the company's client statuses (3-6's list,
        /// clnsts), and the client is added with that status, its contact and the association.
        /// </summary>
        [SqlStubFact]
        public void CreateClientAddsTheClientWithItsContactAndKeepsTheAssociation()
        {
            CreateTwiceFromTheCompanyTab("Client", "clnsts", "recnum\tstsnme", "2\tActive", command =>
            {
                var client = command.FillTable("select recnum, clnnme, addrs1, ctynme, zipcde, status from reccln").Rows.Cast<System.Data.DataRow>().Single();
                Assert.Equal("1|Acme Supply|9 Mill Lane|Salem|97301|2", string.Join("|", client.ItemArray));
                var line = command.FillTable("select recnum, linnum, cntnme, phnnum, e_mail from clncnt").Rows.Cast<System.Data.DataRow>().Single();
                Assert.Equal("1|1|Bob Ray|555-0142|bob@acme.example", string.Join("|", line.ItemArray));
            });
        }

        /// <summary>
        /// "Create job..." likewise: the window lists the job statuses, and the job is added with
        /// that status, its contact and the association.
        /// </summary>
        [SqlStubFact]
        public void CreateJobAddsTheJobWithItsContactAndKeepsTheAssociation()
        {
            CreateTwiceFromTheCompanyTab("Job", "jobsts", "recnum\tstsnme", "4\tContract", command =>
            {
                var job = command.FillTable("select recnum, jobnme, addrs1, ctynme, zipcde, status from actrec").Rows.Cast<System.Data.DataRow>().Single();
                Assert.Equal("1|Acme Supply|9 Mill Lane|Salem|97301|4", string.Join("|", job.ItemArray));
                var line = command.FillTable("select recnum, linnum, cntnme, phnnum, e_mail from jobcnt").Rows.Cast<System.Data.DataRow>().Single();
                Assert.Equal("1|1|Bob Ray|555-0142|bob@acme.example", string.Join("|", line.ItemArray));
            });
        }

        /// <summary>
        /// Makes a company with the scripts (the entity's one list row written, the user in a group),
        /// does the host's part and clicks the company tab's Create button for the entity twice: the
        /// first adds it without a message, the second answers that the company is already linked.
        /// </summary>
        private static void CreateTwiceFromTheCompanyTab(string entity, string listTable, string listFields, string listRow, Action<Command> check)
        {
            string name = "h37act" + entity.ToLower() + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string user = string.IsNullOrEmpty(Environment.UserDomainName) ? Environment.UserName : Environment.UserDomainName + "\\" + Environment.UserName;
            const string productKey = @"Software\WOW6432Node\Sage\Sage 100 Contractor";
            bool installed = Registry.LocalMachine.OpenSubKey(productKey) != null;
            FieldInfo entitled = typeof(RENBERENLicensingHelper).GetField("_isEntitled", BindingFlags.NonPublic | BindingFlags.Static);
            FieldInfo settings = typeof(S100CSQLSettingsIO).GetField("_currentSettings", BindingFlags.NonPublic | BindingFlags.Static);
            FieldInfo apiField = typeof(ApiManager).GetField("_api", BindingFlags.NonPublic | BindingFlags.Static);
            var api = new IMBXML();
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    using (var database = Server_Extensions.CreateNewRalviZoDatabase(server, name, true, LocalizedVersion.UnitedStates))
                    using (var connection = database.CreateConnection())
                    {
                        MiddleMan.LoadStaticColumnProperties(connection);
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, listTable, listFields, listRow, "", ""));
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "grplst", "recnum\tgrpnme\tpmsave", "1\tapi\tY", "", ""));
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "usrlst", "usrnme\tgroup1", user + "\t1", "", ""));
                            transaction.Commit();
                        }
                    }
                    DatabaseConnection.Server = server;
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(productKey))
                        key.SetValue("ProductRegion", "UnitedStates");
                    Assert.True((bool)typeof(IMBXML).Assembly.GetType("ZalriRix.API.mbAPIGlobal").GetMethod("InitApp").Invoke(null, null));
                    Assert.Equal(0, api.SetDataSource(SqlStub.Address));
                    foreach (var field in new[] { Tuple.Create("document", (object)new System.Xml.XmlDocument()), Tuple.Create("theErrH", Activator.CreateInstance(typeof(IMBXML).Assembly.GetType("ZalriRix.API.mbAPIErrorHandler"), true)), Tuple.Create("bSetupDone", (object)true) })
                        typeof(IMBXML).GetField(field.Item1, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(api, field.Item2);
                    apiField.SetValue(null, api);
                    entitled.SetValue(null, true);
                    var header = new S100CSQLSettingsHeader();
                    header.AddAuthentication(new S100CSQLApiAuthentication { ServerName = SqlStub.Address, Company = name, Enabled = true });
                    settings.SetValue(null, header);

                    var host = new ActApplication();
                    var framework = new ActFramework("Chris");
                    framework.Features.Grant(FeatureManager.Companies_CreateEdit, FeatureManager.Contact_CreateEdit);
                    Company company = framework.Companies.CreateCompany();
                    company.Name = "Acme Supply";
                    company.Fields["Address_1"] = "9 Mill Lane";
                    company.Fields["City"] = "Salem";
                    company.Fields["State"] = "OR";
                    company.Fields["Zip_Code"] = "97301";
                    var contact = new Act.Framework.Contacts.Contact { FirstName = "Bob", LastName = "Ray", ValidEmailAddress = "bob@acme.example" };
                    contact.Fields["Phone"] = "555-0142";
                    company.AddContact(contact);
                    company.Update();
                    framework.Database.LockDatabase(DatabaseLockReason.SchemaChange);
                    framework.CustomEntities.CreateCustomSubEntity("S100CSQLCOMPANYASSOCIATIONS", "RENBEREN SQL Company Associations", ParentEntity.CompanyAssociated, true, "RENBEREN SQL Company Associations");
                    framework.Database.UnlockDatabase();
                    host.LogOn(framework);
                    host.ApplicationState.CurrentCompany = company;

                    var seen = new List<string>();
                    using (var tab = new RENBERENActCompanyUserControl(host))
                    using (var watch = new Timer { Interval = 300 })
                    {
                        // The required-information window is answered with OK; the progress window
                        // closes itself; each message is noted and closed.
                        watch.Tick += (s, e) =>
                        {
                            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                            {
                                if (form.GetType().Name == "EntityRequiredInformationForm")
                                    ((Button)form.Controls.Find("okButton", true)[0]).PerformClick();
                                else if (form.GetType().Name != "EntityUpdateProgress")
                                {
                                    object text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
                                    seen.Add(form.Text + ": " + (text ?? string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text))));
                                    form.DialogResult = DialogResult.Cancel;
                                }
                            }
                        };
                        watch.Start();
                        ((Button)tab.Controls["create" + entity + "Button"]).PerformClick();
                        Console.WriteLine("sent: Create " + entity.ToLower() + "... for " + company.Name + "; came back: " + string.Join(" | ", seen));
                        Assert.Empty(seen);
                        ((Button)tab.Controls["create" + entity + "Button"]).PerformClick();
                        Console.WriteLine("sent: Create " + entity.ToLower() + "... again; came back: " + string.Join(" | ", seen));
                    }

                    // The already-associated message (ActCompanyAlreadyAssociatedInAct_Message).
                    Assert.Single(seen);
                    Assert.Contains("Only Act Companies that have Sage S100 Construction Management associations", seen[0]);
                    CustomSubEntity association = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>("S100CSQLCOMPANYASSOCIATIONS").GetCustomSubEntities(company, null).Single();
                    Assert.Equal(entity, association.CustomEntityFields["RENBEREN_ENTITY_TYPE"]);
                    Assert.Equal(1, association.CustomEntityFields["RENBEREN_ENTITY_ID"]);
                    Assert.Equal(name, association.CustomEntityFields["RENBEREN_COMPANY_NAME"]);
                    using (var database = server.GetDatabase(name))
                    using (var connection = database.CreateConnection())
                    using (var command = connection.CreateCommand())
                        check(command);
                }
                finally
                {
                    entitled.SetValue(null, false);
                    settings.SetValue(null, null);
                    apiField.SetValue(null, null);
                    api.DisableRequests();
                    if (!installed)
                        Registry.LocalMachine.DeleteSubKeyTree(productKey, false);
                    DatabaseConnection.singleton.Database = null;
                    DatabaseConnection.Server = null;
                    MiddleMan.FlushCaches();
                    if (server.DoesDatabaseExist(name))
                        using (var master = server.GetMasterDatabase())
                        using (var connection = master.CreateConnection())
                        using (var command = connection.CreateCommand())
                            command.ExecuteNonQuery("DROP DATABASE [" + name + "]");
                }
            }
        }
    }
}
