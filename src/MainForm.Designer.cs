namespace WIFI_M01_Tool
{
    partial class MainForm
    {
        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.commParm_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mqtt_ToolStripMenuItem_Mqtt = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Updata = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_about = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox_CFG0 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_pcIp = new System.Windows.Forms.ComboBox();
            this.button_getPcIP = new System.Windows.Forms.Button();
            this.button_startServerA = new System.Windows.Forms.Button();
            this.button_RdCommPara = new System.Windows.Forms.Button();
            this.button_RSWIFI = new System.Windows.Forms.Button();
            this.button_RstParm = new System.Windows.Forms.Button();
            this.panel_commParm = new System.Windows.Forms.Panel();
            this.groupBox_mySelf = new System.Windows.Forms.GroupBox();
            this.label_MyIP = new System.Windows.Forms.Label();
            this.textBox_MyIP = new System.Windows.Forms.TextBox();
            this.label_MySubnet = new System.Windows.Forms.Label();
            this.textBox_MySubnet = new System.Windows.Forms.TextBox();
            this.checkBox_dhcp = new System.Windows.Forms.CheckBox();
            this.label_MyGate = new System.Windows.Forms.Label();
            this.textBox_MyGate = new System.Windows.Forms.TextBox();
            this.label_MAC = new System.Windows.Forms.Label();
            this.textBox_MAC = new System.Windows.Forms.TextBox();
            this.button_setStaIp = new System.Windows.Forms.Button();
            this.label66 = new System.Windows.Forms.Label();
            this.textBox_Server0Port = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.textBox_Version = new System.Windows.Forms.TextBox();
            this.label_ID = new System.Windows.Forms.Label();
            this.textBox_ID = new System.Windows.Forms.TextBox();
            this.button_FactorySet = new System.Windows.Forms.Button();
            this.panel_WIFIMODE = new System.Windows.Forms.Panel();
            this.label74 = new System.Windows.Forms.Label();
            this.comboBox_WIFIMODE = new System.Windows.Forms.ComboBox();
            this.button_swWifiMode = new System.Windows.Forms.Button();
            this.checkBox_apFlag = new System.Windows.Forms.CheckBox();
            this.groupBox_wifiParm = new System.Windows.Forms.GroupBox();
            this.label73 = new System.Windows.Forms.Label();
            this.textBox_WIFINAME = new System.Windows.Forms.TextBox();
            this.label72 = new System.Windows.Forms.Label();
            this.textBox_WIFIPASS = new System.Windows.Forms.TextBox();
            this.label71 = new System.Windows.Forms.Label();
            this.button_RdWifiPara = new System.Windows.Forms.Button();
            this.button_WIFISET = new System.Windows.Forms.Button();
            this.groupBox_commParm = new System.Windows.Forms.GroupBox();
            this.groupBox_485_00 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox_BUAD = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBox_DATA = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBox_CHECK = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBox_STOP = new System.Windows.Forms.ComboBox();
            this.groupBox_485_10 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox_MODE = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox_RIP_485 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBox_RPORT_485 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBox_staOuttime = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.textBox_dtuId = new System.Windows.Forms.TextBox();
            this.button_cpId = new System.Windows.Forms.Button();
            this.groupBox_U00 = new System.Windows.Forms.GroupBox();
            this.button_BIOT_HandMsg = new System.Windows.Forms.Button();
            this.button_BIOT_HeadMsg = new System.Windows.Forms.Button();
            this.button_BIOT_TailMsg = new System.Windows.Forms.Button();
            this.button_commParm = new System.Windows.Forms.Button();
            this.panel_AIOT = new System.Windows.Forms.Panel();
            this.groupBox_AIOT = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label69 = new System.Windows.Forms.Label();
            this.textBox_DeviceID = new System.Windows.Forms.TextBox();
            this.label68 = new System.Windows.Forms.Label();
            this.textBox_rIP = new System.Windows.Forms.TextBox();
            this.label67 = new System.Windows.Forms.Label();
            this.textBox_rPort = new System.Windows.Forms.TextBox();
            this.button_OpenClientA = new System.Windows.Forms.Button();
            this.button_CloseClientA = new System.Windows.Forms.Button();
            this.pictureBox_tcpfLAG = new System.Windows.Forms.PictureBox();
            this.label_TCPFlag = new System.Windows.Forms.Label();
            this.groupBox_OpenCom = new System.Windows.Forms.GroupBox();
            this.label65 = new System.Windows.Forms.Label();
            this.setUartNumCb = new System.Windows.Forms.ComboBox();
            this.label64 = new System.Windows.Forms.Label();
            this.setUartBaudCb = new System.Windows.Forms.ComboBox();
            this.label63 = new System.Windows.Forms.Label();
            this.setUartDataNumCb = new System.Windows.Forms.ComboBox();
            this.label62 = new System.Windows.Forms.Label();
            this.setUartCheckNumCb = new System.Windows.Forms.ComboBox();
            this.label61 = new System.Windows.Forms.Label();
            this.setUartStopNumCb = new System.Windows.Forms.ComboBox();
            this.openUartBtn = new System.Windows.Forms.Button();
            this.groupBox_ComMsg = new System.Windows.Forms.GroupBox();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.TextBox_AIOTUartRx = new System.Windows.Forms.TextBox();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.TextBox_userTxMsg = new System.Windows.Forms.TextBox();
            this.uartSendMsgBtn = new System.Windows.Forms.Button();
            this.button_ClrRxBuf = new System.Windows.Forms.Button();
            this.panel_mqtt = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton_cloudParm = new System.Windows.Forms.RadioButton();
            this.radioButton_deviceParm = new System.Windows.Forms.RadioButton();
            this.radioButton_modbusParm = new System.Windows.Forms.RadioButton();
            this.button_RdMqttPara = new System.Windows.Forms.Button();
            this.button_WtMqttPara = new System.Windows.Forms.Button();
            this.button1_RSWIFI = new System.Windows.Forms.Button();
            this.button_exportJson = new System.Windows.Forms.Button();
            this.button_importJson = new System.Windows.Forms.Button();
            this.dataGridView_cloudParm = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridView_deviceParm = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridView_modbusParm = new System.Windows.Forms.DataGridView();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn_Topic = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn_Func = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox_result = new System.Windows.Forms.TextBox();
            this.button_insertRow = new System.Windows.Forms.Button();
            this.button_deleteRow = new System.Windows.Forms.Button();
            this.panel_update = new System.Windows.Forms.Panel();
            this.groupBox_update = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBox_filePath = new System.Windows.Forms.TextBox();
            this.button_browseFirmware = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.progressBar_update = new System.Windows.Forms.ProgressBar();
            this.button_update = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.textBox_hint = new System.Windows.Forms.TextBox();
            this.menuStrip1.SuspendLayout();
            this.groupBox_CFG0.SuspendLayout();
            this.panel_commParm.SuspendLayout();
            this.groupBox_mySelf.SuspendLayout();
            this.panel_WIFIMODE.SuspendLayout();
            this.groupBox_wifiParm.SuspendLayout();
            this.groupBox_commParm.SuspendLayout();
            this.groupBox_485_00.SuspendLayout();
            this.groupBox_485_10.SuspendLayout();
            this.groupBox_U00.SuspendLayout();
            this.panel_AIOT.SuspendLayout();
            this.groupBox_AIOT.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox_OpenCom.SuspendLayout();
            this.groupBox_ComMsg.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.panel_mqtt.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel_update.SuspendLayout();
            this.groupBox_update.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_tcpfLAG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_cloudParm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_deviceParm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_modbusParm)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.commParm_ToolStripMenuItem,
            this.mqtt_ToolStripMenuItem_Mqtt,
            this.toolStripMenuItem_Updata,
            this.ToolStripMenuItem_about});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1000, 25);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // commParm_ToolStripMenuItem
            // 
            this.commParm_ToolStripMenuItem.Name = "commParm_ToolStripMenuItem";
            this.commParm_ToolStripMenuItem.Size = new System.Drawing.Size(80, 21);
            this.commParm_ToolStripMenuItem.Text = "通用参数";
            this.commParm_ToolStripMenuItem.Click += new System.EventHandler(this.modbus_ToolStripMenuItem_Click);
            // 
            // mqtt_ToolStripMenuItem_Mqtt
            // 
            this.mqtt_ToolStripMenuItem_Mqtt.Name = "mqtt_ToolStripMenuItem_Mqtt";
            this.mqtt_ToolStripMenuItem_Mqtt.Size = new System.Drawing.Size(80, 21);
            this.mqtt_ToolStripMenuItem_Mqtt.Text = "MQTT参数";
            this.mqtt_ToolStripMenuItem_Mqtt.Click += new System.EventHandler(this.mqtt_ToolStripMenuItem_Mqtt_Click);
            // 
            // toolStripMenuItem_Updata
            // 
            this.toolStripMenuItem_Updata.Name = "toolStripMenuItem_Updata";
            this.toolStripMenuItem_Updata.Size = new System.Drawing.Size(80, 21);
            this.toolStripMenuItem_Updata.Text = "固件升级";
            this.toolStripMenuItem_Updata.Click += new System.EventHandler(this.toolStripMenuItem_Updata_Click);
            // 
            // ToolStripMenuItem_about
            // 
            this.ToolStripMenuItem_about.Name = "ToolStripMenuItem_about";
            this.ToolStripMenuItem_about.Size = new System.Drawing.Size(80, 21);
            this.ToolStripMenuItem_about.Text = "关于";
            this.ToolStripMenuItem_about.Click += new System.EventHandler(this.ToolStripSubMenuItem_about_Click);
            // 
            // groupBox_CFG0
            // 
            this.groupBox_CFG0.Controls.Add(this.label1);
            this.groupBox_CFG0.Controls.Add(this.comboBox_pcIp);
            this.groupBox_CFG0.Controls.Add(this.button_getPcIP);
            this.groupBox_CFG0.Controls.Add(this.button_startServerA);
            this.groupBox_CFG0.Controls.Add(this.button_RdCommPara);
            this.groupBox_CFG0.Controls.Add(this.button_RSWIFI);
            this.groupBox_CFG0.Controls.Add(this.button_RstParm);
            this.groupBox_CFG0.Location = new System.Drawing.Point(8, 30);
            this.groupBox_CFG0.Name = "groupBox_CFG0";
            this.groupBox_CFG0.Size = new System.Drawing.Size(984, 60);
            this.groupBox_CFG0.Text = "连接设置";
            this.groupBox_CFG0.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 27);
            this.label1.Name = "label1";
            this.label1.Text = "电脑IP：";
            // 
            // comboBox_pcIp
            // 
            this.comboBox_pcIp.FormattingEnabled = true;
            this.comboBox_pcIp.Location = new System.Drawing.Point(80, 23);
            this.comboBox_pcIp.Name = "comboBox_pcIp";
            this.comboBox_pcIp.Size = new System.Drawing.Size(150, 20);
            this.comboBox_pcIp.TabIndex = 1;
            // 
            // button_getPcIP
            // 
            this.button_getPcIP.UseVisualStyleBackColor = true;
            this.button_getPcIP.Location = new System.Drawing.Point(240, 19);
            this.button_getPcIP.Name = "button_getPcIP";
            this.button_getPcIP.Size = new System.Drawing.Size(80, 28);
            this.button_getPcIP.Text = "刷新IP";
            this.button_getPcIP.TabIndex = 2;
            this.button_getPcIP.Click += new System.EventHandler(this.button_getPcIP_Click);
            // 
            // button_startServerA
            // 
            this.button_startServerA.BackColor = System.Drawing.Color.DodgerBlue;
            this.button_startServerA.ForeColor = System.Drawing.Color.White;
            this.button_startServerA.UseVisualStyleBackColor = true;
            this.button_startServerA.Location = new System.Drawing.Point(330, 19);
            this.button_startServerA.Name = "button_startServerA";
            this.button_startServerA.Size = new System.Drawing.Size(100, 28);
            this.button_startServerA.Text = "启动连接";
            this.button_startServerA.TabIndex = 3;
            this.button_startServerA.Click += new System.EventHandler(this.button_startServerA_Click);
            // 
            // button_RdCommPara
            // 
            this.button_RdCommPara.UseVisualStyleBackColor = true;
            this.button_RdCommPara.Location = new System.Drawing.Point(440, 19);
            this.button_RdCommPara.Name = "button_RdCommPara";
            this.button_RdCommPara.Size = new System.Drawing.Size(100, 28);
            this.button_RdCommPara.Text = "读取参数";
            this.button_RdCommPara.TabIndex = 4;
            this.button_RdCommPara.Click += new System.EventHandler(this.button_RdCommPara_Click);
            // 
            // button_RSWIFI
            // 
            this.button_RSWIFI.UseVisualStyleBackColor = true;
            this.button_RSWIFI.Location = new System.Drawing.Point(550, 19);
            this.button_RSWIFI.Name = "button_RSWIFI";
            this.button_RSWIFI.Size = new System.Drawing.Size(100, 28);
            this.button_RSWIFI.Text = "重启模块";
            this.button_RSWIFI.TabIndex = 5;
            this.button_RSWIFI.Click += new System.EventHandler(this.button_RSWIFI_Click);
            // 
            // button_RstParm
            // 
            this.button_RstParm.UseVisualStyleBackColor = true;
            this.button_RstParm.Location = new System.Drawing.Point(660, 19);
            this.button_RstParm.Name = "button_RstParm";
            this.button_RstParm.Size = new System.Drawing.Size(100, 28);
            this.button_RstParm.Text = "参数复位";
            this.button_RstParm.TabIndex = 6;
            this.button_RstParm.Click += new System.EventHandler(this.button_RstParm_Click);
            // 
            // panel_commParm
            // 
            this.panel_commParm.Controls.Add(this.groupBox_mySelf);
            this.panel_commParm.Controls.Add(this.groupBox_wifiParm);
            this.panel_commParm.Controls.Add(this.groupBox_commParm);
            this.panel_commParm.Location = new System.Drawing.Point(8, 95);
            this.panel_commParm.Name = "panel_commParm";
            this.panel_commParm.Size = new System.Drawing.Size(560, 592);
            this.panel_commParm.TabIndex = 1;
            // 
            // groupBox_mySelf
            // 
            this.groupBox_mySelf.Controls.Add(this.label_MyIP);
            this.groupBox_mySelf.Controls.Add(this.textBox_MyIP);
            this.groupBox_mySelf.Controls.Add(this.label_MySubnet);
            this.groupBox_mySelf.Controls.Add(this.textBox_MySubnet);
            this.groupBox_mySelf.Controls.Add(this.checkBox_dhcp);
            this.groupBox_mySelf.Controls.Add(this.label_MyGate);
            this.groupBox_mySelf.Controls.Add(this.textBox_MyGate);
            this.groupBox_mySelf.Controls.Add(this.label_MAC);
            this.groupBox_mySelf.Controls.Add(this.textBox_MAC);
            this.groupBox_mySelf.Controls.Add(this.button_setStaIp);
            this.groupBox_mySelf.Controls.Add(this.label66);
            this.groupBox_mySelf.Controls.Add(this.textBox_Server0Port);
            this.groupBox_mySelf.Controls.Add(this.label24);
            this.groupBox_mySelf.Controls.Add(this.textBox_Version);
            this.groupBox_mySelf.Controls.Add(this.label_ID);
            this.groupBox_mySelf.Controls.Add(this.textBox_ID);
            this.groupBox_mySelf.Controls.Add(this.button_FactorySet);
            this.groupBox_mySelf.Controls.Add(this.panel_WIFIMODE);
            this.groupBox_mySelf.Location = new System.Drawing.Point(3, 3);
            this.groupBox_mySelf.Name = "groupBox_mySelf";
            this.groupBox_mySelf.Size = new System.Drawing.Size(554, 178);
            this.groupBox_mySelf.Text = "模块本机参数";
            this.groupBox_mySelf.TabIndex = 0;
            // 
            // label_MyIP
            // 
            this.label_MyIP.AutoSize = true;
            this.label_MyIP.Location = new System.Drawing.Point(10, 28);
            this.label_MyIP.Name = "label_MyIP";
            this.label_MyIP.Text = "STA IP：";
            // 
            // textBox_MyIP
            // 
            this.textBox_MyIP.Location = new System.Drawing.Point(85, 24);
            this.textBox_MyIP.Name = "textBox_MyIP";
            this.textBox_MyIP.Size = new System.Drawing.Size(120, 21);
            this.textBox_MyIP.TabIndex = 1;
            // 
            // label_MySubnet
            // 
            this.label_MySubnet.AutoSize = true;
            this.label_MySubnet.Location = new System.Drawing.Point(215, 28);
            this.label_MySubnet.Name = "label_MySubnet";
            this.label_MySubnet.Text = "子网掩码：";
            // 
            // textBox_MySubnet
            // 
            this.textBox_MySubnet.Location = new System.Drawing.Point(290, 24);
            this.textBox_MySubnet.Name = "textBox_MySubnet";
            this.textBox_MySubnet.Size = new System.Drawing.Size(120, 21);
            this.textBox_MySubnet.TabIndex = 3;
            // 
            // checkBox_dhcp
            // 
            this.checkBox_dhcp.AutoSize = true;
            this.checkBox_dhcp.UseVisualStyleBackColor = true;
            this.checkBox_dhcp.Location = new System.Drawing.Point(425, 26);
            this.checkBox_dhcp.Name = "checkBox_dhcp";
            this.checkBox_dhcp.Text = "DHCP";
            this.checkBox_dhcp.TabIndex = 4;
            // 
            // label_MyGate
            // 
            this.label_MyGate.AutoSize = true;
            this.label_MyGate.Location = new System.Drawing.Point(10, 58);
            this.label_MyGate.Name = "label_MyGate";
            this.label_MyGate.Text = "网关：";
            // 
            // textBox_MyGate
            // 
            this.textBox_MyGate.Location = new System.Drawing.Point(85, 54);
            this.textBox_MyGate.Name = "textBox_MyGate";
            this.textBox_MyGate.Size = new System.Drawing.Size(120, 21);
            this.textBox_MyGate.TabIndex = 6;
            // 
            // label_MAC
            // 
            this.label_MAC.AutoSize = true;
            this.label_MAC.Location = new System.Drawing.Point(215, 58);
            this.label_MAC.Name = "label_MAC";
            this.label_MAC.Text = "MAC：";
            // 
            // textBox_MAC
            // 
            this.textBox_MAC.ReadOnly = true;
            this.textBox_MAC.Location = new System.Drawing.Point(290, 54);
            this.textBox_MAC.Name = "textBox_MAC";
            this.textBox_MAC.Size = new System.Drawing.Size(120, 21);
            this.textBox_MAC.TabIndex = 8;
            // 
            // button_setStaIp
            // 
            this.button_setStaIp.UseVisualStyleBackColor = true;
            this.button_setStaIp.Location = new System.Drawing.Point(425, 52);
            this.button_setStaIp.Name = "button_setStaIp";
            this.button_setStaIp.Size = new System.Drawing.Size(110, 26);
            this.button_setStaIp.Text = "设置STA IP";
            this.button_setStaIp.TabIndex = 9;
            this.button_setStaIp.Click += new System.EventHandler(this.button_setStaIp_Click);
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(10, 88);
            this.label66.Name = "label66";
            this.label66.Text = "本地端口：";
            // 
            // textBox_Server0Port
            // 
            this.textBox_Server0Port.ReadOnly = true;
            this.textBox_Server0Port.Location = new System.Drawing.Point(85, 84);
            this.textBox_Server0Port.Name = "textBox_Server0Port";
            this.textBox_Server0Port.Size = new System.Drawing.Size(120, 21);
            this.textBox_Server0Port.TabIndex = 11;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(215, 88);
            this.label24.Name = "label24";
            this.label24.Text = "固件版本：";
            // 
            // textBox_Version
            // 
            this.textBox_Version.ReadOnly = true;
            this.textBox_Version.Location = new System.Drawing.Point(290, 84);
            this.textBox_Version.Name = "textBox_Version";
            this.textBox_Version.Size = new System.Drawing.Size(120, 21);
            this.textBox_Version.TabIndex = 13;
            // 
            // label_ID
            // 
            this.label_ID.AutoSize = true;
            this.label_ID.Location = new System.Drawing.Point(10, 118);
            this.label_ID.Name = "label_ID";
            this.label_ID.Text = "设备ID：";
            // 
            // textBox_ID
            // 
            this.textBox_ID.Location = new System.Drawing.Point(85, 114);
            this.textBox_ID.Name = "textBox_ID";
            this.textBox_ID.Size = new System.Drawing.Size(200, 21);
            this.textBox_ID.TabIndex = 15;
            // 
            // button_FactorySet
            // 
            this.button_FactorySet.UseVisualStyleBackColor = true;
            this.button_FactorySet.Location = new System.Drawing.Point(300, 111);
            this.button_FactorySet.Name = "button_FactorySet";
            this.button_FactorySet.Size = new System.Drawing.Size(90, 26);
            this.button_FactorySet.Text = "写入ID";
            this.button_FactorySet.TabIndex = 16;
            this.button_FactorySet.Click += new System.EventHandler(this.button_FactorySet_Click);
            // 
            // panel_WIFIMODE
            // 
            this.panel_WIFIMODE.Controls.Add(this.label74);
            this.panel_WIFIMODE.Controls.Add(this.comboBox_WIFIMODE);
            this.panel_WIFIMODE.Controls.Add(this.button_swWifiMode);
            this.panel_WIFIMODE.Controls.Add(this.checkBox_apFlag);
            this.panel_WIFIMODE.Location = new System.Drawing.Point(5, 142);
            this.panel_WIFIMODE.Name = "panel_WIFIMODE";
            this.panel_WIFIMODE.Size = new System.Drawing.Size(540, 32);
            this.panel_WIFIMODE.TabIndex = 17;
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.Location = new System.Drawing.Point(5, 9);
            this.label74.Name = "label74";
            this.label74.Text = "WIFI模式：";
            // 
            // comboBox_WIFIMODE
            // 
            this.comboBox_WIFIMODE.Items.AddRange(new object[] {
            "STA",
            "AP"});
            this.comboBox_WIFIMODE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_WIFIMODE.FormattingEnabled = true;
            this.comboBox_WIFIMODE.Location = new System.Drawing.Point(80, 5);
            this.comboBox_WIFIMODE.Name = "comboBox_WIFIMODE";
            this.comboBox_WIFIMODE.Size = new System.Drawing.Size(120, 20);
            this.comboBox_WIFIMODE.TabIndex = 1;
            // 
            // button_swWifiMode
            // 
            this.button_swWifiMode.UseVisualStyleBackColor = true;
            this.button_swWifiMode.Location = new System.Drawing.Point(210, 2);
            this.button_swWifiMode.Name = "button_swWifiMode";
            this.button_swWifiMode.Size = new System.Drawing.Size(90, 26);
            this.button_swWifiMode.Text = "切换模式";
            this.button_swWifiMode.TabIndex = 2;
            this.button_swWifiMode.Click += new System.EventHandler(this.button_swWifiMode_Click);
            // 
            // checkBox_apFlag
            // 
            this.checkBox_apFlag.AutoSize = true;
            this.checkBox_apFlag.UseVisualStyleBackColor = true;
            this.checkBox_apFlag.Location = new System.Drawing.Point(310, 6);
            this.checkBox_apFlag.Name = "checkBox_apFlag";
            this.checkBox_apFlag.Text = "STA模式下开启AP";
            this.checkBox_apFlag.TabIndex = 3;
            // 
            // groupBox_wifiParm
            // 
            this.groupBox_wifiParm.Controls.Add(this.label73);
            this.groupBox_wifiParm.Controls.Add(this.textBox_WIFINAME);
            this.groupBox_wifiParm.Controls.Add(this.label72);
            this.groupBox_wifiParm.Controls.Add(this.textBox_WIFIPASS);
            this.groupBox_wifiParm.Controls.Add(this.label71);
            this.groupBox_wifiParm.Controls.Add(this.button_RdWifiPara);
            this.groupBox_wifiParm.Controls.Add(this.button_WIFISET);
            this.groupBox_wifiParm.Location = new System.Drawing.Point(3, 184);
            this.groupBox_wifiParm.Name = "groupBox_wifiParm";
            this.groupBox_wifiParm.Size = new System.Drawing.Size(554, 85);
            this.groupBox_wifiParm.Text = "WIFI热点参数";
            this.groupBox_wifiParm.TabIndex = 1;
            // 
            // label73
            // 
            this.label73.AutoSize = true;
            this.label73.Location = new System.Drawing.Point(10, 27);
            this.label73.Name = "label73";
            this.label73.Text = "热点名称：";
            // 
            // textBox_WIFINAME
            // 
            this.textBox_WIFINAME.Location = new System.Drawing.Point(85, 23);
            this.textBox_WIFINAME.Name = "textBox_WIFINAME";
            this.textBox_WIFINAME.Size = new System.Drawing.Size(150, 21);
            this.textBox_WIFINAME.TabIndex = 1;
            // 
            // label72
            // 
            this.label72.AutoSize = true;
            this.label72.Location = new System.Drawing.Point(250, 27);
            this.label72.Name = "label72";
            this.label72.Text = "热点密码：";
            // 
            // textBox_WIFIPASS
            // 
            this.textBox_WIFIPASS.Location = new System.Drawing.Point(325, 23);
            this.textBox_WIFIPASS.Name = "textBox_WIFIPASS";
            this.textBox_WIFIPASS.Size = new System.Drawing.Size(150, 21);
            this.textBox_WIFIPASS.TabIndex = 3;
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(10, 58);
            this.label71.Name = "label71";
            this.label71.Text = "名称和密码只支持ASCII字符";
            // 
            // button_RdWifiPara
            // 
            this.button_RdWifiPara.UseVisualStyleBackColor = true;
            this.button_RdWifiPara.Location = new System.Drawing.Point(325, 51);
            this.button_RdWifiPara.Name = "button_RdWifiPara";
            this.button_RdWifiPara.Size = new System.Drawing.Size(90, 26);
            this.button_RdWifiPara.Text = "读取WIFI";
            this.button_RdWifiPara.TabIndex = 5;
            this.button_RdWifiPara.Click += new System.EventHandler(this.button_RdWifiPara_Click);
            // 
            // button_WIFISET
            // 
            this.button_WIFISET.UseVisualStyleBackColor = true;
            this.button_WIFISET.Location = new System.Drawing.Point(420, 51);
            this.button_WIFISET.Name = "button_WIFISET";
            this.button_WIFISET.Size = new System.Drawing.Size(90, 26);
            this.button_WIFISET.Text = "设置WIFI";
            this.button_WIFISET.TabIndex = 6;
            this.button_WIFISET.Click += new System.EventHandler(this.button_WIFISET_Click);
            // 
            // groupBox_commParm
            // 
            this.groupBox_commParm.Controls.Add(this.groupBox_485_00);
            this.groupBox_commParm.Controls.Add(this.groupBox_485_10);
            this.groupBox_commParm.Controls.Add(this.groupBox_U00);
            this.groupBox_commParm.Controls.Add(this.button_commParm);
            this.groupBox_commParm.Location = new System.Drawing.Point(3, 272);
            this.groupBox_commParm.Name = "groupBox_commParm";
            this.groupBox_commParm.Size = new System.Drawing.Size(554, 316);
            this.groupBox_commParm.Text = "通用参数";
            this.groupBox_commParm.TabIndex = 2;
            // 
            // groupBox_485_00
            // 
            this.groupBox_485_00.Controls.Add(this.label4);
            this.groupBox_485_00.Controls.Add(this.comboBox_BUAD);
            this.groupBox_485_00.Controls.Add(this.label6);
            this.groupBox_485_00.Controls.Add(this.comboBox_DATA);
            this.groupBox_485_00.Controls.Add(this.label7);
            this.groupBox_485_00.Controls.Add(this.comboBox_CHECK);
            this.groupBox_485_00.Controls.Add(this.label8);
            this.groupBox_485_00.Controls.Add(this.comboBox_STOP);
            this.groupBox_485_00.Location = new System.Drawing.Point(8, 18);
            this.groupBox_485_00.Name = "groupBox_485_00";
            this.groupBox_485_00.Size = new System.Drawing.Size(538, 80);
            this.groupBox_485_00.Text = "串口参数";
            this.groupBox_485_00.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 25);
            this.label4.Name = "label4";
            this.label4.Text = "波特率：";
            // 
            // comboBox_BUAD
            // 
            this.comboBox_BUAD.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.comboBox_BUAD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_BUAD.FormattingEnabled = true;
            this.comboBox_BUAD.Location = new System.Drawing.Point(70, 21);
            this.comboBox_BUAD.Name = "comboBox_BUAD";
            this.comboBox_BUAD.Size = new System.Drawing.Size(100, 20);
            this.comboBox_BUAD.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(190, 25);
            this.label6.Name = "label6";
            this.label6.Text = "数据位：";
            // 
            // comboBox_DATA
            // 
            this.comboBox_DATA.Items.AddRange(new object[] {
            "8",
            "7"});
            this.comboBox_DATA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_DATA.FormattingEnabled = true;
            this.comboBox_DATA.Location = new System.Drawing.Point(250, 21);
            this.comboBox_DATA.Name = "comboBox_DATA";
            this.comboBox_DATA.Size = new System.Drawing.Size(60, 20);
            this.comboBox_DATA.TabIndex = 3;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(10, 55);
            this.label7.Name = "label7";
            this.label7.Text = "校验位：";
            // 
            // comboBox_CHECK
            // 
            this.comboBox_CHECK.Items.AddRange(new object[] {
            "None",
            "Odd",
            "Even"});
            this.comboBox_CHECK.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_CHECK.FormattingEnabled = true;
            this.comboBox_CHECK.Location = new System.Drawing.Point(70, 51);
            this.comboBox_CHECK.Name = "comboBox_CHECK";
            this.comboBox_CHECK.Size = new System.Drawing.Size(100, 20);
            this.comboBox_CHECK.TabIndex = 5;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(190, 55);
            this.label8.Name = "label8";
            this.label8.Text = "停止位：";
            // 
            // comboBox_STOP
            // 
            this.comboBox_STOP.Items.AddRange(new object[] {
            "1",
            "1.5",
            "2"});
            this.comboBox_STOP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_STOP.FormattingEnabled = true;
            this.comboBox_STOP.Location = new System.Drawing.Point(250, 51);
            this.comboBox_STOP.Name = "comboBox_STOP";
            this.comboBox_STOP.Size = new System.Drawing.Size(60, 20);
            this.comboBox_STOP.TabIndex = 7;
            // 
            // groupBox_485_10
            // 
            this.groupBox_485_10.Controls.Add(this.label3);
            this.groupBox_485_10.Controls.Add(this.comboBox_MODE);
            this.groupBox_485_10.Controls.Add(this.label5);
            this.groupBox_485_10.Controls.Add(this.textBox_RIP_485);
            this.groupBox_485_10.Controls.Add(this.label9);
            this.groupBox_485_10.Controls.Add(this.textBox_RPORT_485);
            this.groupBox_485_10.Controls.Add(this.label12);
            this.groupBox_485_10.Controls.Add(this.textBox_staOuttime);
            this.groupBox_485_10.Controls.Add(this.label13);
            this.groupBox_485_10.Controls.Add(this.textBox_dtuId);
            this.groupBox_485_10.Controls.Add(this.button_cpId);
            this.groupBox_485_10.Location = new System.Drawing.Point(8, 102);
            this.groupBox_485_10.Name = "groupBox_485_10";
            this.groupBox_485_10.Size = new System.Drawing.Size(538, 120);
            this.groupBox_485_10.Text = "网络参数";
            this.groupBox_485_10.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 25);
            this.label3.Name = "label3";
            this.label3.Text = "工作模式：";
            // 
            // comboBox_MODE
            // 
            this.comboBox_MODE.Items.AddRange(new object[] {
            "透传模式",
            "MQTT网关模式",
            "DTU模式",
            "WG输入模式",
            "WG输出模式",
            "TCP服务器模式",
            "TCP客户端模式"});
            this.comboBox_MODE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_MODE.FormattingEnabled = true;
            this.comboBox_MODE.Location = new System.Drawing.Point(85, 21);
            this.comboBox_MODE.Name = "comboBox_MODE";
            this.comboBox_MODE.Size = new System.Drawing.Size(263, 20);
            this.comboBox_MODE.TabIndex = 1;
            this.comboBox_MODE.SelectedIndexChanged += new System.EventHandler(this.comboBox_MODE_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 55);
            this.label5.Name = "label5";
            this.label5.Text = "远程IP：";
            // 
            // textBox_RIP_485
            // 
            this.textBox_RIP_485.Location = new System.Drawing.Point(85, 51);
            this.textBox_RIP_485.Name = "textBox_RIP_485";
            this.textBox_RIP_485.Size = new System.Drawing.Size(150, 21);
            this.textBox_RIP_485.TabIndex = 3;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(250, 55);
            this.label9.Name = "label9";
            this.label9.Text = "远程端口：";
            // 
            // textBox_RPORT_485
            // 
            this.textBox_RPORT_485.Location = new System.Drawing.Point(325, 51);
            this.textBox_RPORT_485.Name = "textBox_RPORT_485";
            this.textBox_RPORT_485.Size = new System.Drawing.Size(80, 21);
            this.textBox_RPORT_485.TabIndex = 5;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(10, 88);
            this.label12.Name = "label12";
            this.label12.Text = "超时重启(秒)：";
            // 
            // textBox_staOuttime
            // 
            this.textBox_staOuttime.Location = new System.Drawing.Point(105, 84);
            this.textBox_staOuttime.Name = "textBox_staOuttime";
            this.textBox_staOuttime.Size = new System.Drawing.Size(60, 21);
            this.textBox_staOuttime.TabIndex = 7;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(180, 88);
            this.label13.Name = "label13";
            this.label13.Text = "DTU序列号：";
            // 
            // textBox_dtuId
            // 
            this.textBox_dtuId.Location = new System.Drawing.Point(260, 84);
            this.textBox_dtuId.Name = "textBox_dtuId";
            this.textBox_dtuId.Size = new System.Drawing.Size(160, 21);
            this.textBox_dtuId.TabIndex = 9;
            // 
            // button_cpId
            // 
            this.button_cpId.UseVisualStyleBackColor = true;
            this.button_cpId.Location = new System.Drawing.Point(430, 82);
            this.button_cpId.Name = "button_cpId";
            this.button_cpId.Size = new System.Drawing.Size(60, 25);
            this.button_cpId.Text = "复制";
            this.button_cpId.TabIndex = 10;
            this.button_cpId.Click += new System.EventHandler(this.button_cpId_Click);
            // 
            // groupBox_U00
            // 
            this.groupBox_U00.Controls.Add(this.button_BIOT_HandMsg);
            this.groupBox_U00.Controls.Add(this.button_BIOT_HeadMsg);
            this.groupBox_U00.Controls.Add(this.button_BIOT_TailMsg);
            this.groupBox_U00.Location = new System.Drawing.Point(8, 226);
            this.groupBox_U00.Name = "groupBox_U00";
            this.groupBox_U00.Size = new System.Drawing.Size(400, 60);
            this.groupBox_U00.Text = "B-IOT报文";
            this.groupBox_U00.TabIndex = 2;
            // 
            // button_BIOT_HandMsg
            // 
            this.button_BIOT_HandMsg.UseVisualStyleBackColor = true;
            this.button_BIOT_HandMsg.Location = new System.Drawing.Point(10, 22);
            this.button_BIOT_HandMsg.Name = "button_BIOT_HandMsg";
            this.button_BIOT_HandMsg.Size = new System.Drawing.Size(90, 28);
            this.button_BIOT_HandMsg.Text = "握手报文";
            this.button_BIOT_HandMsg.TabIndex = 0;
            this.button_BIOT_HandMsg.Click += new System.EventHandler(this.button_BIOT_HandMsg_Click);
            // 
            // button_BIOT_HeadMsg
            // 
            this.button_BIOT_HeadMsg.UseVisualStyleBackColor = true;
            this.button_BIOT_HeadMsg.Location = new System.Drawing.Point(110, 22);
            this.button_BIOT_HeadMsg.Name = "button_BIOT_HeadMsg";
            this.button_BIOT_HeadMsg.Size = new System.Drawing.Size(90, 28);
            this.button_BIOT_HeadMsg.Text = "包头报文";
            this.button_BIOT_HeadMsg.TabIndex = 1;
            this.button_BIOT_HeadMsg.Click += new System.EventHandler(this.button_BIOT_HeadMsg_Click);
            // 
            // button_BIOT_TailMsg
            // 
            this.button_BIOT_TailMsg.UseVisualStyleBackColor = true;
            this.button_BIOT_TailMsg.Location = new System.Drawing.Point(210, 22);
            this.button_BIOT_TailMsg.Name = "button_BIOT_TailMsg";
            this.button_BIOT_TailMsg.Size = new System.Drawing.Size(90, 28);
            this.button_BIOT_TailMsg.Text = "包尾报文";
            this.button_BIOT_TailMsg.TabIndex = 2;
            this.button_BIOT_TailMsg.Click += new System.EventHandler(this.button_BIOT_TailMsg_Click);
            // 
            // button_commParm
            // 
            this.button_commParm.UseVisualStyleBackColor = true;
            this.button_commParm.Location = new System.Drawing.Point(420, 240);
            this.button_commParm.Name = "button_commParm";
            this.button_commParm.Size = new System.Drawing.Size(120, 35);
            this.button_commParm.Text = "写入参数";
            this.button_commParm.TabIndex = 3;
            this.button_commParm.Click += new System.EventHandler(this.button_commParm_Click);
            // 
            // panel_AIOT
            // 
            this.panel_AIOT.Controls.Add(this.groupBox_AIOT);
            this.panel_AIOT.Location = new System.Drawing.Point(572, 95);
            this.panel_AIOT.Name = "panel_AIOT";
            this.panel_AIOT.Size = new System.Drawing.Size(420, 592);
            this.panel_AIOT.TabIndex = 2;
            // 
            // groupBox_AIOT
            // 
            this.groupBox_AIOT.Controls.Add(this.groupBox2);
            this.groupBox_AIOT.Controls.Add(this.groupBox_OpenCom);
            this.groupBox_AIOT.Controls.Add(this.groupBox_ComMsg);
            this.groupBox_AIOT.Location = new System.Drawing.Point(3, 3);
            this.groupBox_AIOT.Name = "groupBox_AIOT";
            this.groupBox_AIOT.Size = new System.Drawing.Size(414, 586);
            this.groupBox_AIOT.Text = "AIOT云测试";
            this.groupBox_AIOT.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label69);
            this.groupBox2.Controls.Add(this.textBox_DeviceID);
            this.groupBox2.Controls.Add(this.label68);
            this.groupBox2.Controls.Add(this.textBox_rIP);
            this.groupBox2.Controls.Add(this.label67);
            this.groupBox2.Controls.Add(this.textBox_rPort);
            this.groupBox2.Controls.Add(this.button_OpenClientA);
            this.groupBox2.Controls.Add(this.button_CloseClientA);
            this.groupBox2.Controls.Add(this.pictureBox_tcpfLAG);
            this.groupBox2.Controls.Add(this.label_TCPFlag);
            this.groupBox2.Location = new System.Drawing.Point(8, 20);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(398, 120);
            this.groupBox2.Text = "云平台连接";
            this.groupBox2.TabIndex = 0;
            // 
            // label69
            // 
            this.label69.AutoSize = true;
            this.label69.Location = new System.Drawing.Point(10, 27);
            this.label69.Name = "label69";
            this.label69.Text = "设备ID：";
            // 
            // textBox_DeviceID
            // 
            this.textBox_DeviceID.Location = new System.Drawing.Point(85, 23);
            this.textBox_DeviceID.Name = "textBox_DeviceID";
            this.textBox_DeviceID.Size = new System.Drawing.Size(100, 21);
            this.textBox_DeviceID.TabIndex = 1;
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.Location = new System.Drawing.Point(10, 57);
            this.label68.Name = "label68";
            this.label68.Text = "服务器IP：";
            // 
            // textBox_rIP
            // 
            this.textBox_rIP.Location = new System.Drawing.Point(85, 53);
            this.textBox_rIP.Name = "textBox_rIP";
            this.textBox_rIP.Size = new System.Drawing.Size(130, 21);
            this.textBox_rIP.TabIndex = 3;
            // 
            // label67
            // 
            this.label67.AutoSize = true;
            this.label67.Location = new System.Drawing.Point(225, 57);
            this.label67.Name = "label67";
            this.label67.Text = "端口：";
            // 
            // textBox_rPort
            // 
            this.textBox_rPort.Location = new System.Drawing.Point(270, 53);
            this.textBox_rPort.Name = "textBox_rPort";
            this.textBox_rPort.Size = new System.Drawing.Size(60, 21);
            this.textBox_rPort.TabIndex = 5;
            // 
            // button_OpenClientA
            // 
            this.button_OpenClientA.BackColor = System.Drawing.Color.DodgerBlue;
            this.button_OpenClientA.UseVisualStyleBackColor = true;
            this.button_OpenClientA.Location = new System.Drawing.Point(10, 84);
            this.button_OpenClientA.Name = "button_OpenClientA";
            this.button_OpenClientA.Size = new System.Drawing.Size(80, 28);
            this.button_OpenClientA.Text = "启动连接";
            this.button_OpenClientA.TabIndex = 6;
            this.button_OpenClientA.Click += new System.EventHandler(this.button_OpenClientA_Click);
            // 
            // button_CloseClientA
            // 
            this.button_CloseClientA.Enabled = false;
            this.button_CloseClientA.UseVisualStyleBackColor = true;
            this.button_CloseClientA.Location = new System.Drawing.Point(100, 84);
            this.button_CloseClientA.Name = "button_CloseClientA";
            this.button_CloseClientA.Size = new System.Drawing.Size(80, 28);
            this.button_CloseClientA.Text = "断开";
            this.button_CloseClientA.TabIndex = 7;
            this.button_CloseClientA.Click += new System.EventHandler(this.button_CloseClientA_Click);
            // 
            // pictureBox_tcpfLAG
            // 
            this.pictureBox_tcpfLAG.BackColor = System.Drawing.Color.Lime;
            this.pictureBox_tcpfLAG.TabStop = false;
            this.pictureBox_tcpfLAG.Visible = false;
            this.pictureBox_tcpfLAG.Location = new System.Drawing.Point(200, 89);
            this.pictureBox_tcpfLAG.Name = "pictureBox_tcpfLAG";
            this.pictureBox_tcpfLAG.Size = new System.Drawing.Size(18, 18);
            // 
            // label_TCPFlag
            // 
            this.label_TCPFlag.AutoSize = true;
            this.label_TCPFlag.Location = new System.Drawing.Point(225, 91);
            this.label_TCPFlag.Name = "label_TCPFlag";
            this.label_TCPFlag.Text = "未连接";
            // 
            // groupBox_OpenCom
            // 
            this.groupBox_OpenCom.Controls.Add(this.label65);
            this.groupBox_OpenCom.Controls.Add(this.setUartNumCb);
            this.groupBox_OpenCom.Controls.Add(this.label64);
            this.groupBox_OpenCom.Controls.Add(this.setUartBaudCb);
            this.groupBox_OpenCom.Controls.Add(this.label63);
            this.groupBox_OpenCom.Controls.Add(this.setUartDataNumCb);
            this.groupBox_OpenCom.Controls.Add(this.label62);
            this.groupBox_OpenCom.Controls.Add(this.setUartCheckNumCb);
            this.groupBox_OpenCom.Controls.Add(this.label61);
            this.groupBox_OpenCom.Controls.Add(this.setUartStopNumCb);
            this.groupBox_OpenCom.Controls.Add(this.openUartBtn);
            this.groupBox_OpenCom.Location = new System.Drawing.Point(8, 145);
            this.groupBox_OpenCom.Name = "groupBox_OpenCom";
            this.groupBox_OpenCom.Size = new System.Drawing.Size(398, 112);
            this.groupBox_OpenCom.Text = "串口设置";
            this.groupBox_OpenCom.TabIndex = 1;
            // 
            // label65
            // 
            this.label65.AutoSize = true;
            this.label65.Location = new System.Drawing.Point(10, 27);
            this.label65.Name = "label65";
            this.label65.Text = "串口号：";
            // 
            // setUartNumCb
            // 
            this.setUartNumCb.Items.AddRange(new object[] {
            "COM1",
            "COM2",
            "COM3",
            "COM4",
            "COM5",
            "COM6",
            "COM7",
            "COM8"});
            this.setUartNumCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.setUartNumCb.FormattingEnabled = true;
            this.setUartNumCb.Location = new System.Drawing.Point(70, 23);
            this.setUartNumCb.Name = "setUartNumCb";
            this.setUartNumCb.Size = new System.Drawing.Size(90, 20);
            this.setUartNumCb.TabIndex = 1;
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(180, 27);
            this.label64.Name = "label64";
            this.label64.Text = "波特率：";
            // 
            // setUartBaudCb
            // 
            this.setUartBaudCb.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.setUartBaudCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.setUartBaudCb.FormattingEnabled = true;
            this.setUartBaudCb.Location = new System.Drawing.Point(240, 23);
            this.setUartBaudCb.Name = "setUartBaudCb";
            this.setUartBaudCb.Size = new System.Drawing.Size(90, 20);
            this.setUartBaudCb.TabIndex = 3;
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.Location = new System.Drawing.Point(10, 57);
            this.label63.Name = "label63";
            this.label63.Text = "数据位：";
            // 
            // setUartDataNumCb
            // 
            this.setUartDataNumCb.Items.AddRange(new object[] {
            "8",
            "7"});
            this.setUartDataNumCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.setUartDataNumCb.FormattingEnabled = true;
            this.setUartDataNumCb.Location = new System.Drawing.Point(70, 53);
            this.setUartDataNumCb.Name = "setUartDataNumCb";
            this.setUartDataNumCb.Size = new System.Drawing.Size(90, 20);
            this.setUartDataNumCb.TabIndex = 5;
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(180, 57);
            this.label62.Name = "label62";
            this.label62.Text = "校验位：";
            // 
            // setUartCheckNumCb
            // 
            this.setUartCheckNumCb.Items.AddRange(new object[] {
            "None",
            "Odd",
            "Even"});
            this.setUartCheckNumCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.setUartCheckNumCb.FormattingEnabled = true;
            this.setUartCheckNumCb.Location = new System.Drawing.Point(240, 53);
            this.setUartCheckNumCb.Name = "setUartCheckNumCb";
            this.setUartCheckNumCb.Size = new System.Drawing.Size(90, 20);
            this.setUartCheckNumCb.TabIndex = 7;
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(10, 87);
            this.label61.Name = "label61";
            this.label61.Text = "停止位：";
            // 
            // setUartStopNumCb
            // 
            this.setUartStopNumCb.Items.AddRange(new object[] {
            "1",
            "1.5",
            "2"});
            this.setUartStopNumCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.setUartStopNumCb.FormattingEnabled = true;
            this.setUartStopNumCb.Location = new System.Drawing.Point(70, 83);
            this.setUartStopNumCb.Name = "setUartStopNumCb";
            this.setUartStopNumCb.Size = new System.Drawing.Size(90, 20);
            this.setUartStopNumCb.TabIndex = 9;
            // 
            // openUartBtn
            // 
            this.openUartBtn.UseVisualStyleBackColor = true;
            this.openUartBtn.Location = new System.Drawing.Point(240, 79);
            this.openUartBtn.Name = "openUartBtn";
            this.openUartBtn.Size = new System.Drawing.Size(90, 28);
            this.openUartBtn.Text = "打开串口";
            this.openUartBtn.TabIndex = 10;
            this.openUartBtn.Click += new System.EventHandler(this.openUartBtn_Click);
            // 
            // groupBox_ComMsg
            // 
            this.groupBox_ComMsg.Controls.Add(this.groupBox15);
            this.groupBox_ComMsg.Controls.Add(this.groupBox14);
            this.groupBox_ComMsg.Controls.Add(this.uartSendMsgBtn);
            this.groupBox_ComMsg.Controls.Add(this.button_ClrRxBuf);
            this.groupBox_ComMsg.Location = new System.Drawing.Point(8, 262);
            this.groupBox_ComMsg.Name = "groupBox_ComMsg";
            this.groupBox_ComMsg.Size = new System.Drawing.Size(398, 318);
            this.groupBox_ComMsg.Text = "透传数据";
            this.groupBox_ComMsg.TabIndex = 2;
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.TextBox_AIOTUartRx);
            this.groupBox15.Location = new System.Drawing.Point(8, 18);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(382, 190);
            this.groupBox15.Text = "接收区";
            this.groupBox15.TabIndex = 0;
            // 
            // TextBox_AIOTUartRx
            // 
            this.TextBox_AIOTUartRx.Multiline = true;
            this.TextBox_AIOTUartRx.ReadOnly = true;
            this.TextBox_AIOTUartRx.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TextBox_AIOTUartRx.Location = new System.Drawing.Point(6, 18);
            this.TextBox_AIOTUartRx.Name = "TextBox_AIOTUartRx";
            this.TextBox_AIOTUartRx.Size = new System.Drawing.Size(370, 164);
            this.TextBox_AIOTUartRx.TabIndex = 0;
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.TextBox_userTxMsg);
            this.groupBox14.Location = new System.Drawing.Point(8, 212);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(382, 66);
            this.groupBox14.Text = "发送区";
            this.groupBox14.TabIndex = 1;
            // 
            // TextBox_userTxMsg
            // 
            this.TextBox_userTxMsg.Multiline = true;
            this.TextBox_userTxMsg.Location = new System.Drawing.Point(6, 18);
            this.TextBox_userTxMsg.Name = "TextBox_userTxMsg";
            this.TextBox_userTxMsg.Size = new System.Drawing.Size(370, 40);
            this.TextBox_userTxMsg.TabIndex = 0;
            // 
            // uartSendMsgBtn
            // 
            this.uartSendMsgBtn.UseVisualStyleBackColor = true;
            this.uartSendMsgBtn.Location = new System.Drawing.Point(200, 283);
            this.uartSendMsgBtn.Name = "uartSendMsgBtn";
            this.uartSendMsgBtn.Size = new System.Drawing.Size(90, 28);
            this.uartSendMsgBtn.Text = "发送";
            this.uartSendMsgBtn.TabIndex = 2;
            this.uartSendMsgBtn.Click += new System.EventHandler(this.uartSendMsgBtn_Click);
            // 
            // button_ClrRxBuf
            // 
            this.button_ClrRxBuf.UseVisualStyleBackColor = true;
            this.button_ClrRxBuf.Location = new System.Drawing.Point(298, 283);
            this.button_ClrRxBuf.Name = "button_ClrRxBuf";
            this.button_ClrRxBuf.Size = new System.Drawing.Size(90, 28);
            this.button_ClrRxBuf.Text = "清除接收";
            this.button_ClrRxBuf.TabIndex = 3;
            this.button_ClrRxBuf.Click += new System.EventHandler(this.button_ClrRxBuf_Click);
            // 
            // panel_mqtt
            // 
            this.panel_mqtt.Controls.Add(this.groupBox1);
            this.panel_mqtt.Location = new System.Drawing.Point(8, 95);
            this.panel_mqtt.Name = "panel_mqtt";
            this.panel_mqtt.Size = new System.Drawing.Size(984, 592);
            this.panel_mqtt.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButton_cloudParm);
            this.groupBox1.Controls.Add(this.radioButton_deviceParm);
            this.groupBox1.Controls.Add(this.radioButton_modbusParm);
            this.groupBox1.Controls.Add(this.button_RdMqttPara);
            this.groupBox1.Controls.Add(this.button_WtMqttPara);
            this.groupBox1.Controls.Add(this.button1_RSWIFI);
            this.groupBox1.Controls.Add(this.button_exportJson);
            this.groupBox1.Controls.Add(this.button_importJson);
            this.groupBox1.Controls.Add(this.dataGridView_cloudParm);
            this.groupBox1.Controls.Add(this.dataGridView_deviceParm);
            this.groupBox1.Controls.Add(this.dataGridView_modbusParm);
            this.groupBox1.Controls.Add(this.textBox2);
            this.groupBox1.Controls.Add(this.textBox_result);
            this.groupBox1.Controls.Add(this.button_insertRow);
            this.groupBox1.Controls.Add(this.button_deleteRow);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(978, 586);
            this.groupBox1.Text = "MQTT参数";
            this.groupBox1.TabIndex = 0;
            // 
            // radioButton_cloudParm
            // 
            this.radioButton_cloudParm.AutoSize = true;
            this.radioButton_cloudParm.Checked = true;
            this.radioButton_cloudParm.TabStop = true;
            this.radioButton_cloudParm.UseVisualStyleBackColor = true;
            this.radioButton_cloudParm.Location = new System.Drawing.Point(15, 25);
            this.radioButton_cloudParm.Name = "radioButton_cloudParm";
            this.radioButton_cloudParm.Text = "云参数";
            this.radioButton_cloudParm.TabIndex = 0;
            this.radioButton_cloudParm.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton_deviceParm
            // 
            this.radioButton_deviceParm.AutoSize = true;
            this.radioButton_deviceParm.UseVisualStyleBackColor = true;
            this.radioButton_deviceParm.Location = new System.Drawing.Point(105, 25);
            this.radioButton_deviceParm.Name = "radioButton_deviceParm";
            this.radioButton_deviceParm.Text = "设备参数";
            this.radioButton_deviceParm.TabIndex = 1;
            this.radioButton_deviceParm.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton_modbusParm
            // 
            this.radioButton_modbusParm.AutoSize = true;
            this.radioButton_modbusParm.UseVisualStyleBackColor = true;
            this.radioButton_modbusParm.Location = new System.Drawing.Point(205, 25);
            this.radioButton_modbusParm.Name = "radioButton_modbusParm";
            this.radioButton_modbusParm.Text = "Modbus参数";
            this.radioButton_modbusParm.TabIndex = 2;
            this.radioButton_modbusParm.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // button_RdMqttPara
            // 
            this.button_RdMqttPara.UseVisualStyleBackColor = true;
            this.button_RdMqttPara.Location = new System.Drawing.Point(340, 20);
            this.button_RdMqttPara.Name = "button_RdMqttPara";
            this.button_RdMqttPara.Size = new System.Drawing.Size(90, 28);
            this.button_RdMqttPara.Text = "读取参数";
            this.button_RdMqttPara.TabIndex = 3;
            this.button_RdMqttPara.Click += new System.EventHandler(this.button_RdMqttPara_Click);
            // 
            // button_WtMqttPara
            // 
            this.button_WtMqttPara.UseVisualStyleBackColor = true;
            this.button_WtMqttPara.Location = new System.Drawing.Point(440, 20);
            this.button_WtMqttPara.Name = "button_WtMqttPara";
            this.button_WtMqttPara.Size = new System.Drawing.Size(90, 28);
            this.button_WtMqttPara.Text = "写入参数";
            this.button_WtMqttPara.TabIndex = 4;
            this.button_WtMqttPara.Click += new System.EventHandler(this.button_WtMqttPara_Click);
            // 
            // button1_RSWIFI
            // 
            this.button1_RSWIFI.UseVisualStyleBackColor = true;
            this.button1_RSWIFI.Location = new System.Drawing.Point(540, 20);
            this.button1_RSWIFI.Name = "button1_RSWIFI";
            this.button1_RSWIFI.Size = new System.Drawing.Size(90, 28);
            this.button1_RSWIFI.Text = "重启模块";
            this.button1_RSWIFI.TabIndex = 5;
            this.button1_RSWIFI.Click += new System.EventHandler(this.button1_RSWIFI_Click);
            // 
            // button_exportJson
            // 
            this.button_exportJson.UseVisualStyleBackColor = true;
            this.button_exportJson.Location = new System.Drawing.Point(640, 20);
            this.button_exportJson.Name = "button_exportJson";
            this.button_exportJson.Size = new System.Drawing.Size(90, 28);
            this.button_exportJson.Text = "导出参数";
            this.button_exportJson.TabIndex = 6;
            this.button_exportJson.Click += new System.EventHandler(this.button_exportJson_Click);
            // 
            // button_importJson
            // 
            this.button_importJson.UseVisualStyleBackColor = true;
            this.button_importJson.Location = new System.Drawing.Point(740, 20);
            this.button_importJson.Name = "button_importJson";
            this.button_importJson.Size = new System.Drawing.Size(90, 28);
            this.button_importJson.Text = "导入参数";
            this.button_importJson.TabIndex = 7;
            this.button_importJson.Click += new System.EventHandler(this.button_importJson_Click);
            // 
            // dataGridView_cloudParm
            // 
            this.dataGridView_cloudParm.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
            this.dataGridView_cloudParm.AllowUserToAddRows = false;
            this.dataGridView_cloudParm.AllowUserToDeleteRows = false;
            this.dataGridView_cloudParm.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_cloudParm.RowTemplate.Height = 23;
            this.dataGridView_cloudParm.Location = new System.Drawing.Point(15, 58);
            this.dataGridView_cloudParm.Name = "dataGridView_cloudParm";
            this.dataGridView_cloudParm.Size = new System.Drawing.Size(948, 435);
            this.dataGridView_cloudParm.TabIndex = 8;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "参数名称";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 250;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "参数值";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Width = 650;
            // 
            // dataGridView_deviceParm
            // 
            this.dataGridView_deviceParm.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            this.dataGridView_deviceParm.AllowUserToAddRows = false;
            this.dataGridView_deviceParm.AllowUserToDeleteRows = false;
            this.dataGridView_deviceParm.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_deviceParm.RowTemplate.Height = 23;
            this.dataGridView_deviceParm.Location = new System.Drawing.Point(15, 58);
            this.dataGridView_deviceParm.Name = "dataGridView_deviceParm";
            this.dataGridView_deviceParm.Size = new System.Drawing.Size(948, 435);
            this.dataGridView_deviceParm.TabIndex = 9;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "参数名称";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 250;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "参数值";
            this.Column2.Name = "Column2";
            this.Column2.Width = 650;
            // 
            // dataGridView_modbusParm
            // 
            this.dataGridView_modbusParm.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column6,
            this.dataGridViewComboBoxColumn_Topic,
            this.dataGridViewTextBoxColumn4,
            this.Column3,
            this.dataGridViewComboBoxColumn_Func,
            this.Column5});
            this.dataGridView_modbusParm.AllowUserToAddRows = false;
            this.dataGridView_modbusParm.AllowUserToDeleteRows = false;
            this.dataGridView_modbusParm.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_modbusParm.RowTemplate.Height = 23;
            this.dataGridView_modbusParm.Location = new System.Drawing.Point(15, 58);
            this.dataGridView_modbusParm.Name = "dataGridView_modbusParm";
            this.dataGridView_modbusParm.Size = new System.Drawing.Size(948, 435);
            this.dataGridView_modbusParm.TabIndex = 10;
            this.dataGridView_modbusParm.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_modbusParm_CellEndEdit);
            // 
            // Column6
            // 
            this.Column6.HeaderText = "序号";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Width = 60;
            // 
            // dataGridViewComboBoxColumn_Topic
            // 
            this.dataGridViewComboBoxColumn_Topic.HeaderText = "主题";
            this.dataGridViewComboBoxColumn_Topic.Items.AddRange(new object[] {
            "发布主题1",
            "发布主题2",
            "发布主题3",
            "发布主题4",
            "发布主题5",
            "订阅主题1",
            "订阅主题2",
            "订阅主题3",
            "订阅主题4",
            "订阅主题5"});
            this.dataGridViewComboBoxColumn_Topic.Name = "dataGridViewComboBoxColumn_Topic";
            this.dataGridViewComboBoxColumn_Topic.Width = 150;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "功能标识";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Width = 260;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "站号";
            this.Column3.Name = "Column3";
            this.Column3.Width = 100;
            // 
            // dataGridViewComboBoxColumn_Func
            // 
            this.dataGridViewComboBoxColumn_Func.HeaderText = "功能码";
            this.dataGridViewComboBoxColumn_Func.Items.AddRange(new object[] {
            "1.读DO线圈状态",
            "2.读DI输入状态",
            "3.读保持寄存器",
            "4.读输入寄存器",
            "5.写DO线圈",
            "6.写保持寄存器"});
            this.dataGridViewComboBoxColumn_Func.Name = "dataGridViewComboBoxColumn_Func";
            this.dataGridViewComboBoxColumn_Func.Width = 180;
            // 
            // Column5
            // 
            this.Column5.HeaderText = "寄存器地址";
            this.Column5.Name = "Column5";
            this.Column5.Width = 150;
            // 
            // textBox2
            // 
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.ReadOnly = true;
            this.textBox2.TabStop = false;
            this.textBox2.Location = new System.Drawing.Point(15, 505);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(80, 21);
            this.textBox2.Text = "操作结果：";
            this.textBox2.TabIndex = 11;
            // 
            // textBox_result
            // 
            this.textBox_result.Multiline = true;
            this.textBox_result.ReadOnly = true;
            this.textBox_result.Location = new System.Drawing.Point(100, 502);
            this.textBox_result.Name = "textBox_result";
            this.textBox_result.Size = new System.Drawing.Size(640, 70);
            this.textBox_result.TabIndex = 12;
            // 
            // button_insertRow
            // 
            this.button_insertRow.UseVisualStyleBackColor = true;
            this.button_insertRow.Location = new System.Drawing.Point(760, 502);
            this.button_insertRow.Name = "button_insertRow";
            this.button_insertRow.Size = new System.Drawing.Size(90, 28);
            this.button_insertRow.Text = "插入行";
            this.button_insertRow.TabIndex = 13;
            this.button_insertRow.Click += new System.EventHandler(this.button_insertRow_Click);
            // 
            // button_deleteRow
            // 
            this.button_deleteRow.UseVisualStyleBackColor = true;
            this.button_deleteRow.Location = new System.Drawing.Point(860, 502);
            this.button_deleteRow.Name = "button_deleteRow";
            this.button_deleteRow.Size = new System.Drawing.Size(90, 28);
            this.button_deleteRow.Text = "删除行";
            this.button_deleteRow.TabIndex = 14;
            this.button_deleteRow.Click += new System.EventHandler(this.button_deleteRow_Click);
            // 
            // panel_update
            // 
            this.panel_update.Controls.Add(this.groupBox_update);
            this.panel_update.Location = new System.Drawing.Point(8, 95);
            this.panel_update.Name = "panel_update";
            this.panel_update.Size = new System.Drawing.Size(984, 592);
            this.panel_update.TabIndex = 4;
            // 
            // groupBox_update
            // 
            this.groupBox_update.Controls.Add(this.label10);
            this.groupBox_update.Controls.Add(this.textBox_filePath);
            this.groupBox_update.Controls.Add(this.button_browseFirmware);
            this.groupBox_update.Controls.Add(this.label2);
            this.groupBox_update.Controls.Add(this.progressBar_update);
            this.groupBox_update.Controls.Add(this.button_update);
            this.groupBox_update.Controls.Add(this.label11);
            this.groupBox_update.Controls.Add(this.textBox_hint);
            this.groupBox_update.Location = new System.Drawing.Point(3, 3);
            this.groupBox_update.Name = "groupBox_update";
            this.groupBox_update.Size = new System.Drawing.Size(978, 250);
            this.groupBox_update.Text = "固件升级";
            this.groupBox_update.TabIndex = 0;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(15, 35);
            this.label10.Name = "label10";
            this.label10.Text = "固件文件：";
            // 
            // textBox_filePath
            // 
            this.textBox_filePath.ReadOnly = true;
            this.textBox_filePath.Location = new System.Drawing.Point(95, 31);
            this.textBox_filePath.Name = "textBox_filePath";
            this.textBox_filePath.Size = new System.Drawing.Size(650, 21);
            this.textBox_filePath.TabIndex = 1;
            // 
            // button_browseFirmware
            // 
            this.button_browseFirmware.UseVisualStyleBackColor = true;
            this.button_browseFirmware.Location = new System.Drawing.Point(760, 28);
            this.button_browseFirmware.Name = "button_browseFirmware";
            this.button_browseFirmware.Size = new System.Drawing.Size(90, 28);
            this.button_browseFirmware.Text = "浏览...";
            this.button_browseFirmware.TabIndex = 2;
            this.button_browseFirmware.Click += new System.EventHandler(this.button_browseFirmware_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 80);
            this.label2.Name = "label2";
            this.label2.Text = "升级进度：";
            // 
            // progressBar_update
            // 
            this.progressBar_update.Location = new System.Drawing.Point(95, 75);
            this.progressBar_update.Name = "progressBar_update";
            this.progressBar_update.Size = new System.Drawing.Size(650, 25);
            this.progressBar_update.TabIndex = 4;
            // 
            // button_update
            // 
            this.button_update.UseVisualStyleBackColor = true;
            this.button_update.Location = new System.Drawing.Point(760, 73);
            this.button_update.Name = "button_update";
            this.button_update.Size = new System.Drawing.Size(90, 30);
            this.button_update.Text = "开始升级";
            this.button_update.TabIndex = 5;
            this.button_update.Click += new System.EventHandler(this.button_update_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(15, 125);
            this.label11.Name = "label11";
            this.label11.Text = "提示：";
            // 
            // textBox_hint
            // 
            this.textBox_hint.Multiline = true;
            this.textBox_hint.ReadOnly = true;
            this.textBox_hint.Location = new System.Drawing.Point(95, 121);
            this.textBox_hint.Name = "textBox_hint";
            this.textBox_hint.Size = new System.Drawing.Size(755, 80);
            this.textBox_hint.TabIndex = 7;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 692);
            this.Controls.Add(this.groupBox_CFG0);
            this.Controls.Add(this.panel_commParm);
            this.Controls.Add(this.panel_AIOT);
            this.Controls.Add(this.panel_mqtt);
            this.Controls.Add(this.panel_update);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "WIFI_M01_Tool WiFi串口模块配置工具";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_tcpfLAG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_cloudParm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_deviceParm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_modbusParm)).EndInit();
            this.groupBox_CFG0.ResumeLayout(false);
            this.groupBox_CFG0.PerformLayout();
            this.panel_commParm.ResumeLayout(false);
            this.panel_commParm.PerformLayout();
            this.groupBox_mySelf.ResumeLayout(false);
            this.groupBox_mySelf.PerformLayout();
            this.panel_WIFIMODE.ResumeLayout(false);
            this.panel_WIFIMODE.PerformLayout();
            this.groupBox_wifiParm.ResumeLayout(false);
            this.groupBox_wifiParm.PerformLayout();
            this.groupBox_commParm.ResumeLayout(false);
            this.groupBox_commParm.PerformLayout();
            this.groupBox_485_00.ResumeLayout(false);
            this.groupBox_485_00.PerformLayout();
            this.groupBox_485_10.ResumeLayout(false);
            this.groupBox_485_10.PerformLayout();
            this.groupBox_U00.ResumeLayout(false);
            this.groupBox_U00.PerformLayout();
            this.panel_AIOT.ResumeLayout(false);
            this.panel_AIOT.PerformLayout();
            this.groupBox_AIOT.ResumeLayout(false);
            this.groupBox_AIOT.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox_OpenCom.ResumeLayout(false);
            this.groupBox_OpenCom.PerformLayout();
            this.groupBox_ComMsg.ResumeLayout(false);
            this.groupBox_ComMsg.PerformLayout();
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            this.panel_mqtt.ResumeLayout(false);
            this.panel_mqtt.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel_update.ResumeLayout(false);
            this.panel_update.PerformLayout();
            this.groupBox_update.ResumeLayout(false);
            this.groupBox_update.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
