/*
 * Talks to the WiFi modules over UDP: one socket bound to port 18899 on a chosen local address
 * both sends commands to port 8899 and receives replies on a background thread. Each reply is
 * matched against the command prefixes in cmdStr, stripped of its prefix and raised through
 * UDPServerHandlerCallback, while two char flags track multi-packet Modbus parameter reads and
 * writes. A 50 ms timer drives discovery: in step 0 it broadcasts "+++" at most three times, and
 * in step 1 it keeps sending READ_COMM_SETTING. The step is changed from outside through
 * UDPWK_Step. Call startUDPServer after construction; once a module has answered,
 * sendToMsgToPort8899 and sendBytesToPort8899 go unicast to the last one that replied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

namespace WIFI_M01_Tool
{
    class UDPWorkThread
    {
        private const int C_BRODCAST_PORT = 8899;
        private const int C_LISTEN_PORT = 18899;
        private class UDPDeviceReg
        {
            private string dID;
            private bool dState;
            private string dIP;
            public UDPDeviceReg(String cID, bool cState)
            {

                dID = cID;
                dState = cState;
            }

            public string DeviceId
            {
                get { return dID; }
                set { dID = value; }
            }
            public bool xState
            {
                get { return dState; }
                set { dState = value; }
            }
            public string DeviceIp
            {
                get { return dIP; }
                set { dIP = value; }
            }
        }


        /// <summary>
        /// The same socket sends and receives, so modules answer to the bound port 18899. It is
        /// null whenever no bind has succeeded and after closeUDP_BroadcastThread.
        /// </summary>
        Socket serverUDP = null;
        System.Timers.Timer vTimerx = null;
        /*UDP应用变量***************************************************************/
        static int sUDP_SendTimer = 0;
        /// <summary>
        /// Tick budget set by the constructor. While it lasts, every 50 ms tick runs the send
        /// logic; once it reaches 0, the logic runs only every other tick. It is static, like the
        /// send timer, so all instances share it.
        /// </summary>
        static int sUDPWorkTime = 0;
        private bool sUDPServerEn = false;
        private bool sUDPServerWork = true;
        private bool sUDP_BroadcastEn = false;
        static int sBroadcastPort = C_BRODCAST_PORT;
        static int sListenPort = C_LISTEN_PORT;
        private string sMyPC_IP = null;
        List<UDPDeviceReg> deviceList = new List<UDPDeviceReg>();
        private int sMaxPassCnt = 0;
        /// <summary>
        /// Sender of the latest reply longer than 3 bytes. Once it is set, the send methods go
        /// unicast to it instead of broadcasting, and closeUDP_BroadcastThread leaves it in place.
        /// </summary>
        private EndPoint sNowEndPoint = null;
        /// <summary>
        /// Discovery step read by the timer: 0 broadcasts "+++", 1 polls READ_COMM_SETTING, and any
        /// other value is forced to 65, where nothing is sent.
        /// </summary>
        private int uDPWK_Step = 0;
        public int UDPWK_Step
        {
            get { return uDPWK_Step; }
            set { uDPWK_Step = value; }
        }

        /// <summary>
        /// Each value indexes cmdStr, so the two lists must keep the same order. Err_CMD, one past
        /// the last prefix, is the count CMD_NUM and the kind given to replies that match no
        /// prefix.
        /// </summary>
        private enum E_CmdType
        {
            WR_PARM_ENABLE, WR_PARM_DISABLE, SCAN_DEVICE, WRITE_LOCAL_IP, WRITE_DEVICE_ID,
            WRITE_WIFI_MODE, READ_COMM_PARM, WRITE_COMM_PARM, READ_WIFI_PARM, WRITE_WIFI_PARM,
            READ_CLOUD_PARM, WRITE_CLOUD_PARM, READ_MODBUS_PARM, WRITE_MODBUS_PARM,
            READ_DEVICE_PARM, WRITE_DEVICE_PARM, RST_MODULE, RST_PARM, No_MbParm_set,
            Err_CMD
        }
        /// <summary>
        /// Runs on the background thread started by StartUDP_Server. Clearing sUDPServerWork alone
        /// does not wake the blocking ReceiveFrom; closing the socket makes it throw, which ends
        /// the loop, and finally then resets every flag through closeUDP_BroadcastThread.
        /// </summary>
        private void UDPserver_ReciveMsg()
        {
            try
            {
                while (sUDPServerWork)
                {
                    EndPoint point = new IPEndPoint(IPAddress.Any, 0);  //表示设置远程终结点
                    byte[] buffer = new byte[1024];
                    int length = serverUDP.ReceiveFrom(buffer, ref point);  //接收目标端终结点(设备需要指定的远程终结)，点返回length长度字符串
                    // Datagrams of 3 bytes or fewer are ignored and do not change the reply
                    // endpoint. The endpoint is stored after decoding, so callbacks for a module's
                    // first reply still see the previous endpoint.
                    if (length > 3)
                    {
                        decodeUDP_Msg(buffer, length);
                        sNowEndPoint = point;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("发生异常：" + ex.Message);
            }
            finally
            {
                closeUDP_BroadcastThread();
            }
        }

        private bool cmpBytes(string mem_1, string mem_2, short length)
        {
            for (short i = 0; i < length; i++)
            {
                if (mem_1[i] != mem_2[i]) return false;
            }
            return true;
        }
        /*********************************** 
        作用：解析模块回复的UDP报文，按命令前缀分发给回调
        *********************************/
        private void decodeUDP_Msg(byte[] xMsg, int xLen)
        {
            // Each byte becomes one char with no text decoding. The extra slot stays '\0': it
            // stops a prefix comparison on a short message before it runs past the array, and it
            // also ends up as the last char of every string handed to the callback.
            char[] xChar = new char[xLen + 1];
            short maxCount = (short)CMD_NUM;
            short i = 0, j = 0;
            if (xLen < 3) return;
            for (i = 0; i < xLen; i++)
            {
                xChar[i] = (char)xMsg[i];
            }

            // The first cmdStr entry that is a prefix of the message wins. For example,
            // "READ_WIFI_SETTINGxyz" matches index 8 and goes out as READ_WIFI_PARM with "xyz"
            // plus the trailing '\0'.
            for (i = 0; i < maxCount; i++)
            {
                for (j = 0; j < cmdStr[i].Length; j++)
                {
                    if (cmdStr[i][j] != xChar[j]) break;
                }
                if (j == cmdStr[i].Length)
                {
                    // With no subscriber, a matched reply is dropped and the Modbus flags are not
                    // updated either, but the search still stops.
                    if (UDPServerHandlerCallback != null)
                    {
                        string recvMsg = new string(xChar);
                        recvMsg = recvMsg.Remove(0, cmdStr[i].Length);//去除前缀
                        E_CmdType cmdType = (E_CmdType)i;
                        switch (cmdType)
                        {
                            case E_CmdType.WR_PARM_ENABLE:
                            case E_CmdType.READ_COMM_PARM:
                            case E_CmdType.READ_WIFI_PARM:
                            case E_CmdType.READ_CLOUD_PARM:
                            case E_CmdType.READ_MODBUS_PARM:
                            case E_CmdType.READ_DEVICE_PARM:            //读参数包类型
                            {
                                    // Replace removes every "END" in the text, not only the
                                    // closing one.
                                    recvMsg = recvMsg.Replace("END", "");
                                    if (cmdType == E_CmdType.READ_MODBUS_PARM)
                                    {
                                        if (xChar[xLen - 1] == 'D' && xChar[xLen - 2] == 'N' && xChar[xLen - 3] == 'E') mbParmWaitEndFlag = 'D';         //这里确认所有表参数读完成
                                    }
                                    break;
                            }
                            case E_CmdType.WRITE_MODBUS_PARM: //写MODBUS参数完成回复
                                // Only a pending write (B) becomes a success (C); in any other
                                // state this reply leaves the flag as it is.
                                if (WtMbParmEndFlag == 'B') WtMbParmEndFlag = 'C';                      //等待中则置为写参数成功
                                break;
                            case E_CmdType.WRITE_COMM_PARM:
                            case E_CmdType.WRITE_WIFI_PARM:
                            case E_CmdType.WRITE_CLOUD_PARM:
                                break;
                        }
                        if (UDPServerHandlerCallback != null)
                            UDPServerHandlerCallback((int)cmdType, recvMsg);//调用引用关联
                    }
                    break;
                }
            }

            // A reply that matches no prefix counts as an error only while no Modbus parameter
            // read is in progress (flag A). Otherwise it is taken as a further piece of that read:
            // with the flag at B, "abcEND" loses its END, sets the flag to C and goes out as
            // READ_MODBUS_PARM.
            if (i == maxCount)
            {
                if (mbParmWaitEndFlag == 'A')
                {
                    E_CmdType cmdType = E_CmdType.Err_CMD;
                    string recvMsg = new string(xChar);
                    UDPServerHandlerCallback((int)cmdType, recvMsg);
                }
                else
                {
                    string recvMsg = new string(xChar);

                    if (xChar[xLen - 1] == 'D' && xChar[xLen - 2] == 'N' && xChar[xLen - 3] == 'E')
                    {
                        recvMsg = recvMsg.Replace("END", "");
                        mbParmWaitEndFlag = 'C';
                    }

                    E_CmdType cmdType = E_CmdType.READ_MODBUS_PARM;
                    UDPServerHandlerCallback((int)cmdType, recvMsg);
                }
            }
        }

		public char MbParmWaitEndFlag
        {
            get { return mbParmWaitEndFlag; }
            set { mbParmWaitEndFlag = value; }
        }

        public char WtMbParmEndFlag
        {
            get { return wtMbParmEndFlag; }
            set { wtMbParmEndFlag = value; }
        }

        /// <summary>
        /// Reply prefixes, one per E_CmdType value below Err_CMD. CMD_NUM bounds the search, so an
        /// entry added here needs its enum member in the same position.
        /// </summary>
        string[] cmdStr = new string[19]
           {"STEUP", "EXIT", "WIFI_SERIAL_SERVER", "WRITE_LOCAL_IP_DONE", "WRITE_DEVICE_ID_DONE", "WRITE_WIFI_MODE_DONE",
			"READ_COMM_SETTING", "WRITE_COMM_SETTING_DONE", "READ_WIFI_SETTING", "WRITE_WIFI_SETTING_DONE", "READ_CLOUD_SETTING",
			"WRITE_CLOUD_SETTING_DONE", "READ_MODBUS_SETTING", "WRITE_MODBUS_SETTING_DONE", "READ_DEVICE_SETTING", "WRITE_DEVICE_SETTING_DONE",
			"RESTART_MODULE_DONE", "RESET_PARM_DONE", "No_MbParm_set"};

        char mbParmWaitEndFlag = 'A';                                   //读表参数处理过程标志A无等待，B等待标志，C成功，读MODEPARM成功，D无之前的通讯参数，E失败
        char wtMbParmEndFlag = 'A';                                     //A无等待，B等待标志，C成功，写模式参数成功，D无之前的通讯参数，E失败

        static readonly int CMD_NUM = (int)E_CmdType.Err_CMD;

        
        string[] topicStr = new string[10]
        {"publish_key1","publish_key2","publish_key3","publish_key4","publish_key5",
            "subscribe_key1","subscribe_key2","subscribe_key3","subscribe_key4","subscribe_key5"
        };
        /// <summary>
        /// cmd is an E_CmdType value cast to int, and msg is the reply without its prefix. The
        /// handler runs on the receive thread, so Windows Forms code has to marshal to the UI
        /// thread before touching controls.
        /// </summary>
        public delegate void UDPServerHandler(int cmd, string msg);
        public event UDPServerHandler UDPServerHandlerCallback;
        //--------------initial---------------

        public UDPWorkThread(String cIP, int cTime)
        {
            // A cTime below 5 gives 100 ticks, five seconds at 50 ms; otherwise the budget is
            // cTime times 20, so 10 gives 200 ticks, ten seconds. The count is static, so a new
            // instance resets it for all instances.
            sMyPC_IP = cIP;
            if (cTime < 5)
            {
                sUDPWorkTime = 100;
            }
            else
                sUDPWorkTime = cTime * 20;
        }
        public void addDeviceToMyList(string cStr)
        {
            if (deviceList == null)
            {
                deviceList = new List<UDPDeviceReg>();
            }
            // Entries are appended with the state false; the same ID can be added twice.
            UDPDeviceReg sxRegs = new UDPDeviceReg(null, false);
            sxRegs.DeviceId = cStr;
            sxRegs.xState = false;
            deviceList.Add(sxRegs);
        }
       
        /// <summary>
        /// Restarts the timer on every call, even when the IP is empty or the server already runs.
        /// sMaxPassCnt, the step and the send timer are reset only when the socket is not already
        /// bound.
        /// </summary>
        public void startUDPServer()
        {
            initUDPServertask_Timer();
            if ((sMyPC_IP != null) && (sMyPC_IP.Length > 0))
            {
                if (sUDPServerEn == false)
                {
                    StartUDP_Server();
                    sMaxPassCnt = 0;
                    uDPWK_Step = 0;
                    // A preset of 40 makes the first "+++" go out on the 11th send-logic tick, not
                    // the 51st. Broadcasting starts only if the listen socket was bound.
                    sUDP_SendTimer = 40;
                    sUDP_BroadcastEn = sUDPServerEn;
                }
            }
        }

        /// <summary>
        /// Null until a reply longer than 3 bytes has arrived; afterwards it is the address of the
        /// last such sender.
        /// </summary>
        public string getIP_ByUDP()
        {
            if (sNowEndPoint != null)
            {
                IPEndPoint ep = (IPEndPoint)sNowEndPoint;
                return ep.Address.ToString();
            }
            else return null;
        }

        /// <summary>
        /// Can run twice: once from the caller, and again from the receive thread's finally after
        /// the socket closes. The null check makes the second call harmless. The timer keeps
        /// ticking but sends nothing while broadcasting is off.
        /// </summary>
        public void closeUDP_BroadcastThread()
        {
            sUDPServerWork = false;
            sUDP_BroadcastEn = false;
            sUDPServerEn = false;
            wtMbParmEndFlag = 'A';
            mbParmWaitEndFlag = 'A';
            if (serverUDP != null)
            {
                serverUDP.Close();
                serverUDP = null;
            }
        }
        private  void StartUDP_Server()
        {
            serverUDP = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);//创建一个socket,第一个参数为AF_INET代表ipv4(如果是ipv6则为AF_INET6)，第二个参数指定通讯类型,SOCK_DGRAM代表UDP协议,第三个参数代表协议类型，为UDP
            // IPAddress.Parse throws on text that is not an address; the try covers only Bind.
            IPAddress ip = IPAddress.Parse(sMyPC_IP);
            IPEndPoint point = new IPEndPoint(ip, sListenPort);
            try
            {
                // Binding to the given local IP picks the adapter that receives replies. On
                // failure the socket is closed and dropped and sUDPServerEn stays false, so a
                // later startUDPServer calls this again.
                serverUDP.Bind(point);  //绑定的目的是为了接收用户发送过来的请求
                                        //将UDP套接字绑定到特定的本地终结点(主要用于接收发送方发送的数据，以便作出回应)
            }
            catch
            {
                serverUDP.Close();
                serverUDP = null;
                return ;
            }
            sUDPServerWork = true;
            sUDPServerEn = true;
            Thread th = new Thread(UDPserver_ReciveMsg);
            th.IsBackground = true;
            th.Start();
            Thread.Sleep(500);
        }

        /*接收CMD回复后才启动发送，时间间隔等待时间发送下一个报文*/
        public void broadcastMsgToPort8899(string cMsg)
        {
            if (serverUDP != null)
            {
                IPEndPoint point = new IPEndPoint(IPAddress.Broadcast, sBroadcastPort);

                serverUDP.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                serverUDP.SendTo(Encoding.UTF8.GetBytes(cMsg), point);
                // Each send restarts the timer's count, so the next automatic send waits a full
                // interval.
                sUDP_SendTimer = 0;
            }
        }

        public void sendToMsgToPort8899(string cMsg)
        {
            if (serverUDP != null)
            {
                // Broadcasts until a module has replied, then sends unicast to the last replying
                // endpoint.
                if (sNowEndPoint == null)
                {
                    IPEndPoint point = new IPEndPoint(IPAddress.Broadcast, sBroadcastPort);

                    serverUDP.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                    serverUDP.SendTo(Encoding.UTF8.GetBytes(cMsg), point);
                }
                else
                {
                    serverUDP.SendTo(Encoding.UTF8.GetBytes(cMsg), sNowEndPoint);
                }
                sUDP_SendTimer = 0;
            }
        }

        public void sendBytesToPort8899(byte[] byteMsg)
        {
            if (serverUDP != null)
            {
                if (sNowEndPoint == null)
                {
                    IPEndPoint point = new IPEndPoint(IPAddress.Broadcast, sBroadcastPort);

                    serverUDP.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                    serverUDP.SendTo(byteMsg, point);
                }
                else
                {
                    serverUDP.SendTo(byteMsg, sNowEndPoint);
                }
                sUDP_SendTimer = 0;
            }
        }
        /*2-----------发送报文的定时器初始化--------------------------*/

        public void initUDPServertask_Timer()     //50ms定时器初始化
        {
            // The old timer is stopped before a new one is made, so repeated starts do not leave
            // two handlers ticking.
            if (vTimerx != null) { vTimerx.Enabled = false; vTimerx = null; }
            vTimerx = new System.Timers.Timer(50.0);
            vTimerx.Elapsed += new ElapsedEventHandler(UDPServer_TimerTask);
            vTimerx.AutoReset = true;
            vTimerx.Enabled = true;
        }

        void UDPServer_TimerTask(object source, ElapsedEventArgs e)
        {
            // Paces the send logic: with a budget of 100 ticks, each of the first 100 ticks runs
            // it. After that the counter alternates 1, 0, 1, 0, so the logic runs every 100 ms.
            if (sUDPWorkTime == 0)
            {
                sUDPWorkTime = 1;
            } 
            else
            {
                sUDPWorkTime--;
                if (sUDP_BroadcastEn == true)
                {
                    sUDP_SendTimer++;
                    if (uDPWK_Step == 0)           //1.出现+++检测
                    {
                        if (sUDP_SendTimer > 50)
                        {
                            sUDP_SendTimer = 0;
                            // After three broadcasts, step 0 stays quiet until startUDPServer
                            // resets the count, so moving on is up to whoever sets UDPWK_Step.
                            if (sMaxPassCnt < 3)
                            {
                                sMaxPassCnt++;
                                broadcastMsgToPort8899("+++");
                            }
                        }
                    }
                    else if (uDPWK_Step == 1)
                    {
                        // READ_COMM_SETTING repeats every 11 logic ticks until the step changes.
                        if (sUDP_SendTimer > 10)
                        {
                            sUDP_SendTimer = 0;

                            sendToMsgToPort8899("READ_COMM_SETTING");
                        }
                    }
                    else
                    {
                        uDPWK_Step = 65;
                    }
                }
            }
        }
    }
}
