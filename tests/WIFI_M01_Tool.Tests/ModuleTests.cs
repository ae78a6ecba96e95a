/*
 * Drives the common page's module jobs against a ModuleStub. Each test connects with d.Connect,
 * clicks a button and waits for the message text. It then checks the values the module stored,
 * read through its indexer, or the frames it logged in Received. xUnit makes a new instance per
 * test, so each test gets a fresh ModuleStub on a new temp file and a new form, and Dispose closes
 * the form before the module. Tests on bad input check both the message and, where asserted, that
 * no write frame reached the module.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DeviceStubs;
using Xunit;

namespace WIFI_M01_Tool.Tests
{
    /// <summary>The module jobs on the common page, against the module stand-in on loopback.</summary>
    public class ModuleTests : IDisposable
    {
        readonly ModuleStub module = new ModuleStub(Path.GetTempFileName());
        readonly FormDriver d = new FormDriver();

        public void Dispose()
        {
            d.Dispose();
            module.Dispose();
        }

        /// <summary>
        /// Locks the module while searching Received, so it can be polled from WaitUntil.
        /// </summary>
        bool Sent(string frame) { lock (module) return module.Received.Contains(frame); }

        [Fact]
        public void J3_ConnectFillsModuleFieldsAndDisconnectSendsEnd()
        {
            d.Connect();
            // The connect sequence begins with +++ before any other frame.
            Assert.Equal("+++", module.Received[0]);
            // After connecting, the fields hold the module's address, MAC, port, version, Wi-Fi
            // mode, DHCP flag and remote server settings.
            Assert.Equal("192.168.1.50", d.Text("textBox_MyIP"));
            Assert.Equal("AA:BB:CC:00:00:01", d.Text("textBox_MAC"));
            Assert.Equal("8899", d.Text("textBox_Server0Port"));
            Assert.Equal("V1.0.0", d.Text("textBox_Version"));
            Assert.Equal("STA", d.Text("comboBox_WIFIMODE"));
            Assert.True(UiHost.Run(() => d.Get<CheckBox>("checkBox_dhcp").Checked));
            Assert.Equal("192.168.1.10", d.Text("textBox_RIP_485"));
            Assert.Equal("6000", d.Text("textBox_RPORT_485"));
            // Clicking the same button again disconnects, sending --- and showing the disconnected
            // message.
            d.Click("button_startServerA");
            UiHost.WaitMessage("已断开连接");
            Assert.True(Sent("---"));
            Assert.Equal("启动连接", d.Text("button_startServerA"));
        }

        [Fact]
        public void J3_WithoutModuleTheButtonReturnsAfterAboutFiveSeconds()
        {
            // With nothing answering, the connect attempt has to time out.
            module.Dispose();
            var sw = Stopwatch.StartNew();
            d.Click("button_startServerA");
            // While trying, the caption shows the connecting text; it returns to the start text
            // 4.5 to 8 s after the click.
            Assert.Equal("连接中", d.Text("button_startServerA"));
            UiHost.WaitUntil(() => d.Text("button_startServerA") == "启动连接", 10000);
            Assert.InRange(sw.ElapsedMilliseconds, 4500, 8000);
        }

        [Fact]
        public void J4_ReadCommonParameters()
        {
            d.Connect();
            d.Type("textBox_RIP_485", "1.2.3.4");
            d.Click("button_RdCommPara");
            UiHost.WaitMessage("通用参数读取成功");
            Assert.Equal("192.168.1.10", d.Text("textBox_RIP_485"));
        }

        [Fact]
        public void J5_WriteCommonParametersMapsTheTcpModes()
        {
            d.Connect();
            // Pairs of combo index and expected port_mode: index 5 writes 9, 6 writes 8 and 3
            // writes 5.
            foreach (var mode in new[] { Tuple.Create(5, 9), Tuple.Create(6, 8), Tuple.Create(3, 5) })
            {
                UiHost.Run(() => d.Get<ComboBox>("comboBox_MODE").SelectedIndex = mode.Item1);
                d.Type("textBox_RIP_485", "192.168.1.20");
                d.Type("textBox_RPORT_485", "7000");
                d.Type("textBox_staOuttime", "60");
                d.Click("button_commParm");
                UiHost.WaitMessage("通用参数设置成功");
                // Each pass checks the mode from its own write; address, port and timeout are
                // checked once after the last pass.
                Assert.Equal(mode.Item2, (int)module["port_mode"]);
            }
            Assert.Equal("192.168.1.20", (string)module["server_ip"]);
            Assert.Equal(7000, (int)module["server_port"]);
            Assert.Equal(60, (int)module["sta_outtime"]);
        }

        [Fact]
        public void J5_ChecksRefuseBadAddressPortAndTimeout()
        {
            d.Connect();
            d.Type("textBox_staOuttime", "30");
            // Refused are addresses with a trailing dot or an empty part, and ports 0 and 65536.
            foreach (var bad in new[] { Tuple.Create("192.168.1.", "6000", "IP参数存在非法字段"), Tuple.Create("1..2.3", "6000", "IP参数存在非法字段"),
                Tuple.Create("192.168.1.20", "0", "端口参数存在非法字段"), Tuple.Create("192.168.1.20", "65536", "端口参数存在非法字段") })
            {
                d.Type("textBox_RIP_485", bad.Item1);
                d.Type("textBox_RPORT_485", bad.Item2);
                d.Click("button_commParm");
                UiHost.WaitMessage(bad.Item3);
            }
            // A good port is restored so only the timeout is wrong in the next loop.
            d.Type("textBox_RPORT_485", "6000");
            foreach (string timeout in new[] { "121", "ab" })
            {
                d.Type("textBox_staOuttime", timeout);
                d.Click("button_commParm");
                UiHost.WaitMessage("超时重启时间应设置在10-120秒内");
                // A refused timeout, over 120 or not a number, puts back the last good value, 30.
                Assert.Equal("30", d.Text("textBox_staOuttime"));
            }
            // No WRITE_COMM_SETTING frame reached the module for any refused case.
            Assert.DoesNotContain(module.Received, f => f.StartsWith("WRITE_COMM_SETTING"));
        }

        [Fact]
        public void J6_SetStaAddressAndDhcp()
        {
            d.Connect();
            d.Type("textBox_MyIP", "192.168.1.77");
            UiHost.Run(() => d.Get<CheckBox>("checkBox_dhcp").Checked = false);
            d.Click("button_setStaIp");
            UiHost.WaitMessage("sta模式IP设置成功");
            Assert.Equal("192.168.1.77", (string)module["local_ip"]);
            // With the DHCP box cleared, the module stores 83 as dhcpFlag.
            Assert.Equal(83, (int)module["dhcpFlag"]);
            // A gateway with only three parts is refused.
            d.Type("textBox_MyGate", "192.168.1");
            d.Click("button_setStaIp");
            UiHost.WaitMessage("网关参数存在非法字段");
        }

        [Fact]
        public void J7_SwitchWifiModeClosesTheLinkAndFlipsTheCombo()
        {
            d.Connect();
            d.Click("button_swWifiMode");
            UiHost.WaitMessage("模块WIFI模式切换成功并重启");
            // From STA the switch stores wifi_mode 1, the combo shows AP and the link is closed.
            Assert.Equal(1, (int)module["wifi_mode"]);
            Assert.Equal("AP", d.Text("comboBox_WIFIMODE"));
            Assert.Equal("启动连接", d.Text("button_startServerA"));
        }

        [Fact]
        public void J8_J9_ReadAndWriteTheHotspot()
        {
            d.Connect();
            d.Click("button_RdWifiPara");
            UiHost.WaitMessage("WIFI参数读取成功");
            Assert.Equal("module_ap", d.Text("textBox_WIFINAME"));
            d.Type("textBox_WIFINAME", "office");
            d.Type("textBox_WIFIPASS", "pw123456");
            d.Click("button_WIFISET");
            UiHost.WaitMessage("WIFI参数设置成功");
            Assert.Equal("office", (string)module["wifi_ssid"]);
            Assert.Equal("pw123456", (string)module["wifi_password"]);
            // Names with non-ASCII characters, here Chinese and Korean, are refused.
            foreach (string name in new[] { "办公室", "사무실" })
            {
                d.Type("textBox_WIFINAME", name);
                d.Click("button_WIFISET");
                UiHost.WaitMessage("热点名称错误");
            }
        }

        [Fact]
        public void J10_J11_RestartFromBothPagesAndResetParameters()
        {
            d.Connect();
            d.Click("button_RSWIFI");
            UiHost.WaitMessage("模块重启成功");
            // A restart closes the link, so each later job reconnects first.
            Assert.Equal("启动连接", d.Text("button_startServerA"));
            d.Connect();
            d.ClickMenu("mqtt_ToolStripMenuItem_Mqtt");
            // The MQTT page has its own restart button, button1_RSWIFI.
            d.Click("button1_RSWIFI");
            UiHost.WaitMessage("模块重启成功");
            d.ClickMenu("commParm_ToolStripMenuItem");
            d.Connect();
            d.Type("textBox_WIFINAME", "office");
            d.Click("button_WIFISET");
            UiHost.WaitMessage("WIFI参数设置成功");
            d.Click("button_RstParm");
            UiHost.WaitMessage("模块复位成功");
            // The reset puts the SSID back from office to its starting value and closes the link.
            Assert.Equal("module_ap", (string)module["wifi_ssid"]);
            Assert.Equal("启动连接", d.Text("button_startServerA"));
        }

        /// <summary>Writes an ID through the hidden button's handler and waits for the message.</summary>
        void WriteId(string id, string message)
        {
            d.Type("textBox_ID", id);
            d.Handler("button_FactorySet_Click");
            UiHost.WaitMessage(message);
        }

        [Fact]
        public void J12_DeviceIdTakesEightDigitsOrSixteenHexWithPort6666()
        {
            d.Connect();
            // With the remote port as filled at connect, an ID must be eight decimal digits.
            WriteId("87654321", "设备ID设置成功");
            Assert.Equal("87654321", (string)module["device_id"]);
            WriteId("8765432A", "设备ID的字符需在数字0-9之间");
            // Remote port 6666 changes the rule: the ID must be sixteen characters.
            d.Type("textBox_RPORT_485", "6666");
            WriteId("8765432A", "应为16个字符");
            // Only uppercase A-F passes; the same ID in lowercase is refused.
            WriteId("0123456789abcdef", "设备ID的字符需在数字0-9或字母A-F之间");
            WriteId("0123456789ABCDEF", "设备ID设置成功");
            Assert.Equal("0123456789ABCDEF", (string)module["device_id"]);
        }

        [Fact]
        public void J13_BiotButtonsSendTheirFrames()
        {
            d.Connect();
            d.Click("button_BIOT_HandMsg");
            d.Click("button_BIOT_HeadMsg");
            d.Click("button_BIOT_TailMsg");
            // The three buttons send $30,#, $31,# and $32,#; the test waits for the last frame,
            // then checks the other two.
            UiHost.WaitUntil(() => Sent("$32,#"));
            Assert.True(Sent("$30,#") && Sent("$31,#"));
        }

        [Fact]
        public void J25_DtuModeShowsSerialToCopyAndOtherModesHideIt()
        {
            d.Connect();
            string[] dtuControls = { "textBox_dtuId", "textBox_staOuttime", "label12", "label13", "button_cpId" };
            // Reads the visibility of all five DTU controls in one UiHost.Run call.
            Func<bool[]> shown = () => UiHost.Run(() => dtuControls.Select(c => d.Get<Control>(c).Visible).ToArray());
            UiHost.Run(() => { d.Get<ComboBox>("comboBox_MODE").SelectedItem = "DTU模式"; });
            Assert.All(shown(), Assert.True);
            // In DTU mode the ID field shows 6251200112345678, which the copy button puts on the
            // clipboard.
            Assert.Equal("6251200112345678", d.Text("textBox_dtuId"));
            d.Click("button_cpId");
            UiHost.WaitMessage("已成功复制到剪贴板");
            Assert.Equal("6251200112345678", UiHost.Run(() => Clipboard.GetText()));
            UiHost.Run(() => { d.Get<ComboBox>("comboBox_MODE").SelectedItem = "MQTT网关模式"; });
            // Another mode hides all five again.
            Assert.All(shown(), Assert.False);
        }
    }
}
