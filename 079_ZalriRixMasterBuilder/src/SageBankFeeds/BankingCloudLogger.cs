using Sage.BankingCloud.Client;
using Sage.BankingCloud.Client.Interfaces;
using ZalriRix.FileUtilities;
using Sage.Diagnostics;
using ZalriRix.PathUtilities;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.SageBankFeeds
{
    /// <summary>
    /// The Desktop SDK Client exposes an interface named ILogger. 
    /// This interface exposes a handful of methods that can be used to populate a log utility specific to the partner application. 
    /// These methods include Info, Debug, Warning, and Error.
    /// </summary>
    public class BankingCloudLogger : ILogger
    {
        public BankingCloudLogger()
        {
        }

        enum EventType
        {
            Debug,
            Warning,
            Info,
            Error
        }

        /// <summary>
        /// Debug messages are formatted but never written anywhere, and Info is written only when
        /// the user has turned on BankingCloudLogInfo.
        /// </summary>
        void LogEvent(EventType eventType, string message)
        {
            // Only log Info message to event log viewer if user opts for it.
            if (eventType == EventType.Info && !GlobalConstants.BankingCloudLogInfo)
                return;

            // Prepend a new line and indentation
            StringBuilder ret = new System.Text.StringBuilder();

            // Indents by four spaces for each Debug.IndentLevel, for example level 2 gives 8
            // spaces.
            ret.AppendFormat("{0}{1}{2}", Environment.NewLine, new string(' ', System.Diagnostics.Debug.IndentLevel * 4), message);
            string msg = ret.ToString();

            if (eventType != EventType.Debug)
            {
                try
                {
                    EventLogEntryType type = EventLogEntryType.Information;
                    switch (eventType)
                    {
                        case EventType.Info:
                            type = EventLogEntryType.Information;
                            break;
                        case EventType.Warning:
                            type = EventLogEntryType.Warning;
                            break;
                        case EventType.Error:
                            type = EventLogEntryType.Error;
                            break;
                    }
                    // Uses the product name as the event source; if the source cannot be created
                    // or written, the error is logged and the file write below still runs.
                    EventLog.WriteEntry(Application.ProductName, msg, type);
                }
                catch (Exception ex)  // eat any exceptions
                {
                    Log.Exception(ex);
                }

                try
                {
                    var programData = PathHelper.CommonApplicationDataFolderSQL;

                    string filepath = Path.Combine(programData, "SageBankFeedsError.log");
                    // Every event type except Debug is appended here, including Info and Warning,
                    // despite the file's name.
                    File.AppendAllText(filepath, string.Format("{0}: {1}{2}", DateTime.Now, msg, Environment.NewLine));
                }				
                catch (Exception ex)  // eat any exceptions
                {
                    Log.Exception(ex);
                }
            }
        }

        /// <summary>
        /// Unlike the other levels, Info accepts empty or null messages.
        /// </summary>
        public void Info(string message)
        {
            LogEvent(EventType.Info, message);
        }
        public void Debug(string message)
        {
            // The message itself is passed as the parameter name of the exception.
            if (string.IsNullOrEmpty(message))
                throw new ArgumentNullException(message);

            LogEvent(EventType.Debug, message);
        }
        public void Warning(string message)
        {
            if (string.IsNullOrEmpty(message))
                throw new ArgumentNullException(message);

            LogEvent(EventType.Warning, message);
        }
        public void Error(string message)
        {
            if (string.IsNullOrEmpty(message))
                throw new ArgumentNullException(message);

            LogEvent(EventType.Error, message);
        }
    }
}
