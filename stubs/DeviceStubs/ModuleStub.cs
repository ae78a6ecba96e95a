// Stand-in for the WiFi serial module (a device, not rebuilt here): it answers the tool's UDP
// datagrams on 0.0.0.0:8899 to their sender. It keeps the module's settings in memory from plain
// defaults; every write changes what later reads return. Replies are a prefix, JSON, then "END".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeviceStubs
{
    public class ModuleStub : IDisposable
    {
        readonly UdpClient udp;
        readonly string imagePath;
        JObject settings;
        List<JObject> modbusRows;
        List<JObject> modbusPending = new List<JObject>();
        /// <summary>Every datagram received, as text, in order.</summary>
        public readonly List<string> Received = new List<string>();
        /// <summary>The size of each firmware chunk appended to the image, in order.</summary>
        public readonly List<int> Chunks = new List<int>();

        public ModuleStub(string imagePath)
        {
            this.imagePath = imagePath;
            Reset();
            udp = new UdpClient(new IPEndPoint(IPAddress.Any, 8899));
            var t = new Thread(Serve);
            t.IsBackground = true;
            t.Start();
        }

        void Reset()
        {
            settings = JObject.FromObject(new
            {
                local_ip = "192.168.1.50", subnet_mask = "255.255.255.0", gateway = "192.168.1.1",
                mac_addr = "AA:BB:CC:00:00:01", local_port = 8899, dhcpFlag = 68, apFlag = 83,
                device_id = "12345678", wifi_mode = 0, versions = "V1.0.0",
                port_mode = 0, baud = 3, databit = 0, parity = 0, stopbit = 0,
                server_ip = "192.168.1.10", server_port = 6000, sta_outtime = 30,
                wifi_ssid = "module_ap", wifi_password = "12345678",
                host_url = "mqtt.example.com", host_port = 1883, client_id = "client1", username = "user1", passwd = "pass1",
                subscribe_qos = 0, subscribe_key1 = "", subscribe_key2 = "", subscribe_key3 = "", subscribe_key4 = "", subscribe_key5 = "",
                publish_qos = 0, publish_key1 = "", publish_key2 = "", publish_key3 = "", publish_key4 = "", publish_key5 = "",
                wait_rsp_time = 1000, poll_delay_time = 20, heart_intv = 60, upload_intv = 2
            });
            modbusRows = new List<JObject>();
        }

        /// <summary>A copy of one setting, for checking what a write stored.</summary>
        public JToken this[string key] { get { lock (this) return settings[key].DeepClone(); } }

        public List<JObject> ModbusRows { get { lock (this) return new List<JObject>(modbusRows); } }

        void Serve()
        {
            try
            {
                while (true)
                {
                    IPEndPoint from = null;
                    byte[] data = udp.Receive(ref from);
                    string text = Encoding.UTF8.GetString(data);
                    lock (this) Received.Add(text);
                    foreach (string reply in Answer(data, text))
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(reply);
                        udp.Send(bytes, bytes.Length, from);
                    }
                }
            }
            catch (ObjectDisposedException) { }
            catch (SocketException) { }
        }

        JObject Body(string text)
        {
            int start = text.IndexOf('{');
            return JObject.Parse(text.Substring(start, text.LastIndexOf('}') - start + 1));
        }

        string Pick(params string[] keys)
        {
            var o = new JObject();
            foreach (string k in keys) o[k] = settings[k];
            return o.ToString(Formatting.None);
        }

        void Store(JObject body, params string[] map)
        {
            for (int i = 0; i < map.Length; i += 2) settings[map[i + 1]] = body[map[i]];
        }

        IEnumerable<string> Answer(byte[] data, string text)
        {
            lock (this)
            {
                string cmd = text.IndexOf('{') > 0 ? text.Substring(0, text.IndexOf('{')) : text;
                switch (cmd)
                {
                    case "+++":
                        return new[] { "STEUP" + Pick("local_ip", "subnet_mask", "gateway", "mac_addr", "local_port", "dhcpFlag", "apFlag", "device_id", "wifi_mode", "versions") + "END" };
                    case "---":
                        return new[] { "EXIT" };
                    case "READ_COMM_SETTING":
                        return new[] { cmd + Pick("port_mode", "baud", "databit", "parity", "stopbit", "server_ip", "server_port", "sta_outtime") + "END" };
                    case "READ_WIFI_SETTING":
                        return new[] { cmd + Pick("wifi_ssid", "wifi_password") + "END" };
                    case "READ_CLOUD_SETTING":
                        return new[] { cmd + Pick("host_url", "host_port", "client_id", "username", "passwd", "subscribe_qos", "subscribe_key1", "subscribe_key2", "subscribe_key3", "subscribe_key4", "subscribe_key5", "publish_qos", "publish_key1", "publish_key2", "publish_key3", "publish_key4", "publish_key5") + "END" };
                    case "READ_DEVICE_SETTING":
                        return new[] { cmd + Pick("wait_rsp_time", "poll_delay_time", "heart_intv", "upload_intv") + "END" };
                    case "READ_MODBUS_SETTING":
                        if (modbusRows.Count == 0) return new[] { "No_MbParm_set" };
                        var replies = new List<string>();
                        for (int i = 0; i < modbusRows.Count; i++)
                            replies.Add((i == 0 ? cmd : "") + modbusRows[i].ToString(Formatting.None) + (i == modbusRows.Count - 1 ? "END" : ""));
                        return replies;
                    case "WRITE_LOCAL_IP":
                        Store(Body(text), "ip", "local_ip", "subnet", "subnet_mask", "gateway", "gateway", "dhcpFlag", "dhcpFlag");
                        break;
                    case "WRITE_DEVICE_ID":
                        Store(Body(text), "deviceId", "device_id");
                        break;
                    case "WRITE_WIFI_MODE":
                        Store(Body(text), "curWifiMode", "wifi_mode", "apFlag", "apFlag");
                        break;
                    case "WRITE_WIFI_SETTING":
                        Store(Body(text), "wifi_ssid", "wifi_ssid", "wifi_pwd", "wifi_password");
                        break;
                    case "WRITE_COMM_SETTING":
                    case "WRITE_CLOUD_SETTING":
                    case "WRITE_DEVICE_SETTING":
                        foreach (var p in Body(text).Properties()) settings[p.Name] = p.Value;
                        break;
                    case "WRITE_MODBUS_SETTING":
                        JObject row = Body(text);
                        modbusPending.Add(new JObject { ["topic"] = row["topic"], ["function_tag"] = row["function"], ["slave_addr"] = row["addr"], ["function_code"] = row["func"], ["register_addr"] = row["rAddr"] });
                        if (text.EndsWith("END"))
                        {
                            modbusRows = modbusPending;
                            modbusPending = new List<JObject>();
                        }
                        break;
                    case "RESTART_MODULE":
                        return new[] { "RESTART_MODULE_DONE" };
                    case "RESET_PARM":
                        Reset();
                        return new[] { "RESET_PARM_DONE" };
                    case "$30,#":
                    case "$31,#":
                    case "$32,#":
                        Console.WriteLine("B-IOT frame: " + text);
                        return new string[0];
                    default:
                        using (var f = new FileStream(imagePath, FileMode.Append)) f.Write(data, 0, data.Length);
                        Chunks.Add(data.Length);
                        return new[] { "OTA_ACK" };
                }
                return new[] { cmd + "_DONE" };
            }
        }

        public void Dispose()
        {
            udp.Close();
        }
    }
}
