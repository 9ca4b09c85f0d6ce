/*
 * Exercises the export side. An Assembler turns a field map into one tab-separated record, and a
 * BratalinUniversalFile writes header lines and records to a readable .auf file and an encrypted
 * .aef file, both named from one base path and finished by CloseAufFile. Other tests write a
 * configuration file and read a tab-separated form catalogue with BratalinFormsReader, checking
 * how forms are sorted by country, state, type and reporting period. Each fixture makes its own
 * GUID-named temporary path and removes it in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;
using ZalriRix.IxteDex;
using ZalriRix.IxteDex.Assemblers;

namespace Parts.Tests
{
    /// <summary>
    /// xUnit creates a new instance for every test and disposes it afterwards, so the constructor
    /// and Dispose give each test its own empty folder.
    /// </summary>
    public class AufFileTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "auf-" + Guid.NewGuid().ToString("N"));

        public AufFileTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void RecordsAreWrittenToTheReadableAndTheEncryptedFile()
        {
            // Only two fields are set and the rest stay empty, which is why the expected record
            // has empty columns between the amount and the state.
            RNGMap map = new RNGMap();
            map.SetData(eRNG.NonemployeeCompensation, "1500.00");
            map.SetData(eRNG.DestinationState, "CA");
            string record = new Assembler().GenerateRecordFile(Assembler.eRecordType.RNG, map);

            string key = "0123456789ABCDEF0123456789ABCDEF";
            // The writer adds the extensions itself: the base path "export" yields export.auf and
            // export.aef, both checked below.
            BratalinUniversalFile file = new BratalinUniversalFile(Path.Combine(folder, "export"), key, true);
            file.WriteAufHeader("VER\t2.26", "DAT\t2024");
            file.WriteAufRecord(record);
            // CloseAufFile has to come before the checks, because they read both files back from
            // disk.
            file.CloseAufFile();

            Assert.Equal("RNG\t1500.00\t\t\tCA", record);
            string[] expected = { "VER\t2.26", "DAT\t2024", record };
            Assert.Equal(expected, File.ReadAllLines(Path.Combine(folder, "export.auf")));

            // The encrypted file is a 130-character shell header, then the same lines in AES-CBC.
            byte[] aef = File.ReadAllBytes(Path.Combine(folder, "export.aef"));
            // Only the first 32 bytes are decoded as ASCII to find the header's leading text.
            Assert.StartsWith("Bratalin AUF", Encoding.ASCII.GetString(aef, 0, 32));
            // The decryptor uses the key text's ASCII bytes with this fixed 16-byte IV. A
            // 32-character key gives a 32-byte, AES-256 key, and Aes.Create defaults to CBC with
            // PKCS7 padding.
            byte[] iv = { 0x41, 0x41, 0x54, 0x52, 0x49, 0x58, 0x20, 0x53, 0x4F, 0x46, 0x54, 0x57, 0x41, 0x52, 0x45, 0x00 };
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(Encoding.ASCII.GetBytes(key), iv))
            using (CryptoStream crypto = new CryptoStream(new MemoryStream(aef, 130, aef.Length - 130), decryptor, CryptoStreamMode.Read))
            using (StreamReader reader = new StreamReader(crypto))
            {
                // Every line, the last one included, ends with Environment.NewLine in the
                // decrypted text.
                Assert.Equal(string.Join(Environment.NewLine, expected) + Environment.NewLine, reader.ReadToEnd());
            }
        }

        [Fact]
        public void FieldsAreKeyedByNameSoUnsetFieldsStayEmptyInTheirColumns()
        {
            // Only one field is set, so the record shows where each field lands: column 0 is the
            // record type, the last column holds 9 and every column between is empty.
            GTOMap map = new GTOMap();
            map.SetData(eGTO.AdditionalMedicareWages, "9");
            string[] columns = new Assembler().GenerateRecordFile(Assembler.eRecordType.GTO, map).Split('\t');

            Assert.Equal("GTO", columns[0]);
            Assert.Equal("9", columns.Last());
            Assert.All(columns.Skip(1).Take(columns.Length - 2), c => Assert.Equal(string.Empty, c));
        }

        [Fact]
        public void ACanadianConfigurationNamesItsNineDigitCompany()
        {
            string path = Path.Combine(folder, "config.ini");
            // The object writes to the path given in its constructor, and the nine-digit company
            // value appears unchanged on its Company= line.
            new ConfigurationFile(path, "123456789", eOperationMode.History) { HistoryFilter = eHistoryFilter.All }.WriteConfigurationFile(true);
            Assert.Contains("Company=123456789", File.ReadAllLines(path));
        }
    }

    /// <summary>
    /// Each test writes its catalogue lines to a temporary file of its own, deleted in Dispose.
    /// </summary>
    public class FormCatalogueTests : IDisposable
    {
        readonly string path = Path.Combine(Path.GetTempPath(), "forms-" + Guid.NewGuid().ToString("N") + ".txt");

        public void Dispose()
        {
            File.Delete(path);
        }

        /// <summary>
        /// Builds one nine-column catalogue line: name, display name, state, type, two fixed
        /// columns, the period code, an empty eighth column that the daily-form test fills, and the
        /// description.
        /// </summary>
        static string Line(string name, string display, string state, string type, string period, string description)
        {
            return string.Join("\t", name, display, state, type, "2024-01-01", "0", period, "", description);
        }

        /// <summary>
        /// Writes the lines, reads them with a new reader and returns it, so each call sees only
        /// its own lines.
        /// </summary>
        BratalinFormsReader Read(params string[] lines)
        {
            File.WriteAllLines(path, lines);
            BratalinFormsReader reader = new BratalinFormsReader();
            reader.ReadForms(path);
            return reader;
        }

        [Fact]
        public void CatalogueIsSplitIntoFederalPayrollFormsByCountry()
        {
            // Period codes traced in these tests: 3 reads as Quarterly and 5 as Daily, while 9 is
            // rejected. The bracketed prefix of a description is dropped, as the 941 check shows.
            BratalinFormsReader reader = Read(
                Line("941_FORM", "941", "FE", "Federal", "3", "[941] Employer's quarterly return"),
                Line("T4_SUMMARY", "T4 Summary", "FE", "Federal", "2", "[T4] Summary"),
                Line("ROE", "Record of Employment", "FE", "Federal", "1", "ROE"),
                Line("1099_MISC", "1099-MISC", "FE", "1099", "2", "[1099] Misc"),
                Line("CA_DE9", "DE 9", "CA", "State", "3", "[DE9] Quarterly"));

            // The 1099 and state rows fall out. T4 Summary and ROE go to Canada in catalogue
            // order, and 941 alone goes to the United States.
            List<BratalinForm> us = reader.GetFederalPayrollForms(BratalinFormsReader.Country.UnitedStates);
            List<BratalinForm> canada = reader.GetFederalPayrollForms(BratalinFormsReader.Country.Canada);

            BratalinForm form941 = Assert.Single(us);
            Assert.Equal("941_FORM", form941.FormName);
            Assert.Equal(FormType.Federal, form941.FormType);
            Assert.Equal(ReportPeriod.Quarterly, form941.ReportingPeriod);
            Assert.Equal("Employer's quarterly return", form941.Description);
            Assert.Equal(new[] { "T4_SUMMARY", "ROE" }, canada.Select(f => f.FormName));
        }

        [Fact]
        public void WithholdingCertificatesBecomeBlankFormsWithoutAPeriod()
        {
            BratalinFormsReader reader = Read(
                Line("W-4_FORM", "W-4", "FE", "Federal", "2", "[W4] Withholding"),
                Line("GA_G-4_FORM", "G-4", "GA", "State", "2", "[G4] Georgia withholding"));

            // W-4 and G-4 rows carry period 2, yet they come back as blank forms with no period,
            // and their descriptions come from fixed text rather than the catalogue.
            BratalinForm w4 = Assert.Single(reader.GetFederalPayrollForms(BratalinFormsReader.Country.UnitedStates));
            BratalinForm g4 = Assert.Single(reader.GetStatePayrollForms("GA"));

            Assert.Equal(FormType.BlankForm, w4.FormType);
            Assert.Equal(ReportPeriod.None, w4.ReportingPeriod);
            Assert.EndsWith("PRINTS A BLANK FORM WITH ONLY YOUR COMPANY INFORMATION FILLED IN.", w4.Description);
            Assert.Equal(FormType.BlankForm, g4.FormType);
            Assert.StartsWith("Employee's Withholding Allowance Certificate.", g4.Description);
        }

        [Fact]
        public void ADailyFormIsReadWithTheBreakoutOfItsOwnColumn()
        {
            // Here the eighth column holds 4, read as the Daily breakout, apart from the period
            // code 5.
            BratalinForm form = Assert.Single(Read("DAILY_FORM\tDaily\tFE\tFederal\t2024-01-01\t0\t5\t4\t[D] Daily deposits")
                .GetFederalPayrollForms(BratalinFormsReader.Country.UnitedStates));
            Assert.Equal(ReportPeriod.Daily, form.ReportingPeriod);
            Assert.Equal(DataBreakout.Daily, form.DataBreakoutPeriod);
        }

        [Fact]
        public void AnUnknownReportingPeriodStopsTheRead()
        {
            // An unknown period makes ReadForms throw a plain Exception, so Read never returns.
            Exception ex = Assert.Throws<Exception>(() => Read(Line("941_FORM", "941", "FE", "Federal", "9", "x")));
            Assert.Contains("did not recognize reporting period: 9", ex.Message);
        }
    }
}
