// The field library's relations: a field's related field (fldlib.relfld, MiddleMan.FldPrp.RelFld)
// opens its lookup on the related table, finds a table's job column for job-level security, and builds the
// related-field joins, whose second key on a composite key comes from the schema's foreign keys.
//
// The tests run behind the licence gate on the fixture's company (MainProgramFixture; MenuModuleTests.cs tells
// the sequence) and write only the company's data: the relations and keys are the schema's own.

using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.UIManagement;
using AR = ZalriRix.MasterBuilder.Forms.AR;
using GL = ZalriRix.MasterBuilder.Forms.GL;
using Lookup = ZalriRix.MasterBuilder.Forms.Common.Lookup;

namespace MainProgram.Tests
{
    public class RelationTests : IClassFixture<MainProgramFixture>
    {
        public RelationTests(MainProgramFixture program)
        {
        }

        /// <summary>
        /// A key pressed on a control as the user presses it (its KeyDown handler, through Control.OnKeyDown).
        /// </summary>
        private static void Press(Control control, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyEventArgs(key) });
            Application.DoEvents();
        }

        /// <summary>
        /// While a key opens the lookup window (modal), notes the rows it lists (their cells joined by "|") and
        /// chooses the row whose first cell, the record number, is the value, with Enter as the user does. Any
        /// other window is noted with its text and the program's methods that showed it, and answered Cancel.
        /// </summary>
        private sealed class LookupChoice : System.IDisposable
        {
            private readonly Timer timer = new Timer { Interval = 300 };
            public readonly List<string> Listed = new List<string>();
            public readonly List<string> Seen = new List<string>();

            public LookupChoice(string value)
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    {
                        if (form is Lookup)
                        {
                            var grid = (DataGridView)typeof(Lookup).GetField("dataGridView1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                            foreach (DataGridViewRow row in grid.Rows)
                                Listed.Add(string.Join("|", row.Cells.Cast<DataGridViewCell>().Select(c => System.Convert.ToString(c.Value).Trim())));
                            DataGridViewRow chosen = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => System.Convert.ToString(r.Cells[0].Value).Trim() == value);
                            if (chosen != null)
                            {
                                grid.CurrentCell = chosen.Cells[0];
                                Press(grid, Keys.Return);
                            }
                            if (!form.IsDisposed && form.Visible)
                                form.DialogResult = DialogResult.Cancel;
                        }
                        else
                        {
                            object message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
                            Seen.Add(form.Text + ": " + message + " @ " + string.Join(" < ", new System.Diagnostics.StackTrace().GetFrames().Select(f => f.GetMethod())
                                .Where(m => m.DeclaringType?.Namespace?.StartsWith("ZalriRix") == true).Select(m => m.DeclaringType.Name + "." + m.Name).Take(12)));
                            form.DialogResult = DialogResult.Cancel;
                        }
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        /// <summary>
        /// F5 in 3-2's job box (acrinv.jobnum): FormManager.Frm_Key_Dwn opens the lookup on the table of the
        /// field's relation (actrec.recnum) and puts the record chosen into the box; leaving the box shows the job
        /// by number and name (Frm_Txt_Lfc, through the same relation).
        /// </summary>
        [SqlStandInFact]
        public void AR_3_2_Job_Lookup_Lists_The_Jobs_And_Fills_The_Job_Box_With_The_One_Chosen()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("actrec", "recnum\tjobnme\tstatus", "3201\tHarbor View\t4");
                MainProgramFixture.Insert("actrec", "recnum\tjobnme\tstatus", "3202\tMill Road\t4");
                AR.Frm3_2 screen = AR.Frm3_2.DefInstance;
                MainProgramFixture.OpenAsTheMenuDoes(3, 2, 0, screen);
                using (var lookup = new LookupChoice("3202"))
                {
                    Press(screen.Text1[3], Keys.F5);
                    Assert.True(lookup.Seen.Count == 0, string.Join(" | ", lookup.Seen));
                    Assert.Contains(lookup.Listed, row => row.StartsWith("3201|"));
                    Assert.Contains(lookup.Listed, row => row.StartsWith("3202|"));
                    Assert.Equal("3202", screen.Text1[3].Text.Trim());
                }
                using (var watch = new DialogWatch())
                {
                    MainProgramFixture.TypeAndLeave(screen.Text1[3], screen.Text1[3].Text);
                    Assert.True(watch.Seen.Count == 0, string.Join(" | ", watch.Seen));
                }
                Assert.Equal("3202 - Mill Road", screen.Text1[3].Text.Trim());
                MainProgramFixture.CloseQuietly(screen);
            });
        }

        /// <summary>
        /// F5 on the account column of 1-1's line grid (lgtnln.lgract): GridManager.Grd_Dwn opens the lookup on
        /// the ledger accounts (lgract.recnum), and the account chosen is entered into the cell, shown by number
        /// and name (its short name, as the screens show an account beside its number).
        /// </summary>
        [SqlStandInFact]
        public void GL_1_1_Account_Column_Lookup_Lists_The_Ledger_Accounts()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("lgract", "recnum\tshtnme\tlngnme\tacttyp\tdbtcrd", "1110\tOperating\tOperating account\t1\t1");
                MainProgramFixture.Insert("lgract", "recnum\tshtnme\tlngnme\tacttyp\tdbtcrd", "1120\tPayroll\tPayroll account\t1\t1");
                GL.Frm1_1 screen = GL.Frm1_1.DefInstance;
                MainProgramFixture.OpenAsTheMenuDoes(1, 1, 0, screen);
                int account = GridManager.GetColumnNumberOfField(screen.Grid1, "lgtnln.lgract");
                screen.Grid1.Row = 1;
                screen.Grid1.Col = account;
                using (var lookup = new LookupChoice("1120"))
                {
                    Press(screen.Grid1, Keys.F5);
                    Assert.True(lookup.Seen.Count == 0, string.Join(" | ", lookup.Seen));
                    Assert.Contains(lookup.Listed, row => row.StartsWith("1110|"));
                    Assert.Contains(lookup.Listed, row => row.StartsWith("1120|"));
                }
                Assert.Equal("1120 - Payroll", screen.Grid1.get_TextMatrix(1, account).Trim());
                MainProgramFixture.CloseQuietly(screen);
            });
        }

        /// <summary>
        /// A user who is no company administrator, subject to job-level security (usrlst.jobscr) and kept from a
        /// job (not in the job's user list, actrec.usrlst), set up as the company's opening sets such a user up
        /// (MBMainMenu.OpenCompany.cs:474-480), reads through the MiddleMan the job costs of the other job only: JobSecurity
        /// finds jobcst's job column by its relation.
        /// </summary>
        [SqlStandInFact]
        public void A_User_Kept_From_A_Job_Reads_Only_The_Job_Costs_Of_The_Other()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("usrlst", "usrnme\tjobscr", "PAT\tY");
                MainProgramFixture.Insert("actrec", "recnum\tjobnme\tstatus\tusrlst", "4201\tPark Lane\t4\t|PAT|");
                MainProgramFixture.Insert("actrec", "recnum\tjobnme\tstatus\tusrlst", "4202\tHill Road\t4\t|LEE|");
                MainProgramFixture.Insert("jobcst", "jobnum\tdscrpt\tcstamt", "4201\tConcrete\t100");
                MainProgramFixture.Insert("jobcst", "jobnum\tdscrpt\tcstamt", "4202\tLumber\t200");
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        Assert.True(JobSecurity.IsUserSubjectToJobLevelSecurity(connection, "PAT"));
                        JobSecurity.CurrentUser = "PAT";
                        JobSecurity.PopulateTablesRelatedToJobList();
                        JobSecurity.PopulateUserJobList(connection);
                        Assert.Equal(new[] { "4201\tConcrete" },
                            MiddleMan.ReadData(connection, "Select jobcst.jobnum,jobcst.dscrpt from jobcst where jobcst.jobnum > 4200 order by jobcst.jobnum").GetFieldData());
                    }
                    finally
                    {
                        JobSecurity.UserSubjectToJobSecurity = false;
                    }
                }
            });
        }

        /// <summary>
        /// Job costs read with their phase's name, the FROM list built as the alert wizard builds its query's
        /// (DBFunctions.CreateQueryWhereClause → MiddleMan.CreateJoinList, jobcst.phsnum = jobphs.phsnum): a phase
        /// is known by its job and number, so the join takes the job from the schema's foreign key of jobcst to
        /// actrec (MiddleMan.ModifyJoinForCompositKeys → DataDefs.GetSourceColumnNameForRelation). Two jobs both
        /// have phase 1.
        /// </summary>
        [SqlStandInFact]
        public void Job_Costs_Read_With_Their_Phase_Name_Take_Their_Own_Jobs_Phase()
        {
            Ui.Run(() =>
            {
                MainProgramFixture.Insert("actrec", "recnum\tjobnme\tstatus", "4301\tRiver Bend\t4");
                MainProgramFixture.Insert("actrec", "recnum\tjobnme\tstatus", "4302\tStone Gate\t4");
                MainProgramFixture.Insert("jobphs", "recnum\tphsnum\tphsnme", "4301\t1\tFootings");
                MainProgramFixture.Insert("jobphs", "recnum\tphsnum\tphsnme", "4302\t1\tFraming");
                MainProgramFixture.Insert("jobcst", "jobnum\tphsnum\tdscrpt", "4301\t1\tRebar");
                MainProgramFixture.Insert("jobcst", "jobnum\tphsnum\tdscrpt", "4302\t1\tStuds");
                string fields = "jobcst.jobnum,jobcst.dscrpt,jobphs.phsnme";
                string from = ZalriRix.MasterBuilder.Data.DBFunctions.CreateQueryWhereClause("jobcst", fields, "", "");
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                    Assert.Equal(new[] { "4301\tRebar\tFootings", "4302\tStuds\tFraming" },
                        MiddleMan.ReadData(connection, "Select " + fields + " From " + from + " Where jobcst.jobnum > 4300 Order By jobcst.jobnum").GetFieldData());
            });
        }
    }
}
