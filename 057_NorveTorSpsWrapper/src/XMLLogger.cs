using System;
using System.IO;
using System.Text;

namespace NorveTor.SpsWrapper
{
    public class XMLLogger
    {
        /// <summary>
        /// Takes the contents of a MemoryStream object which holds generated XML and writes it to a text file        
        /// </summary>
        /// <param name="filePath">Path of file to write to</param>
        /// <param name="ms">Memory stream object containing XML</param>
        public static void LogXML(string filePath, MemoryStream ms)
        {
            // Callers have already read to the end, so reading starts again from the beginning.
            ms.Position = 0;
            // Disposing the reader also closes ms, so callers must not read the stream after this
            // call.
            using (StreamReader sr = new StreamReader(ms))
            {
                // false overwrites the file, so only the latest request is kept.
                using (TextWriter tw = new StreamWriter(filePath, false, Encoding.Unicode))
                {
                    // write xml to file
                    while (sr.Peek() >= 0)
                    {
                        string line = sr.ReadLine();
                        tw.WriteLine(MaskSecureInfo(line));
                    }
                }
            }
        }

        /// <summary>
        /// Caller owns the returned stream; it is rewound so reading starts at the first byte.
        /// </summary>
        public static MemoryStream GenerateStreamFromString(String s)
        {
            MemoryStream ms = new MemoryStream();
            StreamWriter sw = new StreamWriter(ms);
            sw.Write(s);
            sw.Flush();
            ms.Position = 0;
            return ms;
        }

        /// <summary>
        /// Replaces the whole line, not just the value, so any other content on a matching line is
        /// lost. Relies on Indent putting one element on each line.
        /// </summary>
        private static String MaskSecureInfo(string logLine)
        {
            String maskedLogLine = logLine;

            if (logLine.Contains("<ApplicationID>"))
                maskedLogLine = "    <ApplicationID>XXXX</ApplicationID>";

            if (logLine.Contains("<MerchantID>"))
                maskedLogLine = "    <MerchantID>XXXX</MerchantID>";

            if (logLine.Contains("<MerchantKey>"))
                maskedLogLine = "    <MerchantKey>XXXX</MerchantKey>";

            return maskedLogLine;
        }
    }
}
