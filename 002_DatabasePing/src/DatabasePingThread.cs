/*
 * Checks over and over that a SQL Server database can be reached, on a background thread, and
 * reports each attempt through the OnProgress event. Start launches Ping, which builds one
 * connection string from the constructor values and then loops: each pass takes the _inUse mutex,
 * opens a connection and runs a query through PingDatabase, raises OK or Failure, sleeps for the
 * period, and releases the mutex. Stop sets a flag, interrupts the worker, waits for the mutex for
 * up to twice the period, then aborts the thread. When the connection fails with certain SQL error
 * numbers, PingMachine sends an ICMP echo to the server so the report can tell an unreachable
 * machine apart from an unreachable database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;

namespace DatabasePing
{
	public class DatabasePingThread
	{
		public class StatusEvent
		{
			/// <summary>
			/// Ping raises Start once before its loop and OK or Failure once per pass; it raises
			/// Stop only when the loop ends by checking the stop flag.
			/// </summary>
			public enum Status
			{
				Start,
				OK,
				Stop,
				Failure
			}

			/// <summary>
			/// Set by ShowProgress to the local short date and long time, then the text, separated
			/// by spaces.
			/// </summary>
			public string _Message;

			public Status _Status;

			public StatusEvent(Status status, String message)
			{
				_Status = status;
				_Message = message;
			}
		}

		public delegate void OnProgressHandler(Object sender, StatusEvent progress);

		private string _Protocol;

		private string _Server;

		private int _port;

		private string _Instance;

		private string _Database;

		private string _Login;

		private string _Password;

		/// <summary>
		/// Seconds between attempts. For example, 5 gives Thread.Sleep(5000) after each pass and a
		/// Stop wait of up to 10000 ms.
		/// </summary>
		private int _Period;

		private Thread _workerThread;

		/// <summary>
		/// Set by Stop and read by the worker at the top of each pass.
		/// </summary>
		private bool _stopRequested;

		/// <summary>
		/// The worker holds this for a whole pass, sleep included, so Stop can only take it between
		/// passes or after the worker has ended.
		/// </summary>
		private System.Threading.Mutex _inUse = new System.Threading.Mutex(false);

		public event OnProgressHandler OnProgress;

		public DatabasePingThread(string protocol, string server, int port, string instance, string database, string login, string password, int period)
		{
			_Protocol = protocol;
			_Server = server;
			_port = port;
			_Instance = instance;
			_Database = database;
			_Login = login;
			_Password = password;
			_Period = period;
		}

		/// <summary>
		/// Creates a worker only when none exists, so a second call while running does nothing;
		/// Stop clears the field so Start can run again.
		/// </summary>
		public void Start()
		{
			if (_workerThread == null)
			{
				_workerThread = new Thread(Ping);
				_workerThread.Priority = ThreadPriority.BelowNormal;
				_workerThread.Start();
			}
		}

		/// <summary>
		/// Must follow Start, because Interrupt is called on _workerThread without a null check.
		/// </summary>
		public void Stop()
		{
			_stopRequested = true;
			// Raises ThreadInterruptedException in the worker at its current or next blocking
			// call, which is Sleep or WaitOne; the empty outer catch in Ping ends the thread
			// without a Stop event.
			_workerThread.Interrupt();
			try
			{
				// Succeeds once the worker is between passes or gone. On timeout the code
				// continues to Abort anyway.
				if (_inUse.WaitOne(2 * _Period * 1000))
				{
					_inUse.ReleaseMutex();
				}
			}
			catch (AbandonedMutexException)
			{
				// AbandonedMutexException means the worker ended while it owned the mutex, for
				// example when interrupted during Sleep; this wait still acquired it, so it is
				// released here.
				_inUse.ReleaseMutex();
			}
			// Runs whether or not the wait succeeded. The field is cleared afterwards so a later
			// Start creates a fresh thread.
			_workerThread.Abort();
			_workerThread = null;
		}

		private void ShowProgress(StatusEvent.Status status, string message)
		{
			// Does nothing when no handler is subscribed. Handlers run synchronously on the worker
			// thread.
			if (this.OnProgress != null)
			{
				DateTime now = DateTime.Now;
				this.OnProgress(this, new StatusEvent(status, string.Format("{0} {1} {2}", now.ToShortDateString(), now.ToLongTimeString(), message)));
			}
		}

		/// <summary>
		/// Runs as the thread body; data is null because Start passes no argument.
		/// </summary>
		private void Ping(object data)
		{
			try
			{
				SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder();
				// DataSource is "protocol:server", with "\instance" added when an instance is
				// given and ",port" added only for tcp with a nonzero port. For example, tcp, db1,
				// instance SQL and port 1433 give "tcp:db1\SQL,1433".
				if (string.IsNullOrEmpty(_Instance))
				{
					sqlConnectionStringBuilder.DataSource = string.Format("{0}:{1}", _Protocol, _Server);
					if (_Protocol == "tcp" && _port != 0)
					{
						sqlConnectionStringBuilder.DataSource = String.Format("{0}:{1},{2}", _Protocol, _Server, _port);
					}
				}
				else
				{
					sqlConnectionStringBuilder.DataSource = string.Format("{0}:{1}\\{2}", _Protocol, _Server, _Instance);
					if (_Protocol == "tcp" && _port != 0)
					{
						sqlConnectionStringBuilder.DataSource = String.Format("{0}:{1}\\{2},{3}", _Protocol, _Server, _Instance, _port);
					}
				}
				sqlConnectionStringBuilder.InitialCatalog = _Database;
				// An empty or null password selects integrated security; the login is still
				// assigned to UserID in both branches.
				if (string.IsNullOrEmpty(_Password))
				{
					sqlConnectionStringBuilder.IntegratedSecurity = true;
					sqlConnectionStringBuilder.UserID = _Login;
				}
				else
				{
					sqlConnectionStringBuilder.IntegratedSecurity = false;
					sqlConnectionStringBuilder.UserID = _Login;
					sqlConnectionStringBuilder.Password = _Password;
				}
				ShowProgress(StatusEvent.Status.Start, string.Format("Ping thread started."));
				// Each pass first blocks until _inUse is free, then checks the stop flag.
				while (_inUse.WaitOne() && !_stopRequested)
				{
					try
					{
						// The elapsed time covers both opening the connection and running the
						// query, shown rounded to whole milliseconds, e.g. "Successfully connected
						// in 37 ms."
						DateTime utcNow = DateTime.UtcNow;
						PingDatabase(sqlConnectionStringBuilder, _Server);
						ShowProgress(StatusEvent.Status.OK, string.Format("Successfully connected in {0:N0} ms.", (DateTime.UtcNow - utcNow).TotalMilliseconds));
					}
					catch (Exception ex)
					{
						// Any exception, including the descriptive ones built by PingDatabase,
						// becomes a Failure event, and the loop carries on.
						ShowProgress(StatusEvent.Status.Failure, ex.Message);
					}
					// Sleeps while still holding the mutex, so Stop's wait cannot succeed before
					// the sleep ends; this is why Stop waits twice the period.
					Thread.Sleep(_Period * 1000);
					_inUse.ReleaseMutex();
				}
				ShowProgress(StatusEvent.Status.Stop, "Ping thread stopped.");
			}
			catch
			{
			}
		}

		/// <summary>
		/// Success means no exception: the query result is read and discarded. A SqlException is
		/// rethrown as a plain Exception whose message holds the whole message chain; its inner
		/// exception is the SqlException's InnerException, not the SqlException itself. host is
		/// used only for the ICMP check.
		/// </summary>
		private static void PingDatabase(SqlConnectionStringBuilder csb, string host)
		{
			using (SqlConnection connection = new SqlConnection(csb.ConnectionString))
			{
				try
				{
					connection.Open();
					using (SqlCommand sqlCommand = connection.CreateCommand())
					{
						sqlCommand.CommandType = CommandType.Text;
						sqlCommand.CommandText = "SELECT SERVERPROPERTY('productversion')";
						// Zero removes the command time limit, so the query can wait indefinitely
						// for the server.
						sqlCommand.CommandTimeout = 0;
						string text = (string)sqlCommand.ExecuteScalar();
					}
				}
				catch (SqlException ex)
				{
					string text = string.Empty;
					// Walks the InnerException chain, putting each message on a new line. An outer
					// "A" with inner "B" gives newline, A, newline, B.
					for (Exception ex2 = ex; ex2 != null; ex2 = ex2.InnerException)
					{
						text += string.Format("{0}{1}", Environment.NewLine, ex2.Message);
					}
					switch (ex.Number)
					{
					// For these numbers an ICMP echo decides the message: "Can't ping the machine"
					// with the ICMP reason, or "Ping works, but no database connection".
					case -1:
					case 10060:
					case 10061:
					case 20476:
					{
						string _Message;
						if (!PingMachine(host, out _Message))
						{
							throw new Exception(string.Format("Can't ping the machine. {0}.{1}", _Message, text), ex.InnerException);
						}
						throw new Exception(string.Format("Ping works, but no database connection. {0}", text), ex.InnerException);
					}
					case 18456:
						throw new Exception(string.Format("{0}", text), ex.InnerException);
					case 10054:
						// Empties every connection pool so the next pass opens a new physical
						// connection instead of reusing a pooled one.
						SqlConnection.ClearAllPools();
						throw new Exception(string.Format("SQL Server closed the active connection. This is usually an indication that SQL Server has been re-started. The Wizard has removed all stale connections from your database connection pool in an attempt to fix this error. Please try again. {0}", text), ex.InnerException);
					default:
						throw new Exception(string.Format("Un-cased exception: {0}", text), ex.InnerException);
					}
				}
				finally
				{
					connection.Close();
				}
			}
		}

		/// <summary>
		/// Returns true only when the reply status is Success, and then _Message stays empty. Every
		/// other status, and any exception from Send, returns false with a description in _Message.
		/// </summary>
		public static bool PingMachine(string host, out string _Message)
		{
			bool result = false;
			_Message = string.Empty;
			using (System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping())
			{
				try
				{
					System.Net.NetworkInformation.PingReply pingReply = ping.Send(host);
					switch (pingReply.Status)
					{
					case System.Net.NetworkInformation.IPStatus.Success:
						result = true;
						break;
					case System.Net.NetworkInformation.IPStatus.Unknown:
						_Message = "The ICMP echo request failed for an unknown reason.";
						break;
					case System.Net.NetworkInformation.IPStatus.BadDestination:
						_Message = "The ICMP echo request failed because the destination IP address cannot receive ICMP echo requests or should never appear in the destination address field of any IP datagram.";
						break;
					case System.Net.NetworkInformation.IPStatus.BadHeader:
						_Message = "The ICMP echo request failed because the header is invalid.";
						break;
					case System.Net.NetworkInformation.IPStatus.BadOption:
						_Message = "The ICMP echo request failed because it contains an invalid option.";
						break;
					case System.Net.NetworkInformation.IPStatus.BadRoute:
						_Message = "The ICMP echo request failed because there is no valid route between the source and destination computers.";
						break;
					case System.Net.NetworkInformation.IPStatus.DestinationHostUnreachable:
						_Message = "The ICMP echo request failed because the destination computer is not reachable.";
						break;
					case System.Net.NetworkInformation.IPStatus.DestinationNetworkUnreachable:
						_Message = "The ICMP echo request failed because the network that contains the destination computer is not reachable.";
						break;
					case System.Net.NetworkInformation.IPStatus.DestinationPortUnreachable:
						_Message = "The ICMP echo request failed because the port on the destination computer is not available.";
						break;
					case System.Net.NetworkInformation.IPStatus.DestinationProtocolUnreachable:
						_Message = "The ICMP echo request failed because contact with the destination computer is administratively prohibited.";
						break;
					case System.Net.NetworkInformation.IPStatus.DestinationScopeMismatch:
						_Message = "The ICMP echo request failed because the source address and destination address that are specified in an ICMP echo message are not in the same scope. This is typically caused by a router forwarding a packet using an interface that is outside the scope of the source address. Address scopes (link-local, site-local, and global scope) determine where on the network an address is valid.";
						break;
					case System.Net.NetworkInformation.IPStatus.DestinationUnreachable:
						_Message = "The ICMP echo request failed because the destination computer that is specified in an ICMP echo message is not reachable; the exact cause of problem is unknown.";
						break;
					case System.Net.NetworkInformation.IPStatus.HardwareError:
						_Message = "The ICMP echo request failed because of a hardware error.";
						break;
					case System.Net.NetworkInformation.IPStatus.IcmpError:
						_Message = "The ICMP echo request failed because of an ICMP protocol error.";
						break;
					case System.Net.NetworkInformation.IPStatus.NoResources:
						_Message = "The ICMP echo request failed because of insufficient network resources.";
						break;
					case System.Net.NetworkInformation.IPStatus.PacketTooBig:
						_Message = "The ICMP echo request failed because the packet containing the request is larger than the maximum transmission unit (MTU) of a node (router or gateway) located between the source and destination. The MTU defines the maximum size of a transmittable packet.";
						break;
					case System.Net.NetworkInformation.IPStatus.ParameterProblem:
						_Message = "The ICMP echo request failed because a node (router or gateway) encountered problems while processing the packet header. This is the status if, for example, the header contains invalid field data or an unrecognized option.";
						break;
					case System.Net.NetworkInformation.IPStatus.SourceQuench:
						_Message = "The ICMP echo request failed because the packet was discarded. This occurs when the source computer's output queue has insufficient storage space, or when packets arrive at the destination too quickly to be processed.";
						break;
					case System.Net.NetworkInformation.IPStatus.TimedOut:
						_Message = "The ICMP echo Reply was not received within the allotted time.";
						break;
					case System.Net.NetworkInformation.IPStatus.TimeExceeded:
						_Message = "The ICMP echo request failed because its Time to Live (TTL) value reached zero, causing the forwarding node (router or gateway) to discard the packet.";
						break;
					case System.Net.NetworkInformation.IPStatus.TtlExpired:
						_Message = "The ICMP echo request failed because its Time to Live (TTL) value reached zero, causing the forwarding node (router or gateway) to discard the packet.";
						break;
					case System.Net.NetworkInformation.IPStatus.TtlReassemblyTimeExceeded:
						_Message = "The ICMP echo request failed because the packet was divided into fragments for transmission and all of the fragments were not received within the time allotted for reassembly. RFC 2460 (available at www.ietf.org) specifies 60 seconds as the time limit within which all packet fragments need to be received.";
						break;
					case System.Net.NetworkInformation.IPStatus.UnrecognizedNextHeader:
						_Message = "The ICMP echo request failed because the Next Header field does not contain a recognized value. The Next Header field indicates the extension header type (if present) or the protocol above the IP layer, for example, TCP or UDP.";
						break;
					// Covers any IPStatus value not listed above.
					default:
						_Message = "The ICMP echo request failed for a known reason not yet determined when this software was published.";
						break;
					}
				}
				catch (Exception ex)
				{
					// Builds the same newline-separated message chain as PingDatabase, so a failed
					// send is reported rather than thrown.
					string text = string.Empty;
					for (Exception ex2 = ex; ex2 != null; ex2 = ex2.InnerException)
					{
						text += string.Format("{0}{1}", Environment.NewLine, ex2.Message);
					}
					_Message = text;
				}
			}
			return result;
		}
	}
}
