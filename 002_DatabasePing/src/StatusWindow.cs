/*
 * Hosts the settings form that starts and stops a DatabasePingThread and reports its progress in
 * the window title, the tray icon text, a list box and a log file under TEMP. The constructor
 * pre-fills the controls from command-line values, and Load and Shown then apply the START and
 * HIDE action keywords. Every edit calls SetControlStates, which locks the inputs while a thread
 * object exists and enables Start only when the inputs are usable. Thread events, and the form's
 * own Start and Stop notices, all pass through _databasePingThread_OnProgress. That handler
 * marshals UI updates onto the UI thread and folds consecutive successes into one list row.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DatabasePing
{
    public partial class StatusWindow : Form
    {
        /// <summary>
        /// Used to re-enter SetTitle and the list helpers through Invoke when called off the UI
        /// thread.
        /// </summary>
        private delegate void SetTitleCallback(string text);
        private delegate void AddListBoxCallback(string text);
        private string _action = string.Empty;
        private DatabasePingThread _databasePingThread;
        /// <summary>
        /// Status of the previous event; an OK that follows an OK updates the last row instead of
        /// adding a new one.
        /// </summary>
        private DatabasePingThread.StatusEvent.Status _lastStatus;
        /// <summary>
        /// Count of OK events since the last Start, Stop or Failure, shown in the "Repeats" text.
        /// </summary>
        private long _successCount;
        private int _period = 5;
        /// <summary>
        /// Indexed by Protocol_ComboBox.SelectedIndex, so its order must match the combo items:
        /// index 0 "TCP/IP" gives "tcp", and index 3 "Shared Memory" gives "lpc".
        /// </summary>
        private string[] protocols = { "tcp", "np", "rpc", "lpc", "spx", "vines", "adsp" };

        public StatusWindow(string protocol, string server, int port, string instance, string database, string login, string password, string passphrase, string action, int period)
        {
            InitializeComponent();

            // Unrecognized protocol names select TCP/IP. These assignments fire change events that
            // call SetControlStates, and Load calls it once more after all values are set.
            switch (protocol.ToLower())
            {
                case "tcp": { Protocol_ComboBox.SelectedIndex = 0; } break;
                case "np": { Protocol_ComboBox.SelectedIndex = 1; } break;
                case "rpc": { Protocol_ComboBox.SelectedIndex = 2; } break;
                case "lpc": { Protocol_ComboBox.SelectedIndex = 3; } break;
                default: { Protocol_ComboBox.SelectedIndex = 0; } break;
            }
            Server_TextBox.Text = server;
            // Port 0 is shown as "0", which still passes the range check in SetControlStates.
            Port_TextBox.Text = Convert.ToString(port);
            Database_TextBox.Text = database;
            Instance_TextBox.Text = instance;
            Login_TextBox.Text = login;
            Password_TextBox.Text = password;
            _action = action;
            _period = period;
        }

        void StatusWindow_Load(object sender, EventArgs e)
        {
            SetControlStates();
            // A case-insensitive substring match, so "start" and "Start,Hide" both start pinging
            // on load.
            if (_action.ToUpper().Contains("START"))
            {
                Start();
            }
        }

        void StatusWindow_Shown(object sender, EventArgs e)
        {
            // Shown runs after Load, so a window that started pinging on load can still go
            // straight to the tray. Otherwise the window is restored from the Minimized state set
            // at design time.
            if (_action.ToUpper().Contains("HIDE"))
            {
                Hide();
                return;
            }

            Show();
            WindowState = FormWindowState.Normal;
        }

        void StatusWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the form always logs a stop; if Stop throws, the application exits instead.
            try { Stop(); }
            catch { Application.Exit(); }
        }

        void SetTitle(string text)
        {
            // Invoke runs this method again on the UI thread and waits for it, so callers on any
            // thread may use it.
            if (this.InvokeRequired)
            {
                SetTitleCallback d = new SetTitleCallback(SetTitle);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                this.Text = text;
                StatusWindow_NotifyIcon.Text = text;
            }
        }

        void ListBox_AddItem(string text)
        {
            if (Log_ListBox.InvokeRequired)
            {
                AddListBoxCallback d = new AddListBoxCallback(ListBox_AddItem);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                Log_ListBox.Items.Add(text);
            }
        }

        void ListBox_UpdateListItem(string text)
        {
            if (Log_ListBox.InvokeRequired)
            {
                AddListBoxCallback d = new AddListBoxCallback(ListBox_UpdateListItem);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                // Overwrites the newest row. Start() always adds a Start row first, so a run of OK
                // events has a row to replace.
                Log_ListBox.Items[Log_ListBox.Items.Count - 1] = text;
            }
        }

        void Server_TextBox_TextChanged(object sender, EventArgs e)
        {
            SetControlStates();
        }

        void SetControlStates()
        {
            // A non-null thread object means pinging is active, so the settings are locked and
            // only Stop is usable.
            if (_databasePingThread != null)
            {
                Protocol_ComboBox.Enabled = false;
                Port_TextBox.Enabled = false;
                Server_TextBox.Enabled = false;
                Database_TextBox.Enabled = false;
                Login_TextBox.Enabled = false;
                Password_TextBox.Enabled = false;
                Instance_TextBox.Enabled = false;
                Start_Button.Enabled = false;
                Stop_Button.Enabled = true;
            }
            else
            {
                Protocol_ComboBox.Enabled = true;
                Server_TextBox.Enabled = true;
                Database_TextBox.Enabled = true;
                Login_TextBox.Enabled = true;
                Password_TextBox.Enabled = true;
                Instance_TextBox.Enabled = true;

                Stop_Button.Enabled = false;

                // With TCP/IP, port "1433" or an empty box enables Start, while "70000" disables
                // it.
                if (Server_TextBox.Text.Length > 0 && Database_TextBox.Text.Length > 0)
                {
                    if (Protocol_ComboBox.SelectedIndex == 0)
                    {
                        int port = 0;
                        try { port = Convert.ToInt32(Port_TextBox.Text); }
                        catch { port = 0; }

                        Start_Button.Enabled = (Port_TextBox.Text == "") || (port >= 0 && port <= 65535);
                    }
                    else
                    {
                        Start_Button.Enabled = true;
                    }
                }
                else
                {
                    Start_Button.Enabled = false;
                }
                // The port can be edited only when TCP/IP (index 0) is selected.
                Port_TextBox.Enabled = (Protocol_ComboBox.SelectedIndex == 0);
            }
        }

        void Database_TextBox_TextChanged(object sender, EventArgs e)
        {
            SetControlStates();
        }

        void Start_Button_Click(object sender, EventArgs e)
        {
            Start();
        }

        void Start()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                DateTime startTime = DateTime.Now;
                // Sends a Start event through the normal handler so it is titled, logged and
                // listed, and _successCount is reset.
                _databasePingThread_OnProgress(this, new DatabasePingThread.StatusEvent(DatabasePingThread.StatusEvent.Status.Start,
                    string.Format("{0} {1} Starting ping thread. Interval: {2} seconds.", startTime.ToShortDateString(), startTime.ToLongTimeString(), _period)));

                Start_Button.Enabled = false;
                // Restarting replaces any existing thread, stopping it and detaching the handler
                // so its events no longer reach this form.
                if (_databasePingThread != null)
                {
                    _databasePingThread.Stop();
                    _databasePingThread.OnProgress -= new DatabasePingThread.OnProgressHandler(_databasePingThread_OnProgress);
                    _databasePingThread = null;
                }

                string protocol = protocols[Protocol_ComboBox.SelectedIndex];
                int port = 0;

                // An empty or unparseable port is passed as 0.
                try { port = Convert.ToInt32(Port_TextBox.Text); }
                catch { port = 0; }
                _databasePingThread = new DatabasePingThread(
                    protocol, Server_TextBox.Text, port,
                    Instance_TextBox.Text, Database_TextBox.Text,
                    Login_TextBox.Text, Password_TextBox.Text, _period);
                // The handler is attached before Start so events raised once the thread runs reach
                // the form.
                _databasePingThread.OnProgress += new DatabasePingThread.OnProgressHandler(_databasePingThread_OnProgress);
                _databasePingThread.Start();
                // With _databasePingThread now set, this locks the inputs and enables Stop.
                SetControlStates();
            }
            finally { Cursor.Current = Cursors.Default; }
        }

        void _databasePingThread_OnProgress(object sender, DatabasePingThread.StatusEvent progress)
        {
            switch (progress._Status)
            {
                case DatabasePingThread.StatusEvent.Status.OK:
                    SetTitle("Database Ping - Success.");
                    // Three OK events in a row add one row, then rewrite it as "… - Repeats 1
                    // times." and "… - Repeats 2 times.". Only the first OK of a run is written to
                    // the log file.
                    if (_lastStatus != progress._Status)
                    {
                        Log(progress._Message);
                        ListBox_AddItem(progress._Message);
                    }
                    else
                    {
                        ListBox_UpdateListItem(string.Format("{0} - Repeats {1:N0} times.", progress._Message, _successCount));
                    }
                    _successCount++;
                    break;
                case DatabasePingThread.StatusEvent.Status.Start:
                    SetTitle("Database Ping - Starting.");
                    Log(progress._Message);
                    ListBox_AddItem(progress._Message);
                    _successCount = 0;
                    break;
                case DatabasePingThread.StatusEvent.Status.Stop:
                    SetTitle("Database Ping - Stopped.");
                    Log(progress._Message);
                    ListBox_AddItem(progress._Message);
                    _successCount = 0;
                    break;
                case DatabasePingThread.StatusEvent.Status.Failure:
                    SetTitle("Database Ping - Connection Failure.");
                    Log(progress._Message);
                    ListBox_AddItem(progress._Message);
                    _successCount = 0;
                    break;
            }
            // Recorded after handling, so the next event is compared against this one.
            _lastStatus = progress._Status;
        }

        void Stop_Button_Click(object sender, EventArgs e)
        {
            Stop();
        }

        void Stop()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                DateTime startTime = DateTime.Now;
                // The Stop event is raised even when no thread exists, for example when the form
                // closes while idle.
                _databasePingThread_OnProgress(this, new DatabasePingThread.StatusEvent(
                    DatabasePingThread.StatusEvent.Status.Stop,
                    string.Format("{0} {1} Stopping ping thread.", startTime.ToShortDateString(), startTime.ToLongTimeString())));

                Stop_Button.Enabled = false;
                if (_databasePingThread != null)
                {
                    _databasePingThread.Stop();
                    _databasePingThread.OnProgress -= new DatabasePingThread.OnProgressHandler(_databasePingThread_OnProgress);
                    _databasePingThread = null;
                }
                SetControlStates();
            }
            finally { Cursor.Current = Cursors.Default; }
        }

        void Hide_Button_Click(object sender, EventArgs e)
        {
            Hide();
        }

        void StatusWindow_NotifyIcon_DoubleClick(object sender, EventArgs e)
        {
            Show();
            WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Static so Program's handlers can call it. Each call opens the file in append mode,
        /// writes one line and closes it, so the file is created if missing and every line is
        /// written before the call returns.
        /// </summary>
        public static void Log(string m)
        {
            StreamWriter w = new StreamWriter(Path.Combine(Environment.GetEnvironmentVariable("TEMP"), "PingDatabase.log"), true);
            w.WriteLine(m);
            w.Close();
        }

        void ShowLog_Button_Click(object sender, EventArgs e)
        {
            // Opens the log file in the program the shell associates with it.
            Process.Start(new ProcessStartInfo
            {
                FileName = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), "PingDatabase.log"),
                Verb = "Open"
            });
        }

        void Protocol_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetControlStates();
        }

        void Port_TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace (character 8) is let through so digits can be deleted.
            if (e.KeyChar == 8) { return; }
            const string AllowedChars = "0123456789";
            // Any other key that is not a digit is marked handled, so it is not typed into the
            // box.
            e.Handled = !(AllowedChars.Contains(e.KeyChar));
        }

        void Port_TextBox_TextChanged(object sender, EventArgs e)
        {
            SetControlStates();
        }

        void Login_TextBox_TextChanged(object sender, EventArgs e)
        {
            SetControlStates();
        }

        void Password_TextBox_TextChanged(object sender, EventArgs e)
        {
            SetControlStates();
        }
    }
}
