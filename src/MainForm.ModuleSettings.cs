/*
 * Builds the configuration tool's screen updates and request messages for a WiFi module reached
 * over UDP, plus a separate TCP test client. Replies from the module enter UDPServerMsgReceive as
 * a numeric command code and a JSON string. Each reply is copied into the shared parameter
 * holders, clears or advances the wait flags on sUDPWorkThread and the step counters, and then
 * calls displayForm with a one-character mode that selects the screen update. The button handlers
 * go the other way: they check sUDPYes and the user's input, then send a command name followed by
 * a JSON body and "END" through sendToMsgToPort8899. The connection handshake depends on
 * displayForm('+') being reached twice, first at UDPWK_Step 0 and then at step 1.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.CodeDom;
using Newtonsoft.Json.Linq;
using System.Net.Sockets;


namespace WIFI_M01_Tool
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Applies one screen update chosen by mode, with des carrying extra text for modes '0' and
        /// 'T'. Each branch runs its work through Control.Invoke on a control of the form, so it
        /// executes on the UI thread and the caller waits until it finishes. A mode that matches no
        /// branch does nothing.
        /// </summary>
        void displayForm(char mode,string des)
        {
            // '+' runs the connect handshake in two calls. A call at UDPWK_Step 0 loads the
            // module's own address data onto the screen and moves to step 1. A call at step 1
            // marks the link as up.
            if (mode == '+')//sUDPYes上线按键OK
            { 
                button_startServerA.Invoke(new MethodInvoker(() =>
                 {
                     // Step 0 only loads the module's own settings. The link is not yet treated as
                     // up, so sUDPYes stays false until the second '+' call.
                     if(sUDPWorkThread.UDPWK_Step==0)//获取本机IP
                     {
                         setMyselfUI();

                         sUDPWorkThread.UDPWK_Step = 1;
                        
                     }
                     else if(sUDPWorkThread.UDPWK_Step==1)//
                     {
                         // Completing the handshake sets sUDPYes, which every send button checks,
                         // clears the busy flag, turns the connect button into a red disconnect
                         // button and moves UDPWK_Step to 2. Further '+' calls then match neither
                         // step branch and do nothing.
                         sUDPYes = true;
                         setComUI();
                         sUDP_BusyFlag = false;
                         button_startServerA.BackColor = Color.Red;
                         button_startServerA.Text = "断开连接";
                         sUDPWorkThread.UDPWK_Step = 2;
                         sUDP_WorkStep = 200;
                         // An empty textBox_MyIP at this point selects the warning that the module
                         // has not joined the configured hotspot instead of the plain success
                         // message.
                         if (textBox_MyIP.Text == "")//读取模块的STAIP参数
                             MessageBox.Show("连接并读取通用参数成功,\r\n但模块未连接到指定热点,请检查热点是否配置正确或开启", "操作提示");
                         else
                             MessageBox.Show("连接并读取通用参数成功", "操作提示");
                     }
                 }));
            }
            else if (mode == '-')
            {
                button_startServerA.Invoke(new MethodInvoker(() =>
                {
                    // The error goes to the result line while the MQTT panel is showing and to a
                    // message box otherwise.
                    if (panel_mqtt.Visible)
                    {
                        textBox_result.Text = " 错误命令...";

                    }
                    else
                        MessageBox.Show("错误命令", "错误提示");
                }));
            }
            else if (mode == '_')//OK  
            {
                textBox_result.Invoke(new MethodInvoker(() =>
                {
                    textBox_result.Text = " 当前没有Modbus参数,请先设置";

                }));
            }
            else if (mode == 'A')//OK  
            {
                // 'A' is used when a common-parameter reply arrives outside the handshake. It
                // refreshes the common settings group and confirms the read.
                groupBox_commParm.Invoke(new MethodInvoker(() =>
                {
                    setComUI();
                    MessageBox.Show("通用参数读取成功", "操作提示");
                }));
            }
            else if (mode == 'B')//OK
            {
                // 'B' puts the connect controls back into the disconnected state. It is used after
                // a module restart or a parameter reset.
                button_startServerA.Invoke(new MethodInvoker(() =>
                {
                    comboBox_pcIp.Enabled = true;
                    button_startServerA.BackColor = Color.DodgerBlue;
                    button_startServerA.Text = "启动连接";
                }));
            }
            else if (mode == 'C')//OK
            {
                groupBox_wifiParm.Invoke(new MethodInvoker(() =>
                {
                    setWifiUI();
                    MessageBox.Show("WIFI参数读取成功", "操作提示");
                }));
            }
            else if (mode == 'D')//OK
            {
                textBox_result.Invoke(new MethodInvoker(() =>
                {
                    setMqttCloudUI();
                    textBox_result.Text = " 云参数读取成功!";
                }));
            }
            else if (mode == 'E')//OK
            {
                textBox_result.Invoke(new MethodInvoker(() =>
                {
                    textBox_result.Text = " 云参数设置成功!";

                }));
            }
            else if (mode == 'F')//OK
            {
                textBox_result.Invoke(new MethodInvoker(() =>
                {
                    setMqttModbusUI(false);
                    textBox_result.Text = " Modbus参数读取成功!";
                }));
            }
            else if (mode == 'G')//OK
            {
                textBox_result.Invoke(new MethodInvoker(() =>
                {
                    textBox_result.Text = " Modbus参数设置成功!";

                }));
            }
            else if (mode == 'H')//OK
            {
                textBox_result.Invoke(new MethodInvoker(() =>
                {
                    setMqttDeviceUI();
                    textBox_result.Text = " 设备参数读取成功!";
                }));
            }
            else if (mode == 'I')//OK
            {
                textBox_result.Invoke(new MethodInvoker(() =>
                {
                    textBox_result.Text = " 设备参数设置成功!";

                }));
            }
            else if (mode == 'J')//OK
            {
                button_swWifiMode.Invoke(new MethodInvoker(() =>
                {
                    // 'J' follows a successful WiFi mode write. It flips the mode combo box to the
                    // mode the module now uses, so index 0 becomes 1 and 1 becomes 0.
                    if (comboBox_WIFIMODE.SelectedIndex == 0)//wifi-STA=》AP
                    {
                        comboBox_WIFIMODE.SelectedIndex = 1;
                        button_swWifiMode.Text = "切换AP";
                        checkBox_apFlag.Enabled = true;

                    }
                    else if (comboBox_WIFIMODE.SelectedIndex == 1)//wifi-AP=》STA
                    {
                        comboBox_WIFIMODE.SelectedIndex = 0;
                        button_swWifiMode.Text = "切换STA";
                        checkBox_apFlag.Enabled = true;
                    }
                    else
                    {
                        // Any index other than 0 or 1 is reported as an error. The return then
                        // leaves the connect button as it was.
                        comboBox_WIFIMODE.SelectedIndex = 0;
                        MessageBox.Show("wifi模式切换错误", "错误提示");
                        return;
                    }
                    // After a mode switch the module restarts, so the connect button returns to
                    // its idle state and the PC IP list is enabled again for a new connection.
                    comboBox_pcIp.Enabled = true;
                    button_startServerA.BackColor = Color.DodgerBlue;
                    button_startServerA.Text = "启动连接";
                    MessageBox.Show("模块WIFI模式切换成功并重启!!\r\n请电脑重新连接WIFI后,搜索选择电脑IP并启动连接", "操作提示");
                }));
            }
            else if(mode=='0')
            {
                panel_AIOT.Invoke(new MethodInvoker(() =>
                {
                    // Only the exact string "Y" shows the TCP client as connected. Any other value
                    // shows it as disconnected and re-enables the open button.
                    if (des.Equals("Y"))
                    {
                        pictureBox_tcpfLAG.Visible = true;
                        label_TCPFlag.Text = "已连接";
                        button_CloseClientA.Enabled = true;
                        button_OpenClientA.BackColor = Color.Red;
                        button_OpenClientA.Text = "断开连接";
                        button_OpenClientA.Enabled = false;
                    }
                    else
                    {
                        pictureBox_tcpfLAG.Visible = false;
                        label_TCPFlag.Text = "未连接";
                        button_CloseClientA.Enabled = false;
                        button_OpenClientA.BackColor = Color.DodgerBlue;
                        button_OpenClientA.Text = "启动连接";
                        button_OpenClientA.Enabled = true;
                    }
                }));

            }
            else if (mode == '1')
            {
                textBox_result.Invoke(new MethodInvoker(() =>
                {
                    textBox_result.Text = " 云参数读取超时...";
                }));
            }
            else if (mode == '2')
            {
                textBox_result.Invoke(new MethodInvoker(() =>
                {
                    textBox_result.Text = " 云参数设置超时...";
                }));
            }
            else if (mode == '3')
            {
                textBox_result.Invoke(new MethodInvoker(() =>
                {
                    textBox_result.Text = " Modbus参数读取超时...";
                }));
            }
            else if (mode == '4')
            {
                textBox_result.Invoke(new MethodInvoker(() =>
                {
                    textBox_result.Text = " Modbus参数设置超时...";
                }));
            }
            else if (mode == '5')
            {
                textBox_result.Invoke(new MethodInvoker(() =>
                {
                    textBox_result.Text = " 设备参数读取超时...";
                }));
            }
            else if (mode == '6')
            {
                textBox_result.Invoke(new MethodInvoker(() =>
                {
                    textBox_result.Text = " 设备参数设置超时...";
                }));
            }
            else if (mode == 'T')
            {
                groupBox_ComMsg.Invoke(new MethodInvoker(() =>
                {
                    // Once the log holds more than 5120 characters it is cleared, and that call's
                    // text is not added. This keeps the box bounded.
                    if (TextBox_AIOTUartRx.Text.Length > 5120)
                    {
                        TextBox_AIOTUartRx.Text = "";

                    }
                    else
                        TextBox_AIOTUartRx.Text += des;
                }));

            }

        }
        /// <summary>
        /// Handles one reply from the module. cCode is cast to E_CmdType, and cMsgStr holds a JSON
        /// object for the read replies or plain text for Err_CMD. Nearly every branch sets
        /// MbParmWaitEndFlag to 'A' so that a new request is not left waiting. Read replies copy
        /// their JSON fields into the shared parameter holders before asking displayForm to show
        /// them.
        /// </summary>
        private void UDPServerMsgReceive(int cCode , string cMsgStr)
        {
            // A code that matches no member listed below reaches the default branch and is
            // ignored.
            E_CmdType cType = (E_CmdType)cCode;

            JObject o = null;

            switch (cType)
            {
                // The enable reply carries the module's network identity. It fills both
                // sDeviceParaRegs and the STA IP holder, so that a later STA IP write starts from
                // the values the module reported.
                case E_CmdType.WR_PARM_ENABLE:
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';
                    // JObject.Parse throws on malformed JSON. An explicit cast such as
                    // (int)o["local_port"] also throws when the key is missing, while a (string)
                    // cast of a missing key gives null.
                    o = JObject.Parse(cMsgStr);
                    sDeviceParaRegs.myIP = (string)o["local_ip"];
                    sDeviceParaRegs.mySubnet = (string)o["subnet_mask"];
                    sDeviceParaRegs.myGate = (string)o["gateway"];
                    sDeviceParaRegs.myMac = (string)o["mac_addr"];
                    sDeviceParaRegs.port = (int)o["local_port"];
                    //sta IP数据
                    sStaIpParaRegs.local_ip = sDeviceParaRegs.myIP;
                    sStaIpParaRegs.local_nm = sDeviceParaRegs.mySubnet;
                    sStaIpParaRegs.local_gw = sDeviceParaRegs.myGate;
                    sStaIpParaRegs.dhcpFlag = (int)o["dhcpFlag"];

                    sDeviceParaRegs.apFlag = (int)o["apFlag"];
                    sDeviceParaRegs.myID = (string)o["device_id"];

                    sDeviceParaRegs.wifiMode = (int)o["wifi_mode"];
                    sDeviceParaRegs.version = (string)o["versions"];

                    // This is the first half of the handshake when UDPWK_Step is 0.
                    displayForm('+', null);
                    break;
                // Disconnect clears sUDPYes, so the send buttons refuse to send until the next
                // connect.
                case E_CmdType.WR_PARM_DISABLE:
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';
                    sUDPYes = false;
                    MessageBox.Show("已断开连接", "操作提示");
                    break;
                case E_CmdType.SCAN_DEVICE:
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';
                    break;
                case E_CmdType.WRITE_LOCAL_IP:
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';
                    MessageBox.Show("sta模式IP设置成功", "操作提示");

                    break;
                case E_CmdType.WRITE_DEVICE_ID:
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';
                    MessageBox.Show("设备ID设置成功", "操作提示");
                    break;
                case E_CmdType.WRITE_WIFI_MODE:
                    // A mode write makes the module restart. Every wait flag is therefore
                    // released, the link is marked down and the broadcast thread is closed before
                    // 'J' updates the screen.
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';
                    sUDP_BusyFlag = false;
                    sUDP_WorkStep = 200;

                    waitWtMbParmRetFlag = false;
                    sUDPWorkThread.WtMbParmEndFlag = 'A';
                    sUDPYes = false;
                    if (sUDPWorkThread != null)
                        sUDPWorkThread.closeUDP_BroadcastThread();
                    displayForm('J', null);
                    
                    break;
                // The common-parameter reply either finishes the handshake, when UDPWK_Step is
                // still 1, or only refreshes the common settings group through 'A'.
                case E_CmdType.READ_COMM_PARM:
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';
                    o = JObject.Parse(cMsgStr);
                    sComParaRegs.modeNum = (int)o["port_mode"];
                    sComParaRegs.buadNum = (int)o["baud"];
                    sComParaRegs.dataNum = (int)o["databit"];
                    sComParaRegs.checkNum = (int)o["parity"];
                    sComParaRegs.stopNum = (int)o["stopbit"];
                    sComParaRegs.rIP = (string)o["server_ip"];
                    sComParaRegs.rPort = (int)o["server_port"];
                    sComParaRegs.sTime = (int)o["sta_outtime"];

                    // At step 1 this reply is the second '+' call, which marks the link as up.
                    if (sUDPWorkThread.UDPWK_Step == 1)
                        displayForm('+', null);
                    else
                        displayForm('A', null);

                    break;
                case E_CmdType.WRITE_COMM_PARM:
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';
                    MessageBox.Show("通用参数设置成功", "操作提示");
                    break;
                // The WiFi reply carries only the SSID and password, which are stored in
                // sDeviceParaRegs for setWifiUI to show.
                case E_CmdType.READ_WIFI_PARM:
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';
                    o = JObject.Parse(cMsgStr);
                    sDeviceParaRegs.wifiName = (string)o["wifi_ssid"];
                    sDeviceParaRegs.wifiPass = (string)o["wifi_password"];

                    displayForm('C', null);
                    break;
                case E_CmdType.WRITE_WIFI_PARM:
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';
                    MessageBox.Show("WIFI参数设置成功", "操作提示");
                    break;

                // The cloud reply fills all seventeen MQTT fields: host, port, client id,
                // credentials, two QoS values and five subscribe and five publish keys. 'D' then
                // shows them.
                case E_CmdType.READ_CLOUD_PARM:
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';
                    sUDP_WorkStep = 200;
                    o = JObject.Parse(cMsgStr);
                  
                    sMqttCloudParaRegs.host_url = (string)o["host_url"];
                    sMqttCloudParaRegs.host_port = (int)o["host_port"];
                    sMqttCloudParaRegs.client_id = (string)o["client_id"];
                    sMqttCloudParaRegs.username = (string)o["username"];
                    sMqttCloudParaRegs.passwd = (string)o["passwd"];
                    sMqttCloudParaRegs.subscribe_qos = (int)o["subscribe_qos"];
                    sMqttCloudParaRegs.subscribe_key1 = (string)o["subscribe_key1"];
                    sMqttCloudParaRegs.subscribe_key2 = (string)o["subscribe_key2"];
                    sMqttCloudParaRegs.subscribe_key3 = (string)o["subscribe_key3"];
                    sMqttCloudParaRegs.subscribe_key4 = (string)o["subscribe_key4"];
                    sMqttCloudParaRegs.subscribe_key5 = (string)o["subscribe_key5"];
                    sMqttCloudParaRegs.publish_qos = (int)o["publish_qos"];
                    sMqttCloudParaRegs.publish_key1 = (string)o["publish_key1"];
                    sMqttCloudParaRegs.publish_key2 = (string)o["publish_key2"];
                    sMqttCloudParaRegs.publish_key3 = (string)o["publish_key3"];
                    sMqttCloudParaRegs.publish_key4 = (string)o["publish_key4"];
                    sMqttCloudParaRegs.publish_key5 = (string)o["publish_key5"];

                    displayForm('D', null);
                    break;
                case E_CmdType.WRITE_CLOUD_PARM:
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';
                    sUDP_WorkStep = 200;
                    displayForm('E', null);
                    break;
                // Modbus parameters arrive as one reply per function row, so MbParmWaitEndFlag is
                // used as a small state machine here instead of being reset to 'A' first.
                case E_CmdType.READ_MODBUS_PARM:
                    sUDP_WorkStep = 200;
                    o = JObject.Parse(cMsgStr);
                    // 'A' marks the first reply of a new listing. The grid is emptied, the row
                    // index goes back to 0 and the flag moves to 'B', so later replies in the same
                    // listing append rows.
                    if (sUDPWorkThread.MbParmWaitEndFlag == 'A')
                    {
                        sUDPWorkThread.MbParmWaitEndFlag = 'B';
                         
                        this.Invoke(new MethodInvoker(() =>
                        {
                            dataGridView_modbusParm.Rows.Clear();
                        }));
                        mbParmCurRowNum = 0;
                    }
                    else if (sUDPWorkThread.MbParmWaitEndFlag == 'C')
                        sUDPWorkThread.MbParmWaitEndFlag = 'A';
                    else if (sUDPWorkThread.MbParmWaitEndFlag == 'D')
                    {
                        // 'D' also empties the grid and restarts the row index, but returns the
                        // flag to 'A'. 'C' only returns the flag to 'A' and keeps the rows.
                        sUDPWorkThread.MbParmWaitEndFlag = 'A';
                        this.Invoke(new MethodInvoker(() =>
                        {
                            dataGridView_modbusParm.Rows.Clear();
                        }));
                        mbParmCurRowNum = 0;
                    }
                    // The table holds at most 50 rows. When the index has reached 50 it wraps to 0
                    // and this reply's row is dropped with a notice.
                    if (mbParmCurRowNum >= 50)
                    {
                        mbParmCurRowNum = 0;
                        this.Invoke(new MethodInvoker(() =>
                        {
                            MessageBox.Show("最多支持50个功能", "操作提示");
                        }));
                    }
                    else
                    {
                        // The row is stored at mbParmCurRowNum. This method does not advance that
                        // index; it only resets it.
                        _sMqttModbusParaRegs[mbParmCurRowNum].function_tag = (string)o["function_tag"];
                        _sMqttModbusParaRegs[mbParmCurRowNum].slave_addr = (int)o["slave_addr"];
                        _sMqttModbusParaRegs[mbParmCurRowNum].function_code = (int)o["function_code"];
                        _sMqttModbusParaRegs[mbParmCurRowNum].register_addr = (int)o["register_addr"];
                        _sMqttModbusParaRegs[mbParmCurRowNum].topic = (string)o["topic"];

                        // setMqttModbusUI(false) is called for every stored row.
                        displayForm('F', null);
                    }

                    break;
                // A Modbus write reply always releases waitWtMbParmRetFlag. It only shows the
                // success text when WtMbParmEndFlag was 'C', and in that case it resets that flag
                // to 'A'.
                case E_CmdType.WRITE_MODBUS_PARM:
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';

                    sUDP_WorkStep = 200;
                    waitWtMbParmRetFlag = false;
                    if (sUDPWorkThread.WtMbParmEndFlag == 'C')
                    {
                        sUDPWorkThread.WtMbParmEndFlag = 'A';
                        displayForm('G', null);
                    }
                    break;
                // The device reply carries four timing values for the MQTT device settings, which
                // 'H' then shows.
                case E_CmdType.READ_DEVICE_PARM:
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';

                    sUDP_WorkStep = 200;
                    o = JObject.Parse(cMsgStr);
                    _sMqttDeviceParaRegs.wait_rsp_time = (int)o["wait_rsp_time"];
                    _sMqttDeviceParaRegs.poll_delay_time = (int)o["poll_delay_time"];
                    _sMqttDeviceParaRegs.heart_intv = (int)o["heart_intv"];
                    _sMqttDeviceParaRegs.upload_intv = (int)o["upload_intv"];
                    displayForm('H', null);
                    break;
                case E_CmdType.WRITE_DEVICE_PARM:
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';

                    sUDP_WorkStep = 200;
                    displayForm('I', null);
                    break;
                // A restart command makes the module reboot. The link is torn down the same way as
                // after a mode write, and 'B' resets the connect button.
                case E_CmdType.RST_MODULE:
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';
                    sUDP_BusyFlag = false;
                    sUDP_WorkStep = 200;

                    waitWtMbParmRetFlag = false;
                    sUDPWorkThread.WtMbParmEndFlag = 'A';
                    sUDPYes = false;
                    if(sUDPWorkThread!=null)
                        sUDPWorkThread.closeUDP_BroadcastThread();
                    displayForm('B', "");
                    MessageBox.Show("模块重启成功!!\r\n请电脑重新连接WIFI后,搜索选择电脑IP并启动连接", "操作提示");
                    break;
                // A parameter reset is handled the same way as a restart: flags are released, the
                // link is marked down and the broadcast thread is closed, with only the message
                // text differing.
                case E_CmdType.RST_PARM:
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';
                    sUDP_BusyFlag = false;
                    sUDP_WorkStep = 200;
                    waitWtMbParmRetFlag = false;
                    sUDPWorkThread.WtMbParmEndFlag = 'A';
                    sUDPYes = false;
                    if (sUDPWorkThread != null)
                        sUDPWorkThread.closeUDP_BroadcastThread();
                    displayForm('B', "");
                    MessageBox.Show("模块复位成功!!\r\n请电脑重新连接WIFI后,搜索选择电脑IP并启动连接", "操作提示");
                    break;
                // Err_CMD doubles as the channel for over-the-air update acknowledgements. In
                // every case it releases the Modbus wait flags and clears the update wait counter.
                case E_CmdType.Err_CMD:
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';

                    waitWtMbParmRetFlag = false;
                    sUDPWorkThread.WtMbParmEndFlag = 'A';
                    updateParaRegs.waitOtaDvcAckCurTime = 0;

                    // An "OTA_ACK" text is only logged. Any other text counts as an error reply.
                    if (string.Compare(cMsgStr, "OTA_ACK") == 0)
                    {
                        Console.WriteLine("OTA_ACK");

                    }
                    else
                    {
                        Console.WriteLine("ErrCmd:{0}", cMsgStr);
                        // While sUDP_WorkStep is 7 the error is turned into the update timeout
                        // flag instead of an error shown on screen.
                        if (sUDP_WorkStep == 7)
                        {
                            updateParaRegs.waitOtaDvcAckTimeOutFlag = true;
                        }
                        else
                        {
                            displayForm('-', "");
                        }
                    }

                    // The step reset happens only after the check above, because that check reads
                    // the old sUDP_WorkStep value of 7.
                    sUDP_WorkStep = 200;

                    // This is cleared for every Err_CMD reply, acknowledgement or error alike.
                    updateParaRegs.waitOtaDvcAckFlag = false;
                    break;
                // This reply means the module holds no Modbus rows. All wait flags are released
                // and the result line says so.
                case E_CmdType.No_MbParm_set:
                    sUDPWorkThread.MbParmWaitEndFlag = 'A';

                    sUDP_WorkStep = 200;
                    waitWtMbParmRetFlag = false;
                    sUDPWorkThread.WtMbParmEndFlag = 'A';
                    displayForm('_', null);
                    break;
                default:
                    break;
            }


        }

        #region//网络配置
        /// <summary>
        /// Sends the STA IP settings. The message is only sent after the link is up and all three
        /// address boxes pass checkIPStrIsYes; any failed check stops with a message box.
        /// </summary>
        private void button_setStaIp_Click(object sender, EventArgs e)
        {

            if (!sUDPYes)
            {
                MessageBox.Show("未能成功建立连接！", "ERROR:");
                return;
            }
            if (!myCALLABEXCfgAPI.checkIPStrIsYes(textBox_MyIP.Text))
            {
                MessageBox.Show("IP参数存在非法字段！", "ERROR:");
                return;
            }
            if (!myCALLABEXCfgAPI.checkIPStrIsYes(textBox_MySubnet.Text))
            {
                MessageBox.Show("子网掩码参数存在非法字段！", "ERROR:");
                return;
            }
            if (!myCALLABEXCfgAPI.checkIPStrIsYes(textBox_MyGate.Text))
            {
                MessageBox.Show("网关参数存在非法字段！", "ERROR:");
                return;
            }

            sStaIpParaRegs.local_ip = textBox_MyIP.Text;
            sStaIpParaRegs.local_nm = textBox_MySubnet.Text;
            sStaIpParaRegs.local_gw = textBox_MyGate.Text;
            // The DHCP choice is stored as a character code, so dhcpFlag holds 68 for 'D' or 83
            // for 'S'.
            if (checkBox_dhcp.Checked)
            {
                sStaIpParaRegs.dhcpFlag = 'D';
            }
            else
            {
                sStaIpParaRegs.dhcpFlag = 'S';
            }
            var main = new
            {
                ip = sStaIpParaRegs.local_ip,
                subnet = sStaIpParaRegs.local_nm,
                gateway = sStaIpParaRegs.local_gw,
                dhcpFlag = sStaIpParaRegs.dhcpFlag

            };

            // The message is the command name, the JSON body and "END" with no separators, for
            // example WRITE_LOCAL_IP{"ip":...,"dhcpFlag":68}END.
            string cMsg = "WRITE_LOCAL_IP" + JsonConvert.SerializeObject(main) + "END";
            sUDPWorkThread.sendToMsgToPort8899(cMsg);

        }

        #endregion
        #region//wifi模式切换

        /// <summary>
        /// Requests the opposite WiFi mode from the one shown. When index 0 is shown the request
        /// asks for mode 1, and when index 1 is shown it asks for mode 0.
        /// </summary>
        private void button_swWifiMode_Click(object sender, EventArgs e)
        {
            if (!sUDPYes)
            {
                MessageBox.Show("未能成功建立连接！", "ERROR:");
                return;
            }
            int cwifimode = 0;
            int apFalg = 0;
            if (comboBox_WIFIMODE.SelectedIndex == 0)
                cwifimode = 1;//sta=》ap
            else if (comboBox_WIFIMODE.SelectedIndex == 1)
                cwifimode = 0;//ap=》sta
            else
            {
                MessageBox.Show("当前WIFI模式错误！", "ERROR:");
                return;
            }
            // apFalg is an int, so the checkbox is sent as 65 for 'A' or 83 for 'S'.
            if (checkBox_apFlag.Checked)
            {
                 apFalg = 'A';
            }
            else
            {
                 apFalg = 'S';
            }
            var main = new
            {
                curWifiMode = cwifimode,
                apFlag = apFalg

            };

            // The module's reply arrives as WRITE_WIFI_MODE and is handled by displayForm('J').
            string cMsg = "WRITE_WIFI_MODE" + JsonConvert.SerializeObject(main) + "END";
           
            sUDPWorkThread.sendToMsgToPort8899(cMsg);
        }
        #endregion



        #region//系统参数

        /// <summary>
        /// Asks the module for its common parameters. The request has no JSON body and no "END"
        /// suffix, and the reply is handled under READ_COMM_PARM.
        /// </summary>
        private void button_RdCommPara_Click(object sender, EventArgs e)
        {

            if (!sUDPYes)
            {
                MessageBox.Show("未能成功建立连接！", "ERROR:");
                return;
            }
            sUDPWorkThread.sendToMsgToPort8899("READ_COMM_SETTING");

        }

        /// <summary>
        /// Checks and sends the common serial and server settings. The remote IP is checked first,
        /// then that the port is numeric and within 1 to 65535, then the STA timeout.
        /// </summary>
        private void button_commParm_Click(object sender, EventArgs e)
        {

            if (!sUDPYes)
            {
                MessageBox.Show("未能成功建立连接！", "ERROR:");
                return;
            }
            if (!myCALLABEXCfgAPI.checkIPStrIsYes(textBox_RIP_485.Text))
            {
                MessageBox.Show("IP参数存在非法字段！", "ERROR:");
                return;
            }
            if (!myCALLABEXCfgAPI.checkStrIsNumStr(textBox_RPORT_485.Text))
            {
                MessageBox.Show("端口参数存在非法字段！", "ERROR:");
                return;
            }
            // The digit check above ensures this conversion gets a numeric string.
            int cPort = Convert.ToInt32(textBox_RPORT_485.Text);
            if (cPort > 65535 || cPort<1)
            {
                MessageBox.Show("端口参数存在非法字段！", "ERROR:");
                return;
            }
            int cStaoutTime;
            int.TryParse(textBox_staOuttime.Text, out cStaoutTime);
            // The STA timeout must be 10 to 120 seconds. Outside that range, or when the box holds
            // no number (taken as 0), the box is reset to 30 and nothing is sent.
            if (cStaoutTime > 120 || cStaoutTime< 10)
            {
                MessageBox.Show("超时重启时间应设置在10-120秒内！", "ERROR:");
                textBox_staOuttime.Text = "30";
                return;
            }

            // The combo index is sent as the port mode, except where the list order differs from
            // the module's mode numbers.
            sComParaRegs.modeNum = comboBox_MODE.SelectedIndex;
            // Indexes 3 and 4 are shifted up by two, so index 3 is sent as 5 and index 4 as 6.
            // Indexes 5 and 6 map to the TCP server and TCP client enum values, and indexes 0 to 2
            // are sent unchanged.
            if (sComParaRegs.modeNum == 3||sComParaRegs.modeNum ==4)//WG输入输出模式特殊处理
                sComParaRegs.modeNum += 2;
            else if (sComParaRegs.modeNum == 5)
                sComParaRegs.modeNum = (int)E_MODBUS_MODE_VALUE.E_MODE_TCP_SER;
            else if (sComParaRegs.modeNum == 6)
                sComParaRegs.modeNum = (int)E_MODBUS_MODE_VALUE.E_MODE_TCP_CLI;

            sComParaRegs.buadNum = comboBox_BUAD.SelectedIndex;
            sComParaRegs.dataNum = comboBox_DATA.SelectedIndex;
            sComParaRegs.checkNum = comboBox_CHECK.SelectedIndex;
            sComParaRegs.stopNum = comboBox_STOP.SelectedIndex;
            sComParaRegs.rIP = textBox_RIP_485.Text;
            sComParaRegs.rPort = cPort;
            sComParaRegs.sTime = cStaoutTime;
            // Baud, data bits, parity and stop bits are sent as combo indexes, not as literal
            // values.
            var main = new
            {
                port_mode = sComParaRegs.modeNum,
                baud = sComParaRegs.buadNum,
                databit = sComParaRegs.dataNum,
                parity = sComParaRegs.checkNum,
                stopbit = sComParaRegs.stopNum,
                server_ip = sComParaRegs.rIP,
                server_port = sComParaRegs.rPort,
                sta_outtime = sComParaRegs.sTime

            };

            string cMsg = "WRITE_COMM_SETTING" + JsonConvert.SerializeObject(main) + "END";
            sUDPWorkThread.sendToMsgToPort8899(cMsg);

        }
        #endregion
   
        /// <summary>
        /// Shows the common settings and test panels and their buttons, and hides the MQTT and
        /// update panels.
        /// </summary>
        private void modbus_ToolStripMenuItem_Click(object sender, EventArgs e)
        {


            button_RSWIFI.Visible = button_RstParm.Visible = button_RdCommPara.Visible = panel_AIOT.Visible = panel_commParm.Visible= true;
            panel_mqtt.Visible = panel_update.Visible = false;

        }

        /// <summary>
        /// Sends a bare frame, "$30,#", using a dollar sign, a code and a comma, and a hash, with
        /// no JSON body.
        /// </summary>
        private void button_BIOT_HandMsg_Click(object sender, EventArgs e)
        {

            if (!sUDPYes)
            {
                MessageBox.Show("未能成功建立连接！", "ERROR:");
                return;
            }
            string dt = "$";
            dt += "30,";//命令码
            dt += "#";
            sUDPWorkThread.sendToMsgToPort8899(dt);
        }

        /// <summary>
        /// This is the same frame format as above, with code 31.
        /// </summary>
        private void button_BIOT_HeadMsg_Click(object sender, EventArgs e)
        {
            if (!sUDPYes)
            {
                MessageBox.Show("未能成功建立连接！", "ERROR:");
                return;
            }
            string dt = "$";
            dt += "31,";//命令码
            dt += "#";
            sUDPWorkThread.sendToMsgToPort8899(dt);
        }

        /// <summary>
        /// This is the same frame format as above, with code 32.
        /// </summary>
        private void button_BIOT_TailMsg_Click(object sender, EventArgs e)
        {

            if (!sUDPYes)
            {
                MessageBox.Show("未能成功建立连接！", "ERROR:");
                return;
            }
            string dt = "$";
            dt += "32,";//命令码
            dt += "#";
            sUDPWorkThread.sendToMsgToPort8899(dt);
        }

        /// <summary>
        /// Starts the TCP test client after checking the device ID, server IP and port. The ID is
        /// packed into sDeviceId, and a new CALLABEX_IOT_Pro and TCPWorkThread are created on every
        /// click.
        /// </summary>
        private void button_OpenClientA_Click(object sender, EventArgs e)
        {

            // The test client needs an 8-digit device ID.
            if (textBox_DeviceID.Text.Length != 8 || !myCALLABEXCfgAPI.checkStrIsNumStr(textBox_DeviceID.Text))
            {
                MessageBox.Show("请输入8为设备ID，限数字!", "错误提示：");
                return;
            }
            if (textBox_rIP.Text.Length < 10)
            {
                MessageBox.Show("IP参数错误!", "错误提示：");
                return;
            }
            if (!myCALLABEXCfgAPI.checkIPStrIsYes(textBox_rIP.Text))
            {
                MessageBox.Show("IP参数错误!", "错误提示：");
                return;
            }

            // The port needs 2 to 5 digits and at most 65535.
            if (textBox_rPort.Text.Length < 2 || textBox_rPort.Text.Length > 5)
            {
                MessageBox.Show("端口号参数错误!", "错误提示：");
                return;
            }
            // The digit check runs first, so Convert.ToInt32 only sees a numeric string of 2 to 5
            // digits.
            if (!myCALLABEXCfgAPI.checkStrIsNumStr(textBox_rPort.Text) || Convert.ToInt32(textBox_rPort.Text) > 65535)
            {
                MessageBox.Show("端口号参数错误!", "错误提示：");
                return;
            }

            // The eight decimal digits are packed two per byte into sDeviceId[4] to sDeviceId[7],
            // with the last two digits in index 7. For example, 12345678 gives 0x78 in index 7,
            // then 0x56, 0x34 and 0x12 in index 4.
            int curValue = Convert.ToInt32(textBox_DeviceID.Text);
            byte curByte1 = (byte)(curValue % 10);
            curValue /= 10;
            byte curByte2 = (byte)(curValue % 10);
            curValue /= 10;
            // The tens digit goes in the high nibble and the units digit in the low nibble, so
            // digits 7 and 8 become (7<<4)+8 = 0x78.
            sDeviceId[7] = (byte)((curByte2 << 4) + curByte1);

            curByte1 = (byte)(curValue % 10);
            curValue /= 10;
            curByte2 = (byte)(curValue % 10);
            curValue /= 10;
            sDeviceId[6] = (byte)((curByte2 << 4) + curByte1);

            curByte1 = (byte)(curValue % 10);
            curValue /= 10;
            curByte2 = (byte)(curValue % 10);
            curValue /= 10;
            sDeviceId[5] = (byte)((curByte2 << 4) + curByte1);

            curByte1 = (byte)(curValue % 10);
            curValue /= 10;
            curByte2 = (byte)(curValue % 10);
            curValue /= 10;
            sDeviceId[4] = (byte)((curByte2 << 4) + curByte1);


            // The connected flag starts false for the new client. displayForm('0', "Y") is the
            // call that shows it as connected.
            sTCPYes = false;

            // sProductId and the freshly packed sDeviceId are handed to the protocol object.
            sCALLABEX_IOT_Pro = new CALLABEX_IOT_Pro(sProductId, sDeviceId);
            //rIP, rPort
            sTCPWorkThread = new TCPWorkThread(textBox_rIP.Text, textBox_rPort.Text, 50);
            // Incoming TCP data is routed to TCPClientA_MsgReceive before the client is started,
            // so no early data is missed.
            sTCPWorkThread.TCPServerHandlerCallback += TCPClientA_MsgReceive;
            sTCPWorkThread.startTCPClient();
            sTCPWork = true;


        }

        /// <summary>
        /// Stops the TCP test client. sTCPYes and sTCPWork are cleared both before and after
        /// stopTCPClient.
        /// </summary>
        private void button_CloseClientA_Click(object sender, EventArgs e)
        {

            sTCPYes = false;
            sTCPWork = false;
            sTCPWorkThread.stopTCPClient();
            sTCPYes = false;
            sTCPWork = false;
            // The '0' mode with "N" shows the client as disconnected.
            displayForm('0', "N");

        }

        /// <summary>
        /// Writes a new device ID to the module, and the rule depends on the port box. When
        /// textBox_RPORT_485 reads "6666", the ID must be 16 characters of 0 to 9 or uppercase A to
        /// F.
        /// </summary>
        private void button_FactorySet_Click(object sender, EventArgs e)
        {
            if (!sUDPYes)
            {
                MessageBox.Show("未能成功建立连接！", "ERROR:");
                return;
            }
            if (textBox_RPORT_485.Text.Equals("6666"))
            {
                if (textBox_ID.Text.Length != 16)
                {
                    MessageBox.Show("设备ID的字符长度不对,应为16个字符！", "ERROR:");
                    return;
                }
                char[] deviceId = textBox_ID.Text.ToCharArray();
                for (int i = 0; i < 16; i++)
                {
                    // Only uppercase hex letters pass this check, so "a" to "f" are refused.
                    if ((deviceId[i] < '0' || deviceId[i] > '9') && (deviceId[i] < 'A' || deviceId[i] > 'F'))
                    {
                        MessageBox.Show("设备ID的字符需在数字0-9或字母A-F之间！", "ERROR:");
                        return;
                    }
                }
            }
            else
            {
                // For any other port value the ID must be exactly 8 decimal digits.
                if (textBox_ID.Text.Length != 8)
                {
                    MessageBox.Show("设备ID的字符长度不对,应为8个字符！", "ERROR:");
                    return;
                }
                char[] deviceId = textBox_ID.Text.ToCharArray();
                for (int i = 0; i < 8; i++)
                {
                    if (deviceId[i] < '0' || deviceId[i] > '9')
                    {
                        MessageBox.Show("设备ID的字符需在数字0-9之间！", "ERROR:");
                        return;
                    }
                }
            }
            var main = new
            {
                deviceId=textBox_ID.Text
                
            };
            // The reply arrives as WRITE_DEVICE_ID, which shows the success message.
            string cMsg = "WRITE_DEVICE_ID" + JsonConvert.SerializeObject(main) + "END";
            sUDPWorkThread.sendToMsgToPort8899(cMsg);

        }
    }
}
