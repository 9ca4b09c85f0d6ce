/*
 * Writes text to a file through a StreamWriter with Encoding.Default, either overwriting or
 * appending. A writer can be created unopened and opened later with OpenFile, which also records
 * FileName. WriteLine and Write then go to the same stream, and CloseFile or Dispose flushes and
 * releases it. When SecureOnClose is set, closing also applies
 * FilePermissions.SecureFileToCreatorAndAdministrators to the FileName captured at open time.
 * Failures are logged and passed to MBMessageBox.mbMsgBox instead of being thrown.
 */
using System;
using System.IO;
using System.Text;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.IO
{
    internal class GenWriter : IDisposable
    {
        StreamWriter wtr;

        /// <summary>
        /// When true, CloseFile applies the permission change after the stream is released, so it
        /// must be set before closing.
        /// </summary>
        public bool SecureOnClose { get; set; }

        /// <summary>
        /// Set only after the StreamWriter opens, so it stays null if the open failed or the
        /// parameterless constructor was used without OpenFile.
        /// </summary>
        public string FileName { get; protected set; }

        /// <summary>
        /// Constuctor - Creates a writer without opening a file
        /// </summary>
        public GenWriter()
        {
        }

        /// <summary>
        /// Constuctor - Opens file for writing
        /// </summary>
        /// <param name="fileName">File name to write data</param>
        public GenWriter(string fileName)
        {
            OpenFile(fileName, false);
        }

        /// <summary>
        /// Constuctor - Opens file for writing
        /// </summary>
        /// <param name="fileName">File name to write data</param>
        public GenWriter(string fileName, bool isAppend)
        {
            OpenFile(fileName, isAppend);
        }

        /// <summary>
        /// Purpose - Opens file for writing.
        /// </summary>
        /// <param name="fileName"></param>
        internal void OpenFile(string fileName, bool isAppend)
        {
            try
            {
                // With isAppend false the file is created or truncated; with true, text is added
                // after the existing contents, or a new file is created.
                wtr = new StreamWriter(fileName, isAppend, Encoding.Default);
                FileName = fileName;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");

                if (wtr != null)
                    wtr.Dispose();

                MBMessageBox.mbMsgBox("Unable to continue due to the following " +
                                      "system error: " + ex.Message);
            }
        }


        /// <summary>
        /// Purpose - Write a line of text to the file.
        /// </summary>
        /// <returns></returns>
        internal void WriteLine(string data)
        {
            try
            {
                // Writes the data followed by the writer's newline sequence; output is buffered
                // until the stream is flushed on close.
                wtr.WriteLine(data);
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");

                if (wtr != null)
                    wtr.Dispose();

                MBMessageBox.mbMsgBox("Unable to continue due to the following " +
                                      "system error: " + ex.Message);
            }
        }

        /// <summary>
        /// Purpose - Write a string of text to the file.
        /// </summary>
        /// <returns></returns>
        internal void Write(string data)
        {
            try
            {
                wtr.Write(data);
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");

                if (wtr != null)
                    wtr.Dispose();

                MBMessageBox.mbMsgBox("Unable to continue due to the following " +
                                      "system error: " + ex.Message);
            }
        }

        /// <summary>
        /// Purpose - Close file.
        /// </summary>
        internal void CloseFile()
        {
            try
            {
                if (wtr != null)
                {
                    // The stream is closed before SecureFile runs, so the permission change
                    // applies to the complete, flushed file and not to one still held open by this
                    // writer.
                    wtr.Close();
                    wtr.Dispose();
                    
                    if (SecureOnClose)
                        SecureFile();
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
            }
        }

        private void SecureFile()
        {
            // Uses the path recorded by OpenFile together with the value of
            // PathUtilities.PathHelper.WindowsUserName.
            VELNENIX.FileUtilities.FilePermissions.SecureFileToCreatorAndAdministrators(this.FileName, PathUtilities.PathHelper.WindowsUserName);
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
