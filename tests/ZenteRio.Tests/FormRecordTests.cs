using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using NorveTor.SQL;
using Xunit;
using ZalriRix.IxteDex;
using ZalriRix.ZenteRio;

namespace ZenteRio.Tests
{
    /// <summary>
    /// Form data collected in memory by QueryManager's record builders and written as AUF record
    /// lines by IxteDex's Assembler, the way the report runs join them. A column is found by its
    /// place in the record's definition, so a value written under a key the record does not know
    /// leaves the column empty.
    /// </summary>
    public class FormRecordTests
    {
        private static QueryManager NewQueryManager()
        {
            // The program sets its date layout at start; the report dates are built in it.
            ZalriRix.DateUtilities.MBDate.SetDateFormat("US");
            // The database is only kept; nothing connects until a report runs.
            var database = new Server("tcp:127.0.0.1,1", "sa", "none").GetDatabase("ZenteRioTests");
            return new QueryManager(database, "01/01/2024", "12/31/2024", 2024, 0, 0, System.IO.Path.GetTempPath());
        }

        private static object Build(QueryManager manager, string method, params object[] args)
        {
            MethodInfo builder = typeof(QueryManager).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
            var parameters = builder.GetParameters();
            for (int i = 0; i < args.Length; i++)
                if (parameters[i].ParameterType.IsEnum && args[i] is int)
                    args[i] = Enum.ToObject(parameters[i].ParameterType, args[i]);
            return builder.Invoke(manager, args);
        }

        private static string[] Record(Assembler.eRecordType type, object map)
        {
            return new Assembler().GenerateRecordFile(type, (AssemblerMap)map).Split('\t');
        }

        private static void OnlyColumnHolds(string[] record, int column, decimal amount)
        {
            Assert.Equal(amount, decimal.Parse(record[column], NumberStyles.Any, CultureInfo.InvariantCulture));
            Assert.All(record.Skip(1).Where((value, i) => i + 1 != column), value => Assert.Equal(string.Empty, value));
        }

        [Fact]
        public void Vendor1099AmountsGoIntoTheirFormBoxes()
        {
            QueryManager manager = NewQueryManager();

            string[] nec = Record(Assembler.eRecordType.RNG, Build(manager, "CreateRNGRecord", 1250.5m));
            Assert.Equal("RNG", nec[0]);
            OnlyColumnHolds(nec, 1, 1250.5m);                                   // NonemployeeCompensation

            OnlyColumnHolds(Record(Assembler.eRecordType.RIG, Build(manager, "CreateRIGRecord", 640m)), 1, 640m);          // InterestIncome
            OnlyColumnHolds(Record(Assembler.eRecordType.RDG, Build(manager, "CreateRDGRecord", 700.25m)), 1, 700.25m);    // TotalOrdinaryDividends
            OnlyColumnHolds(Record(Assembler.eRecordType.T50, Build(manager, "CreateT50Record", 9000m)), 1, 9000m);        // ConstructionSubcontractorPayments

            // 1099-MISC: rent in box 1, medical payments in box 6, attorney proceeds in box 10.
            OnlyColumnHolds(Record(Assembler.eRecordType.RMG, Build(manager, "CreateRMGRecord", 2, 800m)), 1, 800m);
            OnlyColumnHolds(Record(Assembler.eRecordType.RMG, Build(manager, "CreateRMGRecord", 5, 900m)), 6, 900m);
            OnlyColumnHolds(Record(Assembler.eRecordType.RMG, Build(manager, "CreateRMGRecord", 3, 1000m)), 12, 1000m);
        }

        [Fact]
        public void CertifiedPayrollWeekLineFillsTheEarningsRecordInFieldOrder()
        {
            // One state certified-payroll line as the report builds it: 62 tab-separated fields.
            string line = string.Join("\t", Enumerable.Range(0, 62).Select(i => "v" + i));

            string[] ejw = Record(Assembler.eRecordType.EJW, Build(NewQueryManager(), "CreateEJWStateRecord", line));

            Assert.Equal("EJW", ejw[0]);
            Assert.Equal(66, ejw.Length);
            Assert.Equal("v0", ejw[1 + (int)eEJW.JobId]);
            Assert.Equal("v4", ejw[1 + (int)eEJW.TotalGross]);
            Assert.Equal(string.Empty, ejw[1 + (int)eEJW.FICA]);               // the line carries no FICA column
            Assert.Equal("v5", ejw[1 + (int)eEJW.FWH]);
            Assert.Equal("v28", ejw[1 + (int)eEJW.DoubleTimeHourlyRate]);
            Assert.Equal("v49", ejw[1 + (int)eEJW.CheckNumber]);
            Assert.Equal("v61", ejw[1 + (int)eEJW.UnionDues]);
            Assert.Equal(string.Empty, ejw[1 + (int)eEJW.AdditionalPrevailingWage]);
        }

        [Fact]
        public void HealthCoverageEmployerRecordHoldsTheMonthlyCounts()
        {
            int[] fullTime = Enumerable.Range(0, 13).ToArray();                // index 1 = January
            int[] all = Enumerable.Range(100, 13).ToArray();

            string[] ale = Record(Assembler.eRecordType.ALE, Build(NewQueryManager(), "CreateALERecord", true, fullTime, all));

            Assert.Equal("X", ale[1 + (int)eALE.SelfInsuredEmployerIndicator]);
            Assert.Equal("1", ale[1 + (int)eALE.JanFullTimeEmpCount]);
            Assert.Equal("101", ale[1 + (int)eALE.JanTotalEmpCount]);
            Assert.Equal("12", ale[1 + (int)eALE.DecFullTimeEmpCount]);
            Assert.Equal("112", ale[1 + (int)eALE.DecTotalEmpCount]);
            Assert.Equal(string.Empty, ale[1 + (int)eALE.JanMinEssentialCovIndicator]);
        }
    }
}
