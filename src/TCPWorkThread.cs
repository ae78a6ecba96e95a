using System;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Timers;

namespace WIFI_M01_Tool
{
    /// <summary>
    /// TCP client with a blocking receive thread and a timer that asks for heartbeats. Callback
    /// codes: 10 connected, 100 data, 200 connect failed, 201 receive error, 202 closed by peer,
    /// 203 send failed, 300 heartbeat due.
    /// </summary>
    class TCPWorkThread
    {
        public delegate void TCPServerHandler(int cmd, string msg,byte[] bMsg);
        public event TCPServerHandler TCPServerHandlerCallback;
        public const uint CON_MIN_HEARTTIMETHR = 1800u;
        public const uint CON_FIRST_HEARTTHR = 10u;
        private struct _TCPRegs
        {
            public Socket cilentA;
            public string rIP;
            public string rPort;
            public int wTime;
            public int heartTime;
            public bool Enable;         //允许模块运行
            public bool openConnect;    //标志err2;
            public bool enableTimer;    //允许定时器
        };
    private _TCPRegs sTCPRegs = new _TCPRegs { rIP = null, rPort = null, wTime = 100, cilentA = null, Enable = false, openConnect = false, enableTimer =
    false, heartTime = 0};
    System.Timers.Timer vTimerx = null;

    public TCPWorkThread(String cIP,String cPort,int cTime)
    {
        sTCPRegs.rIP = cIP;
        sTCPRegs.rPort = cPort;
            // wTime is the timer interval in ms. A cTime under 5 gives 100; otherwise each unit is
            // 20 ms, so 10 gives 200 ms.
            if (cTime < 5)
            {
                sTCPRegs.wTime = 100;
            }
            else
            sTCPRegs.wTime = cTime * 20;
        }

        private void startClientA()
        {
            try
            {
                sTCPRegs.cilentA = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IPAddress ip = IPAddress.Parse(sTCPRegs.rIP);     //把ip地址字符串转换为IPAddress类型的实例
                IPEndPoint point = new IPEndPoint(ip, Convert.ToInt32( sTCPRegs.rPort));   //用指定的ip和端口号初始化一个新实例
                // Starts the counter at 1790 so the first heartbeat request comes on the 12th tick
                // after connecting, not after a full cycle.
                sTCPRegs.heartTime = (int)(CON_MIN_HEARTTIMETHR - CON_FIRST_HEARTTHR);
                sTCPRegs.cilentA.Connect(point);
                sTCPRegs.openConnect = true;
                Thread th = new Thread(clientA_Received);
                th.IsBackground = true;
                th.Start();
                TCPServerHandlerCallback(10, "连接建立！",null);
            }
            catch (Exception)
            {
                TCPServerHandlerCallback(200, "建立连接失败！", null);
                sTCPRegs.openConnect = false;
                return ;
            }
        }

        public void startTCPClient()
        {
            // The timer is created before connecting. initClientAtask_Timer returns early once
            // Enable is true, so repeated calls add no timers; stopTCPClient releases it.
            initClientAtask_Timer();
            if ((sTCPRegs.rIP != null) && (sTCPRegs.rIP.Length >0))
            {
                if (sTCPRegs.Enable == false)
                {
                    sTCPRegs.Enable = true;
                    startClientA();
                }
            }
        }
        public void stopTCPClient()
        {
            // The timer goes with the connection; the next startTCPClient creates a new one.
            if (vTimerx != null) { vTimerx.Enabled = false; vTimerx.Dispose(); vTimerx = null; }
            sTCPRegs.Enable = false;
            sTCPRegs.openConnect = false;
            if (sTCPRegs.cilentA != null)
            {
                sTCPRegs.cilentA.Close();
                sTCPRegs.cilentA = null;
            }
        }

        /// <summary>
        /// len is not used; all of msg is sent.
        /// </summary>
        public void SendMsg(byte[] msg,int len)
        {
            {
                try
                {
                    sTCPRegs.cilentA.Send(msg);
                    // Outgoing data counts as activity, so the heartbeat countdown restarts.
                    sTCPRegs.heartTime = 0;
                }
                catch (Exception)
                {
                    TCPServerHandlerCallback(203, "发送数据失败！", null);
                    sTCPRegs.openConnect = false;
                }
            }
        }

        void clientA_Received()     //客户端A
        {
            // Receive blocks. After stopTCPClient closes the socket, Receive throws and the thread
            // leaves through the catch, which also raises code 201.
            while (sTCPRegs.openConnect&sTCPRegs.Enable) //根据这个布尔值去判断是否接收数据
            {
                try
                {
                    byte[] arrClientRecMsg = new byte[2048];
                    int length = sTCPRegs.cilentA.Receive(arrClientRecMsg);             //阻塞式接收数据(byte类型的字符)
                    // Zero bytes means the peer closed the connection.
                    if (length == 0)
                    {
                        sTCPRegs.openConnect = false;
                        TCPServerHandlerCallback(202, "连接被断开！", null);
                        break;
                    }
                    byte[] buf = new byte[length];
                    Array.Copy(arrClientRecMsg, buf, length);
                    TCPServerHandlerCallback(100, "MSG:！",buf);
                }
                catch
                {
                    TCPServerHandlerCallback(201, "接收报文错误！",null);
                    sTCPRegs.openConnect = false;
                    break;
                }
            }
        }

        /*报文定时任务初始化***************/
        private void initClientAtask_Timer()     //定时器初始化
        {
            if (sTCPRegs.Enable == true) return;
            // The interval is never below 20 ms.
            if (sTCPRegs.wTime < 20)
            {
                sTCPRegs.wTime = 20;
            }
            vTimerx = new System.Timers.Timer(sTCPRegs.wTime);
            vTimerx.Elapsed += new ElapsedEventHandler(clientA_TimerTask);
            vTimerx.AutoReset = true;
            vTimerx.Enabled = true;
            sTCPRegs.enableTimer = true;
        }

        void clientA_TimerTask(object source, ElapsedEventArgs e)
        {
            if ((sTCPRegs.openConnect == false) || (sTCPRegs.Enable == false)) return;
            // The post-increment compares the old value, so a request comes on the 1802nd tick
            // after a reset. At a 100 ms interval that is about 3 minutes.
            if (sTCPRegs.heartTime++ > CON_MIN_HEARTTIMETHR)
            {
                sTCPRegs.heartTime = 0;
                TCPServerHandlerCallback(300, "请求发送心跳报文！", null);
                sTCPRegs.heartTime = 0;
            }
        }
    }
}
