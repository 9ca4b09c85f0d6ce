/*
 * Opens a text file for line-by-line reading and turns any open or read failure into
 * CustomFileException. A caller constructs it with a path, calls ReadLine until it returns null,
 * then calls CloseFile or Dispose, for example through a using block. A failure disposes the
 * shared StreamReader but leaves the field set.
 */
namespace ZalriRix.FileUtilities
{
    using System;
    using System.IO;
    using System.Text;

    public partial class GenReader : IDisposable
    {
        private StreamReader rdr;

        public GenReader(string fileName)
        {
            this.OpenFile(fileName);
        }

        public void OpenFile(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    this.rdr = new StreamReader(fileName, Encoding.Default);
                }
                else
                {
                    throw new CustomFileException("Unable to continue." + "\r\n" + "The file " + fileName + " could not be found.");
                }
            }
            catch (Exception ex)
            {
                // A failed open never reassigns the field, so this disposes a reader left open by
                // an earlier OpenFile call, if there is one.
                if (this.rdr != null)
                {
                    this.rdr.Dispose();
                }

                throw new CustomFileException(ex.Message);
            }
        }

        /// <summary>
        /// Returns null at end of file; on a read error it disposes the reader and throws
        /// CustomFileException, so callers can tell a failure from a blank line.
        /// </summary>
        public string ReadLine()
        {
            try
            {
                return this.rdr.ReadLine();
            }
            catch (Exception ex)
            {
                if (this.rdr != null)
                {
                    this.rdr.Dispose();
                }

                throw new CustomFileException(ex.Message);
            }
        }

        // Close/dispose gen reader
        public void CloseFile()
        {
            try
            {
                if (this.rdr != null)
                {
                    this.rdr.Close();
                    this.rdr.Dispose();
                }
            }
            catch
            {
                // Disregard
            }
        }

       public void Dispose()
        {
            this.CloseFile();
        }
    }

    public class CustomFileException : Exception
    {
        private string errMessage;

        public CustomFileException(string errMessage)
        {
            this.errMessage = errMessage;
        }

        public override string Message
        {
            get
            {
                // The base constructor receives no message, so base.Message is the framework's
                // default exception text, and the stored text is appended straight after it with
                // no separator.
                string fullErrorMessage = base.Message;
                if (this.errMessage != null)
                {
                    fullErrorMessage += this.errMessage;
                }

                return fullErrorMessage;
            }
        }
    }
}
