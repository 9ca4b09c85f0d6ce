using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Data.Tests;
using Xunit;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;

namespace Reporting.Tests
{
    /// <summary>
    /// Calculations on a report line (Rpt_Evl_Str, as the engine calls it for each line) and the
    /// check of a calculation's SQL statements.
    /// </summary>
    public class ReportUtilitiesTests
    {
        /// <summary>Runs the job on another thread and fails when it has not ended in ten seconds.</summary>
        private static T Within<T>(Func<T> job)
        {
            Task<T> task = Task.Run(job);
            Assert.True(task.Wait(TimeSpan.FromSeconds(10)), "the job did not end");
            return task.Result;
        }

        private static string EvaluateLine(string line, string calcs)
        {
            GlobalValues.ClcLst = new string[1];
            GlobalValues.ClcTtl = new decimal[4, 1];
            GlobalValues.NonTtl = new string[4, 1];
            GlobalValues.VarLst = "";
            List<string> times = new List<string>();
            return Within(() => ReportUtilities.Rpt_Evl_Str(null, "", line, new string[1], ref calcs, ref times));
        }

        [Fact]
        public void Rpt_Evl_Str_EvaluatesTheCalculationsAfterOneWithNoDefinition()
        {
            // jobcst^oldclc was deleted from the report's calculations; the one after it still counts.
            string line = EvaluateLine("Total\tjobcst^oldclc\tjobcst^dblamt", "jobcst^dblamt\tDouble\t2*21\t");

            Assert.Equal("Total\tjobcst^oldclc\t42", line);
        }

        [Fact]
        public void Rpt_Evl_Str_EndsOnAVariableThatIsNotDefined()
        {
            string line = EvaluateLine("Total\tjobcst^rateck", "jobcst^rateck\tRate\t{rate[N]}5\t");

            Assert.Equal("Total\t5", line);
        }

        [Fact]
        public void IsValidSqlCalc_StatementWithoutItsClosingBracketIsInvalid()
        {
            Assert.False(Within(() => ReportUtilities.IsValidSqlCalc("[SELECT actrec.jobnme FROM actrec WHERE actrec.recnum = 1")));
        }

        [SqlStubFact]
        public void CodedReportMiracleWorker_DrillsACalculationToTheFieldOfItsOwnExpression()
        {
            SaraCompany.OnOwnCompany("drill_", () =>
            {
                MiddleMan.LoadStaticColumnProperties(DatabaseConnection.singleton.Database);
                MiddleMan.LoadStaticFieldProperties(DatabaseConnection.singleton.Database);
                Controller controller = new Controller(DatabaseConnection.singleton.Database);
                controller.Init(false);
                // The second calculation is a cost's job, which drills to the job record.
                GlobalValues.RepClc = "jobcst^clcone\tAccount\tlgract.lngnme\tjobcst^clctwo\tJob\tjobcst.jobnum\t";
                int row = 0;
                try
                {
                    ReportUtilities.CodedReportMiracleWorker("\t\t\tjobcst^clctwo\t", "Detail\tText,0,10,120,16,left\tArial\t12\t", controller, ref row);
                }
                finally
                {
                    GlobalValues.RepClc = "";
                }

                Assert.Equal("actrec.recnum", controller.FindPropInCollection(0, CalcProcessing.GetReportPageNumber(), row)?.ddFieldName);
            });
        }

        [Fact]
        public void CodedReportMiracleWorker_PassesOverAColumnThePrintedRowLacks()
        {
            Controller controller = new Controller(null);
            int row = 0;
            // The definition has a field in its fourth column; the printed row ends after three.
            ReportUtilities.CodedReportMiracleWorker("\t\t\tjobcst^clctwo\t", "Detail\tText,0,10,120,16,left\tArial", controller, ref row);

            Assert.Null(controller.FindPropInCollection(0, CalcProcessing.GetReportPageNumber(), row));
        }

        [Fact]
        public void Rpt_Sze_Txt_BreaksALineWithoutCommaOrSpaceAtTheWidth()
        {
            // A 70-character selection subtitle with nowhere to break it.
            string text = new string('A', 50) + new string('B', 20);
            ReportUtilities.Rpt_Sze_Txt(60, ref text, ",");

            Assert.StartsWith(new string('A', 50) + new string('B', 10) + GlobalValues.CrtLnf + new string('B', 10), text);
        }
    }
}
