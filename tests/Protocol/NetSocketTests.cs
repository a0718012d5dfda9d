/*
 * Drives the client socket from NetFactory against a loopback TcpListener: one test connects,
 * checks a sent frame byte by byte, writes a server frame back and watches the link drop, and the
 * other connects to a port nobody listens on. The socket reports through the callbacks handed to
 * statusListener and msgListenner, which record into locals, and the tests call its Update through
 * Pump until those locals show what they wait for.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.net;
using com.net.interfaces;
using Proto;
using Xunit;

namespace Tests.Protocol
{
    public class NetSocketTests
    {
        [Fact]
        public void SendsAFramedCommandAndHandsAServerFrameToItsReader()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for
            // the connect call.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            ISocket socket = NetFactory.newSocket();
            List<string> status = new List<string>();
            INetData received = null;
            socket.statusListener(s => status.Add(s));
            socket.msgListenner(d => received = d);
            socket.connect("127.0.0.1", ((IPEndPoint) listener.LocalEndpoint).Port);
            using (TcpClient server = listener.AcceptTcpClient())
            {
                NetworkStream ns = server.GetStream();
                // The server side is accepted first, then the client is pumped until its status
                // callback has fired once.
                Pump(socket, () => status.Count > 0);
                Assert.Equal(new[] { NetSocket.CONNECTED }, status);

                // Client to server: length (bytes after it), checksum, sequence, module, sub, body.
                socket.send(Module_47.write_47_6(0x0102));
                byte[] frame = new byte[12];
                // Read may return fewer bytes than asked, so the loop keeps filling until all 12
                // bytes are in: 2 of length, 6 header bytes, module 47, sub 6 and the body 0x0102
                // as 1, 2.
                for (int n = 0; n < frame.Length; )
                    n += ns.Read(frame, n, frame.Length - n);
                // The length 10 counts the bytes after it (12 minus its own 2), and the next four
                // bytes are zero; bytes 6 and 7 are not compared.
                Assert.Equal(new byte[] { 0, 10, 0, 0, 0, 0 }, frame[..6]);
                Assert.Equal(new byte[] { 47, 6, 1, 2 }, frame[8..]);

                // Server to client, the same frame: LoginHeartMsg_1_0 with serverTime.
                ns.Write(new byte[] { 0, 12, 0, 0, 0, 0, 0, 1, 1, 0, 0x65, 0x53, 0xF1, 0x00 });
                // The 14 bytes written above are length 12, six zero header bytes, module 1, sub 0
                // and four body bytes.
                Pump(socket, () => received != null);
                // 256 is module 1 in the high byte and sub 0 in the low byte.
                Assert.Equal(256u, received.GetCMD());
                LoginHeartMsg_1_0 heart = new LoginHeartMsg_1_0();
                heart.read(received.GetMemoryStream());
                // The four body bytes read back big-endian as 0x6553F100.
                Assert.Equal(0x6553F100u, heart.serverTime);
                Assert.True(socket.connected());
            }
            // Leaving the using block disposes the server's client and closes its end, which the
            // socket reports as a second status, LOST.
            Pump(socket, () => status.Count > 1);
            Assert.Equal(NetSocket.LOST, status[1]);
            Assert.False(socket.connected());
            listener.Stop();
        }

        [Fact]
        public void TellsFailedWhenNothingListens()
        {
            // Opening and then stopping a listener yields a port that nothing listens on by the
            // time connect runs.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            ISocket socket = NetFactory.newSocket();
            // With two tries allowed, the status list still holds a single FAILED, not one entry
            // per try.
            socket.setTryableNum(2);
            List<string> status = new List<string>();
            socket.statusListener(s => status.Add(s));
            socket.connect("127.0.0.1", port);
            Pump(socket, () => status.Count > 0);
            Assert.Equal(new[] { NetSocket.FAILED }, status);
            Assert.False(socket.connected());
        }

        private static void Pump(ISocket socket, Func<bool> done)
        {
            // At most 500 rounds of 10 ms, about five seconds; the loop stops as soon as done
            // holds, and a timeout shows up as a failed assertion after it.
            for (int i = 0; i < 500 && !done(); i++)
            {
                Thread.Sleep(10);
                socket.Update();
            }
        }
    }
}
