namespace com.net
{
    using com.net.interfaces;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Net.Sockets;
    using System.Threading;

    /// <summary>
    /// The game connection: a TCP client. Both directions use the frame of NetData.Encode:
    /// length u16 (the bytes after it), checksum u32, sequence u16, module byte, sub byte, body;
    /// all big-endian. Each received frame becomes a NetData holding module, sub and body.
    /// connect() and the reading run on background threads; Update(), on the main thread, hands
    /// the received packets to the msgListenner callback and the status changes to the
    /// statusListener callback: CONNECTED, FAILED (no connection after the tries allowed) and
    /// LOST (an open connection ended).
    /// </summary>
    public class NetSocket : ISocket
    {
        public const string CONNECTED = "connected";
        public const string FAILED = "failed";
        public const string LOST = "lost";

        /// <summary>The checksum key of NetData.Encode and proto_util; 0 = none.</summary>
        public static uint crypto;

        private static readonly Stopwatch clock = Stopwatch.StartNew();

        private readonly Queue<object> inbox = new Queue<object>();
        private NetMsgCallback msgCallback;
        private NetStatusCallback statusCallback;
        private TcpClient client;
        private NetworkStream stream;
        private int tryableNum = 1;
        private float lastReceiveTime;

        public string ip { get; set; }
        public int port { get; set; }

        public void connect(string ip, int port)
        {
            this.ip = ip;
            this.port = port;
            close();
            new Thread(run) { IsBackground = true }.Start();
        }

        public void retryConnect()
        {
            connect(ip, port);
        }

        private void run()
        {
            TcpClient tcp = null;
            for (int i = 0; tcp == null && i < Math.Max(tryableNum, 1); i++)
            {
                try { tcp = new TcpClient(ip, port) { NoDelay = true }; }
                catch (SocketException) { }
            }
            if (tcp == null)
            {
                enqueue(FAILED);
                return;
            }
            NetworkStream ns = tcp.GetStream();
            lock (inbox)
            {
                client = tcp;
                stream = ns;
                inbox.Enqueue(CONNECTED);
            }
            try
            {
                byte[] head = new byte[2];
                while (true)
                {
                    readFully(ns, head);
                    byte[] frame = new byte[(head[0] << 8) | head[1]];
                    readFully(ns, frame);
                    NetData data = new NetData(frame.Length - 6);
                    Array.Copy(frame, 6, data.GetBuffer(), 0, frame.Length - 6);
                    enqueue(data);
                }
            }
            catch (Exception)
            {
                lock (inbox)
                {
                    if (client != tcp)
                        return;
                    client = null;
                    stream = null;
                    inbox.Enqueue(LOST);
                }
                tcp.Close();
            }
        }

        private static void readFully(NetworkStream ns, byte[] buffer)
        {
            for (int n = 0; n < buffer.Length; )
            {
                int got = ns.Read(buffer, n, buffer.Length - n);
                if (got <= 0)
                    throw new EndOfStreamException();
                n += got;
            }
        }

        private void enqueue(object item)
        {
            lock (inbox)
                inbox.Enqueue(item);
        }

        public void send(MemoryStream msdata)
        {
            byte[] packet = NetData.Encode(msdata);
            lock (inbox)
            {
                if (stream == null)
                    return;
                try { stream.Write(packet, 0, packet.Length); }
                catch (IOException) { }
            }
        }

        public void setTryableNum(int num)
        {
            tryableNum = num;
        }

        public int getTryableNum()
        {
            return tryableNum;
        }

        public void statusListener(NetStatusCallback listener)
        {
            statusCallback = listener;
        }

        public void msgListenner(NetMsgCallback callback)
        {
            msgCallback = callback;
        }

        public bool connected()
        {
            lock (inbox)
                return client != null;
        }

        /// <summary>Closes the connection; no LOST is told for a close asked for.</summary>
        public void close()
        {
            lock (inbox)
            {
                if (client != null)
                    client.Close();
                client = null;
                stream = null;
            }
        }

        public void Update()
        {
            while (true)
            {
                object item;
                lock (inbox)
                {
                    if (inbox.Count == 0)
                        return;
                    item = inbox.Dequeue();
                }
                if (item is NetData)
                {
                    ResetLastReceiveDataTime();
                    if (msgCallback != null)
                        msgCallback((NetData) item);
                }
                else if (statusCallback != null)
                {
                    statusCallback((string) item);
                }
            }
        }

        /// <summary>Seconds since start-up at which Update last handed on a packet.</summary>
        public float GetLastReceiveDataTime()
        {
            return lastReceiveTime;
        }

        public void ResetLastReceiveDataTime()
        {
            lastReceiveTime = (float) clock.Elapsed.TotalSeconds;
        }
    }
}
