using System;
using System.IO;

namespace ZalriRix.StringUtilities
{
    /// <summary>
    /// Class to write to the SQL Performance Log file
    /// </summary>
    public class PerformanceLog
    {
        #region Fields

        /// <summary>
        /// One writer shared by every caller of Instance; it is created on first access.
        /// </summary>
        private static PerformanceLog instance = null;
        private static string sLogFilePath = @"c:\MB7\SQLPerformance.Log";
        private StreamWriter logWriter;
        #endregion

        #region Properties
        /// <summary>
        ///  Gets the instance of PerfomanceLog
        /// </summary>
        public static PerformanceLog Instance
        {
            get
            {
                return instance ?? (instance = new PerformanceLog());
            }
        }
        #endregion

        #region Methods


        /// <summary>
        /// Open the log so you can write to it
        /// </summary>
        public void Open()
        {
            // Opening twice throws, so callers must Close before opening again.
            if (logWriter != null)
            {
                throw new InvalidOperationException("Logger is already open");
            }

            // Appending keeps entries from earlier runs; the folder must already exist or this
            // throws.
            logWriter = new StreamWriter(sLogFilePath, true);
            // Flushes each entry as it is written, so entries reach the file without waiting for
            // Close.
            logWriter.AutoFlush = true;
        }

        /// <summary>
        /// Close a log so it can't be written to anymore
        /// </summary>
        public void Close()
        {
            if (logWriter != null)
            {
                logWriter.Close();
                // Clearing the writer lets Open run again; closing an already closed log does
                // nothing.
                logWriter = null;
            }
        }

        /// <summary>
        /// Writes a log entry to the SQLPerformance.Log file.
        /// </summary>
        /// <param name="logEntry">The string to write to the log</param>
        public void WriteToLog(string logEntry)
        {
            if (logWriter == null)
            {
                throw new InvalidOperationException("Logger is not open");
            }
            logWriter.WriteLine(logEntry);
        }
        #endregion
    }
}
