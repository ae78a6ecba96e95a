/*
 * Drives the form's cloud client against a CloudStub server and checks the frames it captures, and
 * uses a socat pseudo-terminal pair to check the serial bridge between the device side and the
 * cloud. Each test builds its own CloudStub on a fresh port and its own FormDriver. Open connects
 * the client and must run before any frame is expected. Frames filters the server's captured
 * frames by the command in bytes 4-5, and Payload strips the 19-byte head and 4-byte tail.
 * OpenSerial starts socat and opens the app's port on COM1, and ReadPeer reads from the other end.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DeviceStubs;
using Xunit;

namespace WIFI_M01_Tool.Tests
{
    /// <summary>The cloud test client and serial pass-through (J19-J22), against the cloud stand-in
    /// on 127.0.0.100 and the socat serial pair COM1 / COM1.peer in the working folder.</summary>
    public class CloudTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test takes the next port: 9100, 9101 and so
        /// on, and no two CloudStub listeners share one.
        /// </summary>
        static int nextPort = 9100;
        readonly int port = nextPort++;
        readonly CloudStub cloud;
        readonly FormDriver d = new FormDriver();
        Process socat;
        SerialPort peer;

        public CloudTests()
        {
            cloud = new CloudStub("127.0.0.100", port);
        }

        public void Dispose()
        {
            d.Dispose();
            cloud.Dispose();
            if (peer != null) peer.Dispose();
            // socat is killed and waited for so the process ends with the test; the form is
            // released first, then the server and the peer port.
            if (socat != null) { socat.Kill(); socat.WaitForExit(); }
        }

        void Open()
        {
            d.Type("textBox_DeviceID", "12345678");
            d.Type("textBox_rIP", "127.0.0.100");
            d.Type("textBox_rPort", port.ToString());
            d.Click("button_OpenClientA");
            // Returns only after the status label shows the connected text.
            UiHost.WaitUntil(() => d.Text("label_TCPFlag") == "已连接");
        }

        byte[][] Frames(int command)
        {
            // Locks cloud.Frames while copying matches out, so the array is a snapshot. Bytes 4
            // and 5 form a big-endian command, so 0x00 0x24 matches 0x24.
            lock (cloud.Frames) return cloud.Frames.Where(f => (f[4] << 8 | f[5]) == command).ToArray();
        }

        /// <summary>
        /// For a 30-byte frame this skips 19 bytes and takes 30 - 23 = 7, leaving off the last 4.
        /// </summary>
        static byte[] Payload(byte[] frame) { return frame.Skip(19).Take(frame.Length - 23).ToArray(); }

        void OpenSerial()
        {
            // Links left by an earlier run are removed so the wait below sees the new one.
            File.Delete("COM1");
            File.Delete("COM1.peer");
            socat = Process.Start(new ProcessStartInfo("socat", "pty,link=COM1,raw,echo=0 pty,link=COM1.peer,raw,echo=0") { UseShellExecute = false });
            // Polls every 50 ms for up to 5 s until socat has made the peer link.
            var sw = Stopwatch.StartNew();
            while (!File.Exists("COM1.peer") && sw.ElapsedMilliseconds < 5000) Thread.Sleep(50);
            peer = new SerialPort("COM1.peer") { ReadTimeout = 5000 };
            peer.Open();
            // The app opens the port named in setUartNumCb, which starts as COM1, the link socat
            // made. The baud is chosen first so the port opens at 115200.
            UiHost.Run(() => d.Get<ComboBox>("setUartBaudCb").SelectedItem = "115200");
            d.Click("openUartBtn");
            Assert.Equal("关闭串口", d.Text("openUartBtn"));
        }

        byte[] ReadPeer(int count)
        {
            var buffer = new byte[count];
            // Read can return fewer bytes than asked, so it loops. With the 5 s ReadTimeout, a
            // byte that never comes raises TimeoutException instead of hanging.
            int got = 0;
            while (got < count) got += peer.Read(buffer, got, count - got);
            return buffer;
        }

        [Fact]
        public void J19_ClientChecks()
        {
            // Each row is device ID, server address, port and expected message: a seven-digit ID,
            // an ID with a letter, another address, and ports of one digit, six digits, 65536 and
            // one with a letter.
            foreach (var bad in new[] { new[] { "1234567", "127.0.0.100", "9100", "请输入8为设备ID" }, new[] { "12345678", "127.0.0.1", "9100", "IP参数错误!" },
                new[] { "12345678", "127.0.0.100", "9", "端口号参数错误!" }, new[] { "12345678", "127.0.0.100", "123456", "端口号参数错误!" },
                new[] { "12345678", "127.0.0.100", "65536", "端口号参数错误!" }, new[] { "1234567a", "127.0.0.100", "9100", "请输入8为设备ID" },
                new[] { "12345678", "127.0.0.100", "91a0", "端口号参数错误!" } })
            {
                d.Type("textBox_DeviceID", bad[0]);
                d.Type("textBox_rIP", bad[1]);
                d.Type("textBox_rPort", bad[2]);
                d.Click("button_OpenClientA");
                UiHost.WaitMessage(bad[3]);
            }
            // None of the refused inputs connects the client.
            Assert.Equal("未连接", d.Text("label_TCPFlag"));
        }

        [Fact]
        public void J19_ConnectSendsHeartbeatWithBcdIdAndCloseShowsDisconnected()
        {
            // Started before Open so the measured span includes connecting.
            var sw = Stopwatch.StartNew();
            Open();
            Assert.True(UiHost.Run(() => d.Get<Button>("button_CloseClientA").Enabled));
            Assert.Equal("启动连接", d.Text("button_startServerA"));
            // No heartbeat is sent at connect time.
            Assert.Empty(Frames(1));
            // Polls for up to 20 s; the first heartbeat must land 10 to 16 s after the click.
            var wait = Stopwatch.StartNew();
            while (Frames(1).Length == 0 && wait.ElapsedMilliseconds < 20000) Thread.Sleep(100);
            Assert.InRange(sw.ElapsedMilliseconds, 10000, 16000);
            byte[] heartbeat = Frames(1)[0];
            // Bytes 15-18 carry the ID 12345678 packed two decimal digits per byte.
            Assert.Equal(new byte[] { 0x12, 0x34, 0x56, 0x78 }, heartbeat.Skip(15).Take(4));
            d.Click("button_CloseClientA");
            Assert.Equal("未连接", d.Text("label_TCPFlag"));
            Assert.False(UiHost.Run(() => d.Get<Button>("button_CloseClientA").Enabled));
            // The receive box stays empty since nothing was typed or received.
            Assert.Equal("", d.Text("TextBox_AIOTUartRx"));
        }

        [Fact]
        public void J22_TypedTextGoesUpAndTheDownlinkShowsWithoutASerialPort()
        {
            Open();
            d.Type("TextBox_userTxMsg", "hello");
            d.Click("uartSendMsgBtn");
            // Each send logs the typed text after USER: and the bytes the server sent back as hex
            // after TCP:, ending in CRLF; 68 65 6C 6C 6F is hello in ASCII.
            UiHost.WaitUntil(() => d.Text("TextBox_AIOTUartRx").Contains("TCP:  68 65 6C 6C 6F \r\n"));
            d.Type("TextBox_userTxMsg", "hi");
            d.Click("uartSendMsgBtn");
            UiHost.WaitUntil(() => d.Text("TextBox_AIOTUartRx").Contains("TCP:  68 69 \r\n"));
            // The whole text is compared, so each send must log USER then TCP in that order with
            // no extra lines.
            Assert.Equal("USER: hello\r\nTCP:  68 65 6C 6C 6F \r\nUSER: hi\r\nTCP:  68 69 \r\n", d.Text("TextBox_AIOTUartRx"));
            byte[][] up = Frames(0x24);
            Assert.Equal("hello", System.Text.Encoding.ASCII.GetString(Payload(up[0])));
            // The two bytes four and three from the end, read as a big-endian number, rise by
            // exactly one from the first uplink to the second.
            Assert.Equal(1, (up[1][up[1].Length - 4] << 8 | up[1][up[1].Length - 3]) - (up[0][up[0].Length - 4] << 8 | up[0][up[0].Length - 3]));
            Assert.Equal("已连接", d.Text("label_TCPFlag"));
            d.Click("button_ClrRxBuf");
            Assert.Equal("", d.Text("TextBox_AIOTUartRx"));
        }

        [Fact]
        public void J20_J21_SerialPortOpensAndPassesDataBothWays()
        {
            Open();
            OpenSerial();
            var api = d.Get<myComLibAPI>("mMyComLibAPI");
            // Reads the private mUserCom field to check that the port opened at the baud chosen in
            // OpenSerial.
            var port = (SerialPort)typeof(myComLibAPI).GetField("mUserCom", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(api);
            Assert.Equal(115200, port.BaudRate);
            d.Type("TextBox_userTxMsg", "abc");
            d.Click("uartSendMsgBtn");
            // With the port open, typed text goes out the serial line as raw bytes.
            Assert.Equal("abc", System.Text.Encoding.ASCII.GetString(ReadPeer(3)));

            // Writes bytes into the peer and waits up to 2 s until the app's port holds them all.
            // It then calls the private ComPort_DataReceived handler until the port's buffer is
            // empty, so reading depends on the handler, not on the port raising its event.
            Action<byte[]> serialIn = bytes =>
            {
                peer.Write(bytes, 0, bytes.Length);
                var wait = Stopwatch.StartNew();
                while (port.BytesToRead < bytes.Length && wait.ElapsedMilliseconds < 2000) Thread.Sleep(1);
                while (port.BytesToRead > 0)
                    typeof(myComLibAPI).GetMethod("ComPort_DataReceived", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(api, new object[] { null, null });
            };
            serialIn(new byte[] { 0x01, 0x02, 0x03 });
            // The receive box logs the uplink frame after COM:; its bytes 4-5 read 00 24, the
            // command Frames(0x24) selects.
            UiHost.WaitUntil(() => d.Text("TextBox_AIOTUartRx").Contains("COM:  29 29 00 16 00 24 "));
            Assert.Equal(new byte[] { 1, 2, 3 }, Payload(Frames(0x24).Last()));
            // The same three bytes then come back out of the serial port to the peer.
            Assert.Equal(new byte[] { 1, 2, 3 }, ReadPeer(3));

            // A frame longer than the receive buffer goes up whole.
            byte[] longFrame = Enumerable.Range(0, 2100).Select(i => (byte)('0' + i % 7)).ToArray();
            // The 2100 bytes cycle through the characters 0 to 6.
            serialIn(longFrame);
            // Waits until the newest uplink is no longer the three-byte one, then checks that it
            // holds all 2100 bytes in one frame.
            UiHost.WaitUntil(() => Payload(Frames(0x24).Last()).Length > 3);
            Assert.Equal(longFrame, Payload(Frames(0x24).Last()));

            // A frame whose first bytes come while the callback for the one before still runs
            // (held here by the busy UI thread) is delivered too.
            int before = Frames(0x24).Length;
            // Frames counted before the blocked-UI step, so only the new ones are summed.
            var ui = new ManualResetEvent(false);
            // Posts a callback that blocks the form's message loop until ui is set.
            UiHost.Run(() => d.Form.BeginInvoke(new Action(() => ui.WaitOne())));
            serialIn(new byte[] { 4 });
            // Waits up to 5 s for the frame carrying byte 4.
            var sw = Stopwatch.StartNew();
            while (Frames(0x24).Length == before && sw.ElapsedMilliseconds < 5000) Thread.Sleep(1);
            for (int i = 0; i < 40; i++)
            {
                serialIn(new byte[] { 5 });
                // The UI is released after the sixth byte, so six bytes arrive while it is blocked
                // and the rest after.
                if (i == 5) ui.Set();
            }
            // Skips the frame for byte 4 and counts payload bytes, not frames, since the forty
            // bytes may be grouped into any number of frames.
            UiHost.WaitUntil(() => Frames(0x24).Skip(before + 1).Sum(f => Payload(f).Length) == 40);

            d.Click("openUartBtn");
            Assert.Equal("打开串口", d.Text("openUartBtn"));
            // Closing the port also sets the mMyComLibAPI field to null.
            Assert.Null(d.Get<myComLibAPI>("mMyComLibAPI"));
        }
    }
}
