// The refresh service: a work order saved in 11-2 on one machine reloads the dispatch
// board that another machine has open.
//
// The refresh manager (032) keeps one publisher and one subscriber a program (PublishManager and
// SubscriptionManager are singletons), and the dispatch board drops a message from its own machine
// (DispatchBoard.ShouldRefreshDispatchBoard), so the two users are two programs on two machines:
// this assembly run as a program (OtherMachine.Main) behind the licence gate as MainProgramFixture
// passes it, the sender under a host name of its own (unshare's UTS namespace, with an X display
// of its own). The test itself starts the hosting-framework stand-in's services on a free port.
//  - The board: DispatchBoard opened as Run_Mnu(11, 3) opens it (MBMainMenu.RunMenu.cs); its Load
//    joins a subscriber (DispatchBoard.cs:907) and its monitor a publisher (PublishManager.Join).
//  - The sender: 11-2 opened as the menu does, the work order's description typed and Mnu_Save
//    clicked; Sav_Inv tells its DispatchBoardRefreshMonitor (Frm11_2.SaveInvoice.cs:895-899), which Says it.
//  - The board's subscriber gets Receive and raises MessageReceivedEvent on the WPF dispatcher of the
//    board's thread; on Windows the message loop pumps that dispatcher, under Mono the board's
//    program here does (Pump), and DispatchBoardRefreshSubscriber_MessageReceivedEvent reloads.

using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using Xunit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Refresh.RefreshManager;
using HostingService = PelraRo.HostingFramework.Service.Program;
using Service = ZalriRix.MasterBuilder.Forms.Service;

namespace MainProgram.Tests
{
    public class RefreshServiceTests : IClassFixture<MainProgramFixture>
    {
        private readonly MainProgramFixture program;
        private readonly Xunit.Abstractions.ITestOutputHelper log;

        public RefreshServiceTests(MainProgramFixture program, Xunit.Abstractions.ITestOutputHelper log)
        {
            this.program = program;
            this.log = log;
        }

        [SqlStandInFact]
        public void A_Work_Order_Saved_In_11_2_On_One_Machine_Reloads_The_Dispatch_Board_On_Another()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // With no licence server chosen, both programs look for the host on this machine at the
            // StartingPort of the host's instance config beside the program (LicensingInfo).
            string instanceConfig = Path.Combine(Path.GetDirectoryName(OtherProgram.Exe), HostingService.InstanceConfigFileName);
            string before = File.ReadAllText(instanceConfig);
            File.WriteAllText(instanceConfig, "<InstanceConfig><StartingPort>" + port + "</StartingPort></InstanceConfig>");
            ServiceHost licence = null, refresh = null;
            try
            {
                string record = null;
                Ui.Run(() =>
                {
                    // An open work order (status 7) to be dispatched today: the board lists it unassigned.
                    MainProgramFixture.Insert("srvinv", "ordnum\tinvnum\tstatus\tschdte\tdscrpt",
                        "WO-3801\tWO-3801\t7\t" + ZalriRix.DateUtilities.MBDate.CurDte() + "\tFurnace check");
                    record = MainProgramFixture.Field("srvinv", "recnum", "WO-3801", "invnum");
                });
                using (OtherProgram board = new OtherProgram(null, "dispatch-board", program.CompanyName, "WO-3801", "Furnace and duct check"))
                using (OtherProgram sender = new OtherProgram("h38-other", "save-work-order", program.CompanyName, record, "Furnace and duct check"))
                {
                    // The host starts once both programs have their company open: Mono's WCF client leaves
                    // a transaction scope on the thread that opens it (TransactionChannelFactory), and the
                    // main menu's load asks the licence service on the thread that then opens the company.
                    Assert.StartsWith("opened", board.WaitFor("opened"));
                    Assert.StartsWith("opened", sender.WaitFor("opened"));
                    licence = HostingService.Open(port);
                    refresh = HostingService.OpenRefresh(port);
                    board.Go();
                    Assert.StartsWith("joined", board.WaitFor("joined"));
                    sender.Go();
                    Assert.True(sender.WaitFor("sent") == "sent: True", sender.Output);
                    string reloaded = board.WaitFor("reloaded", "not reloaded");
                    Assert.True(reloaded == "reloaded WO-3801: Furnace and duct check", board.Output + "\n" + sender.Output);
                    Assert.Contains("received from h38-other: " + program.CompanyName, board.Output);
                    log.WriteLine(sender.Output + "\n" + board.Output);
                }
            }
            finally
            {
                File.WriteAllText(instanceConfig, before);
                refresh?.Close();
                licence?.Close();
            }
        }

        /// <summary>This assembly started as the program on this machine, or under another host name.</summary>
        private sealed class OtherProgram : IDisposable
        {
            private readonly Process process;
            private readonly BlockingCollection<string> lines = new BlockingCollection<string>();
            private readonly ConcurrentQueue<string> all = new ConcurrentQueue<string>();

            public static readonly string Exe = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;

            public OtherProgram(string hostName, params string[] args)
            {
                string program = "\"" + Exe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\""));
                ProcessStartInfo start = hostName == null
                    ? new ProcessStartInfo("mono", program)
                    : new ProcessStartInfo("unshare", "--uts sh -c 'hostname " + hostName + " && exec xvfb-run -a mono \"$@\"' sh " + program);
                start.WorkingDirectory = Path.GetDirectoryName(Exe);
                start.UseShellExecute = false;
                start.RedirectStandardOutput = true;
                start.RedirectStandardError = true;
                start.RedirectStandardInput = true;
                process = Process.Start(start);
                process.OutputDataReceived += (s, e) => { if (e.Data == null) lines.CompleteAdding(); else { all.Enqueue(e.Data); lines.Add(e.Data); } };
                process.ErrorDataReceived += (s, e) => { if (e.Data != null) all.Enqueue(e.Data); };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
            }

            public string Output => string.Join("\n", all);

            public void Go() => process.StandardInput.WriteLine("go");

            /// <summary>The first line that starts with one of the words; fails after three minutes.</summary>
            public string WaitFor(params string[] words)
            {
                string line;
                while (lines.TryTake(out line, TimeSpan.FromMinutes(3)))
                    if (words.Any(line.StartsWith))
                        return line;
                throw new Xunit.Sdk.XunitException("No " + string.Join("/", words) + " from the other program:\n" + Output);
            }

            public void Dispose()
            {
                if (!process.WaitForExit(30000))
                    process.Kill();
                process.Dispose();
            }
        }
    }

    /// <summary>
    /// The main program on another machine for RefreshServiceTests: behind the licence gate as
    /// MainProgramFixture passes it, with the test's company open.
    /// </summary>
    public static class OtherMachine
    {
        public static int Main(string[] args)
        {
            new MainProgramFixture(args[1]);
            Console.WriteLine("opened " + args[1]);
            Console.ReadLine();
            Ui.Run(() =>
            {
                if (args[0] == "dispatch-board")
                    ShowTheBoardUntilItReloads(args[2], args[3]);
                else
                    SaveTheWorkOrder(args[2], args[3]);
                // The company closed as the program closes it (MBMainMenu.TreeEvents.cs:222).
                ZalriRix.DataAccess.DatabaseConnection.singleton.Dispose();
            });
            return 0;
        }

        private static void ShowTheBoardUntilItReloads(string order, string description)
        {
            DispatchBoardSubscriber listener = SubscriptionManager.CreateSubscriber();
            listener.MessageReceivedEvent += (s, e) =>
                Console.WriteLine("received from {0}: {1}, area {2}, cause {3}, work order {4}",
                    e.Message.MachineName, e.Message.DatabaseName, e.Message.Area, e.Message.Cause, e.Message.WorkOrderNumber);
            using (var watch = new DialogWatch())
            {
                var board = (Service.DispatchBoard)FormManager.Frm_Get_Dispatch();
                board.IsEditable = true;
                MainProgramFixture.OpenAsTheMenuDoes(11, 3, 0, board);
                DispatchPage page = (DispatchPage)typeof(Service.DispatchBoard).GetField("dispatchPage1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(board);
                Func<string> shown = () => page.GetUnassigned().Where(o => o.OrderNumber == order).Select(o => o.Description).FirstOrDefault();
                Console.WriteLine("shows {0}: {1} | {2}", order, shown(), string.Join(" | ", watch.Seen));
                listener.WaitForSubscriberAndPublisher();
                Console.WriteLine("joined: subscriber {0}, publisher {1}", listener.IsSubscribeReady(), listener.IsPubishReady());
                DateTime until = DateTime.UtcNow.AddMinutes(2);
                while (shown() != description && DateTime.UtcNow < until)
                    Pump();
                Console.WriteLine(shown() == description ? "reloaded {0}: {1}" : "not reloaded {0}: {1} | " + string.Join(" | ", watch.Seen), order, shown());
            }
        }

        /// <summary>What the message loop does for the WPF dispatcher on Windows: runs what is queued.</summary>
        private static void Pump()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new DispatcherOperationCallback(f => { ((DispatcherFrame)f).Continue = false; return null; }), frame);
            Dispatcher.PushFrame(frame);
            Application.DoEvents();
            Thread.Sleep(100);
        }

        private static void SaveTheWorkOrder(string record, string description)
        {
            using (var watch = new DialogWatch())
            {
                Service.Frm11_2 screen = Service.Frm11_2.DefInstance;
                MainProgramFixture.OpenAsTheMenuDoes(11, 2, 0, screen);
                MainProgramFixture.TypeAndLeave(screen.Text1[0], record);
                MainProgramFixture.TypeAndLeave(screen.Text1[3], description);
                screen.Mnu_Save_Click(screen.Mnu_Save, EventArgs.Empty);
                Console.WriteLine("saved: {0} | {1}", MainProgramFixture.Field("srvinv", "dscrpt", record, "recnum"), string.Join(" | ", watch.Seen));
                Console.WriteLine("sent: {0}", PublishManager.Singleton.WaitForThreadsToFinish());
            }
        }
    }
}
