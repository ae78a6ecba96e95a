// Stand-in for the cloud server the tool's test client connects to (a server, not rebuilt here).
// TCP on the address and port it is given. Frames are 0x29 0x29, length (2), command (2), then for
// the tool's frames product (5), device (8), data, sequence (2), byte-sum (1), 0x0D. It checks
// head, length and byte-sum, answers a heartbeat (0x0001) with a heartbeat, acknowledges
// pass-through (0x0024) with 0x0024 and sends the same payload back down as 0x0023. Frames to the
// tool carry the product ID and no device ID. Every frame is logged in hex.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DeviceStubs
{
    public class CloudStub : IDisposable
    {
        readonly TcpListener listener;
        TcpClient client;
        ushort sequence = 1;
        /// <summary>Every valid frame received from the tool, in order.</summary>
        public readonly List<byte[]> Frames = new List<byte[]>();

        public CloudStub(string address, int port)
        {
            listener = new TcpListener(IPAddress.Parse(address), port);
            listener.Start();
            var t = new Thread(Serve);
            t.IsBackground = true;
            t.Start();
        }

        void Serve()
        {
            try
            {
                while (true)
                {
                    client = listener.AcceptTcpClient();
                    NetworkStream stream = client.GetStream();
                    var buffer = new List<byte>();
                    var chunk = new byte[2048];
                    int n;
                    while ((n = stream.Read(chunk, 0, chunk.Length)) > 0)
                    {
                        buffer.AddRange(chunk.Take(n));
                        while (buffer.Count >= 4)
                        {
                            int total = (buffer[2] << 8 | buffer[3]) + 4;
                            if (buffer[0] != 0x29 || buffer[1] != 0x29 || total < 23)
                            {
                                Console.WriteLine("bad frame: " + Hex(buffer.ToArray()));
                                buffer.Clear();
                                break;
                            }
                            if (buffer.Count < total) break;
                            byte[] frame = buffer.Take(total).ToArray();
                            buffer.RemoveRange(0, total);
                            Handle(stream, frame);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (!(e is ObjectDisposedException || e is SocketException || e is System.IO.IOException || e is InvalidOperationException)) throw;
            }
        }

        void Handle(NetworkStream stream, byte[] frame)
        {
            Console.WriteLine("<- " + Hex(frame));
            byte sum = 0;
            for (int i = 0; i < frame.Length - 2; i++) sum += frame[i];
            if (sum != frame[frame.Length - 2] || frame[frame.Length - 1] != 0x0D)
            {
                Console.WriteLine("bad byte-sum or end");
                return;
            }
            lock (Frames) Frames.Add(frame);
            int command = frame[4] << 8 | frame[5];
            byte[] product = frame.Skip(6).Take(5).ToArray();
            byte[] data = frame.Skip(19).Take(frame.Length - 23).ToArray();
            if (command == 0x0001)
                Send(stream, 0x0001, product, new byte[] { 0 });
            else if (command == 0x0024)
            {
                Send(stream, 0x0024, product, new byte[] { 0 });
                // Apart, so that the tool reads the acknowledgement and the downlink one at a time.
                Thread.Sleep(100);
                if (data.Length > 0) Send(stream, 0x0023, product, data);
            }
        }

        void Send(NetworkStream stream, int command, byte[] product, byte[] data)
        {
            var f = new List<byte> { 0x29, 0x29, 0, 0, (byte)(command >> 8), (byte)command };
            f.AddRange(product);
            f.AddRange(data);
            f.Add((byte)(sequence >> 8));
            f.Add((byte)sequence++);
            int length = f.Count + 2 - 4;
            f[2] = (byte)(length >> 8);
            f[3] = (byte)length;
            byte sum = 0;
            foreach (byte b in f) sum += b;
            f.Add(sum);
            f.Add(0x0D);
            byte[] bytes = f.ToArray();
            Console.WriteLine("-> " + Hex(bytes));
            stream.Write(bytes, 0, bytes.Length);
        }

        static string Hex(byte[] b)
        {
            return BitConverter.ToString(b).Replace('-', ' ');
        }

        public void Dispose()
        {
            listener.Stop();
            if (client != null) client.Close();
        }
    }
}
