using System;
using System.IO;
using System.Net;

namespace Bratalin.Calvitro.Cloud.SkyClient
{
    /// <summary>
    /// Sends the payload file to the receiving server of the session in chunks of 100 KB
    /// (secureefilereceiving_2.aspx, with the session key, the chunk's index and the file's size
    /// as headers), then tells it the upload is complete (secureefilereceiving_3.aspx). The file is
    /// read from a copy in the temp folder. Progress is reported in percent; Cancel stops between
    /// chunks.
    /// </summary>
    public class PayloadUploader
    {
        public delegate void ProgressHandler(int percent);
        public delegate void ErrorHandler(string message);

        public event ProgressHandler OnProgress;
        public event ErrorHandler OnError;

        private const string TEMP_FILENAME = "tmp.bin";
        private const int CHUNK_SIZE = 1024 * 100;
        internal const string URL_UPLOAD = "public/api/secureefilereceiving_2.aspx";
        private const string URL_COMPLETE = "public/api/secureefilereceiving_3.aspx";

        public bool Cancel { get; set; }

        public bool UploadFile(string clientKey, string sessionKey, string file, string tempPath, string receiverUrl, string proxyServer)
        {
            if (!File.Exists(file))
            {
                OnError?.Invoke("Payload file '" + file + "' does not exist.");
                return false;
            }
            string url = receiverUrl.EndsWith("/") ? receiverUrl : receiverUrl + "/";
            string copy = Path.Combine(tempPath, TEMP_FILENAME);
            File.Copy(file, copy, true);
            try
            {
                byte[] data = File.ReadAllBytes(copy);
                int chunks = Math.Max(1, (data.Length + CHUNK_SIZE - 1) / CHUNK_SIZE);
                for (int index = 0; index < chunks; index++)
                {
                    if (Cancel) return false;
                    int length = Math.Min(CHUNK_SIZE, data.Length - index * CHUNK_SIZE);
                    byte[] chunk = new byte[length];
                    Array.Copy(data, index * CHUNK_SIZE, chunk, 0, length);
                    using (WebClient wc = CreateClient(sessionKey, proxyServer))
                    {
                        wc.Headers["chunkindex"] = index.ToString();
                        wc.Headers["filesize"] = data.Length.ToString();
                        wc.UploadData(url + URL_UPLOAD, chunk);
                    }
                    OnProgress?.Invoke((index + 1) * 100 / chunks);
                }
                using (WebClient wc = CreateClient(sessionKey, proxyServer))
                {
                    wc.DownloadString(url + URL_COMPLETE);
                }
                return true;
            }
            finally
            {
                File.Delete(copy);
            }
        }

        internal static WebClient CreateClient(string sessionKey, string proxyServer)
        {
            WebClient wc = new WebClient();
            wc.Headers["sessionkey"] = sessionKey;
            wc.Proxy = string.IsNullOrEmpty(proxyServer) ? null : new WebProxy(proxyServer);
            return wc;
        }
    }

    /// <summary>
    /// Sends the signature file to the receiving server (the URL given ends with '/') in one
    /// piece, through the same receiving page as the payload.
    /// </summary>
    public class SignatureUploader
    {
        public delegate void ErrorHandler(string message);

        public event ErrorHandler OnError;

        public bool UploadFile(string clientKey, string sessionKey, string file, string receiverUrl)
        {
            if (!File.Exists(file))
            {
                OnError?.Invoke("Signature file '" + file + "' does not exist.");
                return false;
            }
            byte[] data = File.ReadAllBytes(file);
            using (WebClient wc = PayloadUploader.CreateClient(sessionKey, null))
            {
                wc.Headers["chunkindex"] = "0";
                wc.Headers["filesize"] = data.Length.ToString();
                wc.UploadData(receiverUrl + PayloadUploader.URL_UPLOAD, data);
            }
            return true;
        }
    }
}
