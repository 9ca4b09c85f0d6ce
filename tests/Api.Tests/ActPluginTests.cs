using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.CustomEntities;
using Act.Framework.Features;
using Act.UI;
using NorveTor.ActPlugin;
using Xunit;

namespace Api.Tests
{
    /// <summary>
    /// The contact manager's plug-in (054) in its host's stand-in (stubs/Act): the host holds the
    /// logged-on database and the current company, and the plug-in's company tab (what
    /// CustomTabPagePlugin puts on a company's detail view) runs its "Create client..." job. The job
    /// first asks the licence service for the plug-in's entitlement (licence id ACT); with none it
    /// stops at its message, so nothing goes to the accounting company and no association is kept.
    /// </summary>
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
    }
}
