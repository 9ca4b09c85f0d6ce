// Stand-in for FAXCOMLib, the Windows Fax Service COM library (faxcom.dll). That service and its
// fax modem do not exist here. This plain stand-in keeps only the members that
// ZalriRix.FaxServer calls: a connection refuses with the same COMException a machine without the
// fax service gives, and a document checks its file the way the service does before it queues.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace FAXCOMLib
{
    public interface FaxServer
    {
        void Connect(string ServerName);
        object CreateDocument(string FileName);
    }

    public interface FaxDoc
    {
        string FaxNumber { get; set; }
        int SendCoverpage { get; set; }
        string CoverpageName { get; set; }
        string DisplayName { get; set; }
        string SenderCompany { get; set; }
        string SenderName { get; set; }
        string SenderOfficePhone { get; set; }
        string SenderAddress { get; set; }
        string SenderFax { get; set; }
        string RecipientName { get; set; }
        string CoverpageSubject { get; set; }
        string CoverpageNote { get; set; }
        int Send();
    }

    public class FaxServerClass : FaxServer
    {
        // HRESULT_FROM_WIN32(ERROR_SERVICE_DOES_NOT_EXIST)
        private const int ServiceDoesNotExist = unchecked((int)0x80070424);
        // HRESULT_FROM_WIN32(ERROR_FILE_NOT_FOUND), E_HANDLE, E_POINTER
        internal const int FileNotFound = unchecked((int)0x80070002);
        internal const int InvalidDocument = unchecked((int)0x8007000D);
        internal const int NoDocument = unchecked((int)0x80004003);

        private string serverName;

        /// <summary>
        /// Always throws here, unlike faxcom, whose Connect succeeds wherever the fax service runs;
        /// the name is stored first, so CreateDocument still works after the caught failure.
        /// </summary>
        public void Connect(string ServerName)
        {
            serverName = ServerName;
            throw new COMException("The fax service is not installed on " + ServerName + ".", ServiceDoesNotExist);
        }

        public object CreateDocument(string FileName)
        {
            if (serverName == null)
                throw new COMException("Not connected to a fax server.", ServiceDoesNotExist);
            if (string.IsNullOrEmpty(FileName))
                throw new COMException("No document name was given.", NoDocument);
            if (!File.Exists(FileName))
                throw new COMException("The system cannot find the file specified.", FileNotFound);
            return new FaxDocClass(FileName);
        }
    }

    public class FaxDocClass : FaxDoc
    {
        private readonly string fileName;

        public FaxDocClass(string FileName) { fileName = FileName; }

        public string FaxNumber { get; set; }
        public int SendCoverpage { get; set; }
        public string CoverpageName { get; set; }
        public string DisplayName { get; set; }
        public string SenderCompany { get; set; }
        public string SenderName { get; set; }
        public string SenderOfficePhone { get; set; }
        public string SenderAddress { get; set; }
        public string SenderFax { get; set; }
        public string RecipientName { get; set; }
        public string CoverpageSubject { get; set; }
        public string CoverpageNote { get; set; }

        /// <summary>
        /// Never queues or returns a job number here, unlike the real Send; even with the file
        /// present it throws.
        /// </summary>
        public int Send()
        {
            if (!File.Exists(fileName))
                throw new COMException("The system cannot find the file specified.", FaxServerClass.FileNotFound);
            throw new COMException("No fax device is available to queue " + Path.GetFileName(fileName) + ".", unchecked((int)0x80070015));
        }
    }
}
