/*
 * Writes single characters into an existing file at absolute offsets, the write-side counterpart
 * of the byte reader. The constructor opens the file without truncating it. Seek positions the
 * underlying stream, Write emits one character, and Close releases the file. All of them share the
 * wtr field, which stays null when the file is absent or the open fails.
 */
using System;
using System.IO;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.IO
{
    internal class GenBinWriter
    {
        BinaryWriter wtr;


        /// <summary>
        /// Constructor - Open file passed, wtr, being the stream to
        ///               write binary data.
        /// </summary>
        /// <param name="fileName">File with binary data</param>
        public GenBinWriter(string fileName)
        {
            OpenFile(fileName);                 // Open file for writing.
        }

        /// <summary>
        /// Purpose - Opens file for writing of binary data.
        /// </summary>
        /// <param name="fileName"></param>
        private void OpenFile(string fileName)
        {
            try
            {
                // FileMode.Open with write access keeps the current contents, so a Seek followed
                // by Write overwrites bytes in place. FileShare.Write lets other writers open the
                // file at the same time, and a missing file leaves wtr null.
                if (FileIO.Exist(fileName))         // If file exist,
                    wtr = new BinaryWriter(File.Open(fileName,
                                                     FileMode.Open,
                                                     FileAccess.Write,
                                                     FileShare.Write));
            }
            catch (Exception ex)
            {
                // Logs the exception, hands its message to MBMessageBox.mbMsgBox and closes the
                // writer if one is held.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                MBMessageBox.mbMsgBox("Unable to continue due to the following " +
                                      "system error: " + ex.Message);
                if (wtr != null)
                    wtr.Close();                    // Cleanup
            }
        }

        /// <summary>
        /// Purpose - Set the stream pointer to the given position, 
        ///           the offset.
        /// </summary>
        /// <param name="i">Location within file</param>
        internal void Seek(int i)
        {
            //SEEK trick for setting position of BinaryWriter!
            wtr.BaseStream.Seek(i, SeekOrigin.Begin);
        }

        /// <summary>
        /// Write the unicode char value to the file.
        /// </summary>
        /// <param name="c"></param>
        internal void Write(char c)
        {
            // BinaryWriter encodes the char with its default UTF-8 encoding, so a non-ASCII
            // character takes more than one byte; for example 'é' is written as two bytes and
            // moves the position by two.
            wtr.Write(c);
        }

        /// <summary>
        /// Close associated stream.
        /// </summary>
        internal void Close()
        {
            wtr.Close();
        }
    }
}
