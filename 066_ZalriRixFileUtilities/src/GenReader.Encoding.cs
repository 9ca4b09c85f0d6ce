namespace ZalriRix.FileUtilities
{
    using System.IO;
    using System.Text;

    public partial class GenReader
    {
        /// <summary>
        /// Opens the file for reading in the given encoding; a missing file raises CustomFileException.
        /// </summary>
        public GenReader(string fileName, Encoding encoding)
        {
            if (!File.Exists(fileName))
            {
                throw new CustomFileException("Unable to continue." + "\r\n" + "The file " + fileName + " could not be found.");
            }

            this.rdr = new StreamReader(fileName, encoding);
        }
    }
}
