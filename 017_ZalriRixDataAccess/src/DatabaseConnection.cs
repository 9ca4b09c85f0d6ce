/*
 * Keeps one shared database connection object and, while a database is set, runs a background task
 * that watches for an administrator's request that all clients exit. Setting Database tears down
 * the previous database, its mutexes and its watcher, then registers a mutex for the user and
 * starts a new watcher. Once the watcher sees a request, it reads the countdown and message from
 * the [Common].[Mutex] table, shows a tray balloon every 15 seconds, and exits the application
 * when the countdown reaches zero. Dispose runs the same teardown.
 */
using System;
using System.Windows.Forms;

namespace ZalriRix.DataAccess
{
    public class DatabaseConnection : IDisposable
    {
        /// <summary>
        /// The shared instance. Server and the two mutex fields are static, so they are shared by
        /// every instance too.
        /// </summary>
        public static DatabaseConnection singleton = new DatabaseConnection();

        /// <summary>
        /// Server must be set before Database is given a non-null value, because the setter reads
        /// Server.UserName.
        /// </summary>
        static public NorveTor.SQL.Server Server { get; set; } = null;
        static NorveTor.SQL.Mutex UserMutex = null;
        static NorveTor.SQL.Mutex TerminatorMutex = null;

        NorveTor.SQL.Database _database = null;
        public NorveTor.SQL.Database Database
        {
            get { return _database; }
            set {

                // DisposeMe runs first, so assigning a new database, or null, stops the previous
                // watcher and releases the previous database and mutexes.
                DisposeMe();

                _database = value;

                if (_database != null)
                {
                    // A fresh GUID makes the user mutex name unique for each assignment, even for
                    // the same user.
                    UserMutex = new NorveTor.SQL.Mutex(_database, "User¦" + Server.UserName + "¦" + System.Guid.NewGuid().ToString());
                    terminator = new System.Threading.CancellationTokenSource();
                    terminatorTask = System.Threading.Tasks.Task.Run(() =>
                    {
                        while (!terminator.IsCancellationRequested)
                        {
                            // The terminator mutex name combines the user name and the process id.
                            TerminatorMutex = new NorveTor.SQL.Mutex(_database, "Terminator¦" + Server.UserName + "¦" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString());
                            Sage.Diagnostics.Log.SetCurrentThreadName("Admin Termination");
                            bool terminationRequested = false;
                            int secondsRemaining = 60;
                            string messageFormat = "An Administrator has requested that all clients terminate. Please exit the application in the next {0} seconds.";
                            using (var plinkConnection = _database.CreateConnection())
                            {
                                using (var lockTransaction = plinkConnection.BeginTransaction())
                                {
                                    try
                                    {
                                        // Acquire is given the watcher's token.
                                        // terminationRequested is set only when Acquire returns
                                        // without throwing and no cancellation has been requested.
                                        bool requesterHasTerminationLock = RENBEREN.SQL.Mutex.Acquire(lockTransaction, TerminatorMutex, 0, terminator.Token).Result; // we need to make sure that the requester is done, if they are the mutex should no longer be available.
                                        if (terminator != null && !terminator.IsCancellationRequested)
                                            terminationRequested = true; // this should make sure that the process is never killed on a bastardized exclusive access transaction.
                                    }
                                    catch(Exception e)
                                    {
                                        Sage.Diagnostics.Log.Exception(e, "", "");
                                    }
                                }
                            }
                            if (terminationRequested)
                            {
                                using (var plinkConnection = _database.CreateConnection())
                                {
                                    using (var descriptionCommand = plinkConnection.CreateCommand())
                                    {
                                        // The Description holds the seconds, then '¦', then a
                                        // message format with a {0} placeholder for the seconds
                                        // left; for example, "30¦Exit now, {0} seconds left."
                                        // gives a 30-second countdown with that message.
                                        string description = (string)descriptionCommand.ExecuteScalar(@"SELECT [Description] FROM [Common].[Mutex] WITH (NOLOCK) WHERE [Name] = N'TerminationRequest'");
                                        string[] fields = description.Split('¦');
                                        secondsRemaining = Convert.ToInt32(fields[0]);
                                        messageFormat = fields[1].Trim();
                                    }
                                }

                                using (var terminationNotifyIcon = new NotifyIcon())
                                {
                                    terminationNotifyIcon.BalloonTipIcon = ToolTipIcon.Warning;
                                    terminationNotifyIcon.Icon = System.Drawing.SystemIcons.Exclamation;
                                    try
                                    {
                                        terminationNotifyIcon.Visible = true;

                                        while (secondsRemaining > 0 && TerminationRequested(_database) && !terminator.Token.IsCancellationRequested) // wait until we're no longer terminating or we've hit zero.
                                        {
                                            // With 60 seconds, the balloon appears at 60, 45, 30
                                            // and 15, each time shown for the remaining seconds in
                                            // milliseconds.
                                            if (secondsRemaining % 15 == 0)
                                            {
                                                terminationNotifyIcon.ShowBalloonTip(secondsRemaining * 1000, "Sage 100 Contractor Warning", string.Format(messageFormat, secondsRemaining), ToolTipIcon.Warning);
                                            }
                                            // Waiting on the token's handle instead of sleeping
                                            // lets DisposeMe wake the loop at once.
                                            terminator.Token.WaitHandle.WaitOne(1000);
                                            secondsRemaining -= 1;
                                        }

                                        terminationNotifyIcon.Visible = false;
                                        Application.DoEvents();
                                    }
                                    finally { if (terminationNotifyIcon.Icon != null) terminationNotifyIcon.Icon.Dispose(); }
                                }
                                // The application exits only when the countdown has run out. If
                                // the request was withdrawn or the watcher cancelled, the outer
                                // loop continues or ends without exiting.
                                if (secondsRemaining <= 0)
                                {
                                    Application.Exit();
                                }
                            }
                        }
                    }, terminator.Token);

                }
            }
        }

        /// <summary>
        /// Returns true when a mutex named TerminationRequest exists; an error while checking is
        /// logged and counts as no request.
        /// </summary>
        static bool TerminationRequested(NorveTor.SQL.Database database)
        {
            bool requestingTermination = false;
            try
            {
                var terminationRequestMutex = NorveTor.SQL.Mutex.Exists(database, "TerminationRequest");
                requestingTermination = terminationRequestMutex != null;
            }
            catch (Exception e)
            {
                Sage.Diagnostics.Log.Exception(e, "", "");
            }
            return requestingTermination;
        }

        /// <summary>
        /// False when no database is set; otherwise true whenever IsExclusiveAccess returns a
        /// non-null value.
        /// </summary>
        public bool ExclusiveAccess
        {
            get
            {
                if (this.Database == null ) return false;
                var exclusiveAccess = NorveTor.Database.Database_Extensions.IsExclusiveAccess(this.Database);
                if ( exclusiveAccess != null) return true;
                return false;
            }
        }

        System.Threading.Tasks.Task terminatorTask = null;
        System.Threading.CancellationTokenSource terminator = null;
        /// <summary>
        /// Cancels the watcher and waits for it before disposing the token source and the task,
        /// because the watcher loop ends only on cancellation. Mutexes are released before the
        /// database is disposed, and each field is nulled, so a second call does nothing.
        /// </summary>
        void DisposeMe()
        {
            if (terminator != null)
            {
                terminator.Cancel();
                // A task cancelled through its token surfaces from Wait() as an
                // AggregateException, which is logged rather than rethrown.
                try { terminatorTask.Wait(); } catch (AggregateException e) { Sage.Diagnostics.Log.Exception(e, "", ""); }
                terminator.Dispose();
                terminator = null;
                terminatorTask.Dispose();
                terminatorTask = null;
            }
            if(TerminatorMutex != null)
            {
                TerminatorMutex.Dispose();
                TerminatorMutex = null;
            }
            if (UserMutex != null)
            {
                UserMutex.Dispose();    UserMutex = null;
            }
            if ( _database != null )
            {
                _database.ClearExlusiveAccess();
                _database.Dispose(); _database = null;
            }
        }

        public void Dispose()
        {
            DisposeMe();
        }
    }
}
