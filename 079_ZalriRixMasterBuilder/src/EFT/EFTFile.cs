/*
 * Writes text records to a file that the constructor opens, replacing any earlier content. Callers
 * write records in order and then call CloseEFTFile. KillEFTFile deletes the file by its path, and
 * any exception from the delete is caught and passed to the logger instead of being thrown.
 */
using System;
using System.IO;

namespace ZalriRix.MasterBuilder.EFT
{
    public class EFTFile
    {
        private StreamWriter readableWriter;
        private string _filePath = string.Empty;

        public EFTFile(string filePath)
        {
            this.readableWriter = new StreamWriter(filePath, false);
            _filePath = filePath;           
        }


        public void WriteEFTRecord(string record, bool hardReturns)
        {
            if (this.readableWriter != null)
            {
                // When true, each record ends with the writer's line terminator. When false,
                // records run together with no separator.
                if (hardReturns)
                {
                    this.readableWriter.WriteLine(record);
                }
                else
                {
                    this.readableWriter.Write(record);
                }
            }
        }
		public void CloseEFTFile()
		{
			if (this.readableWriter != null)
			{
				this.readableWriter.Close();
			}
		}

        public void KillEFTFile()
        {
            try
            {
                File.Delete(this._filePath);
            }
            catch (Exception E)
            {
                Sage.Diagnostics.Log.Exception(E,"","");
            }
        }
    }
}
