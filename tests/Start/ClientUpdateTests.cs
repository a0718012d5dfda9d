/*
 * Runs the game's start-up update flow end to end against local servers and checks what it leaves
 * on disk, in PlayerPrefs and in the log. The constructor copies the test data into a fresh temp
 * folder, writes an info.txt that points the client at an HttpListener on a free loopback port,
 * and redirects the engine's paths and log callback there. Each test fills the shared served table
 * (or starts a raw TCP package server), then RunStart drives engine frames until the log shows the
 * code bundle was read. Dispose resets a static singleton and deletes the temp folder, so each
 * test starts from empty state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using com.game.start;
using UnityEngine;
using Xunit;

namespace Tests.Start
{
    /// <summary>
    /// The client update as the start runs it: AppStart on a GameObject, the engine stand-in's
    /// frames, the platform's SetSDKType("900000"), an update server on loopback.
    /// </summary>
    [Collection("Engine")]
    public class ClientUpdateTests : IDisposable
    {
        /// <summary>
        /// Unique per test instance, so parallel or repeated runs never share files.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "start-test-" + Guid.NewGuid().ToString("N"));
        private readonly HttpListener server = new HttpListener();
        /// <summary>
        /// Maps a request's absolute path to its response body; the test thread writes it while
        /// Serve reads it on its own thread, hence every access is locked.
        /// </summary>
        private readonly Dictionary<string, byte[]> served = new Dictionary<string, byte[]>();
        /// <summary>
        /// Filled from the engine log callback, which may run on another thread, and searched by
        /// Logged.
        /// </summary>
        private readonly List<string> log = new List<string>();

        public ClientUpdateTests()
        {
            // The test data folder sits four levels above the build output directory.
            string data = Path.Combine(AppContext.BaseDirectory, "../../../../data");
            string streaming = Path.Combine(root, "StreamingAssets");
            foreach (string file in Directory.GetFiles(Path.Combine(data, "StreamingAssets"), "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(streaming, Path.GetRelativePath(Path.Combine(data, "StreamingAssets"), file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            // Binding port 0 makes the OS pick a free loopback port; the listener is stopped at
            // once so HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The first line is the client's version and the second the update server's base URL.
            File.WriteAllText(Path.Combine(streaming, "info.txt"), "1.0.0\nhttp://127.0.0.1:" + port + "\n");
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            new Thread(Serve) { IsBackground = true }.Start();

            Application.streamingAssetsPath = streaming;
            Application.persistentDataPath = Path.Combine(root, "persistent");
            Directory.CreateDirectory(Application.persistentDataPath);
            // ClientUpdate keeps its own private static path, so it is set by reflection to the
            // same temp folder; otherwise downloads would go elsewhere.
            typeof(ClientUpdate).GetField("persistentDataPath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Application.persistentDataPath);
            UnityEngine.Resources.folder = Path.Combine(data, "Resources");
            PlayerPrefs.filePath = Path.Combine(root, "PlayerPrefs.txt");
            // Every engine log line is captured from here on; RunStart has to re-register it each
            // frame.
            Application.RegisterLogCallback(Capture);
        }

        private void Capture(string text, string trace, LogType type)
        {
            lock (log) log.Add(text);
        }

        private void Serve()
        {
            while (server.IsListening)
            {
                HttpListenerContext ctx;
                // GetContext throws once Dispose closes the listener, which ends this thread.
                try { ctx = server.GetContext(); } catch (HttpListenerException) { return; }
                byte[] body;
                lock (served) served.TryGetValue(ctx.Request.Url.AbsolutePath, out body);
                // Any path not in served gets a 404 with an empty body.
                ctx.Response.StatusCode = body == null ? 404 : 200;
                body = body ?? new byte[0];
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        private void ServeUpdate(string assetVersion, string fileText)
        {
            byte[] file = Encoding.UTF8.GetBytes(fileText);
            // Lowercase hex MD5 of the exact bytes served, so the client's checksum of the
            // download matches the list.
            string md5 = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(file)).ToLowerInvariant();
            string xml = "<root assetVersion=\"" + assetVersion + "\" pkg_url=\"\" dir=\"res\" announce=\"\">" +
                "<version id=\"1.1.0.0\"></version>" +
                "<version id=\"1.2.0.0\"><item name=\"Design/notice.txt\" md5=\"" + md5 + "\" size=\"" + file.Length + "\"/></version></root>";
            lock (served)
            {
                // The list name carries the SDK type that RunStart passes by default.
                served["/update_900000.xml"] = Encoding.UTF8.GetBytes(xml);
                served["/res/Design/notice.txt"] = file;
            }
        }

        /// <summary>Runs the start until AppStart.appStart's loadMain has read the code bundle; the player
        /// presses the update tip's first button (retry) whenever it shows.</summary>
        private void RunStart(string sdkType = "900000")
        {
            GameObject go = new GameObject("AppStart");
            AppStart appStart = go.AddComponent<AppStart>();
            // Stops at the first log line starting "txt size:" or after 599 frames, whichever
            // comes first.
            for (int frame = 1; frame < 600 && !Logged("txt size:"); frame++)
            {
                EngineLoop.Frame();
                // The game's own log (DZLog, once Main runs) takes the one log callback: take it back.
                Application.RegisterLogCallback(Capture);
                // The SDK type is set only after the first frame has run.
                if (frame == 1)
                {
                    appStart.SetSDKType(sdkType);
                }
                // Clicked every frame, so any update tip that appears is answered with retry
                // without waiting.
                UICamera.Notify(GameObject.Find("AppStart/uiroot(Clone)/viewtree/LoadingView(Clone)/tip/tanchuang1/btn_one"), "OnClick", null);
            }
            UnityEngine.Object.DestroyImmediate(go);
        }

        private bool Logged(string start)
        {
            // Prefix match, so lines that only contain the text elsewhere do not count.
            lock (log) return log.Exists(line => line.StartsWith(start));
        }

        private string Persistent(string name)
        {
            string path = Path.Combine(Application.persistentDataPath, name);
            // Null for a missing file lets tests assert that nothing was downloaded.
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        [Fact]
        public void NewerServerAssetsAreDownloadedThenAppStartGoesOn()
        {
            ServeUpdate("v1.2", "notice v2");
            RunStart();
            Assert.Equal("notice v2", Persistent("Design/notice.txt"));
            // The local asset version moves from 1 to 2 after the download, with Windows line
            // endings.
            Assert.Equal("apk-version:1\r\nassetVersion:2", Persistent("LocalVersion.txt"));
            // The downloaded item's checksum is kept in PlayerPrefs under "md5_" plus the item
            // name.
            Assert.Equal("d559e4686980bae9aa1138f27993af1d", PlayerPrefs.GetString("md5_Design/notice.txt"));
            Assert.True(ClientUpdate.updateFinish);
            Assert.True(Logged("txt size:"), "appStart was not called back");
        }

        [Fact]
        public void ServerAssetsNotNewerDownloadNothing()
        {
            // v1.1 is not newer than the local asset version, so the listed item must not be
            // fetched.
            ServeUpdate("v1.1", "notice v2");
            RunStart();
            Assert.Null(Persistent("Design/notice.txt"));
            // The local version file still says assetVersion 1.
            Assert.Equal("apk-version:1\r\nassetVersion:1", Persistent("LocalVersion.txt"));
            Assert.True(Logged("txt size:"), "appStart was not called back");
        }

        /// <summary>The data package: one entry, Design/data.txt, stored as it is.</summary>
        private static byte[] DataPackage()
        {
            MemoryStream zip = new MemoryStream();
            // The archive must be disposed, which writes its central directory, before ToArray;
            // leaveOpen keeps the MemoryStream usable for that.
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (StreamWriter writer = new StreamWriter(archive.CreateEntry("Design/data.txt", CompressionLevel.NoCompression).Open()))
            {
                // Stored without compression, the 4000 characters make the package larger than
                // 2048 bytes, so a cut at 2048 falls inside the body.
                writer.Write(new string('d', 4000));
            }
            return zip.ToArray();
        }

        /// <summary>Lists the data package of apk version 1 for channel 002001 and serves it on a free port: each
        /// connection gets the next answer, then is closed; the requests are kept. After an error answer (503)
        /// the server waits up to two seconds for the client to close the connection.</summary>
        private TcpListener ServePackage(int size, List<string> requests, params byte[][] answers)
        {
            // Port 0 again yields a free port; this one speaks raw TCP so replies can be cut
            // mid-stream.
            TcpListener packages = new TcpListener(IPAddress.Loopback, 0);
            packages.Start();
            int port = ((IPEndPoint)packages.LocalEndpoint).Port;
            new Thread(() =>
            {
                // Stopping the listener in the test makes a pending AcceptTcpClient throw, which
                // quietly ends the thread.
                try
                {
                    foreach (byte[] answer in answers)
                    {
                        using (TcpClient client = packages.AcceptTcpClient())
                        {
                            NetworkStream stream = client.GetStream();
                            // The request header is read one byte at a time up to the blank line
                            // that ends it.
                            StringBuilder request = new StringBuilder();
                            while (!request.ToString().EndsWith("\r\n\r\n")) request.Append((char)stream.ReadByte());
                            // Kept so tests can inspect the Range header of the last request.
                            lock (requests) requests.Add(request.ToString());
                            stream.Write(answer, 0, answer.Length);
                            // Poll with 2,000,000 microseconds waits two seconds; SelectRead turns
                            // true when the client has closed its end (or sent data).
                            if (Encoding.ASCII.GetString(answer).StartsWith("HTTP/1.1 503")) errorReplyClosed = client.Client.Poll(2000000, SelectMode.SelectRead);
                        }
                    }
                }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
            lock (served)
            {
                // A data element with version 1 and the package size; the URL path is not checked
                // by the raw server.
                served["/update_002001.xml"] = Encoding.UTF8.GetBytes("<root assetVersion=\"v1.1\" pkg_url=\"\" dir=\"res\" announce=\"\">" +
                    "<data version=\"1\" url=\"http://127.0.0.1:" + port + "/update.zip\" size=\"" + size + "\"/></root>");
            }
            return packages;
        }

        /// <summary>
        /// Set by the package thread, read by the test after RunStart returns.
        /// </summary>
        private bool errorReplyClosed;

        [Fact]
        public void DataPackageCutOffByTheServerIsFetchedAgainAndUnpacked()
        {
            byte[] package = DataPackage();
            // A full 200 header with the package length, reused cut short in two of the answers.
            string head = "HTTP/1.1 200 OK\r\nContent-Length: " + package.Length + "\r\n\r\n";
            // The package server answers the first request with an error, closes the second connection
            // inside the headers and the third inside the body, and sends the rest on the fourth.
            List<string> requests = new List<string>();
            // The third answer carries the header plus 2048 body bytes; the fourth is a 206 with
            // the remaining package.Length - 2048 bytes.
            TcpListener packages = ServePackage(package.Length, requests,
                Encoding.ASCII.GetBytes("HTTP/1.1 503 Service Unavailable\r\nContent-Length: 0\r\n\r\n"),
                Encoding.ASCII.GetBytes(head.Substring(0, 20)),
                Encoding.ASCII.GetBytes(head).Concat(package.Take(2048)).ToArray(),
                Encoding.ASCII.GetBytes("HTTP/1.1 206 Partial Content\r\nContent-Length: " + (package.Length - 2048) + "\r\n\r\n").Concat(package.Skip(2048)).ToArray());
            RunStart("002001");
            packages.Stop();
            Assert.Equal(new string('d', 4000), Persistent("Design/data.txt"));
            // The stored data version matches the version attribute of the listed data element.
            Assert.Equal("1", PlayerPrefs.GetString("SplitDataVersion"));
            // The client resumed from the 2048 bytes it kept from the third answer; the header
            // text is matched exactly, with no space after the colon.
            Assert.Contains("Range:bytes=2048-", requests.Last());
            // The client must close the connection of the 503 answer within the server's
            // two-second wait.
            Assert.True(errorReplyClosed, "the client left the connection of the error answer open");
            Assert.True(Logged("txt size:"), "appStart was not called back");
        }

        [Fact]
        public void DataPackageSentWholeForARangeIsUnpackedFromItsStart()
        {
            byte[] package = DataPackage();
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + package.Length + "\r\n\r\n");
            // The package server closes the first connection inside the body; on the second it ignores the
            // range asked for and sends the whole package again.
            List<string> requests = new List<string>();
            // The second answer is a 200 with the whole package even though a range was asked for.
            TcpListener packages = ServePackage(package.Length, requests, head.Concat(package.Take(2048)).ToArray(), head.Concat(package).ToArray());
            RunStart("002001");
            packages.Stop();
            Assert.Contains("Range:bytes=2048-", requests.Last());
            // The unpacked file is correct only if the client dropped the 2048 bytes it kept
            // instead of appending the whole body to them.
            Assert.Equal(new string('d', 4000), Persistent("Design/data.txt"));
            Assert.True(Logged("txt size:"), "appStart was not called back");
        }

        public void Dispose()
        {
            // Clears UpdateDataManager's private static instance, so a later test does not start
            // with the one this run created.
            typeof(UpdateDataManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            server.Close();
            // Unregisters Capture so log lines after the test do not go into this instance's list.
            Application.RegisterLogCallback(null);
            // Removes the copied StreamingAssets, the persistent folder and the PlayerPrefs file
            // together.
            Directory.Delete(root, true);
        }
    }
}
