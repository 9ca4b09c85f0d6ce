/*
 * Writes text to a file through one StreamWriter and turns any open or write failure into
 * CustomFileException. With isAppend false the file is created or overwritten; with true, text is
 * added to its end. Output is buffered, so it is sure to reach the file only after CloseFile or
 * Dispose, which close the writer and ignore errors.
 */
namespace ZalriRix.FileUtilities
{    
    using System;
    using System.IO;
    using System.Text;

    public class GenWriter : IDisposable
    {
        private StreamWriter wtr;

        /// <summary>
        /// Leaves the writer null, so OpenFile must run before Write or WriteLine; otherwise the
        /// null dereference is caught and surfaces as CustomFileException.
        /// </summary>
        public GenWriter()
        {
        }

        public GenWriter(string fileName)
        {
            this.OpenFile(fileName, false);
        }

        public GenWriter(string fileName, bool isAppend)
        {
            this.OpenFile(fileName, isAppend);
        }

        public void OpenFile(string fileName, bool isAppend)
        {
            try
            {
                this.wtr = new StreamWriter(fileName, isAppend, Encoding.Default);
            }
            catch (Exception ex)
            {
                // The field is assigned only on success, so this disposes a writer kept from an
                // earlier OpenFile, not the one that failed.
                if (this.wtr != null)
                {
                    this.wtr.Dispose();
                }

                throw new CustomFileException(ex.Message);
            }
        }

        // Write string to output
        public void Write(string data)
        {
            try
            {
                this.wtr.Write(data);
            }
            catch (Exception ex)
            {
                if (this.wtr != null)
                {
                    this.wtr.Dispose();
                }

                throw new CustomFileException(ex.Message);
            }
        }

        public void WriteLine(string data)
        {
            try
            {
                this.wtr.WriteLine(data);
            }
            catch (Exception ex)
            {
                if (this.wtr != null)
                {
                    this.wtr.Dispose();
                }

                throw new CustomFileException(ex.Message);
            }
        }

        // Close/dispose gen writer
        public void CloseFile()
        {
            try
            {
                if (this.wtr != null)
                {
                    this.wtr.Close();
                    this.wtr.Dispose();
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
}
