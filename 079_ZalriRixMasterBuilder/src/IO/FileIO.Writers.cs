using ZalriRix.FileUtilities;

namespace ZalriRix.MasterBuilder.IO
{
    // The numbered text writers the audits use are MBFile's (066); the program's files call them
    // through FileIO.
    internal partial class FileIO
    {
        public static bool OpenWriter(string path, out int fileNumber)
        {
            return MBFile.OpenWriter(path, out fileNumber);
        }

        public static void PrintLine(int fileNumber, string line)
        {
            MBFile.PrintLine(fileNumber, line);
        }

        public static void RemoveWriter(int fileNumber)
        {
            MBFile.RemoveWriter(fileNumber);
        }

        public static void KillWriter(int fileNumber, string path)
        {
            MBFile.KillWriter(fileNumber, path);
        }
    }
}
