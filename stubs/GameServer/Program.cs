// Stand-in for the game server: listens on loopback, prints the client's commands, sends a script's messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Usage: GameServer PORT [SCRIPT] [--http HTTP_PORT DIR]
    /// Frames as com.net.NetSocket both ways: length u16 (the bytes after it), checksum u32,
    /// sequence u16, module byte, sub byte, body. It holds no game rules: it prints what the
    /// client sends and answers only with what the script lists.
    /// </summary>
    public static class Program
    {
        private static readonly object consoleLock = new object();

        public static int Main(string[] args)
        {
            List<string> rest = new List<string>(args);
            int http = rest.IndexOf("--http");
            if (http >= 0 && http + 2 < rest.Count)
            {
                ServeFolder(int.Parse(rest[http + 1]), rest[http + 2]);
                rest.RemoveRange(http, 3);
            }
            if (rest.Count < 1)
            {
                Console.Error.WriteLine("usage: GameServer PORT [SCRIPT...] [--http HTTP_PORT DIR]");
                return 2;
            }
            Script script = new Script();
            for (int i = 1; i < rest.Count; i++)
                Script.Load(rest[i], script);
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(rest[0]));
            listener.Start();
            Log("game server on 127.0.0.1:" + rest[0]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client, script)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient client, Script script)
        {
            string who = client.Client.RemoteEndPoint.ToString();
            Log(who + " connected");
            NetworkStream ns = client.GetStream();
            int seq = 0;
            Dictionary<string, int> times = new Dictionary<string, int>();
            try
            {
                SendAll(ns, script, "connect", ref seq);
                byte[] head = new byte[2];
                while (ReadFully(ns, head))
                {
                    byte[] frame = new byte[(head[0] << 8) | head[1]];
                    if (frame.Length < 8 || !ReadFully(ns, frame))
                        break;
                    string cmd = frame[6] + "_" + frame[7];
                    Log(who + " sent " + cmd + " (" + (frame[6] * 256 + frame[7]) + ") body [" +
                        Hex(frame, 8) + "]");
                    SendAll(ns, script, cmd, ref seq);
                    times[cmd] = times.TryGetValue(cmd, out int n) ? n + 1 : 1;
                    SendAll(ns, script, cmd + " " + times[cmd], ref seq);
                    string body = Hex(frame, 8) + " ";
                    foreach (string trigger in script.Messages.Keys)
                        if (trigger.StartsWith(cmd + " body ") && body.StartsWith(trigger.Substring(cmd.Length + 6) + " "))
                            SendAll(ns, script, trigger, ref seq);
                }
            }
            catch (IOException) { }
            Log(who + " closed");
            client.Close();
        }

        private static void SendAll(NetworkStream ns, Script script, string trigger, ref int seq)
        {
            List<byte[]> messages;
            if (!script.Messages.TryGetValue(trigger, out messages))
                return;
            foreach (byte[] message in messages)
            {
                byte[] packet = new byte[8 + message.Length];
                int len = packet.Length - 2;
                packet[0] = (byte) (len >> 8);
                packet[1] = (byte) len;
                seq = (seq + 1) & 0xffff;
                packet[6] = (byte) (seq >> 8);
                packet[7] = (byte) seq;
                message.CopyTo(packet, 8);
                ns.Write(packet, 0, packet.Length);
                Log("  server sends " + message[0] + "_" + message[1] + " body [" +
                    Hex(message, 2) + "]");
            }
        }

        private static string Hex(byte[] bytes, int start)
        {
            return start >= bytes.Length ? "" : BitConverter.ToString(bytes, start).Replace('-', ' ');
        }

        private static bool ReadFully(NetworkStream ns, byte[] buffer)
        {
            for (int n = 0; n < buffer.Length; )
            {
                int got = ns.Read(buffer, n, buffer.Length - n);
                if (got <= 0)
                    return false;
                n += got;
            }
            return true;
        }

        /// <summary>Serves the files under dir on http://127.0.0.1:port/ (the update server of the start).</summary>
        private static void ServeFolder(int port, string dir)
        {
            HttpListener http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            string root = Path.GetFullPath(dir);
            Log("http on 127.0.0.1:" + port + " serves " + root);
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext ctx = http.GetContext();
                    string path = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/')));
                    bool found = path.StartsWith(root) && File.Exists(path);
                    Log("http GET " + ctx.Request.Url.PathAndQuery + (found ? "" : " (not found)"));
                    ctx.Response.StatusCode = found ? 200 : 404;
                    byte[] body = found ? File.ReadAllBytes(path) : Encoding.UTF8.GetBytes("not found");
                    ctx.Response.ContentLength64 = body.Length;
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        private static void Log(string line)
        {
            lock (consoleLock)
                Console.WriteLine(line);
        }
    }
}
