namespace ZalriRix.FileUtilities
{
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Numbered text writers: a caller opens a file and gets a number, writes lines by that
    /// number, and closes the file, or closes and deletes it.
    /// </summary>
    public partial class MBFile
    {
        private static readonly Dictionary<int, StreamWriter> writers = new Dictionary<int, StreamWriter>();
        private static int lastFileNumber;

        /// <summary>
        /// Opens (replacing) a text file for writing. False when it can't be opened.
        /// </summary>
        public static bool OpenWriter(string path, out int fileNumber)
        {
            lock (writers)
            {
                fileNumber = 0;
                try
                {
                    StreamWriter writer = new StreamWriter(path, false);
                    fileNumber = ++lastFileNumber;
                    writers.Add(fileNumber, writer);
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
                catch (System.UnauthorizedAccessException)
                {
                    return false;
                }
            }
        }

        public static void PrintLine(int fileNumber, string line)
        {
            lock (writers)
            {
                writers[fileNumber].WriteLine(line);
            }
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        public static void RemoveWriter(int fileNumber)
        {
            lock (writers)
            {
                StreamWriter writer;
                if (writers.TryGetValue(fileNumber, out writer))
                {
                    writer.Dispose();
                    writers.Remove(fileNumber);
                }
            }
        }

        /// <summary>
        /// Closes the file and deletes it.
        /// </summary>
        public static void KillWriter(int fileNumber, string path)
        {
            RemoveWriter(fileNumber);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// A path in the folder for the file name that no file has yet: the name itself, else the
        /// name with 1, 2, 3 … before its extension. With reserve, the file is created empty so
        /// that the next call gets another name.
        /// </summary>
        public static string IncrementFileName(string folder, string fileName, bool reserve)
        {
            string baseName = Path.GetFileNameWithoutExtension(fileName);
            string extension = Path.GetExtension(fileName);
            string path = Path.Combine(folder, fileName);
            for (int number = 1; File.Exists(path); number++)
            {
                path = Path.Combine(folder, baseName + number + extension);
            }
            if (reserve)
            {
                File.Create(path).Dispose();
            }
            return path;
        }
    }
}
