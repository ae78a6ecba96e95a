/*
 * This code links a serial port to a TCP cloud connection and configures a WiFi module by sending
 * text commands over UDP. The TCP callback keeps the link flag sTCPYes up to date and writes
 * downlink pass-through payloads to the open serial port. The serial callback wraps incoming bytes
 * as uplink pass-through packets. The configuration buttons send commands through sUDPWorkThread
 * to port 8899 and set sUDP_WorkStep. A timer task reads sUDP_WorkStep, counts ticks for the
 * pending request and raises timeoutFlag when a reply is late. The Modbus write sends one grid row
 * at a time and spins until waitWtMbParmRetFlag drops or timeoutFlag is set, so it depends on that
 * timer running on another thread.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using myCommonLib;
using Newtonsoft.Json;

namespace WIFI_M01_Tool
{
    public partial class MainForm : Form
    {    private void TCPClientA_MsgReceive(int cmd, string msg, byte[] bMsg)
        {   ushort msgID;
            byte[] retArr;
            // The cmd codes set the link state: 100 and 10 mark the link up, and 100 also carries
            // a frame. Codes 200 to 203 mark it down, and 300 asks for a heartbeat to be sent. Any
            // other code leaves sTCPYes unchanged, but the indicator after the switch is still
            // refreshed.
            switch(cmd)
            {   case 100:
                    sTCPYes = true;
                    System.Console.WriteLine("AIOT连接通知：     " + msg);
                    // Decodes the frame once to get the message ID. The pass-through case decodes
                    // again before it reads msgDataBuffer.
                    msgID = sCALLABEX_IOT_Pro.decodeCALLABEX_IOT_Packaget(bMsg);
                    // Heartbeat replies need no action, and message IDs that match no case are
                    // dropped without a message.
                    switch(msgID)
                    {   case CALLABEX_IOT_Pro.CON_DOWNCMD_HEART:
                            break; 
                        case CALLABEX_IOT_Pro.CON_DOWNCMD_TC:
                            sCALLABEX_IOT_Pro.decodeCALLABEX_IOT_Packaget(bMsg);
                            displayForm('T', "TCP:  " + MyUtil.byteArray_HexStr(sCALLABEX_IOT_Pro.msgDataBuffer,sCALLABEX_IOT_Pro.msgDataBuffer.Length) + "\r\n");
                            // The payload is always shown on the form. It reaches the serial port
                            // only if a port object exists and reports open, and otherwise it is
                            // dropped.
                            if (mMyComLibAPI != null && mMyComLibAPI.myComLibAPI_ChkComState() == true)
                            {   mMyComLibAPI.myComLibAPI_ComSendByte(sCALLABEX_IOT_Pro.msgDataBuffer, sCALLABEX_IOT_Pro.msgDataBuffer.Length);
                            }
                            break;
                    }
                    break;
                case 10:
                    sTCPYes = true;
                    System.Console.WriteLine("AIOT连接通知：     " + msg);
                    break;
                case 200:
                    sTCPYes = false;
                    System.Console.WriteLine("AIOT连接通知：     " + msg);
                    break;
                case 201:
                    sTCPYes = false;
                    System.Console.WriteLine("AIOT连接通知：     " + msg);
                    break;
                case 202:
                    sTCPYes = false;
                    System.Console.WriteLine("AIOT连接通知：     " + msg);
                    break;
                case 203:
                    sTCPYes = false;
                    System.Console.WriteLine("AIOT连接通知：     " + msg);
                    break;
                case 300:
                    // The heartbeat is built on every 300 notification but sent only while the
                    // link flag is up. If the packet builder returns null, nothing is sent.
                    retArr = sCALLABEX_IOT_Pro.makeCALLABEX_IOT_Packaget(CALLABEX_IOT_Pro.CON_UPCMD_HEART);
                    if (retArr != null && sTCPYes == true)
                    {   sTCPWorkThread.SendMsg(retArr, retArr.Length);
                    }
                    break;
            }
            
            // The indicator is refreshed on every callback, heartbeat ticks included, so it always
            // shows the latest value of sTCPYes.
            if(sTCPYes == true)
                displayForm('0', "Y");
            else
                displayForm('0', "N");
        }
        /// <summary>
        /// The button toggles the port. An open port is closed and its object discarded, and a
        /// closed port is opened with parameters taken from mComDeviceEnty.
        /// </summary>
        private void openUartBtn_Click(object sender, EventArgs e)
        {   bool retstate = false;
            // The serial parameters are refreshed from the form before they are applied to the
            // port object below, on both the open and the close path.
            updateComPara("ETH_S:");
            if(mMyComLibAPI == null)
                mMyComLibAPI = new myComLibAPI(mComDeviceEnty);
            // The receive end-of-frame threshold comes from the baud-rate box text.
            // Convert.ToInt32 throws if that text is not a whole number.
            mMyComLibAPI.setComRxEndTimeThr(Convert.ToInt32(setUartBaudCb.Text));
            mMyComLibAPI.setComParament(mComDeviceEnty);
            if (mMyComLibAPI.myComLibAPI_ChkComState() == true)
            {   
                mMyComLibAPI.myComLibAPI_CloseCom();
                openUartBtn.BackColor = Color.Blue;
                openUartBtn.Text = "打开串口";
                // Dropping the object means the next click builds a fresh myComLibAPI, so the
                // handler added on open is never attached twice to one object.
                mMyComLibAPI = null;
            }
            else
            {   retstate = mMyComLibAPI.myComLibAPI_OpenCom();
                if (retstate == true)
                {   openUartBtn.BackColor = Color.Red;
                    openUartBtn.Text = "关闭串口";
                    // The receive handler is attached only after a successful open. A failed open
                    // keeps the object for the next click without subscribing.
                    mMyComLibAPI.ComRxMsg_EventCallback += new myComLibAPI.ComRxMsg_EventHandler(UserComOneRx_Callback);  
                }
            }
        }

        /// <summary>
        /// Serial receive handler: it turns each chunk of serial bytes into one uplink pass-through
        /// packet on the TCP link.
        /// </summary>
        private void UserComOneRx_Callback(string type, byte[] msg)
        {   if (msg == null) return;
            if (msg.Length < 1) return;
            // Serial data is wrapped as a pass-through packet and sent only while the cloud link
            // is up; otherwise it is discarded.
            if(sTCPYes == true)
            {   sCALLABEX_IOT_Pro.setMsgBuffer(msg, (ushort)msg.Length);
                byte[] retArr = sCALLABEX_IOT_Pro.makeCALLABEX_IOT_Packaget(CALLABEX_IOT_Pro.CON_UPCMD_TC);
                if (retArr != null)
                {   sTCPWorkThread.SendMsg(retArr, retArr.Length);
                    // The hex shown is the whole wrapped packet, not only the raw serial bytes.
                    displayForm('T', "COM:  " + MyUtil.byteArray_HexStr(retArr, retArr.Length) + "\r\n");
                }
            }
        }

        private void button_ClrRxBuf_Click(object sender, EventArgs e)
        {
            TextBox_AIOTUartRx.Text = "";
        }

        /// <summary>
        /// The text is encoded with the system default code page, so the bytes sent depend on the
        /// machine's locale for any non-ASCII characters.
        /// </summary>
        private void uartSendMsgBtn_Click(object sender, EventArgs e)
        {   byte[] retArr = System.Text.Encoding.Default.GetBytes(TextBox_userTxMsg.Text);
            if (sTCPYes == true)
            {    if (retArr.Length > 0)
                    sCALLABEX_IOT_Pro.setMsgBuffer(retArr, (ushort)retArr.Length);
                retArr = sCALLABEX_IOT_Pro.makeCALLABEX_IOT_Packaget(CALLABEX_IOT_Pro.CON_UPCMD_TC);
                if (retArr != null)
                {   sTCPWorkThread.SendMsg(retArr, retArr.Length);
                }
                // The user text is echoed to the receive box only when the link is up, the same
                // condition as sending.
                TextBox_AIOTUartRx.Text += "USER: " + TextBox_userTxMsg.Text +"\r\n";
            }
        }


        /// <summary>
        /// The about window is modeless, so the main form stays usable while it is open.
        /// </summary>
        private void ToolStripSubMenuItem_about_Click(object sender, EventArgs e)
        {   Form aboutFrm = new aboutForm();
            aboutFrm.Show();
            aboutFrm.ShowInTaskbar = false;
        }

        /// <summary>
        /// The timer is created once and then reused. System.Timers.Timer raises Elapsed on a
        /// thread-pool thread, so ComOne_TimerTask runs apart from the UI thread that may be
        /// spinning in the Modbus write loop.
        /// </summary>
        private void startTimer()
        {
            if (vTimerOne == null) vTimerOne = new System.Timers.Timer(C_TIMER_THREAD);
            vTimerOne.Elapsed += ComOne_TimerTask;  //每100ms执行一次事件；
            vTimerOne.AutoReset = true;             //设置是执行一次（false）还是一直执行(true)；
            vTimerOne.Enabled = true;               //是否执行System.Timers.Timer.Elapsed事件；
        }

        /// <summary>定时监测连接状态及通讯超时</summary>
        private void ComOne_TimerTask(Object source, System.Timers.ElapsedEventArgs e)
        {
            // sUDP_WorkStep values: 0 waits for the connection, and 1 to 6 wait for replies (1
            // cloud read, 2 cloud write, 3 Modbus read, 4 Modbus row write, 5 device read, 6
            // device write). 7 waits for an OTA acknowledgement, and 200 is the idle step that
            // every timeout leads to.
            switch (sUDP_WorkStep)
            {
                case 0:
                    // In step 0 the count advances only while sUDP_BusyFlag is set. On the 51st
                    // counted tick the attempt ends: the UDP link is marked down, the broadcast
                    // thread is closed and the form is told through code 'B'.
                    if (sUDP_BusyFlag == true)
                    {
                        sUDPConnectWaitTime++;
                        if (sUDPConnectWaitTime > 50)
                        {
                            sUDPConnectWaitTime = 0;
                            sUDP_BusyFlag = false;
                            sUDP_WorkStep = 200;
                            sUDPYes = false;
                            if (sUDPWorkThread != null)
                                sUDPWorkThread.closeUDP_BroadcastThread();
                            displayForm('B', "");
                        }

                    }
                    break;
                // Steps 1 to 6 time out on the 31st tick after the counter was last reset, which
                // is about 3.1 s if the interval is 100 ms. The only difference between them is
                // the code passed to displayForm.
                case 1:
                    sUDPConnectWaitTime++;
                    if (sUDPConnectWaitTime > 30)
                    {
                        sUDPConnectWaitTime = 0;
                        sUDP_WorkStep = 200;
                        // Setting timeoutFlag is what releases the wait loop in the Modbus write
                        // handler. Setting WtMbParmEndFlag back to 'A' clears the last-row marker.
                        timeoutFlag = true;
                        sUDPWorkThread.WtMbParmEndFlag = 'A';
                        displayForm('1', "");
                    }
                    break;
                case 2:
                    sUDPConnectWaitTime++;
                    if (sUDPConnectWaitTime > 30)
                    {
                        sUDPConnectWaitTime = 0;
                        sUDP_WorkStep = 200;
                        timeoutFlag = true;
                        sUDPWorkThread.WtMbParmEndFlag = 'A';
                        displayForm('2', "");
                    }
                    break;
                case 3:
                    sUDPConnectWaitTime++;
                    if (sUDPConnectWaitTime > 30)
                    {
                        sUDPConnectWaitTime = 0;
                        sUDP_WorkStep = 200;
                        timeoutFlag = true;
                        sUDPWorkThread.WtMbParmEndFlag = 'A';
                        displayForm('3', "");
                    }
                    break;
                case 4:
                    sUDPConnectWaitTime++;
                    if (sUDPConnectWaitTime > 30)
                    {
                        sUDPConnectWaitTime = 0;
                        sUDP_WorkStep = 200;
                        timeoutFlag = true;
                        sUDPWorkThread.WtMbParmEndFlag = 'A';
                        displayForm('4', "");
                    }
                    break;
                case 5:
                    sUDPConnectWaitTime++;
                    if (sUDPConnectWaitTime > 30)
                    {
                        sUDPConnectWaitTime = 0;
                        sUDP_WorkStep = 200;
                        timeoutFlag = true;
                        sUDPWorkThread.WtMbParmEndFlag = 'A';
                        displayForm('5', "");
                    }
                    break;
                case 6:
                    sUDPConnectWaitTime++;
                    if (sUDPConnectWaitTime > 30)
                    {
                        sUDPConnectWaitTime = 0;
                        sUDP_WorkStep = 200;
                        timeoutFlag = true;
                        sUDPWorkThread.WtMbParmEndFlag = 'A';
                        displayForm('6', "");
                    }
                    break;
                // Step 7 counts only while an OTA acknowledgement is awaited and fires when the
                // count reaches the maximum (>=), so a maximum of 20 fires on the 20th tick. It
                // reports through updateParaRegs and does not touch timeoutFlag.
                case 7:
                    if (updateParaRegs.waitOtaDvcAckFlag == true)
                    {
                        updateParaRegs.waitOtaDvcAckCurTime++;
                        if (updateParaRegs.waitOtaDvcAckCurTime >= updateParaRegs.waitOtaDvcAckMaxTime)
                        {
                            updateParaRegs.waitOtaDvcAckCurTime = 0;
                            updateParaRegs.waitOtaDvcAckTimeOutFlag = true;
                            updateParaRegs.waitOtaDvcAckFlag = false;
                            sUDP_WorkStep = 200;
                            sUDPWorkThread.WtMbParmEndFlag = 'A';
                        }
                    }
                    break;
 
                // Step 200 and any other value fall here, so nothing is counted until a handler
                // sets a new step.
                default:
                    break;
            }
        }
        /// <summary>
        /// The chained assignment hides every other panel and configuration button before the MQTT
        /// panel is shown.
        /// </summary>
        private void mqtt_ToolStripMenuItem_Mqtt_Click(object sender, EventArgs e)
        {   panel_commParm.Visible = panel_AIOT.Visible = button_RdCommPara.Visible = button_RSWIFI.Visible = button_RstParm.Visible = panel_update.Visible =false;
            panel_mqtt.Visible = true;
        }

        /// <summary>
        /// Same panel switch as the MQTT menu, but it shows the firmware update panel and clears
        /// its hint text.
        /// </summary>
        private void toolStripMenuItem_Updata_Click(object sender, EventArgs e)
        {
            panel_commParm.Visible = panel_AIOT.Visible = button_RdCommPara.Visible = button_RSWIFI.Visible = button_RstParm.Visible = panel_mqtt.Visible = false;
            panel_update.Visible = true;
            textBox_hint.Text = "";
        }


        /// <summary>
        /// The checks run in order (UDP link, SSID, password) and only the first failure is
        /// reported. Nothing is sent unless all three pass.
        /// </summary>
        private void button_WIFISET_Click(object sender, EventArgs e)
        {
            if (sUDPYes == false)
            {
                MessageBox.Show("未能成功建立连接！", "ERROR:");
            }else if (!myCALLABEXCfgAPI.checkStr_IsUser(textBox_WIFINAME.Text))
            {
                MessageBox.Show("热点名称错误！", "ERROR:");
            }else if (!myCALLABEXCfgAPI.checkStr_IsUser(textBox_WIFIPASS.Text))
            {
                MessageBox.Show("热点密码错误！", "ERROR:");
            }
            else
            {
                // The new SSID and password are stored locally before sending, whether or not the
                // module accepts them.
                sDeviceParaRegs.wifiName = textBox_WIFINAME.Text;
                sDeviceParaRegs.wifiPass = textBox_WIFIPASS.Text;
                var data = new
                {
                    wifi_ssid = sDeviceParaRegs.wifiName,
                    wifi_pwd = sDeviceParaRegs.wifiPass,
                };
                // Frame layout is command name + JSON + END. For example, SSID ab and password cd
                // give WRITE_WIFI_SETTING{"wifi_ssid":"ab","wifi_pwd":"cd"}END. No work step is
                // set here, so the timer does not watch this request.
                string jsonStr = "WRITE_WIFI_SETTING" + Newtonsoft.Json.JsonConvert.SerializeObject(data) + "END";
                sUDPWorkThread.sendToMsgToPort8899(jsonStr);
            }
        }

        private void button_RSWIFI_Click(object sender, EventArgs e)
        {
            if (sUDPYes == false)
            {   MessageBox.Show("未能成功建立连接！", "ERROR:");
            }
            else
            {   textBox_dtuId.Text = "";
                // The module ID box is cleared here because the restart makes the shown ID out of
                // date until it is read again.
                sUDPWorkThread.sendToMsgToPort8899("RESTART_MODULE");
            }

        }
        private void button_RdWifiPara_Click(object sender, EventArgs e)
        {   if (sUDPYes == false)
            {   MessageBox.Show("未能成功建立连接！", "ERROR:");
            }
            else
                sUDPWorkThread.sendToMsgToPort8899("READ_WIFI_SETTING");
        }

        private void button_getPcIP_Click(object sender, EventArgs e)
        {
            getAll_IP();
        }
        /// <summary>
        /// The checked radio button picks which settings group is read. Modbus is the fallback
        /// whenever neither the cloud nor the device option is checked.
        /// </summary>
        private void button_RdMqttPara_Click(object sender, EventArgs e)
        {   if (sUDPYes == false)
            {
                MessageBox.Show("未能成功建立连接！", "ERROR:");
            }else
            {   if(radioButton_cloudParm.Checked == true)
                {
                    sUDPWorkThread.sendToMsgToPort8899("READ_CLOUD_SETTING");
                    // The step number tells the timer which request is pending, and therefore
                    // which display code it reports on timeout.
                    sUDP_WorkStep = 1;
                }
                else if (radioButton_deviceParm.Checked == true)
                {
                    sUDPWorkThread.sendToMsgToPort8899("READ_DEVICE_SETTING");
                    sUDP_WorkStep = 5;
                }
                else
                {   sUDPWorkThread.sendToMsgToPort8899("READ_MODBUS_SETTING");
                    sUDP_WorkStep = 3;
                }
                textBox_result.Text = " 参数读取中...";
                // Clear any earlier timeout and wait count so neither ends the new request early.
                timeoutFlag = false;
                sUDPConnectWaitTime = 0;
               
            }
        }

        /// <summary>
        /// The write handler reads the visible grid for the selected group, checks every value, and
        /// sends the result as a command + JSON + END frame. In the Modbus case it sends one frame
        /// per row.
        /// </summary>
        private void button_WtMqttPara_Click(object sender, EventArgs e)
        {
            if (sUDPYes == false)
            {
                MessageBox.Show("未能成功建立连接！", "ERROR:");
            }
            else
            {   timeoutFlag = false;
                sUDPConnectWaitTime = 0;
                textBox_result.Text = "";
                // Cloud grid rows have fixed meanings by index. Rows 0 to 4 are required, and the
                // optional topic rows 6 to 10 and 12 to 16 become empty strings when blank.
                if (radioButton_cloudParm.Checked == true)
                {
                    if(dataGridView_cloudParm.Rows[0].Cells[1].Value == null)
                    {
                        textBox_result.Text = "请输入云服务器网址！";
                        return;
                    }else sMqttCloudParaRegs.host_url = dataGridView_cloudParm.Rows[0].Cells[1].Value.ToString();

                    // An empty (null) cell becomes 0, so an empty port passes the 0-65535 check as
                    // port 0. Text that is no number becomes -1 and is refused.
                    sMqttCloudParaRegs.host_port = MyUtil.cellValue_ToInt(dataGridView_cloudParm.Rows[1].Cells[1].Value);

                    if (dataGridView_cloudParm.Rows[2].Cells[1].Value == null)
                    {
                        textBox_result.Text = "请输入用户登录ID！";
                        return;
                    }else sMqttCloudParaRegs.client_id = dataGridView_cloudParm.Rows[2].Cells[1].Value.ToString();


                    if (dataGridView_cloudParm.Rows[3].Cells[1].Value == null)
                    {
                        textBox_result.Text = "请输入用户名！";
                        return;
                    }
                    else sMqttCloudParaRegs.username = dataGridView_cloudParm.Rows[3].Cells[1].Value.ToString();

                    if (dataGridView_cloudParm.Rows[4].Cells[1].Value == null)
                    {
                        textBox_result.Text = "请输入用户密码！";
                        return;
                    }else sMqttCloudParaRegs.passwd = dataGridView_cloudParm.Rows[4].Cells[1].Value.ToString();
                   
                    // Both QoS values are fixed at 0 and are not read from the grid, so the module
                    // always receives QoS 0.
                    sMqttCloudParaRegs.subscribe_qos = 0;

                    if (dataGridView_cloudParm.Rows[6].Cells[1].Value == null)
                    {   sMqttCloudParaRegs.subscribe_key1 = "";
                    }else sMqttCloudParaRegs.subscribe_key1 = dataGridView_cloudParm.Rows[6].Cells[1].Value.ToString();

                    if (dataGridView_cloudParm.Rows[7].Cells[1].Value == null)
                    {   sMqttCloudParaRegs.subscribe_key2 = "";
                    }else sMqttCloudParaRegs.subscribe_key2 = dataGridView_cloudParm.Rows[7].Cells[1].Value.ToString();

                    if (dataGridView_cloudParm.Rows[8].Cells[1].Value == null)
                    {   sMqttCloudParaRegs.subscribe_key3 = "";
                    }else sMqttCloudParaRegs.subscribe_key3 = dataGridView_cloudParm.Rows[8].Cells[1].Value.ToString();

                    if (dataGridView_cloudParm.Rows[9].Cells[1].Value == null)
                    {   sMqttCloudParaRegs.subscribe_key4 = "";
                    }else sMqttCloudParaRegs.subscribe_key4 = dataGridView_cloudParm.Rows[9].Cells[1].Value.ToString();

                    if (dataGridView_cloudParm.Rows[10].Cells[1].Value == null)
                    {   sMqttCloudParaRegs.subscribe_key5 = "";
                    }else sMqttCloudParaRegs.subscribe_key5 = dataGridView_cloudParm.Rows[10].Cells[1].Value.ToString();

                    sMqttCloudParaRegs.publish_qos = 0;
                    if (dataGridView_cloudParm.Rows[12].Cells[1].Value == null)
                    {   sMqttCloudParaRegs.publish_key1 = "";
                    }else sMqttCloudParaRegs.publish_key1 = dataGridView_cloudParm.Rows[12].Cells[1].Value.ToString();

                    if (dataGridView_cloudParm.Rows[13].Cells[1].Value == null)
                    {   sMqttCloudParaRegs.publish_key2 = "";
                    }else sMqttCloudParaRegs.publish_key2 = dataGridView_cloudParm.Rows[13].Cells[1].Value.ToString();

                    if (dataGridView_cloudParm.Rows[14].Cells[1].Value == null)
                    {   sMqttCloudParaRegs.publish_key3 = "";
                    }else sMqttCloudParaRegs.publish_key3 = dataGridView_cloudParm.Rows[14].Cells[1].Value.ToString();

                    if (dataGridView_cloudParm.Rows[15].Cells[1].Value == null)
                    {   sMqttCloudParaRegs.publish_key4 = "";
                    }else sMqttCloudParaRegs.publish_key4 = dataGridView_cloudParm.Rows[15].Cells[1].Value.ToString();

                    if (dataGridView_cloudParm.Rows[16].Cells[1].Value == null)
                    {   sMqttCloudParaRegs.publish_key5 = "";
                    }else sMqttCloudParaRegs.publish_key5 = dataGridView_cloudParm.Rows[16].Cells[1].Value.ToString();


                    // Length checks run only after every cell has been read. The first limit
                    // exceeded is reported and nothing is sent. The limit is 100 characters for
                    // each field except the password, which allows 150.
                    if (sMqttCloudParaRegs.host_url.Length > 100)
                    {
                        textBox_result.Text = "云服务器字符长度不能超过100个字符！";
                        return;
                    }
                    if (sMqttCloudParaRegs.host_port > 65535 || sMqttCloudParaRegs.host_port < 0)
                    {
                        textBox_result.Text = "云服务器端口必须在0-65535之间";
                        return;
                    }
                    if (sMqttCloudParaRegs.client_id.Length > 100)
                    {
                        textBox_result.Text = "用户登录ID字符长度不能超过100个字符！";
                        return;
                    }
                    if (sMqttCloudParaRegs.username.Length > 100)
                    {
                        textBox_result.Text = "用户名字符长度不能超过100个字符！";
                        return;
                    }
                    if (sMqttCloudParaRegs.passwd.Length > 150)
                    {
                        textBox_result.Text = "用户密码字符长度不能超过150个字符！";
                        return;
                    }
                    if (sMqttCloudParaRegs.subscribe_key1.Length > 100)
                    {
                        textBox_result.Text = "订阅主题1字符长度不能超过100个字符！";
                        return;
                    }
                    if (sMqttCloudParaRegs.subscribe_key2.Length > 100)
                    {
                        textBox_result.Text = "订阅主题2字符长度不能超过100个字符！";
                        return;
                    }
                    if (sMqttCloudParaRegs.subscribe_key3.Length > 100)
                    {
                        textBox_result.Text = "订阅主题3字符长度不能超过100个字符！";
                        return;
                    }
                    if (sMqttCloudParaRegs.subscribe_key4.Length > 100)
                    {
                        textBox_result.Text = "订阅主题4字符长度不能超过100个字符！";
                        return;
                    }
                    if (sMqttCloudParaRegs.subscribe_key5.Length > 100)
                    {
                        textBox_result.Text = "订阅主题5字符长度不能超过100个字符！";
                        return;
                    }
                    if (sMqttCloudParaRegs.publish_key1.Length > 100)
                    {
                        textBox_result.Text = "发布主题1字符长度不能超过100个字符！";
                        return;
                    }
                    if (sMqttCloudParaRegs.publish_key2.Length > 100)
                    {
                        textBox_result.Text = "发布主题2字符长度不能超过100个字符！";
                        return;
                    }
                    if (sMqttCloudParaRegs.publish_key3.Length > 100)
                    {
                        textBox_result.Text = "发布主题3字符长度不能超过100个字符！";
                        return;
                    }
                    if (sMqttCloudParaRegs.publish_key4.Length > 100)
                    {
                        textBox_result.Text = "发布主题4字符长度不能超过100个字符！";
                        return;
                    }
                    if (sMqttCloudParaRegs.publish_key5.Length > 100)
                    {
                        textBox_result.Text = "发布主题5字符长度不能超过100个字符！";
                        return;
                    }


                    // The anonymous object's property names become the JSON keys that the module
                    // parses, so renaming a property changes the protocol.
                    var data = new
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
                        publish_key5 = sMqttCloudParaRegs.publish_key5
                    };
                    string jsonStr = "WRITE_CLOUD_SETTING" + Newtonsoft.Json.JsonConvert.SerializeObject(data) + "END";

                    sUDPWorkThread.sendToMsgToPort8899(jsonStr);

                    // The step is set after sending, so the timer begins counting the cloud write
                    // reply from its next tick.
                    sUDP_WorkStep = 2;

                }
                else if (radioButton_deviceParm.Checked == true)
                {
                    // Empty cells become 0. Each of these four values has a lower bound above 0, so
                    // an empty cell is rejected below.
                    _sMqttDeviceParaRegs.wait_rsp_time = MyUtil.cellValue_ToInt(dataGridView_deviceParm.Rows[0].Cells[1].Value);
                    _sMqttDeviceParaRegs.poll_delay_time = MyUtil.cellValue_ToInt(dataGridView_deviceParm.Rows[1].Cells[1].Value);
                    _sMqttDeviceParaRegs.heart_intv= MyUtil.cellValue_ToInt(dataGridView_deviceParm.Rows[2].Cells[1].Value);
                    _sMqttDeviceParaRegs.upload_intv = MyUtil.cellValue_ToInt(dataGridView_deviceParm.Rows[3].Cells[1].Value);

                    // The accepted ranges are 50 to 60000 ms, 10 to 2500 ms, 30 to 9999 s and 1 to
                    // 9999 s. For example, a heartbeat interval of 20 is refused and nothing is
                    // sent.
                    if (_sMqttDeviceParaRegs.wait_rsp_time > 60000 || _sMqttDeviceParaRegs.wait_rsp_time<50)
                    {
                        textBox_result.Text = "响应等待时间必须在50-60000(ms)之间";
                        return;
                    }
                    if (_sMqttDeviceParaRegs.poll_delay_time > 2500 || _sMqttDeviceParaRegs.poll_delay_time<10)
                    {
                        textBox_result.Text = "轮询延时时间必须在10-2500(ms)之间";
                        return;
                    }
                    if (_sMqttDeviceParaRegs.heart_intv > 9999 || _sMqttDeviceParaRegs.heart_intv<30)
                    {   textBox_result.Text = "心跳间隔时间必须在30-9999(秒)之间";
                        return;
                    }
                    if (_sMqttDeviceParaRegs.upload_intv > 9999 || _sMqttDeviceParaRegs.upload_intv<1)
                    {   textBox_result.Text = "上传间隔时间必须在1-9999(秒)之间";
                        return;
                    }

                var data = new
                {
                    wait_rsp_time = _sMqttDeviceParaRegs.wait_rsp_time,
                    poll_delay_time = _sMqttDeviceParaRegs.poll_delay_time,
                    heart_intv = _sMqttDeviceParaRegs.heart_intv,
                    upload_intv = _sMqttDeviceParaRegs.upload_intv
                };
                    string jsonStr = "WRITE_DEVICE_SETTING" + Newtonsoft.Json.JsonConvert.SerializeObject(data) + "END";
                    
                    sUDPWorkThread.sendToMsgToPort8899(jsonStr);

                    // Step 6 makes the timer report a late device write reply with display code
                    // '6'.
                    sUDP_WorkStep = 6;

                }
                else
                {   string functionCode = null;
                    string topic = null;
                    string jsonStr = null;
                    // 'A' marks a frame that is not the last; only the final row switches this to
                    // 'B'.
                    sUDPWorkThread.WtMbParmEndFlag = 'A';
                    for (int n = 0; n < mbParmCurRowNum; n++)
                    {
                        int j = 0;
                        if (dataGridView_modbusParm.Rows[n].Cells[4].Value == null)      //功能码
                        {
                            textBox_result.Text = " 第"+(n+1).ToString()+"行没有选择功能码！";
                            return;
                        }
                        functionCode = dataGridView_modbusParm.Rows[n].Cells[4].Value.ToString();
                        //检查功能码存在，正常，否则返回异常

                        j = 0;
                        // The function code is the 1-based position in funcList, so the first
                        // entry becomes 1 and the sixth becomes 6.
                        for (; j < C_FUNC_NUM; j++)
                        {
                            if (funcList[j].Equals(functionCode))
                            {
                                _sMqttModbusParaRegs[n].function_code = j + 1;
                                break;
                            }
                        }

                    // Codes above 6 are refused; for example, a match at index 6 gives code 7 and
                    // the row is rejected.
                    if (_sMqttModbusParaRegs[n].function_code > 6)
                    {   textBox_result.Text = " 第" + (n + 1).ToString() + "行选择功能码的功能码错误！";
                        return;
                    }


                    if (dataGridView_modbusParm.Rows[n].Cells[1].Value == null)      //主题
                    {
                        textBox_result.Text = " 第" + (n + 1).ToString() + "行没有选择主题！";
                        return;
                    }
                    topic = dataGridView_modbusParm.Rows[n].Cells[1].Value.ToString();
                    //检查主题是否存在
                    j = 0;
                    // j ends as the matching index in topicList, or equals C_TOPIC_NUM when no
                    // entry matches. The JSON key sent is taken from topicJsonKey at that same
                    // index.
                    for (; j < C_TOPIC_NUM; j++)
                    {
                        if (topicList[j].Equals(topic))
                        {
                            _sMqttModbusParaRegs[n].topic = topicJsonKey[j];
                            break;
                        }
                    }
                    if (j == C_TOPIC_NUM)
                    {   textBox_result.Text = " 第" + (n + 1).ToString() + "行没有选择主题！";      //主题未定义
                        return;
                    }
                    // Pairing rule: function codes 1 to 4 may only use topic indexes 0 to 4, and
                    // codes 5 and 6 only indexes 5 and up. For example, code 5 with topic index 2
                    // is refused.
                    if(_sMqttModbusParaRegs[n].function_code<= 4)
                    {   if (j > 4)
                        {   textBox_result.Text = " 第" + (n + 1).ToString() + "行订阅主题不能与1-4功能码搭配！";
                            return;
                        }
                    }else
                    {   if (j <= 4)
                        {   textBox_result.Text = " 第" + (n + 1).ToString() + "行发布主题不能与5、6功能码搭配！";
                            return;
                        }
                    }

                    if (dataGridView_modbusParm.Rows[n].Cells[2].Value == null)      
                    {   textBox_result.Text = " 第" + (n + 1).ToString() + "行没有填写功能标识！";
                        return;
                    }
                    _sMqttModbusParaRegs[n].function_tag = dataGridView_modbusParm.Rows[n].Cells[2].Value.ToString();

                    if (_sMqttModbusParaRegs[n].function_tag.Length > 100)
                    {   textBox_result.Text = " 第" + (n + 1).ToString() + "功能标识的字符长度不能超过100个字符！";
                        return;
                    }
                    // An empty station cell becomes 0 and non-numeric text becomes -1, and both
                    // fail the 1 to 255 check.
                    _sMqttModbusParaRegs[n].slave_addr = MyUtil.cellValue_ToInt(dataGridView_modbusParm.Rows[n].Cells[3].Value);  //站号

                    if (_sMqttModbusParaRegs[n].slave_addr < 1 || _sMqttModbusParaRegs[n].slave_addr > 255)
                    {   textBox_result.Text = " 第" + (n + 1).ToString() + "站号需在1-255范围内！";
                        return;
                    }

                    // An empty register cell becomes 0, which is inside 0 to 65535, so it is
                    // accepted as address 0.
                    _sMqttModbusParaRegs[n].register_addr = MyUtil.cellValue_ToInt(dataGridView_modbusParm.Rows[n].Cells[5].Value);//寄存器地址

                    if (_sMqttModbusParaRegs[n].register_addr < 0 || _sMqttModbusParaRegs[n].register_addr > 65535)
                    {   textBox_result.Text = " 第" + (n + 1).ToString() + "寄存器地址需在0-65535范围内！";
                        return;
                    }
                    // Short JSON keys are used per row: addr is the station, func the function
                    // code and rAddr the register address.
                    var data = new
                    {   topic = _sMqttModbusParaRegs[n].topic,
                        function = _sMqttModbusParaRegs[n].function_tag,
                        addr = _sMqttModbusParaRegs[n].slave_addr,
                        func = _sMqttModbusParaRegs[n].function_code,
                        rAddr = _sMqttModbusParaRegs[n].register_addr
                    };

                    // Only the last row carries the END terminator. With three rows, rows 0 and 1
                    // go out without END and row 2 with END and flag 'B'.
                    if (n == mbParmCurRowNum - 1)
                    {   jsonStr = "WRITE_MODBUS_SETTING" + Newtonsoft.Json.JsonConvert.SerializeObject(data) + "END";
                        sUDPWorkThread.WtMbParmEndFlag = 'B';
                    }
                    else
                        jsonStr = "WRITE_MODBUS_SETTING" + Newtonsoft.Json.JsonConvert.SerializeObject(data);

                    // Step 4 arms the timer timeout for the row about to be sent. The wait flag is
                    // raised before sending, so a reply that comes back at once clears it.
                    sUDP_WorkStep = 4;
                        waitWtMbParmRetFlag = true;
                    sUDPWorkThread.sendToMsgToPort8899(jsonStr);
                        jsonStr = null;
                        // The UI thread spins here until waitWtMbParmRetFlag is cleared or the
                        // timer sets timeoutFlag after step 4's 31 ticks. The form cannot repaint
                        // or take input during the wait.
                        while (waitWtMbParmRetFlag)
                        {   if (timeoutFlag == true)
                            {   timeoutFlag = false;
                                waitWtMbParmRetFlag = false;
                                // On timeout the handler returns without updating textBox_result,
                                // and the remaining rows are not sent.
                                return;
                            }
                        }
                    }
                }
                // The in-progress text is shown after the sends for every branch that passed its
                // checks.
                textBox_result.Text = " 参数设置中...";
            }
        }

        private void button1_RSWIFI_Click(object sender, EventArgs e)
        {   if (sUDPYes == false)
            {
                MessageBox.Show("未能成功建立连接！", "ERROR:");
            }
            else
            {
                // This restart button differs from the other one by clearing the result box rather
                // than the module ID box.
                sUDPWorkThread.sendToMsgToPort8899("RESTART_MODULE");
                textBox_result.Text = "";
            }
        }

        /// <summary>
        /// One handler serves all three radio buttons. It shows the matching grid, enables row
        /// editing only for Modbus and shows a hint on row ordering for Modbus.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_cloudParm.Checked == true)
            {
                dataGridView_cloudParm.Visible = true;
                dataGridView_deviceParm.Visible = false;
                dataGridView_modbusParm.Visible = false;
                button_insertRow.Visible = false;
                button_deleteRow.Visible = false;
                textBox_result.Text = "";
            }
            else if (radioButton_deviceParm.Checked == true)
            {
                dataGridView_cloudParm.Visible = false;
                dataGridView_deviceParm.Visible = true;
                dataGridView_modbusParm.Visible = false;
                button_insertRow.Visible = false;
                button_deleteRow.Visible = false;
                textBox_result.Text = "";
            }
            else
            {
                dataGridView_cloudParm.Visible = false;
                dataGridView_deviceParm.Visible = false;
                dataGridView_modbusParm.Visible = true;
                button_insertRow.Visible = true;
                button_deleteRow.Visible = true;
                textBox_result.Text = "设置时建议按发布在前,订阅在后,同类主题1>2>3>4>5的查询顺序排序,可参考手册5.6.4章节";
            }

        }
        private void dataGridView_mbParmInsertRow()
        {
            // mbParmCurRowNum follows the grid's row count and caps it at 50. The write loop also
            // uses it as the number of rows to send.
            if (mbParmCurRowNum >= 50)
            {
                textBox_result.Text = " 最多支持50个功能!!";
                return;
            }
            textBox_result.Text = "";
            int curRowPos = 0;//当前选择的行数

            if (dataGridView_modbusParm.Rows.Count != 0)
            {
                // The new row goes in at the selected row's index and pushes the selected row down
                // one. This path expects CurrentCell to be set whenever rows exist.
                curRowPos = dataGridView_modbusParm.CurrentCell.RowIndex;
                dataGridView_modbusParm.Rows.Insert(curRowPos, "");
            }
            else   //如果为空则增加一行
            {
                curRowPos = 0;
                dataGridView_modbusParm.Rows.Add();
            }

            mbParmCurRowNum++;

            DataGridViewRow newRow = dataGridView_modbusParm.Rows[curRowPos];


            // These defaults (station 1, register 0) already pass the write-time range checks.
            newRow.Cells[3].Value = "1";
            newRow.Cells[5].Value = "0";

            button_deleteRow.Enabled = true;

            // Renumbering starts at the inserted row. For example, inserting at index 2 into 5
            // rows gives 6 rows, and rows 2 to 5 are relabelled 3 to 6.
            for (int i = curRowPos; i < mbParmCurRowNum; i++)   //重新排序表格ROW
            {
                dataGridView_modbusParm.Rows[i].Cells[0].Value = (i + 1).ToString();
            }
        }

        private void dataGridView_mbParmDeleteRow()
        {
            // With no rows left, the delete button is disabled and the grid is not touched.
            if (mbParmCurRowNum <= 0)
            {
                button_deleteRow.Enabled = false;
                return;
            }

            int curDurRowCell = dataGridView_modbusParm.CurrentCell.RowIndex;//当前选择的行数
            dataGridView_modbusParm.Rows.RemoveAt(curDurRowCell);       //移除表格行
            mbParmCurRowNum--;
            if (mbParmCurRowNum == 0)
            {   button_deleteRow.Enabled = false;
            }
            // Rows after the removed one move up and get new labels. For example, deleting index 1
            // of 4 rows relabels rows 1 and 2 as 2 and 3.
            for (int i = curDurRowCell; i < mbParmCurRowNum; i++)
            {   dataGridView_modbusParm.Rows[i].Cells[0].Value = (i + 1).ToString();
            }
        }
        private void button_insertRow_Click(object sender, EventArgs e)
        {
            dataGridView_mbParmInsertRow();
        }

        private void button_deleteRow_Click(object sender, EventArgs e)
        {
            dataGridView_mbParmDeleteRow();
            // The result text is cleared after every delete, including one that was refused
            // because the grid was empty.
            textBox_result.Text = "";
        }
        private void button_browseFirmware_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "二进制文件 (*.bin)|*.bin";
            ofd.Title = "选择固件文件";

            // Cancelling the dialog keeps the previously chosen firmware path; only OK replaces
            // firmwareFilePath and the shown path.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                firmwareFilePath = ofd.FileName;
                textBox_filePath.Text = firmwareFilePath;
            }
        }
    }
}
