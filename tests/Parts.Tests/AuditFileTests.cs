/*
 * Builds an ACA audit package through the decision tree, completes it into a transaction, then
 * saves and reopens the audit file to check that filings, status copies and history paths survive
 * the round trip. The second test reruns the whole first test under a culture whose decimal
 * separator is a comma, so a number written or read with the current culture would break the round
 * trip. It restores the thread culture in finally, even when an assertion fails.
 */
using System.IO;
using System.Linq;
using AuditFileDLL;
using Xunit;

namespace Parts.Tests
{
    public class AuditFileTests
    {
        [Fact]
        public void AcaPackageIsCompletedIntoStatusCopiesAndSurvivesSaveAndOpen()
        {
            // A GUID-named folder keeps parallel runs apart; it is deleted only on the last line,
            // so a failing assertion leaves it behind.
            var dir = Path.Combine(Path.GetTempPath(), "auf_" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var audit = new AuditFile { VendorCode = "V1", FormCategory = "1095C", FilingYear = 2025 };
            // FilingDir sends the tree's output to the temporary folder, which is why the
            // history's input file is expected under it.
            var tree = new AcaDecisionTree(audit) { FormSeries = AcaDecisionTree.FormSeriesEnum.CSeries, CalvitroFederal = true, PrintEmployee = true, FilingDir = dir };

            // PopulatePackage must run before CompleteCurrentTransaction because it fills
            // CurrentPackage, which the next checks read. The first filing holds the two federal
            // forms, and with PrintEmployee set a second filing holds a single recipient form.
            Assert.True(tree.PopulatePackage("1.0", aufVersion: 2.5m));
            Assert.Equal(1, audit.CurrentPackage.FilingChoice);
            Assert.Equal(new[] { "Federal 1094-C", "Federal 1095-C" }, audit.CurrentPackage.Filings[0].Forms.Select(f => f.Description).ToArray());
            Assert.Equal(FormType.AcaRecipient, audit.CurrentPackage.Filings[1].Forms.Single().Type);

            audit.CompleteCurrentTransaction();
            // Completing adds a transaction, making two. Only the newest status carries the
            // federal and employee copies; the first transaction's status has none.
            Assert.Equal(2, audit.Transactions.Count);
            Assert.Equal(new[] { FilingType.Federal, FilingType.Employee }, audit.CurrentStatus.Copies.Select(c => c.Type).ToArray());
            Assert.Empty(audit.Transactions[0].Status.Copies);

            var file = Path.Combine(dir, "company.auf");
            audit.Save(file);
            // Open reads the file that Save wrote into a new object, so the checks below see only
            // what was persisted.
            var loaded = AuditFile.Open(file);
            Assert.Equal(2025, loaded.FilingYear);
            Assert.Equal(2, loaded.Transactions.Count);
            var copy = loaded.CurrentStatus.Copies.First(c => c.Type == FilingType.Federal);
            Assert.True(copy.Efiled);
            // The copy's first history keeps the XML path built from FilingDir.
            Assert.Equal(Path.Combine(dir, "1094C.xml"), copy.Histories.First().ReportInputFile);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void AuditFileSavedUnderGermanCultureOpensAgain()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try { AcaPackageIsCompletedIntoStatusCopiesAndSurvivesSaveAndOpen(); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }
    }
}
