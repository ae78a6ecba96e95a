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
            if (socat != null) { socat.Kill(); socat.WaitForExit(); }
        }

        void Open()
        {
            d.Type("textBox_DeviceID", "12345678");
            d.Type("textBox_rIP", "127.0.0.100");
            d.Type("textBox_rPort", port.ToString());
            d.Click("button_OpenClientA");
            UiHost.WaitUntil(() => d.Text("label_TCPFlag") == "已连接");
        }

        byte[][] Frames(int command)
        {
            lock (cloud.Frames) return cloud.Frames.Where(f => (f[4] << 8 | f[5]) == command).ToArray();
        }

        static byte[] Payload(byte[] frame) { return frame.Skip(19).Take(frame.Length - 23).ToArray(); }

        void OpenSerial()
        {
            File.Delete("COM1");
            File.Delete("COM1.peer");
            socat = Process.Start(new ProcessStartInfo("socat", "pty,link=COM1,raw,echo=0 pty,link=COM1.peer,raw,echo=0") { UseShellExecute = false });
            var sw = Stopwatch.StartNew();
            while (!File.Exists("COM1.peer") && sw.ElapsedMilliseconds < 5000) Thread.Sleep(50);
            peer = new SerialPort("COM1.peer") { ReadTimeout = 5000 };
            peer.Open();
            UiHost.Run(() => d.Get<ComboBox>("setUartBaudCb").SelectedItem = "115200");
            d.Click("openUartBtn");
            Assert.Equal("关闭串口", d.Text("openUartBtn"));
        }

        byte[] ReadPeer(int count)
        {
            var buffer = new byte[count];
            int got = 0;
            while (got < count) got += peer.Read(buffer, got, count - got);
            return buffer;
        }

        [Fact]
        public void J19_ClientChecks()
        {
            foreach (var bad in new[] { new[] { "1234567", "127.0.0.100", "9100", "请输入8为设备ID" }, new[] { "12345678", "127.0.0.1", "9100", "IP参数错误!" },
                new[] { "12345678", "127.0.0.100", "9", "端口号参数错误!" }, new[] { "12345678", "127.0.0.100", "123456", "端口号参数错误!" },
                new[] { "12345678", "127.0.0.100", "65536", "端口号参数错误!" } })
            {
                d.Type("textBox_DeviceID", bad[0]);
                d.Type("textBox_rIP", bad[1]);
                d.Type("textBox_rPort", bad[2]);
                d.Click("button_OpenClientA");
                UiHost.WaitMessage(bad[3]);
            }
            Assert.Equal("未连接", d.Text("label_TCPFlag"));
        }

        [Fact]
        public void J19_ConnectSendsHeartbeatWithBcdIdAndCloseShowsDisconnected()
        {
            var sw = Stopwatch.StartNew();
            Open();
            Assert.True(UiHost.Run(() => d.Get<Button>("button_CloseClientA").Enabled));
            Assert.Empty(Frames(1));
            var wait = Stopwatch.StartNew();
            while (Frames(1).Length == 0 && wait.ElapsedMilliseconds < 20000) Thread.Sleep(100);
            Assert.InRange(sw.ElapsedMilliseconds, 10000, 16000);
            byte[] heartbeat = Frames(1)[0];
            Assert.Equal(new byte[] { 0x12, 0x34, 0x56, 0x78 }, heartbeat.Skip(15).Take(4));
            d.Click("button_CloseClientA");
            UiHost.WaitUntil(() => d.Text("label_TCPFlag") == "未连接");
            Assert.False(UiHost.Run(() => d.Get<Button>("button_CloseClientA").Enabled));
        }

        [Fact]
        public void J22_TypedTextGoesUpAndTheDownlinkShowsWithoutASerialPort()
        {
            Open();
            d.Type("TextBox_userTxMsg", "hello");
            d.Click("uartSendMsgBtn");
            UiHost.WaitUntil(() => d.Text("TextBox_AIOTUartRx").Contains("TCP:  68 65 6C 6C 6F \r\n"));
            d.Type("TextBox_userTxMsg", "hi");
            d.Click("uartSendMsgBtn");
            UiHost.WaitUntil(() => d.Text("TextBox_AIOTUartRx").Contains("TCP:  68 69 \r\n"));
            Assert.Equal("USER: hello\r\nTCP:  68 65 6C 6C 6F \r\nUSER: hi\r\nTCP:  68 69 \r\n", d.Text("TextBox_AIOTUartRx"));
            byte[][] up = Frames(0x24);
            Assert.Equal("hello", System.Text.Encoding.ASCII.GetString(Payload(up[0])));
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
            Assert.Equal(115200, ((SerialPort)typeof(myComLibAPI).GetField("mUserCom", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(d.Get<myComLibAPI>("mMyComLibAPI"))).BaudRate);
            d.Type("TextBox_userTxMsg", "abc");
            d.Click("uartSendMsgBtn");
            Assert.Equal("abc", System.Text.Encoding.ASCII.GetString(ReadPeer(3)));

            peer.Write(new byte[] { 0x01, 0x02, 0x03 }, 0, 3);
            Thread.Sleep(200);
            typeof(myComLibAPI).GetMethod("ComPort_DataReceived", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(d.Get<myComLibAPI>("mMyComLibAPI"), new object[] { null, null });
            UiHost.WaitUntil(() => d.Text("TextBox_AIOTUartRx").Contains("COM:  29 29 00 16 00 24 "));
            Assert.Equal(new byte[] { 1, 2, 3 }, Payload(Frames(0x24).Last()));
            Assert.Equal(new byte[] { 1, 2, 3 }, ReadPeer(3));

            d.Click("openUartBtn");
            Assert.Equal("打开串口", d.Text("openUartBtn"));
            Assert.Null(d.Get<myComLibAPI>("mMyComLibAPI"));
        }
    }
}
