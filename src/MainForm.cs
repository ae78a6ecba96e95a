/*
 * Main window of a configuration tool that talks to a device over UDP and shows its serial,
 * network, Wi-Fi, MQTT cloud, MQTT device and Modbus settings. The settings sit in struct fields,
 * and the set*UI methods copy them into text boxes, combo boxes and three parameter grids.
 * MainForm_Load decides the order: it resets the controls and defaults, lists the PC's IPv4
 * addresses, builds the serial device entry and timer, and fills the grids with fixed rows. It
 * starts the timer last, so the grids' rows exist before anything that indexes them by number.
 * button_startServerA_Click switches between connecting and disconnecting, using sUDPYes,
 * sUDP_BusyFlag, sUDP_WorkStep and sUDPConnectWaitTime as shared state.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace WIFI_M01_Tool
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Counts the rows setMqttModbusUI has added. It is pre-incremented before each add, so
        /// after the first row it is 1, and both the grid row index and the _sMqttModbusParaRegs
        /// index are this value minus one. Nothing in this file lowers it again.
        /// </summary>
        private int mbParmCurRowNum = 0;     //modbus tab下一行数据后计数

        /// <summary>
        /// Serial settings are kept as combo-box indices, not raw values: buadNum 3 means the
        /// fourth entry of comboBox_BUAD. setComUI turns them back into selections, and remaps
        /// modeNum on the way.
        /// </summary>
        private struct _comParaRegs
        {
            public int modeNum, buadNum, dataNum, checkNum, stopNum;  //定义枚举类型UARTPARA_TYPE 
            public string rIP;//远程IP
            public int rPort;//远程端口
            public int sTime;
        }
        /// <summary>
        /// A new struct leaves the ints at 0 and the strings null; upAllUI then sets rIP to an
        /// empty string and the numeric defaults.
        /// </summary>
        private _comParaRegs sComParaRegs = new _comParaRegs();

        /// <summary>
        /// setMyselfUI reads only dhcpFlag from this struct, and accepts just the codes 0x44 and
        /// 0x53.
        /// </summary>
        private _staIpParaRegs sStaIpParaRegs = new _staIpParaRegs();

        /// <summary>
        /// Shown by setMyselfUI and setWifiUI. wifiMode is used directly as the comboBox_WIFIMODE
        /// index, so only 0 and 1 are accepted. apFlag is a code checked against 0x41 and 0x53.
        /// </summary>
        private struct _deviceParaRegs
        {
            public int m_inch;//模拟量输入通道数
            public int wifiMode;
            public int apFlag;
            public string wifiName;
            public string wifiPass;
            public string myIP;//本机IP
            public string myGate;//本机GATE
            public string mySubnet;//本机MASK
            public string myMac;//本机MAC
            public string myID;  //设备ID
            public int port;
            public string version;//版本
        }
        /// <summary>
        /// myID is also read by setComUI for textBox_DeviceID and, while connected, for
        /// textBox_dtuId.
        /// </summary>
        private _deviceParaRegs sDeviceParaRegs = new _deviceParaRegs();

        /// <summary>
        /// The four values map one-to-one, in field order, onto rows 0 to 3 of
        /// dataGridView_deviceParm. The units come from those row labels: milliseconds for the
        /// first two, seconds for the last two.
        /// </summary>
        private struct _mqttDeviceParaRegs
        {
            public int wait_rsp_time;
            public int poll_delay_time;
            public int heart_intv;
            public int upload_intv;
        };
        /// <summary>
        /// Copied by setMqttCloudUI into cloud grid rows 0-4, 6-10 and 12-16.
        /// </summary>
        private _mqttCloudParaRegs sMqttCloudParaRegs = new _mqttCloudParaRegs();
        private _mqttDeviceParaRegs _sMqttDeviceParaRegs = new _mqttDeviceParaRegs();
        /// <summary>
        /// topicJsonKey and topicList are parallel arrays: index i pairs a JSON key with its grid
        /// label. Publish topics are at 0-4 and subscribe topics at 5-9, and both arrays have
        /// C_TOPIC_NUM entries.
        /// </summary>
        private string[] topicJsonKey = new string[10] { "publish_key1", "publish_key2", "publish_key3", "publish_key4", "publish_key5", "subscribe_key1", "subscribe_key2", "subscribe_key3", "subscribe_key4", "subscribe_key5" };
        private string[] topicList = new string[10] { "发布主题1", "发布主题2", "发布主题3", "发布主题4", "发布主题5", "订阅主题1", "订阅主题2", "订阅主题3", "订阅主题4", "订阅主题5" };
        /// <summary>
        /// The index is the Modbus function code minus one. setMqttModbusUI writes the same six
        /// label strings out by hand, so a change here must be made there too, or the cell text
        /// will not match.
        /// </summary>
        private string[] funcList = new string[6] { "1.读DO线圈状态", "2.读DI输入状态", "3.读保持寄存器", "4.读输入寄存器", "5.写DO线圈", "6.写保持寄存器" };
        /// <summary>
        /// Fixed at 50 elements, each defaulted. setMqttModbusUI indexes it with mbParmCurRowNum -
        /// 1, so at most 50 rows can be displayed from it.
        /// </summary>
        private _mqttModbusParaRegs[] _sMqttModbusParaRegs = new _mqttModbusParaRegs[50];

        /// <summary>
        /// Receive state for an incoming framed message: a running byte count, the current field
        /// and its expected length. The two byte arrays are null after new until something
        /// allocates them.
        /// </summary>
        private struct _BIOT_MsgRegs
        {
            //缓存区
            public int left_data_cnt;  //剩余数据缓存计数
            public byte mprotocol_domain;//micropython协议中的报文域变量
            public int mprotocol_rxCnt;         //mprotocol接收计数
            public byte mprotocol_bytenum;//报文应用域实际报文字节数
            public byte[] rxMprotocol_buf;
            public byte[] tStr30;
        }
        private _BIOT_MsgRegs sBIOT_MsgRegs = new _BIOT_MsgRegs();
        #region 更新参数
        /// <summary>
        /// Starts with no update running and no device acknowledgement awaited. The wait counter is
        /// at 0, with a limit of 150.
        /// </summary>
        private _updateParaRegs updateParaRegs = new _updateParaRegs()
        {
            updatingFlag = false,
            waitOtaDvcAckFlag = false,
            waitOtaDvcAckCurTime = 0,
            waitOtaDvcAckMaxTime = 150
        };
        #endregion
        /// <summary>
        /// Picks the branch of button_startServerA_Click. setComUI also fills textBox_dtuId only
        /// while this is true.
        /// </summary>
        private bool sUDPYes = false;   //标记UDP  是否开启 
        private bool waitWtMbParmRetFlag = true;
        private bool timeoutFlag = false;
        private byte[] sProductId = new byte[5] { 0x17, 0x09, 0xa0, 0x00, 0x01 };
        private byte[] sDeviceId = new byte[8] { 0x10, 0x00, 0x00, 0x00, 0x20, 0x19, 0x00, 0x00 };


        /// <summary>
        /// Created fresh on each connect and set to null on disconnect. It stays null until the
        /// first connect.
        /// </summary>
        private UDPWorkThread sUDPWorkThread;     //UDP 线程工作类
        private TCPWorkThread sTCPWorkThread;     //TCP 线程工作类
        /// <summary>
        /// The period in milliseconds for vTimerOne. System.Timers.Timer raises Elapsed on a
        /// thread-pool thread, so handler code that touches controls has to marshal to the UI
        /// thread.
        /// </summary>
        private const int C_TIMER_THREAD = 100;	                            //定时器周期(毫秒)
        private myComLibAPI mMyComLibAPI;                                   //串口操作实例化
        private ComDeviceEnty mComDeviceEnty;                               //串口设备
        private System.Timers.Timer vTimerOne;                              //系统级定时器

        /// <summary>
        /// Stays null until an instance is assigned.
        /// </summary>
        private CALLABEX_IOT_Pro sCALLABEX_IOT_Pro = null;                            //AIOT实例化
        private bool sTCPYes = false;
        private bool sTCPWork = false;                                  //TCP 测试功能
        /// <summary>
        /// Set when a connection starts and cleared on disconnect. While it is set, a second
        /// connect click is refused with a message.
        /// </summary>
        private bool sUDP_BusyFlag = false;
        /// <summary>
        /// Reset to 0 both when a connection starts and when it is closed.
        /// </summary>
        private int sUDPConnectWaitTime = 0;
        /// <summary>
        /// Holds 200 at start and after a disconnect, and 0 once a connection attempt begins.
        /// </summary>
        private int sUDP_WorkStep = 200;

        /// <summary>
        /// The column numbers match the cell indices used in setMqttModbusUI: 1 topic, 2 function
        /// tag, 3 slave address, 4 function, 5 register address. Column 0 holds the row number.
        /// </summary>
        private const int C_TOPIC_NUM = 10;
        private const int C_FUNC_NUM = 6;
        private const int C_TOPIC_COLUMN_NUM = 1;
        private const int C_FUNTAG_COLUMN_NUM = 2;
        private const int C_STANUM_COLUMN_NUM = 3;
        private const int C_FUNC_COLUMN_NUM = 4;
        private const int C_REGADDR_COLUMN_NUM = 5;
        private const int C_SET_ID_FLAG = 0;
        private string firmwareFilePath;    //固件文件的路径
        private string mqttParmFilePath;    //MQTT 参数文件的路径

        private System.ComponentModel.IContainer components = null;

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Builds the designer controls, then centers the window on screen.
        /// </summary>
        public MainForm()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();

            // Set after InitializeComponent, so it overrides any start position the designer code
            // assigned.
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        }
        #endregion

        /// <summary>
        /// 应用窗口初始化入口初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>	
        /// 
        private void MainForm_Load(object sender, System.EventArgs e)
        {
            // upAllUI runs first, so the combo boxes and sComParaRegs have defaults before
            // anything reads them. getAll_IP fills the PC address list before the user can press
            // connect.
            upAllUI();   //UI更新
            getAll_IP(); //获取PC网络   
            // Starts from fixed defaults; updateComPara overwrites the baud, data length, port,
            // stop, parity and user name from the serial combo boxes.
            mComDeviceEnty = new ComDeviceEnty("MD00", null, 9600, 8, null, null);    //串口设备实例化
            sDeviceParaRegs.myIP = "";   //互斥导致端口失联     

            //**************定时器及定时器函数初始化********************/			
            vTimerOne = new System.Timers.Timer(C_TIMER_THREAD);
            // Each init appends rows, so it must run only once. A second call would add duplicate
            // rows after the fixed indices the set*UI methods write to.
            dataGridViewOfCloudParmRowInit();
            dataGridViewOfDeviceParmRowInit();
            dataGridViewOfModbusParmRowInit();
            // Started after the grids are filled, so anything the timer triggers finds rows 0-16
            // of the cloud grid and rows 0-3 of the device grid already present.
            startTimer();   //开启定时器
        }

        //更新串口参数
        private void updateComPara(string tUserComName)
        {
            // If any field is unset, a message is shown and mComDeviceEnty is left unchanged.
            if ((setUartBaudCb.Text == null) || (setUartDataNumCb.Text == null) || (setUartStopNumCb.Text == null) || (setUartCheckNumCb.Text == null))
            {
                MessageBox.Show("开启串口前，请配置参数...", "错误提示：");
                // 退出
                return;
            }

            // 更新设备参数
            mComDeviceEnty.comBaud = Convert.ToInt32(setUartBaudCb.Text);
            // Convert.ToInt32 throws FormatException when the text is not an integer, and
            // setUartNumCb needs a selected item, since SelectedItem.ToString() is called on it.
            // Stop bits and parity are stored as text, unparsed.
            mComDeviceEnty.comDataLen = Convert.ToInt32(setUartDataNumCb.Text);
            mComDeviceEnty.comNumber = setUartNumCb.SelectedItem.ToString();
            mComDeviceEnty.comStopLen = setUartStopNumCb.Text;
            mComDeviceEnty.comChkMode = setUartCheckNumCb.Text;
            mComDeviceEnty.comUserName = tUserComName;
        }

        //*************************建立连接***********************************************
        private void button_startServerA_Click(object sender, System.EventArgs e)
        {
            // While not connected, a click starts a connection; while connected, a click tears it
            // down and resets every connection field.
            if (!sUDPYes)
            {
                // A connection attempt is still running, so a second worker is not created on top
                // of it.
                if (sUDP_BusyFlag)
                {
                    MessageBox.Show("正在建立连接,请等待10S！", "ERROR:");
                    return;
                }
                // The worker binds to the PC address chosen in comboBox_pcIp, and incoming
                // messages reach UDPServerMsgReceive through the callback. sUDPYes is left false
                // here.
                sUDPWorkThread = new UDPWorkThread(comboBox_pcIp.Text, 30);
                sUDPWorkThread.UDPServerHandlerCallback += new UDPWorkThread.UDPServerHandler(UDPServerMsgReceive);
                sUDPWorkThread.startUDPServer();    //先读取通信模块IP
                sUDP_BusyFlag = true;
                button_startServerA.BackColor = Color.CadetBlue;
                button_startServerA.Text = "连接中";
                comboBox_pcIp.Enabled = false;
                sUDPConnectWaitTime = 0;
                // The step and wait counters restart from 0 for this attempt, while sUDP_BusyFlag
                // blocks repeat clicks.
                sUDP_WorkStep = 0;
            }
            else
            {
                // Sends a message through the worker, then blocks the UI thread for one second
                // before closing it, so the close comes at least a second after the send.
                sUDPWorkThread.sendToMsgToPort8899("---");
                comboBox_pcIp.Enabled = true;
                System.Threading.Thread.Sleep(1000);
                if (sUDPWorkThread != null)
                    sUDPWorkThread.closeUDP_BroadcastThread();
                sUDPWorkThread = null;
                sUDPYes = false;
                sUDPConnectWaitTime = 0;
                // Puts the step back to its idle value of 200 and clears the busy flag, so the
                // next click starts a fresh connection.
                sUDP_WorkStep = 200;
                sUDP_BusyFlag = false;
                
                button_startServerA.BackColor = Color.DodgerBlue;
                button_startServerA.Text = "启动连接";
                // Clears the displayed ID, which setComUI only refills while sUDPYes is true.
                textBox_dtuId.Text = "";
            }
        }

        //**********************************获取本机IP
        private string getAll_IP()
        {

            // Dns.GetHostEntry with an empty string resolves the local machine, so the address
            // list is the PC's own addresses.
            string name = "";
            IPAddress[] ipadrlist = Dns.GetHostEntry(name).AddressList;
            comboBox_pcIp.Items.Clear();
            for (int i = 0; i < ipadrlist.Length; i++)
            {
                // Only IPv4 addresses are listed; IPv6 entries from the same host entry are
                // skipped.
                if (ipadrlist[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    comboBox_pcIp.Items.Add(ipadrlist[i].ToString());
                }
            }
            // With no IPv4 address, nothing is selected and comboBox_pcIp.Text stays empty, and
            // that empty text is what a connect click passes to UDPWorkThread.
            if (comboBox_pcIp.Items.Count > 0)
            {
                comboBox_pcIp.SelectedIndex = 0;
            }

            // Returns the lookup name, not an address; MainForm_Load ignores the result.
            return name;
        }


        /// <summary>
        /// Resets control visibility and serial defaults. Baud index 3 is used both for
        /// setUartBaudCb and sComParaRegs.buadNum, so both baud selectors start on the same index.
        /// </summary>
        private void upAllUI()
        {
            checkBox_apFlag.Enabled = true;
            label_ID.Visible = false;
            textBox_ID.Visible = false;
            button_FactorySet.Visible = false;
            textBox_MyIP.Enabled = true;
            textBox_MySubnet.Enabled = true;
            textBox_MyGate.Enabled = true;
            label_MAC.Visible = true;
            textBox_MAC.Visible = true;
            button_setStaIp.Visible = true;
            checkBox_dhcp.Visible = true;

            setUartBaudCb.SelectedIndex = 3;
            setUartNumCb.SelectedIndex = 0;
            setUartCheckNumCb.SelectedIndex = 0;
            setUartDataNumCb.SelectedIndex = 0;
            setUartStopNumCb.SelectedIndex = 0;

            panel_mqtt.Visible = false;
            panel_update.Visible = false;
            // The struct must be filled before setComUI runs, because setComUI copies these values
            // into the communication-parameter combo boxes.
            sComParaRegs.modeNum = 0;
            sComParaRegs.buadNum = 3;
            sComParaRegs.dataNum = 0;
            sComParaRegs.checkNum = 0;
            sComParaRegs.stopNum = 0;
            sComParaRegs.rIP = "";
            sComParaRegs.rPort = 0;
            sComParaRegs.sTime = 0;
            setComUI();
            comboBox_MODE.Size = new System.Drawing.Size(263, 20);
            textBox_dtuId.Visible = false;
            textBox_staOuttime.Visible = false;
            label12.Visible = false;
            label13.Visible = false;
            button_cpId.Visible = false;
        }

        //云参数表初始化
        private void dataGridViewOfCloudParmRowInit()
        {
            dataGridView_cloudParm.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView_cloudParm.Rows.Add(new object[] { "云服务器网址", "www.aliyun.com" });
            dataGridView_cloudParm.Rows.Add(new object[] { "云服务器端口", "1883" });
            dataGridView_cloudParm.Rows.Add(new object[] { "用户登录ID" });
            dataGridView_cloudParm.Rows.Add(new object[] { "用户名" });
            dataGridView_cloudParm.Rows.Add(new object[] { "用户密码" });
            dataGridView_cloudParm.Rows.Add(new object[] { "订阅QOS" });
            // Index 5 is the subscribe QOS row only if the grid was empty before this method ran.
            DataGridViewRow row = dataGridView_cloudParm.Rows[5];
            DataGridViewComboBoxCell cbc1 = new DataGridViewComboBoxCell();
            cbc1.Items.AddRange(new object[] { "QOS0" });
            // The text cell is swapped for a combo cell offering only QOS0. The items are added
            // before the value is set, because a combo cell's value has to be one of its items to
            // display.
            row.Cells[1] = cbc1;
            row.Cells[1].Value = "QOS0";

            dataGridView_cloudParm.Rows.Add(new object[] { "订阅主题1" });
            dataGridView_cloudParm.Rows.Add(new object[] { "订阅主题2" });
            dataGridView_cloudParm.Rows.Add(new object[] { "订阅主题3" });
            dataGridView_cloudParm.Rows.Add(new object[] { "订阅主题4" });
            dataGridView_cloudParm.Rows.Add(new object[] { "订阅主题5" });
            dataGridView_cloudParm.Rows.Add(new object[] { "发布QOS" });
            // Row 11 is the publish QOS row; it is given the same single-choice combo as row 5.
            row = dataGridView_cloudParm.Rows[11];
            cbc1 = new DataGridViewComboBoxCell();
            cbc1.Items.AddRange(new object[] { "QOS0" });
            row.Cells[1] = cbc1;
            row.Cells[1].Value = "QOS0";
            dataGridView_cloudParm.Rows.Add(new object[] { "发布主题1" });
            dataGridView_cloudParm.Rows.Add(new object[] { "发布主题2" });
            dataGridView_cloudParm.Rows.Add(new object[] { "发布主题3" });
            dataGridView_cloudParm.Rows.Add(new object[] { "发布主题4" });
            dataGridView_cloudParm.Rows.Add(new object[] { "发布主题5" });

            dataGridView_cloudParm.Visible = true;
        }
        //设备参数表初始化
        private void dataGridViewOfDeviceParmRowInit()
        {
            dataGridView_deviceParm.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView_deviceParm.Visible = false;
            dataGridView_deviceParm.Rows.Add(new object[] { "响应等待时间(ms)", "1000" });
            dataGridView_deviceParm.Rows.Add(new object[] { "轮询延时时间(ms)", "20" });
            dataGridView_deviceParm.Rows.Add(new object[] { "心跳间隔时间(秒)", "60" });
            dataGridView_deviceParm.Rows.Add(new object[] { "上传间隔时间(秒)", "2" });
        }

        //MODBUS参数表初始化
        private void dataGridViewOfModbusParmRowInit()
        {
            dataGridView_modbusParm.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView_modbusParm.Visible = false;
            button_insertRow.Visible = false;
            button_deleteRow.Visible = false;
            button_deleteRow.Enabled = false;
        }

        /// <summary>
        /// Pushes sComParaRegs and the device ID into the communication controls.
        /// </summary>
        private void setComUI()
        {
            comboBox_BUAD.SelectedIndex = sComParaRegs.buadNum;
            comboBox_CHECK.SelectedIndex = sComParaRegs.checkNum;
            // A dataNum above 1 is reset to 0 on the field itself, so the stored value changes as
            // well as the selection.
            if (sComParaRegs.dataNum > 1)
                sComParaRegs.dataNum = 0;
            comboBox_DATA.SelectedIndex = sComParaRegs.dataNum;
            comboBox_STOP.SelectedIndex = sComParaRegs.stopNum;
            // Some stored mode numbers map to a different combo index: 5 to 3, 6 to 4, 8 to 6, 9
            // to 5. Any other value is used as the index unchanged, so mode 2 selects index 2.
            if ((sComParaRegs.modeNum == 5) || (sComParaRegs.modeNum == 6))
                comboBox_MODE.SelectedIndex = sComParaRegs.modeNum - 2;
            else if (sComParaRegs.modeNum == 8)
                comboBox_MODE.SelectedIndex = 6;
            else if (sComParaRegs.modeNum == 9)
                comboBox_MODE.SelectedIndex = 5;
            else
                comboBox_MODE.SelectedIndex = sComParaRegs.modeNum;
            textBox_RIP_485.Text = sComParaRegs.rIP;
            textBox_RPORT_485.Text = sComParaRegs.rPort.ToString();
            textBox_staOuttime.Text = sComParaRegs.sTime.ToString();
            textBox_DeviceID.Text = sDeviceParaRegs.myID;
            // The shown ID is the fixed prefix followed by myID, so myID "0001" gives
            // "625120010001".
            if (sUDPYes)
                textBox_dtuId.Text = "62512001" + sDeviceParaRegs.myID;
        }

        /// <summary>
        /// The text fields are always updated first. Then DHCP, Wi-Fi mode and AP flag are each
        /// checked; the first code that is not recognized shows a message and returns, so the
        /// controls after it, textBox_Version included, keep their old values. For example,
        /// wifiMode 2 leaves checkBox_apFlag and the version unchanged.
        /// </summary>
        private void setMyselfUI()
        {
            textBox_MyIP.Text = sDeviceParaRegs.myIP;
            textBox_MyGate.Text = sDeviceParaRegs.myGate;
            textBox_MySubnet.Text = sDeviceParaRegs.mySubnet;
            textBox_MAC.Text = sDeviceParaRegs.myMac;
            textBox_ID.Text = sDeviceParaRegs.myID;
            textBox_Server0Port.Text = sDeviceParaRegs.port.ToString();
            if (sStaIpParaRegs.dhcpFlag == 0x44)
                checkBox_dhcp.Checked = true;
            else if (sStaIpParaRegs.dhcpFlag == 0x53)
                checkBox_dhcp.Checked = false;
            else
            {
                MessageBox.Show("读取DHCP状态错误", "错误提示");
                return;
            }
            if (sDeviceParaRegs.wifiMode == 0)
            {
                button_swWifiMode.Text = "切换STA";
                checkBox_apFlag.Enabled = true;
            }
            else if (sDeviceParaRegs.wifiMode == 1)
            {
                button_swWifiMode.Text = "切换AP";
                checkBox_apFlag.Enabled = true;
            }
            else
            {
                MessageBox.Show("读取WIFI模式错误", "错误提示");
                return;
            }
            // Only reached with wifiMode 0 or 1, which the checks above guarantee, so the index is
            // in range for a two-item combo.
            comboBox_WIFIMODE.SelectedIndex = sDeviceParaRegs.wifiMode;
            if (sDeviceParaRegs.apFlag == 0x41)
                checkBox_apFlag.Checked = true;
            else if (sDeviceParaRegs.apFlag == 0x53)
                checkBox_apFlag.Checked = false;
            else
            {
                MessageBox.Show("读取STA模式AP开启状态错误", "错误提示");
                return;
            }
            textBox_Version.Text = sDeviceParaRegs.version;
        }

        private void setWifiUI()
        {
            textBox_WIFINAME.Text = sDeviceParaRegs.wifiName;
            textBox_WIFIPASS.Text = sDeviceParaRegs.wifiPass;
        }

        //显示 MQTT 云参数
        private void setMqttCloudUI()
        {
            dataGridView_cloudParm.Rows[0].Cells[1].Value = sMqttCloudParaRegs.host_url;
            dataGridView_cloudParm.Rows[1].Cells[1].Value = sMqttCloudParaRegs.host_port;
            dataGridView_cloudParm.Rows[2].Cells[1].Value = sMqttCloudParaRegs.client_id;
            dataGridView_cloudParm.Rows[3].Cells[1].Value = sMqttCloudParaRegs.username;
            dataGridView_cloudParm.Rows[4].Cells[1].Value = sMqttCloudParaRegs.passwd;
            // Both QOS cells are rebuilt as fresh combo cells with only QOS0, so they show QOS0
            // whatever the device reported.
            DataGridViewRow row = dataGridView_cloudParm.Rows[5];
            DataGridViewComboBoxCell cbc1 = new DataGridViewComboBoxCell();
            cbc1.Items.AddRange(new object[] { "QOS0" });
            row.Cells[1] = cbc1;
            row.Cells[1].Value = "QOS0";
            dataGridView_cloudParm.Rows[6].Cells[1].Value = sMqttCloudParaRegs.subscribe_key1;
            dataGridView_cloudParm.Rows[7].Cells[1].Value = sMqttCloudParaRegs.subscribe_key2;
            dataGridView_cloudParm.Rows[8].Cells[1].Value = sMqttCloudParaRegs.subscribe_key3;
            dataGridView_cloudParm.Rows[9].Cells[1].Value = sMqttCloudParaRegs.subscribe_key4;
            dataGridView_cloudParm.Rows[10].Cells[1].Value = sMqttCloudParaRegs.subscribe_key5;
            row = dataGridView_cloudParm.Rows[11];
            cbc1 = new DataGridViewComboBoxCell();
            cbc1.Items.AddRange(new object[] { "QOS0" });
            row.Cells[1] = cbc1;
            row.Cells[1].Value = "QOS0";
            dataGridView_cloudParm.Rows[12].Cells[1].Value = sMqttCloudParaRegs.publish_key1;
            dataGridView_cloudParm.Rows[13].Cells[1].Value = sMqttCloudParaRegs.publish_key2;
            dataGridView_cloudParm.Rows[14].Cells[1].Value = sMqttCloudParaRegs.publish_key3;
            dataGridView_cloudParm.Rows[15].Cells[1].Value = sMqttCloudParaRegs.publish_key4;
            dataGridView_cloudParm.Rows[16].Cells[1].Value = sMqttCloudParaRegs.publish_key5;
        }

        //显示 MQTT 设备参数
        private void setMqttDeviceUI()
        {
            // The ints are put straight into the cells, and the grid shows them as text in rows
            // 0-3.
            dataGridView_deviceParm.Rows[0].Cells[1].Value = _sMqttDeviceParaRegs.wait_rsp_time;
            dataGridView_deviceParm.Rows[1].Cells[1].Value = _sMqttDeviceParaRegs.poll_delay_time;
            dataGridView_deviceParm.Rows[2].Cells[1].Value = _sMqttDeviceParaRegs.heart_intv;
            dataGridView_deviceParm.Rows[3].Cells[1].Value = _sMqttDeviceParaRegs.upload_intv;
        }

        //显示 MQTT Modbus 参数
        private void setMqttModbusUI(bool parmFromFile)
        {
            // Column 0 gets the 1-based row number: the first call writes "1" and then works on
            // row 0 and array entry 0.
            dataGridView_modbusParm.Rows.Add(new object[] { (++mbParmCurRowNum).ToString() });
            // Assumes the grid held exactly mbParmCurRowNum - 1 rows before the add, so the new
            // row sits at that index.
            DataGridViewRow row = dataGridView_modbusParm.Rows[mbParmCurRowNum - 1];
            // The topic and function cells are the columns' own combo cells; only their item lists
            // are set here, as Mono's cell setter inserts a cell instead of replacing one.
            DataGridViewComboBoxCell cbc1 = (DataGridViewComboBoxCell)row.Cells[1];

            row.Cells[2].Value = _sMqttModbusParaRegs[mbParmCurRowNum - 1].function_tag;
            row.Cells[3].Value = _sMqttModbusParaRegs[mbParmCurRowNum - 1].slave_addr;
            row.Cells[5].Value = _sMqttModbusParaRegs[mbParmCurRowNum - 1].register_addr;

            // Items are cleared and refilled on every call, so each row offers an empty choice
            // plus the ten topic labels. The value is set only after this, when it is already one
            // of the items.
            cbc1.Items.Clear();
            cbc1.Items.AddRange(new object[] { "" });
            cbc1.Items.AddRange(new object[] { "发布主题1" });
            cbc1.Items.AddRange(new object[] { "发布主题2" });
            cbc1.Items.AddRange(new object[] { "发布主题3" });
            cbc1.Items.AddRange(new object[] { "发布主题4" });
            cbc1.Items.AddRange(new object[] { "发布主题5" });
            cbc1.Items.AddRange(new object[] { "订阅主题1" });
            cbc1.Items.AddRange(new object[] { "订阅主题2" });
            cbc1.Items.AddRange(new object[] { "订阅主题3" });
            cbc1.Items.AddRange(new object[] { "订阅主题4" });
            cbc1.Items.AddRange(new object[] { "订阅主题5" });

            // Cell 4 is the function column, and it gets an empty choice plus the six function
            // labels.
            cbc1 = (DataGridViewComboBoxCell)row.Cells[4];
            cbc1.Items.Clear();
            cbc1.Items.AddRange(new object[] { "" });
            cbc1.Items.AddRange(new object[] { "1.读DO线圈状态" });
            cbc1.Items.AddRange(new object[] { "2.读DI输入状态" });
            cbc1.Items.AddRange(new object[] { "3.读保持寄存器" });
            cbc1.Items.AddRange(new object[] { "4.读输入寄存器" });
            cbc1.Items.AddRange(new object[] { "5.写DO线圈" });
            cbc1.Items.AddRange(new object[] { "6.写保持寄存器" });

            // Finds which JSON key the stored topic equals and shows the label at the same index.
            // For example, "subscribe_key2" matches index 6 and shows "订阅主题2". A topic that
            // matches no key, null included, leaves the cell empty.
            for (int i = 0; i < C_TOPIC_NUM; i++)
            {
                if (topicJsonKey[i].Equals(_sMqttModbusParaRegs[mbParmCurRowNum - 1].topic))
                {
                    if (i < 5)
                    {
                        row.Cells[1].Value = topicList[i];
                    }
                    else
                    {
                        row.Cells[1].Value = topicList[i];
                    }
                    break;
                }
            }

            // Function codes 1-6 select the matching label; any other code leaves the cell empty.
            switch (_sMqttModbusParaRegs[mbParmCurRowNum - 1].function_code)
            {
                case 1:
                    row.Cells[4].Value = "1.读DO线圈状态";
                    break;
                case 2:
                    row.Cells[4].Value = "2.读DI输入状态";
                    break;
                case 3:
                    row.Cells[4].Value = "3.读保持寄存器";
                    break;
                case 4:
                    row.Cells[4].Value = "4.读输入寄存器";
                    break;
                case 5:
                    row.Cells[4].Value = "5.写DO线圈";
                    break;
                case 6:
                    row.Cells[4].Value = "6.写保持寄存器";
                    break;
                default:
                    break;
            }

            // At least one row now exists, so deleting is allowed.
            button_deleteRow.Enabled = true;
        }

        private void dataGridView_modbusParm_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Form controls used by the methods above. setMqttModbusUI casts cells 1 and 4 of the
        /// Modbus grid to DataGridViewComboBoxCell, which works only if those positions are the
        /// combo columns dataGridViewComboBoxColumn_Topic and dataGridViewComboBoxColumn_Func.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox_CFG0;
        private System.Windows.Forms.Button button_startServerA;
        private System.Windows.Forms.ComboBox comboBox_pcIp;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox_commParm;
        private System.Windows.Forms.ComboBox comboBox_STOP;
        private System.Windows.Forms.ComboBox comboBox_DATA;
        private System.Windows.Forms.ComboBox comboBox_CHECK;
        private System.Windows.Forms.ComboBox comboBox_BUAD;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem commParm_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_about;
        private System.Windows.Forms.GroupBox groupBox_U00;
        private System.Windows.Forms.GroupBox groupBox_485_10;
        private System.Windows.Forms.TextBox textBox_RPORT_485;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBox_RIP_485;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBox_MODE;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox_485_00;
        private System.Windows.Forms.Button button_RdCommPara;
        private System.Windows.Forms.TextBox textBox_Version;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Button button_commParm;
        private System.Windows.Forms.GroupBox groupBox_mySelf;
        private System.Windows.Forms.TextBox textBox_MySubnet;
        private System.Windows.Forms.Label label_MySubnet;
        private System.Windows.Forms.TextBox textBox_MyGate;
        private System.Windows.Forms.Label label_MyGate;
        private System.Windows.Forms.TextBox textBox_MyIP;
        private System.Windows.Forms.Label label_MyIP;
        private System.Windows.Forms.TextBox textBox_ID;
        private System.Windows.Forms.Label label_ID;
        private System.Windows.Forms.Button button_FactorySet;
        private System.Windows.Forms.TextBox textBox_Server0Port;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.ToolStripMenuItem mqtt_ToolStripMenuItem_Mqtt;
        private System.Windows.Forms.Panel panel_WIFIMODE;
        private System.Windows.Forms.ComboBox comboBox_WIFIMODE;
        private System.Windows.Forms.Label label74;
        private System.Windows.Forms.Panel panel_commParm;
        private System.Windows.Forms.GroupBox groupBox_wifiParm;
        private System.Windows.Forms.Button button_RSWIFI;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.Button button_WIFISET;
        private System.Windows.Forms.Label label72;
        private System.Windows.Forms.TextBox textBox_WIFIPASS;
        private System.Windows.Forms.TextBox textBox_WIFINAME;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.Panel panel_AIOT;
        private System.Windows.Forms.GroupBox groupBox_AIOT;
        private System.Windows.Forms.GroupBox groupBox_ComMsg;
        private System.Windows.Forms.Button uartSendMsgBtn;
        private System.Windows.Forms.Button button_ClrRxBuf;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.TextBox TextBox_userTxMsg;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.TextBox TextBox_AIOTUartRx;
        private System.Windows.Forms.GroupBox groupBox_OpenCom;
        private System.Windows.Forms.Button openUartBtn;
        private System.Windows.Forms.ComboBox setUartStopNumCb;
        private System.Windows.Forms.ComboBox setUartDataNumCb;
        private System.Windows.Forms.ComboBox setUartCheckNumCb;
        private System.Windows.Forms.ComboBox setUartBaudCb;
        private System.Windows.Forms.ComboBox setUartNumCb;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.TextBox textBox_DeviceID;
        private System.Windows.Forms.PictureBox pictureBox_tcpfLAG;
        private System.Windows.Forms.Label label_TCPFlag;
        private System.Windows.Forms.Button button_CloseClientA;
        private System.Windows.Forms.Button button_OpenClientA;
        private System.Windows.Forms.TextBox textBox_rPort;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.TextBox textBox_rIP;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.Button button_RdWifiPara;
        private System.Windows.Forms.Button button_getPcIP;
        private System.Windows.Forms.Panel panel_mqtt;
        private System.Windows.Forms.RadioButton radioButton_modbusParm;
        private System.Windows.Forms.RadioButton radioButton_cloudParm;
        private System.Windows.Forms.RadioButton radioButton_deviceParm;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button1_RSWIFI;
        private System.Windows.Forms.Button button_RdMqttPara;
        private System.Windows.Forms.Button button_WtMqttPara;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox_result;
        private System.Windows.Forms.DataGridView dataGridView_deviceParm;
        private System.Windows.Forms.DataGridView dataGridView_cloudParm;
        private System.Windows.Forms.DataGridView dataGridView_modbusParm;
        private System.Windows.Forms.Button button_insertRow;
        private System.Windows.Forms.Button button_deleteRow;
        private System.Windows.Forms.Button button_setStaIp;
        private System.Windows.Forms.CheckBox checkBox_dhcp;
        private System.Windows.Forms.TextBox textBox_MAC;
        private System.Windows.Forms.Label label_MAC;
        private System.Windows.Forms.Button button_swWifiMode;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn_Topic;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn_Func;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.CheckBox checkBox_apFlag;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Updata;
        private System.Windows.Forms.Panel panel_update;
        private System.Windows.Forms.GroupBox groupBox_update;
        private System.Windows.Forms.Button button_browseFirmware;
        private System.Windows.Forms.Button button_update;
        private System.Windows.Forms.TextBox textBox_filePath;
        private System.Windows.Forms.ProgressBar progressBar_update;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBox_hint;
        private System.Windows.Forms.Button button_RstParm;
        private System.Windows.Forms.Button button_exportJson;
        private System.Windows.Forms.Button button_importJson;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.TextBox textBox_dtuId;
        private System.Windows.Forms.Button button_cpId;
        private System.Windows.Forms.TextBox textBox_staOuttime;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button button_BIOT_HandMsg;
        private System.Windows.Forms.Button button_BIOT_HeadMsg;
        private System.Windows.Forms.Button button_BIOT_TailMsg;
    }
}
