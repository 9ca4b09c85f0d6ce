/*
 * Wraps a BinaryReader over an existing file so callers can jump to an absolute byte offset and
 * pull single bytes. The constructor opens the file once, and Seek, ReadByte and Close then all
 * work through the same reader field. While no reader exists, Length and Position report 0 instead
 * of failing.
 */
using System;
using System.IO;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.IO
{
    internal class GenBinReader
    {
        /// <summary>
        /// Null when FileIO.Exist rejected the file or the open threw; every member below reads
        /// through it.
        /// </summary>
        BinaryReader rdr;

        /// <summary>
        /// Length of the current stream
        /// </summary>
        public long Length
        {
            get
            {
                // Returns 0 instead of touching a stream that was never opened, so a missing file
                // reports the same length as an empty one.
                if (rdr == null)
                    return 0;
                else
                    return rdr.BaseStream.Length;
            }
        }

        /// <summary>
        /// Current position within the stream
        /// </summary>
        public long Position
        {
            get
            {
                if (rdr == null)
                    return 0;
                else
                    return rdr.BaseStream.Position;
            }
        }

        /// <summary>
        /// Constructor - Open file passed, rdr, being the stream to
        ///               read binary data.
        /// </summary>
        /// <param name="fileName">File with binary data</param>
        public GenBinReader(string fileName)
        {
            OpenFile(fileName);                 // Open file for reading.
        }

        /// <summary>
        /// Purpose - Opens file for reading of binary data.
        /// </summary>
        /// <param name="fileName"></param>
        internal void OpenFile(string fileName)
        {
            try
            {
                // The reader is created only when FileIO.Exist accepts the path; otherwise rdr
                // stays null and no message is shown, unlike the exception path below.
                if (FileIO.Exist(fileName))         // If file exist,
                    rdr = new BinaryReader(File.Open(fileName,
                                                     FileMode.Open));
            }
            catch (Exception ex)
            {
                // On failure the exception is logged, its message text is passed to
                // MBMessageBox.mbMsgBox, and the reader is closed if the field holds one.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                MBMessageBox.mbMsgBox("Unable to continue due to the following " +
                                      "system error: " + ex.Message);
                if (rdr != null)
                    rdr.Close();                    // Cleanup
            }
        }

        /// <summary>
        /// Purpose - Set the stream pointer to the given position, 
        ///           the offset.
        /// </summary>
        /// <param name="i">Location within file to begin reading</param>
        internal void Seek(int i)
        {
            //SEEK trick for setting position of BinaryReader!
            rdr.BaseStream.Seek(i, SeekOrigin.Begin);
        }

        /// <summary>
        /// Purpose - Read a byte from stream and advance ptr.
        /// </summary>
        /// <returns></returns>
        internal byte ReadByte()
        {
            // Advances Position by one, and BinaryReader throws EndOfStreamException past the end,
            // so a reading loop can compare Position with Length to stop first.
            return rdr.ReadByte();
        }

        /// <summary>
        /// Purpose - Close the associated stream.
        /// </summary>
        internal void Close()
        {
            rdr.Close();
        }
    }
}
