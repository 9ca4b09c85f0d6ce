/*
 * Reads a text file through a StreamReader using Encoding.Default, either line by line or in
 * caller-sized character blocks. The constructor opens the file, Peek lets a loop test for more
 * input, and ReadLine or Read pull data until null signals the end or an error. Any read failure
 * logs the exception, disposes the reader and returns null, so the caller stops the same way as at
 * end of file. CloseFile, or Dispose in a using block, releases the reader.
 */
using System;
using System.IO;
using System.Text;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.IO
{
    internal class GenReader : IDisposable
    {
        /// <summary>
        /// Null when the file did not exist or the open threw.
        /// </summary>
        StreamReader rdr;

        /// <summary>
        /// Indicates if there is a character to read from the file.
        /// </summary>
        public int Peek
        {
            get
            {
                // Returns -1, the value StreamReader.Peek gives at end of stream, so an unopened
                // file looks like an empty one to a read loop.
                if (rdr == null)
                    return -1;
                else
                    return rdr.Peek();
            }
        }

        /// <summary>
        /// Constuctor - Opens file for reading
        /// </summary>
        /// <param name="fileName">File name to read</param>
        public GenReader(string fileName)
        {
            OpenFile(fileName);
        }

        /// <summary>
        /// Purpose - Opens file for reading.
        /// </summary>
        /// <param name="fileName"></param>
        internal void OpenFile(string fileName)
        {
            try
            {
                // Only a path that FileIO.Exist accepts is opened; otherwise rdr stays null and
                // nothing is reported.
                if (FileIO.Exist(fileName))         // If the file exist,
                    rdr = new StreamReader(fileName, Encoding.Default);
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");

                if (rdr != null)
                    rdr.Dispose();

                MBMessageBox.mbMsgBox("Unable to continue due to the following " +
                                      "system error: " + ex.Message);
            }
        }

        /// <summary>
        /// Purpose - Read a line of text from the file.
        /// </summary>
        /// <returns></returns>
        internal string ReadLine()
        {
            try
            {
                // StreamReader returns null at end of file, and the catch below also returns null,
                // so callers cannot tell the two apart.
                return rdr.ReadLine();
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");

                if (rdr != null)
                    rdr.Dispose();

                MBMessageBox.mbMsgBox("Unable to continue due to the following " +
                                      "system error: " + ex.Message);

                return null;
            }
        }

        /// <summary>
        /// Reads up to length characters into line starting at index start, then returns everything
        /// from index 0 through the last character read, so text the caller already placed before
        /// start becomes a prefix. For example, with start 3 and 5 characters read, the result is
        /// the first 8 characters of line. It returns null once the stream is at its end.
        /// </summary>
        internal string Read(char[] line, int start, int length)
        {
            try
            {
                if (rdr.EndOfStream)
                    return null;

                int charsRead = rdr.Read(line, start, length);

                return new string(line, 0, start + charsRead);
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");

                if (rdr != null)
                    rdr.Dispose();

                MBMessageBox.mbMsgBox("Unable to continue due to the following " +
                                      "system error: " + ex.Message);

                return null;
            }
        }

        /// <summary>
        /// Purpose - Close file.
        /// </summary>
        internal void CloseFile()
        {
            try
            {
                // The null check lets CloseFile run even when the open never happened, and errors
                // are logged rather than rethrown so Dispose does not propagate them.
                if (rdr != null)
                {
                    rdr.Close();
                    rdr.Dispose();
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
            }
        }

        /// <summary>
        /// Purpose - function needed since class is IDisposable.
        /// </summary>
        public void Dispose()
        {
            CloseFile();
        }
            
    }
}
