/*
 * Runs a firmware update over UDP, sends a reset command, and exports and imports the MQTT cloud,
 * device and Modbus settings as a JSON file, all as handlers of the main form. A firmware update
 * runs on a background thread. It sends the file in 1024-byte chunks through sUDPWorkThread and
 * waits after each chunk on flags in updateParaRegs, which other code clears when the device
 * answers. Controls are only touched through Invoke. Export reads and checks the three settings
 * grids, builds one JSON text and writes it to a chosen file. Import parses such a file back into
 * the register structures and refreshes the grids through the setMqtt*UI methods.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WIFI_M01_Tool
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Starts a firmware update only when the UDP link is up, a firmware file is chosen and no
        /// update is already running. Each failed check shows a message and returns without
        /// touching any state.
        /// </summary>
        private void button_update_Click(object sender, EventArgs e)
        {
            if ((sUDPYes == false))
            {
                MessageBox.Show("未能成功建立连接！", "ERROR:");
                return;
            }

            if (string.IsNullOrEmpty(firmwareFilePath))
            {
                MessageBox.Show("请先选择固件文件。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!updateParaRegs.updatingFlag)
            {
                // The flag is raised on the UI thread before the worker starts, so a second click
                // before the thread runs cannot start another one. Each path by which UpdateThread
                // ends clears it again: success, a failed acknowledgement, or an exception.
                updateParaRegs.updatingFlag = true;
                System.Threading.Thread ct = new System.Threading.Thread(UpdateThread);
                // As a background thread it does not keep the process alive if the form is closed
                // mid-update.
                ct.IsBackground = true;
                ct.Start();

            }
        }

        /// <summary>
        /// Sends the firmware file chunk by chunk and waits for the device to acknowledge each one
        /// before sending the next. Every Invoke call blocks this thread until the UI thread has
        /// run the delegate, so progress updates and message boxes happen in step with the
        /// transfer.
        /// </summary>
        private void UpdateThread()
        {
            try
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    textBox_hint.Text = "升级中,请等待...";

                }));
                // The whole file is read into memory at once; a read failure goes straight to the
                // catch block.
                byte[] firmwareBytes = File.ReadAllBytes(firmwareFilePath);
                int chunkSize = 1024;
                int totalBytes = firmwareBytes.Length;
                int sentBytes = 0;

                this.Invoke(new MethodInvoker(() =>
                {
                    progressBar_update.Minimum = 0;
                    // The bar counts bytes, so its value can be set directly to the number of
                    // bytes sent. For an empty file the loop below never runs and the update is
                    // reported as successful at once.
                    progressBar_update.Maximum = totalBytes;
                    progressBar_update.Value = 0;
                }));
                Console.WriteLine("totalBytes={0}", totalBytes);
                for (int offset = 0; offset < totalBytes; offset += chunkSize)
                {
                    // The last chunk holds what is left. For a 2500-byte file the chunks are 1024,
                    // 1024 and 452 bytes, at offsets 0, 1024 and 2048.
                    int bytesToSend = Math.Min(chunkSize, totalBytes - offset);
                    byte[] chunkToSend = new byte[bytesToSend];
                    Array.Copy(firmwareBytes, offset, chunkToSend, 0, bytesToSend);

                    {
                        // The flag is raised before the chunk is sent, so an acknowledgement that
                        // comes back at once clears it and is not waited for again.
                        updateParaRegs.waitOtaDvcAckFlag = true;
                        // sUDP_WorkStep is set to 7 again before every chunk, and the chunk goes
                        // out as raw bytes through sUDPWorkThread on port 8899.
                        sUDP_WorkStep = 7;
                        sUDPWorkThread.sendBytesToPort8899(chunkToSend);
                        // Busy-waits until waitOtaDvcAckFlag is cleared elsewhere. A timeout or an
                        // error reply raises waitOtaDvcAckTimeOutFlag before clearing it, so the
                        // loop also runs on while that flag is set and ends the update as failed.
                        // If neither flag changes this thread spins forever with updatingFlag
                        // still true.
                        while (updateParaRegs.waitOtaDvcAckFlag == true || updateParaRegs.waitOtaDvcAckTimeOutFlag == true)
                        {
                            if (updateParaRegs.waitOtaDvcAckTimeOutFlag == true)
                            {
                                // The timeout flag is cleared here so that the next update does
                                // not find it still set and fail at its first chunk. On this path
                                // textBox_hint keeps its "updating" text, and the method returns
                                // without the success message.
                                updateParaRegs.waitOtaDvcAckTimeOutFlag = false;
                                updateParaRegs.updatingFlag = false;
                                this.Invoke(new MethodInvoker(() =>
                                {
                                    MessageBox.Show("固件失败，请重试。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    progressBar_update.Value = 0;
                                    Application.DoEvents();
                                }));
                                return;
                            }
                        }
                    }
                    Console.WriteLine("write next chunk");
                    // waitOtaDvcAckCurTime is set back to 0 only after a chunk has been
                    // acknowledged.
                    updateParaRegs.waitOtaDvcAckCurTime = 0;
                    // sentBytes grows only after an acknowledgement, so the bar shows bytes the
                    // device has accepted. After the last chunk it equals totalBytes, the bar's
                    // Maximum.
                    sentBytes += bytesToSend;
                    this.Invoke(new MethodInvoker(() =>
                    {
                        progressBar_update.Value = sentBytes;
                        Application.DoEvents();
                    }));

                }
                // MessageBox.Show is modal inside this Invoke, so updatingFlag is cleared only
                // after the user closes the success box.
                this.Invoke(new MethodInvoker(() =>
                {
                    textBox_hint.Text = "升级完成，等待10秒模块重启,请重新连接上位机,读取固件版本检查是否升级成功...";
                    MessageBox.Show("固件升级成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    updateParaRegs.updatingFlag = false;

                }));
            }
            catch (Exception ex)
            {
                // On an exception (for example, the file cannot be read) updatingFlag is cleared,
                // so the next update click starts a new try.
                updateParaRegs.updatingFlag = false;
                this.Invoke(new MethodInvoker(() =>
                {
                    MessageBox.Show("错误: " + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
            }
        }



        /// <summary>
        /// Sends the text command RESET_PARM to port 8899, but only while the UDP link is up;
        /// otherwise it shows an error.
        /// </summary>
        private void button_RstParm_Click(object sender, EventArgs e)
        {
            if ((sUDPYes == false))
            {
                MessageBox.Show("未能成功建立连接！", "ERROR:");
                return;
            }
            else
                sUDPWorkThread.sendToMsgToPort8899("RESET_PARM");
        }

        /// <summary>
        /// Reads the cloud, device and Modbus grids, checks each value, and only when every check
        /// passes asks for a file and writes the settings to it as JSON. The first failed check
        /// writes its message to textBox_result and returns, so nothing is written. The cloud grid
        /// is read by fixed row index from column 1. Rows 0 and 2 to 4 are required, and rows 6 to
        /// 10 and 12 to 16 are optional topics.
        /// </summary>
        private void button_exportJson_Click(object sender, EventArgs e)
        {
            textBox_result.Text = "";
            //cloud
            if ((dataGridView_cloudParm.Rows[0].Cells[1].Value == null))
            {
                textBox_result.Text = "请输入云服务器网址！";
                return;
            }
            // Row 0 has just been checked for null, so ToString here cannot fail on a null cell.
            sMqttCloudParaRegs.host_url = dataGridView_cloudParm.Rows[0].Cells[1].Value.ToString();

            // An empty cell gives 0 here, which still passes the 0-65535 port check below. A
            // non-numeric value gives -1, which that check refuses.
            sMqttCloudParaRegs.host_port = MyUtil.cellValue_ToInt(dataGridView_cloudParm.Rows[1].Cells[1].Value);


            if ((dataGridView_cloudParm.Rows[2].Cells[1].Value == null))
            {
                textBox_result.Text = "请输入用户登录ID！";
                return;
            }
            sMqttCloudParaRegs.client_id = dataGridView_cloudParm.Rows[2].Cells[1].Value.ToString();

            if ((dataGridView_cloudParm.Rows[3].Cells[1].Value == null))
            {
                textBox_result.Text = "请输入用户名！";
                return;
            }
            sMqttCloudParaRegs.username = dataGridView_cloudParm.Rows[3].Cells[1].Value.ToString();

            if ((dataGridView_cloudParm.Rows[4].Cells[1].Value == null))
            {
                textBox_result.Text = "请输入用户密码！";
                return;
            }
            sMqttCloudParaRegs.passwd = dataGridView_cloudParm.Rows[4].Cells[1].Value.ToString();

            // Both QoS values are always exported as 0, and rows 5 and 11 of the grid are never
            // read.
            sMqttCloudParaRegs.subscribe_qos = 0;

            // An empty optional topic cell becomes an empty string, so the length checks below and
            // the JSON never see null.
            if ((dataGridView_cloudParm.Rows[6].Cells[1].Value == null))
            {
                sMqttCloudParaRegs.subscribe_key1 = "";
            }
            else
                sMqttCloudParaRegs.subscribe_key1 = dataGridView_cloudParm.Rows[6].Cells[1].Value.ToString();

            if ((dataGridView_cloudParm.Rows[7].Cells[1].Value == null))
            {
                sMqttCloudParaRegs.subscribe_key2 = "";
            }
            else
                sMqttCloudParaRegs.subscribe_key2 = dataGridView_cloudParm.Rows[7].Cells[1].Value.ToString();

            if ((dataGridView_cloudParm.Rows[8].Cells[1].Value == null))
            {
                sMqttCloudParaRegs.subscribe_key3 = "";
            }
            else
                sMqttCloudParaRegs.subscribe_key3 = dataGridView_cloudParm.Rows[8].Cells[1].Value.ToString();

            if ((dataGridView_cloudParm.Rows[9].Cells[1].Value == null))
            {
                sMqttCloudParaRegs.subscribe_key4 = "";
            }
            else
                sMqttCloudParaRegs.subscribe_key4 = dataGridView_cloudParm.Rows[9].Cells[1].Value.ToString();

            if ((dataGridView_cloudParm.Rows[10].Cells[1].Value == null))
            {
                sMqttCloudParaRegs.subscribe_key5 = "";
            }
            else
                sMqttCloudParaRegs.subscribe_key5 = dataGridView_cloudParm.Rows[10].Cells[1].Value.ToString();

            sMqttCloudParaRegs.publish_qos = 0;

            if ((dataGridView_cloudParm.Rows[12].Cells[1].Value == null))
            {
                sMqttCloudParaRegs.publish_key1 = "";
            }
            else
                sMqttCloudParaRegs.publish_key1 = dataGridView_cloudParm.Rows[12].Cells[1].Value.ToString();

            if ((dataGridView_cloudParm.Rows[13].Cells[1].Value == null))
            {
                sMqttCloudParaRegs.publish_key2 = "";
            }
            else
                sMqttCloudParaRegs.publish_key2 = dataGridView_cloudParm.Rows[13].Cells[1].Value.ToString();

            if ((dataGridView_cloudParm.Rows[14].Cells[1].Value == null))
            {
                sMqttCloudParaRegs.publish_key3 = "";
            }
            else
                sMqttCloudParaRegs.publish_key3 = dataGridView_cloudParm.Rows[14].Cells[1].Value.ToString();

            if ((dataGridView_cloudParm.Rows[15].Cells[1].Value == null))
            {
                sMqttCloudParaRegs.publish_key4 = "";
            }
            else
                sMqttCloudParaRegs.publish_key4 = dataGridView_cloudParm.Rows[15].Cells[1].Value.ToString();

            if ((dataGridView_cloudParm.Rows[16].Cells[1].Value == null))
            {
                sMqttCloudParaRegs.publish_key5 = "";
            }
            else
                sMqttCloudParaRegs.publish_key5 = dataGridView_cloudParm.Rows[16].Cells[1].Value.ToString();


            // The length checks run only after every cell has been read. Fields already copied
            // stay in sMqttCloudParaRegs even when a check below returns early.
            if ((sMqttCloudParaRegs.host_url.Length > 100))
            {
                textBox_result.Text = "云服务器字符长度不能超过100个字符！";
                return;
            }

            if ((sMqttCloudParaRegs.host_port > 65535))
            {
                textBox_result.Text = "云服务器端口必须在0-65535之间";
                return;
            }
            else if ((sMqttCloudParaRegs.host_port < 0))
            {
                textBox_result.Text = "云服务器端口必须在0-65535之间";
                return;
            }

            if ((sMqttCloudParaRegs.client_id.Length > 100))
            {
                textBox_result.Text = "用户登录ID字符长度不能超过100个字符！";
                return;
            }
            if ((sMqttCloudParaRegs.username.Length > 100))
            {
                textBox_result.Text = "用户名字符长度不能超过100个字符！";
                return;
            }
            if ((sMqttCloudParaRegs.passwd.Length > 150))
            {
                textBox_result.Text = "用户密码字符长度不能超过150个字符！";
                return;
            }
            if ((sMqttCloudParaRegs.subscribe_key1.Length > 100))
            {
                textBox_result.Text = "订阅主题1字符长度不能超过100个字符！";
                return;
            }
            if ((sMqttCloudParaRegs.subscribe_key2.Length > 100))
            {
                textBox_result.Text = "订阅主题2字符长度不能超过100个字符！";
                return;
            }
            if ((sMqttCloudParaRegs.subscribe_key3.Length > 100))
            {
                textBox_result.Text = "订阅主题3字符长度不能超过100个字符！";
                return;
            }
            if ((sMqttCloudParaRegs.subscribe_key4.Length > 100))
            {
                textBox_result.Text = "订阅主题4字符长度不能超过100个字符！";
                return;
            }
            if ((sMqttCloudParaRegs.subscribe_key5.Length > 100))
            {
                textBox_result.Text = "订阅主题5字符长度不能超过100个字符！";
                return;
            }
            if ((sMqttCloudParaRegs.publish_key1.Length > 100))
            {
                textBox_result.Text = "发布主题1字符长度不能超过100个字符！";
                return;
            }
            if ((sMqttCloudParaRegs.publish_key2.Length > 100))
            {
                textBox_result.Text = "发布主题2字符长度不能超过100个字符！";
                return;
            }
            if ((sMqttCloudParaRegs.publish_key3.Length > 100))
            {
                textBox_result.Text = "发布主题3字符长度不能超过100个字符！";
                return;
            }
            if ((sMqttCloudParaRegs.publish_key4.Length > 100))
            {
                textBox_result.Text = "发布主题4字符长度不能超过100个字符！";
                return;
            }
            if ((sMqttCloudParaRegs.publish_key5.Length > 100))
            {
                textBox_result.Text = "发布主题5字符长度不能超过100个字符！";
                return;
            }
            var cloudParma = new
            {
                host_url = sMqttCloudParaRegs.host_url,
                host_port = sMqttCloudParaRegs.host_port,
                client_id = sMqttCloudParaRegs.client_id,
                username = sMqttCloudParaRegs.username,
                passwd = sMqttCloudParaRegs.passwd,
                subscribe_qos = sMqttCloudParaRegs.subscribe_qos,
                subscribe_key1 = sMqttCloudParaRegs.subscribe_key1,
                subscribe_key2 = sMqttCloudParaRegs.subscribe_key2,
                subscribe_key3 = sMqttCloudParaRegs.subscribe_key3,
                subscribe_key4 = sMqttCloudParaRegs.subscribe_key4,
                subscribe_key5 = sMqttCloudParaRegs.subscribe_key5,
                publish_qos = sMqttCloudParaRegs.publish_qos,
                publish_key1 = sMqttCloudParaRegs.publish_key1,
                publish_key2 = sMqttCloudParaRegs.publish_key2,
                publish_key3 = sMqttCloudParaRegs.publish_key3,
                publish_key4 = sMqttCloudParaRegs.publish_key4,
                publish_key5 = sMqttCloudParaRegs.publish_key5,
            };


            // Produces a key and object without surrounding braces; the outer braces are added
            // when the three parts are joined before writing.
            string cloudParameter = "\"CLOUD_SETTING\":" + JsonConvert.SerializeObject(cloudParma);

            //Device

            _sMqttDeviceParaRegs.wait_rsp_time = MyUtil.cellValue_ToInt(dataGridView_deviceParm.Rows[0].Cells[1].Value);
            _sMqttDeviceParaRegs.poll_delay_time = MyUtil.cellValue_ToInt(dataGridView_deviceParm.Rows[1].Cells[1].Value);
            _sMqttDeviceParaRegs.heart_intv = MyUtil.cellValue_ToInt(dataGridView_deviceParm.Rows[2].Cells[1].Value);
            _sMqttDeviceParaRegs.upload_intv = MyUtil.cellValue_ToInt(dataGridView_deviceParm.Rows[3].Cells[1].Value);

            // Device ranges are: wait time 50 to 60000 ms, poll delay 10 to 2500 ms, heartbeat 30
            // to 9999 s, upload interval 1 to 9999 s. An empty cell read as 0, or a non-numeric
            // one read as -1, fails every one of these lower bounds.
            if ((_sMqttDeviceParaRegs.wait_rsp_time > 60000))
            {
                textBox_result.Text = "响应等待时间必须在50-60000(ms)之间";
                return;
            }
            else if ((_sMqttDeviceParaRegs.wait_rsp_time < 50))
            {
                textBox_result.Text = "响应等待时间必须在50-60000(ms)之间";
                return;
            }
            if ((_sMqttDeviceParaRegs.poll_delay_time > 2500))
            {
                textBox_result.Text = "轮询延时时间必须在10-2500(ms)之间";
                return;
            }
            else if ((_sMqttDeviceParaRegs.poll_delay_time < 10))
            {
                textBox_result.Text = "轮询延时时间必须在10-2500(ms)之间";
                return;
            }
            if ((_sMqttDeviceParaRegs.heart_intv > 9999))
            {
                textBox_result.Text = "心跳间隔时间必须在30-9999(秒)之间";
                return;
            }
            else if ((_sMqttDeviceParaRegs.heart_intv < 30))
            {
                textBox_result.Text = "心跳间隔时间必须在30-9999(秒)之间";
                return;
            }

            if ((_sMqttDeviceParaRegs.upload_intv > 9999))
            {
                textBox_result.Text = "上传间隔时间必须在1-9999(秒)之间";
                return;
            }
            else if ((_sMqttDeviceParaRegs.upload_intv < 1))
            {
                textBox_result.Text = "上传间隔时间必须在1-9999(秒)之间";
                return;
            }
            
            var deviceParma = new
            {
                wait_rsp_time = _sMqttDeviceParaRegs.wait_rsp_time,
                poll_delay_time = _sMqttDeviceParaRegs.poll_delay_time,
                heart_intv = _sMqttDeviceParaRegs.heart_intv,
                upload_intv = _sMqttDeviceParaRegs.upload_intv,
            };
            string deviceParameter = "\"DEVICE_SETTING\":" + JsonConvert.SerializeObject(deviceParma);
            //modbus
            string _mqttModbus_topic = null;
            string topic = null;
            // The array is left open here; its closing bracket is added when the parts are joined
            // before writing.
            string modbusParameter = "\"MODBUS_SETTING\":[";
            // Only the first mbParmCurRowNum grid rows are exported. With zero rows the array
            // stays empty and the file gets "MODBUS_SETTING":[].
            for (int i = 0; i < mbParmCurRowNum; i++)
            {
                int j = 0;
                if ((dataGridView_modbusParm.Rows[i].Cells[4].Value == null))
                {
                    textBox_result.Text = " 第" + (i + 1).ToString() + "行没有选择功能码！";
                    return;
                }
                else topic = dataGridView_modbusParm.Rows[i].Cells[4].Value.ToString();

                // The function code is the position of the chosen text in funcList plus one, so
                // the third entry gives code 3.
                for (j = 0; j < C_FUNC_NUM; j++)
                {
                    if (funcList[j].Equals(topic))
                    {
                        _sMqttModbusParaRegs[i].function_code = (j+1);
                        break;
                    }
                }
                if (_sMqttModbusParaRegs[i].function_code > 6)
                {
                    textBox_result.Text = " 第" + (i + 1).ToString() + "行选择功能码的功能码错误！";
                    return;
                }

                if ((dataGridView_modbusParm.Rows[i].Cells[1].Value == null))
                {
                    textBox_result.Text = " 第" + (i + 1).ToString() + "行没有选择主题！";
                    return;
                }
                else _mqttModbus_topic = dataGridView_modbusParm.Rows[i].Cells[1].Value.ToString();


                // The chosen topic text is looked up in topicList, and the key stored is the entry
                // at the same position in topicJsonKey.
                for (j = 0; j < C_TOPIC_NUM; j++)
                {
                    if (topicList[j].Equals(_mqttModbus_topic))
                    {
                        _sMqttModbusParaRegs[i].topic = topicJsonKey[j];
                        break;
                    }
                }
                // j reaches C_TOPIC_NUM only when the loop ran to its end without a match.
                if (j == C_TOPIC_NUM)
                {
                    textBox_result.Text = " 第" + (i + 1).ToString() + "行没有选择主题！";
                    return;
                }

                // The topic position j must match the function code. Codes 1 to 4 need a topic at
                // position 0 to 4, and codes 5 and 6 need a topic beyond position 4. For example,
                // code 3 with topic position 2 passes, while code 5 with position 2 is refused.
                if (_sMqttModbusParaRegs[i].function_code <= 4)
                {
                    if (j > 4)
                    {
                        textBox_result.Text = " 第" + (i + 1).ToString() + "行订阅主题不能与1-4功能码搭配！";
                        return;
                    }
                }
                else
                {
                    if(j <= 4)
                    {
                        textBox_result.Text = " 第" + (i + 1).ToString() + "行发布主题不能与5、6功能码搭配！";
                        return;
                    }
                }
                if ((dataGridView_modbusParm.Rows[i].Cells[2].Value == null))
                {
                    textBox_result.Text = " 第" + (i + 1).ToString() + "行没有填写功能标识！";
                    return;
                }
                // Cell 2 was just checked for null, so ToString is reached only for a filled cell.
                _sMqttModbusParaRegs[i].function_tag = dataGridView_modbusParm.Rows[i].Cells[2].Value.ToString();
                if ((_sMqttModbusParaRegs[i].function_tag.Length > 100))
                {
                    textBox_result.Text = " 第" + (i + 1).ToString() + "功能标识的字符长度不能超过100个字符！";
                    return;
                }

                // The station number must be 1 to 255, so an empty cell, read as 0, is refused.
                _sMqttModbusParaRegs[i].slave_addr = MyUtil.cellValue_ToInt(dataGridView_modbusParm.Rows[i].Cells[3].Value);
                if ((_sMqttModbusParaRegs[i].slave_addr < 1) || (_sMqttModbusParaRegs[i].slave_addr > 255))
                {
                    textBox_result.Text = " 第" + (i + 1).ToString() + "站号需在1-255范围内！";
                    return;
                }

                // The register address must be 0 to 65535; an empty cell reads as 0 and passes.
                _sMqttModbusParaRegs[i].register_addr = MyUtil.cellValue_ToInt(dataGridView_modbusParm.Rows[i].Cells[5].Value);
                if ((_sMqttModbusParaRegs[i].register_addr < 0) || (_sMqttModbusParaRegs[i].register_addr > 65535))
                {
                    textBox_result.Text = " 第" + (i + 1).ToString() + "寄存器地址需在0-65535范围内！";
                    return;
                }
               

                var jsonData = new
                {
                    topic = _sMqttModbusParaRegs[i].topic,
                    function_tag = _sMqttModbusParaRegs[i].function_tag,
                    slave_addr = _sMqttModbusParaRegs[i].slave_addr,
                    function_code = _sMqttModbusParaRegs[i].function_code,
                    register_addr = _sMqttModbusParaRegs[i].register_addr
                };
                // A comma follows every object except the last. With three rows the array text
                // becomes [{...},{...},{...} before the closing bracket is added.
                if (i == (mbParmCurRowNum - 1))
                    modbusParameter += JsonConvert.SerializeObject(jsonData);
                else
                    modbusParameter = modbusParameter + JsonConvert.SerializeObject(jsonData) + ",";
            }

            // The save dialog opens only after every grid value has passed its checks. Cancelling
            // the dialog writes nothing and changes no text.
            try
            {
                // 创建并配置SaveFileDialog
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "JSON文件|*.json";
                saveFileDialog.Title = "保存JSON文件";

                // 显示SaveFileDialog
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // 读取选择的文件路径
                    mqttParmFilePath = saveFileDialog.FileName;
                    // The file ends up as one object:
                    // {"CLOUD_SETTING":{...},"DEVICE_SETTING":{...},"MODBUS_SETTING":[...]}.
                    string mqttParameter = "{" + cloudParameter + "," + deviceParameter + "," + modbusParameter + "]}";
                    // 写入Json数据到文件
                    File.WriteAllText(mqttParmFilePath, mqttParameter);
                    textBox_result.Text = " 参数导出成功...";
                    MessageBox.Show("参数已成功导出到 " + mqttParmFilePath);
                 }
            }
            catch (Exception ex)
            {
                MessageBox.Show("参数导出数据时发生错误: " + ex.Message);
            }
            // mqttParmFilePath is set to null after success, cancel or a write error alike, so it
            // never holds a path outside this handler.
            mqttParmFilePath = null;
        }
        /// <summary>
        /// Parses a JSON file in the layout written by export, loads its values into the cloud,
        /// device and Modbus register structures, and refreshes the grids from them. Values are not
        /// range-checked here. On any exception the Modbus grid is emptied and the handler returns.
        /// </summary>
        private void button_importJson_Click(object sender, EventArgs e)
        {
            textBox_result.Text = "";
            JObject jsonObject = null;
            try
            {
                // 创建并配置OpenFileDialog
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "JSON文件|*.json";
                openFileDialog.Title = "选择JSON文件";

                // 显示OpenFileDialog
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // 读取选择的文件路径
                    mqttParmFilePath = openFileDialog.FileName;

                    // 读取JSON内容
                    string jsonText = File.ReadAllText(mqttParmFilePath);

                    // 在这里处理JSON数据
                    jsonObject = JObject.Parse(jsonText);
                    //Cloud
                    var cloudSetting = (JObject)jsonObject["CLOUD_SETTING"];
                    // A string cast of a key that is missing gives null. A missing or non-numeric
                    // integer key makes the cast throw, which ends the import in the catch block.
                    sMqttCloudParaRegs.host_url = (string)cloudSetting["host_url"];
                    sMqttCloudParaRegs.host_port = (int)cloudSetting["host_port"];
                    sMqttCloudParaRegs.client_id = (string)cloudSetting["client_id"];
                    sMqttCloudParaRegs.username = (string)cloudSetting["username"];
                    sMqttCloudParaRegs.passwd = (string)cloudSetting["passwd"];
                    sMqttCloudParaRegs.subscribe_qos = (int)cloudSetting["subscribe_qos"];
                    sMqttCloudParaRegs.subscribe_key1 = (string)cloudSetting["subscribe_key1"];
                    sMqttCloudParaRegs.subscribe_key2 = (string)cloudSetting["subscribe_key2"];
                    sMqttCloudParaRegs.subscribe_key3 = (string)cloudSetting["subscribe_key3"];
                    sMqttCloudParaRegs.subscribe_key4 = (string)cloudSetting["subscribe_key4"];
                    sMqttCloudParaRegs.subscribe_key5 = (string)cloudSetting["subscribe_key5"];
                    sMqttCloudParaRegs.publish_qos = (int)cloudSetting["publish_qos"];
                    sMqttCloudParaRegs.publish_key1 = (string)cloudSetting["publish_key1"];
                    sMqttCloudParaRegs.publish_key2 = (string)cloudSetting["publish_key2"];
                    sMqttCloudParaRegs.publish_key3 = (string)cloudSetting["publish_key3"];
                    sMqttCloudParaRegs.publish_key4 = (string)cloudSetting["publish_key4"];
                    sMqttCloudParaRegs.publish_key5 = (string)cloudSetting["publish_key5"];
                    // The cloud grid is refreshed before the device and Modbus parts are parsed. A
                    // failure further on therefore leaves the cloud (and possibly the device)
                    // values from the file on screen, while the catch clears only the Modbus grid.
                    setMqttCloudUI();
                    //Device
                    var deviceSetting = (JObject)jsonObject["DEVICE_SETTING"];
                    _sMqttDeviceParaRegs.wait_rsp_time = (int)deviceSetting["wait_rsp_time"];
                    _sMqttDeviceParaRegs.poll_delay_time = (int)deviceSetting["poll_delay_time"];
                    _sMqttDeviceParaRegs.heart_intv = (int)deviceSetting["heart_intv"];
                    _sMqttDeviceParaRegs.upload_intv = (int)deviceSetting["upload_intv"];
                    setMqttDeviceUI();
                    //Modbus
                    var modbusArray = (JArray)jsonObject["MODBUS_SETTING"];
                    // The grid and row count are reset first, so imported rows replace the
                    // existing ones rather than being added to them.
                    dataGridView_modbusParm.Rows.Clear();
                    mbParmCurRowNum = 0;
                    for (int i = 0; i < modbusArray.Count; i++)
                    {
                        var modbusRow = (JObject)modbusArray[i];
                        // Each row is stored at index mbParmCurRowNum, not at i, and this loop
                        // never advances that count itself.
                        _sMqttModbusParaRegs[mbParmCurRowNum].function_tag = (string)modbusRow["function_tag"];
                        _sMqttModbusParaRegs[mbParmCurRowNum].slave_addr = (int)modbusRow["slave_addr"];
                        _sMqttModbusParaRegs[mbParmCurRowNum].function_code = (int)modbusRow["function_code"];
                        _sMqttModbusParaRegs[mbParmCurRowNum].register_addr = (int)modbusRow["register_addr"];
                        _sMqttModbusParaRegs[mbParmCurRowNum].topic = (string)modbusRow["topic"];

                        setMqttModbusUI(true);
                    }
                    textBox_result.Text = " 参数导入成功...";
                    MessageBox.Show(mqttParmFilePath + "参数已成功导入 ");
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("导入参数时发生错误: " + ex.Message);
                // Any error leaves an empty Modbus grid with its row count at zero, even if some
                // rows had already been added.
                dataGridView_modbusParm.Rows.Clear();
                mbParmCurRowNum = 0;
                mqttParmFilePath = null;
                return;
            }
            mqttParmFilePath = null;
        }
        private void comboBox_MODE_SelectedIndexChanged(object sender, EventArgs e)
        {
            // In every mode other than DTU this hides the serial-number controls and widens the
            // combo box; choosing DTU shows them again.
            if ((comboBox_MODE.SelectedIndex != (int)devMode.DTU))
            {
                // The DTU branch does not set the size back, so the combo box keeps this width
                // after switching to DTU.
                comboBox_MODE.Size = new System.Drawing.Size(263, 20);
                textBox_dtuId.Visible = false;
                textBox_staOuttime.Visible = false;
                label12.Visible = false;
                label13.Visible = false;
                button_cpId.Visible = false;
            }
            else
            {
                textBox_dtuId.Visible = true;
                textBox_staOuttime.Visible = true;
                label12.Visible = true;
                label13.Visible = true;
                button_cpId.Visible = true;
            }
        }
        /// <summary>
        /// Copies the DTU serial number from textBox_dtuId to the clipboard, but only while the UDP
        /// link is up.
        /// </summary>
        private void button_cpId_Click(object sender, EventArgs e)
        {
            if ((sUDPYes == false))
            {
                MessageBox.Show("未能成功建立连接！", "ERROR:");
                return;
            }
            // Clipboard.SetText throws on a null or empty string, so an empty box is turned into a
            // warning instead.
            if (string.IsNullOrEmpty(textBox_dtuId.Text))
            {
                MessageBox.Show("无序列号可复制！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Clipboard.SetText(textBox_dtuId.Text);
            MessageBox.Show("DTU模式的序列号已成功复制到剪贴板！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        /// <summary>
        /// Disposes the form's components container when the form is disposed through Dispose()
        /// rather than from a finalizer, then lets the base Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
