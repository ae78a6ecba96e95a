/*
 * Checks the MQTT page's cloud, device and Modbus parameter jobs against a ModuleStub. The
 * constructor connects and opens the MQTT page before each test, and Dispose closes the form
 * before the module. The selected radio decides which grid button_RdMqttPara and button_WtMqttPara
 * act on. Results show in textBox_result: module replies are awaited with Result, while refusals
 * are asserted right after the click, so those checks finish before the click returns. Stored
 * values are read back through the module's indexer and ModbusRows, and J17 routes file dialogs
 * through UiHost.DialogAnswer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DeviceStubs;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WIFI_M01_Tool.Tests
{
    /// <summary>The MQTT page jobs, against the module stand-in on loopback.</summary>
    public class MqttTests : IDisposable
    {
        readonly ModuleStub module = new ModuleStub(Path.GetTempFileName());
        readonly FormDriver d = new FormDriver();

        public MqttTests()
        {
            d.Connect();
            d.ClickMenu("mqtt_ToolStripMenuItem_Mqtt");
        }

        public void Dispose()
        {
            d.Dispose();
            module.Dispose();
        }

        DataGridView Grid(string name) { return d.Get<DataGridView>(name); }

        void Cell(string grid, int row, int column, object value) { UiHost.Run(() => { Grid(grid).Rows[row].Cells[column].Value = value; }); }

        void Radio(string name) { UiHost.Run(() => { d.Get<RadioButton>(name).Checked = true; }); }

        /// <summary>
        /// Waits for an exact match, so the leading space in the reply texts matters.
        /// </summary>
        void Result(string expected) { UiHost.WaitUntil(() => d.Text("textBox_result") == expected); }

        /// <summary>Fills row n of the Modbus grid: topic, tag, slave address, function, register.</summary>
        void Row(int n, string topic, string tag, string slave, string func, string register)
        {
            UiHost.Run(() =>
            {
                // Cell 0 holds the row number, so the five values fill cells 1 to 5.
                var cells = Grid("dataGridView_modbusParm").Rows[n].Cells;
                cells[1].Value = topic; cells[2].Value = tag; cells[3].Value = slave; cells[4].Value = func; cells[5].Value = register;
            });
        }

        void InsertRows(int count)
        {
            // Each click adds one row; rows are numbered from 1 in cell 0.
            for (int i = 0; i < count; i++) d.Click("button_insertRow");
        }

        [Fact]
        public void J14_CloudParametersReadAndWrite()
        {
            d.Click("button_RdMqttPara");
            Result(" 云参数读取成功!");
            // After a read, the host arrives as a string and the port as the int 1883.
            Assert.Equal("mqtt.example.com", UiHost.Run(() => Grid("dataGridView_cloudParm").Rows[0].Cells[1].Value));
            Assert.Equal(1883, UiHost.Run(() => Grid("dataGridView_cloudParm").Rows[1].Cells[1].Value));
            // Rows 0, 1, 6 and 12 hold host, port, first subscribe topic and first publish topic,
            // stored as host_url, host_port, subscribe_key1 and publish_key1.
            Cell("dataGridView_cloudParm", 0, 1, "broker.local");
            Cell("dataGridView_cloudParm", 1, 1, "8883");
            Cell("dataGridView_cloudParm", 6, 1, "down/1");
            Cell("dataGridView_cloudParm", 12, 1, "up/1");
            d.Click("button_WtMqttPara");
            Result(" 云参数设置成功!");
            Assert.Equal("broker.local", (string)module["host_url"]);
            Assert.Equal(8883, (int)module["host_port"]);
            Assert.Equal("down/1", (string)module["subscribe_key1"]);
            Assert.Equal("up/1", (string)module["publish_key1"]);
        }

        [Fact]
        public void J14_CloudWriteChecks()
        {
            // Each tuple is row, bad value and message: empty host, host over 100 characters, port
            // 65536 or with a letter, empty login ID, password over 150, and row 16's topic over
            // 100.
            foreach (var bad in new[] { Tuple.Create(0, (object)null, "请输入云服务器网址！"), Tuple.Create(0, (object)new string('a', 101), "云服务器字符长度不能超过100个字符！"),
                Tuple.Create(1, (object)"65536", "云服务器端口必须在0-65535之间"), Tuple.Create(1, (object)"18a3", "云服务器端口必须在0-65535之间"),
                Tuple.Create(2, (object)null, "请输入用户登录ID！"),
                Tuple.Create(4, (object)new string('p', 151), "用户密码字符长度不能超过150个字符！"), Tuple.Create(16, (object)new string('t', 101), "发布主题5字符长度不能超过100个字符！") })
            {
                // Reading first resets the grid, so each write has only one bad cell.
                d.Click("button_RdMqttPara");
                Result(" 云参数读取成功!");
                Cell("dataGridView_cloudParm", bad.Item1, 1, bad.Item2);
                d.Click("button_WtMqttPara");
                // Compared with no wait: the refusal is already written when the click returns.
                Assert.Equal(bad.Item3, d.Text("textBox_result"));
            }
            // No WRITE_CLOUD_SETTING frame was sent for any of them.
            Assert.DoesNotContain(module.Received, f => f.StartsWith("WRITE_CLOUD_SETTING"));
        }

        [Fact]
        public void J14_ReadWithoutReplyTimesOutAfterAboutThreeSeconds()
        {
            // With nothing answering, the read reports its timeout 2.5 to 4.5 s after the click.
            module.Dispose();
            var sw = Stopwatch.StartNew();
            d.Click("button_RdMqttPara");
            Result(" 云参数读取超时...");
            Assert.InRange(sw.ElapsedMilliseconds, 2500, 4500);
        }

        [Fact]
        public void J15_DeviceParametersReadWriteAndRanges()
        {
            Radio("radioButton_deviceParm");
            d.Click("button_RdMqttPara");
            Result(" 设备参数读取成功!");
            // Row 2 reads back as the int 60.
            Assert.Equal(60, UiHost.Run(() => Grid("dataGridView_deviceParm").Rows[2].Cells[1].Value));
            // Ranges by row: row 0 is 50-60000 ms, row 1 is 10-2500 ms, row 2 is 30-9999 s and row
            // 3 is 1-9999 s; "6O" holds a letter O, not a zero.
            foreach (var bad in new[] { Tuple.Create(0, "49", "响应等待时间必须在50-60000(ms)之间"), Tuple.Create(1, "2501", "轮询延时时间必须在10-2500(ms)之间"),
                Tuple.Create(2, "29", "心跳间隔时间必须在30-9999(秒)之间"), Tuple.Create(2, "6O", "心跳间隔时间必须在30-9999(秒)之间"),
                Tuple.Create(3, "0", "上传间隔时间必须在1-9999(秒)之间") })
            {
                string old = UiHost.Run(() => Grid("dataGridView_deviceParm").Rows[bad.Item1].Cells[1].Value.ToString());
                Cell("dataGridView_deviceParm", bad.Item1, 1, bad.Item2);
                d.Click("button_WtMqttPara");
                Assert.Equal(bad.Item3, d.Text("textBox_result"));
                // The old value is put back, so each later pass and the final write see only valid
                // cells.
                Cell("dataGridView_deviceParm", bad.Item1, 1, old);
            }
            Cell("dataGridView_deviceParm", 0, 1, "2000");
            // 9999, the top of row 3's range, is accepted.
            Cell("dataGridView_deviceParm", 3, 1, "9999");
            d.Click("button_WtMqttPara");
            Result(" 设备参数设置成功!");
            Assert.Equal(2000, (int)module["wait_rsp_time"]);
            Assert.Equal(9999, (int)module["upload_intv"]);
        }

        [Fact]
        public void J16_ModbusRowsWriteThenReadBackNoneOneAndThree()
        {
            Radio("radioButton_modbusParm");
            d.Click("button_RdMqttPara");
            // With no rows on the module, the read reports that none are set.
            Result(" 当前没有Modbus参数,请先设置");
            foreach (int count in new[] { 1, 3 })
            {
                // Clears the rows and resets the private row counter so inserted rows number from
                // 1.
                UiHost.Run(() => { Grid("dataGridView_modbusParm").Rows.Clear(); d.Set("mbParmCurRowNum", 0); });
                InsertRows(count);
                Row(0, "发布主题1", "temp", "1", "3.读保持寄存器", "100");
                if (count == 3)
                {
                    Row(1, "发布主题2", "coil", "2", "1.读DO线圈状态", "0");
                    // Row 2 uses the limits 255 and 65535, which are accepted.
                    Row(2, "订阅主题1", "set", "255", "6.写保持寄存器", "65535");
                }
                d.Click("button_WtMqttPara");
                Result(" Modbus参数设置成功!");
                Assert.Equal(count, module.ModbusRows.Count);
                // Cleared before reading, so the row count shows only what the read brought back.
                UiHost.Run(() => Grid("dataGridView_modbusParm").Rows.Clear());
                d.Click("button_RdMqttPara");
                Result(" Modbus参数读取成功!");
                UiHost.WaitUntil(() => Grid("dataGridView_modbusParm").Rows.Count == count);
            }
            UiHost.Run(() =>
            {
                var rows = Grid("dataGridView_modbusParm").Rows;
                // On read back, the row number stays a string while slave and register come back
                // as ints.
                Assert.Equal(new object[] { "3", "订阅主题1", "set", 255, "6.写保持寄存器", 65535 }, rows[2].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
                Assert.IsType<DataGridViewTextBoxCell>(rows[2].Cells[2]);
                Assert.Equal("1.读DO线圈状态", rows[1].Cells[4].Value);
            });
            // The grid's first subscribe topic is stored on the module as subscribe_key1.
            Assert.Equal("subscribe_key1", (string)module.ModbusRows[2]["topic"]);
        }

        [Fact]
        public void J16_InsertAndDeleteRenumberRows()
        {
            Radio("radioButton_modbusParm");
            InsertRows(3);
            UiHost.Run(() =>
            {
                var grid = Grid("dataGridView_modbusParm");
                Assert.Equal(new[] { "1", "2", "3" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
                // Selecting a cell in row 0 makes it the row that delete removes.
                grid.CurrentCell = grid.Rows[0].Cells[2];
            });
            d.Click("button_deleteRow");
            UiHost.Run(() =>
            {
                var grid = Grid("dataGridView_modbusParm");
                // The remaining rows are renumbered 1 and 2.
                Assert.Equal(new[] { "1", "2" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
                Assert.Equal("1", grid.Rows[0].Cells[3].Value);
            });
            d.Click("button_deleteRow");
            d.Click("button_deleteRow");
            // Once all rows are gone, the delete button is disabled and the counter is back at 0.
            Assert.False(UiHost.Run(() => d.Get<Button>("button_deleteRow").Enabled));
            Assert.Equal(0, d.Get<int>("mbParmCurRowNum"));
        }

        [Fact]
        public void J16_ModbusWriteChecks()
        {
            Radio("radioButton_modbusParm");
            InsertRows(1);
            // Each row is topic, tag, slave, function, register and expected message. Subscribe
            // topics refuse functions 1-4, publish topics refuse 5 and 6, slaves must be 1-255 and
            // registers at most 65535.
            foreach (var bad in new[] { new[] { "发布主题1", "t", "1", null, "0", " 第1行没有选择功能码！" },
                new[] { "订阅主题1", "t", "1", "4.读输入寄存器", "0", " 第1行订阅主题不能与1-4功能码搭配！" },
                new[] { "发布主题1", "t", "1", "5.写DO线圈", "0", " 第1行发布主题不能与5、6功能码搭配！" },
                new[] { "发布主题1", "t", "256", "1.读DO线圈状态", "0", " 第1站号需在1-255范围内！" },
                new[] { "发布主题1", "t", "0", "1.读DO线圈状态", "0", " 第1站号需在1-255范围内！" },
                new[] { "发布主题1", "t", "1x", "1.读DO线圈状态", "0", " 第1站号需在1-255范围内！" },
                new[] { "发布主题1", "t", "1", "1.读DO线圈状态", "65536", " 第1寄存器地址需在0-65535范围内！" } })
            {
                Row(0, bad[0], bad[1], bad[2], bad[3], bad[4]);
                d.Click("button_WtMqttPara");
                Assert.Equal(bad[5], d.Text("textBox_result"));
            }
            // No WRITE_MODBUS_SETTING frame was sent.
            Assert.DoesNotContain(module.Received, f => f.StartsWith("WRITE_MODBUS_SETTING"));
        }

        [Fact]
        public void J17_ExportThenImportThroughTheFileDialogs()
        {
            // A unique name keeps runs from reading each other's export.
            string file = Path.Combine(Path.GetTempPath(), "mqtt_" + Guid.NewGuid().ToString("N") + ".json");
            Cell("dataGridView_cloudParm", 2, 1, "id1");
            Cell("dataGridView_cloudParm", 3, 1, "user");
            Cell("dataGridView_cloudParm", 4, 1, "pw");
            Radio("radioButton_modbusParm");
            InsertRows(2);
            Row(0, "发布主题1", "temp", "1", "3.读保持寄存器", "100");
            Row(1, "订阅主题2", "set", "9", "5.写DO线圈", "7");
            // Answers both the save and the open dialog with this file.
            UiHost.DialogAnswer = dialog => UiHost.Accept(dialog, file);
            try
            {
                Cell("dataGridView_cloudParm", 1, 1, "18a3");
                d.Click("button_exportJson");
                // A bad port stops the export with the same message as a cloud write.
                Assert.Equal("云服务器端口必须在0-65535之间", d.Text("textBox_result"));
                Cell("dataGridView_cloudParm", 1, 1, "1883");
                d.Click("button_exportJson");
                UiHost.WaitMessage("参数已成功导出到");
                JObject o = JObject.Parse(File.ReadAllText(file));
                // The file has exactly three sections, in this order.
                Assert.Equal(new[] { "CLOUD_SETTING", "DEVICE_SETTING", "MODBUS_SETTING" }, o.Properties().Select(p => p.Name));
                // The host is still the grid's initial value, since nothing was read from the
                // module in this test.
                Assert.Equal("www.aliyun.com", (string)o["CLOUD_SETTING"]["host_url"]);
                Assert.Equal("subscribe_key2", (string)o["MODBUS_SETTING"][1]["topic"]);

                UiHost.Run(() => { Grid("dataGridView_modbusParm").Rows.Clear(); d.Set("mbParmCurRowNum", 0); });
                Cell("dataGridView_cloudParm", 0, 1, "changed");
                d.Click("button_importJson");
                UiHost.WaitMessage("参数已成功导入");
                Assert.Equal("www.aliyun.com", UiHost.Run(() => Grid("dataGridView_cloudParm").Rows[0].Cells[1].Value));
                // Import restores both the changed host and the Modbus rows, and sets the counter
                // to the row count, 2.
                UiHost.Run(() => Assert.Equal("订阅主题2", Grid("dataGridView_modbusParm").Rows[1].Cells[1].Value));
                Assert.Equal(2, d.Get<int>("mbParmCurRowNum"));

                // A file without DEVICE_SETTING makes the import fail.
                o.Remove("DEVICE_SETTING");
                File.WriteAllText(file, o.ToString());
                d.Click("button_importJson");
                UiHost.WaitMessage("导入参数时发生错误");
                // After the failed import, the Modbus grid is empty and the counter is 0.
                Assert.Equal(0, UiHost.Run(() => Grid("dataGridView_modbusParm").Rows.Count));
                Assert.Equal(0, d.Get<int>("mbParmCurRowNum"));
            }
            finally
            {
                // Reset in finally so later tests get no answered dialogs, and the file is
                // removed.
                UiHost.DialogAnswer = null;
                File.Delete(file);
            }
        }
    }
}
