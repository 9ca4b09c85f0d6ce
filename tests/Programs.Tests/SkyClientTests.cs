/*
 * Runs the SkyClient executable as a separate process against an HttpListener on a loopback port
 * and records every request it makes. It then checks the exact order of those requests: the EIN
 * check, the upload authorization, the numbered chunk posts and the closing post. A background
 * thread answers each endpoint just enough to move the client on. The main thread polls the shared
 * request list until the closing post appears, the process exits or 30 seconds pass, and then
 * cleans up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Diagnostics;
using Xunit;

namespace Programs.Tests
{
    /// <summary>
    /// The SkyClient started with /cfg and /rsp, as its callers start it: it checks the EIN, takes an
    /// upload session and sends the payload in 100 KB chunks to the session's receiving server
    /// (here a listener of this test; the window is closed once the upload is done).
    /// </summary>
    public class SkyClientTests
    {
        [Fact]
        public void NavigatorCreatesASessionAndUploadsThePayloadInChunks()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sky_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // A random port in 18000 to 18999 lowers the chance of clashing with another run.
            // HttpListener requires the prefix to end in a slash.
            int port = 18000 + new Random().Next(1000);
            string server = "http://127.0.0.1:" + port + "/";
            File.WriteAllText(Path.Combine(dir, "header.xml"), "<Batch><Sender><SenderEIN>98-7654321</SenderEIN></Sender></Batch>");
            // 250000 zero bytes at the 100 KB chunk size need three chunks, indexes 0, 1 and 2,
            // with the last one partial.
            File.WriteAllBytes(Path.Combine(dir, "payload.bin"), new byte[250000]);
            // The [BRATALIN] section points the client at this listener and at the two files. The
            // ein the asserts expect is the [CONFIG] Company value with its dash dropped, not the
            // header file's SenderEIN.
            File.WriteAllText(Path.Combine(dir, "config.ini"), "[BRATALIN]\nCalvitroServerAddress=" + server + "\nCalvitroHeaderFile=" + Path.Combine(dir, "header.xml") +
                "\nCalvitroPackageFile=" + Path.Combine(dir, "payload.bin") + "\n[CONFIG]\nCompany=12-3456789\n");

            var seen = new List<string>();
            var listener = new HttpListener();
            listener.Prefixes.Add(server);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // Stopping the listener makes GetContext throw, which ends this thread.
                    try { context = listener.GetContext(); } catch { return; }
                    string path = context.Request.Url.AbsolutePath;
                    // Each entry is the path, then the chunkindex header if any, a space, then the
                    // ein header. Only the first two calls carry an ein, so the chunk entries end
                    // in a bare space.
                    lock (seen) seen.Add(path + (context.Request.Headers["chunkindex"] ?? "") + " " + context.Request.Headers["ein"]);
                    // "1" lets the EIN check pass. The authorization reply is a key, a bar and
                    // this listener's own address, so the chunks come back to this listener.
                    byte[] body = System.Text.Encoding.ASCII.GetBytes(path.EndsWith("iseinenrolled.aspx") ? "1" : path.EndsWith("getuploadauthorization.aspx") ? "K1|" + server : "");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();

            var process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bratalin.Calvitro.Cloud.SkyClient.exe") +
                "\" /v ATX000 /cfg \"" + Path.Combine(dir, "config.ini") + "\" /rsp \"" + Path.Combine(dir, "response.ini") + "\"") { UseShellExecute = false });
            DateTime end = DateTime.Now.AddSeconds(30);
            // The closing _3 post ends the wait early, while the process may still be running,
            // which is why it is killed below.
            while (DateTime.Now < end && !process.HasExited && !seen.Exists(s => s.StartsWith("/public/api/secureefilereceiving_3.aspx")))
            {
                Thread.Sleep(50);
            }
            if (!process.HasExited) process.Kill();
            listener.Stop();
            Directory.Delete(dir, true);

            Assert.Equal(new[]
            {
                "/public/api/iseinenrolled.aspx 123456789",
                "/public/api/getuploadauthorization.aspx 123456789",
                "/public/api/secureefilereceiving_2.aspx0 ",
                "/public/api/secureefilereceiving_2.aspx1 ",
                "/public/api/secureefilereceiving_2.aspx2 ",
                "/public/api/secureefilereceiving_3.aspx "
            }, seen.ToArray());
        }
    }
}
