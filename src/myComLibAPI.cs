/*
 * Wraps one SerialPort and cuts the incoming byte stream into frames by silence. The DataReceived
 * handler collects bytes into a shared buffer and, on a frame's first bytes, starts a polling
 * thread. That thread counts 5 ms sleeps in sRxOverCnt, which every read resets; once the count
 * reaches maxWaitTime, it copies the frame, clears the buffer state and raises
 * ComRxMsg_EventCallback with the device type. Give the port settings at construction or through
 * setComParament, match the silence limit to the baud rate with setComRxEndTimeThr, then open the
 * port before sending.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace WIFI_M01_Tool
{
    class myComLibAPI
    {
        #region EVENT_FUNTION
        public delegate void ComRxMsg_EventHandler(string result, byte[] msg);
        public event ComRxMsg_EventHandler ComRxMsg_EventCallback;
        #endregion
        PerformanceTimer timerXx = new PerformanceTimer();
        Thread mUserTimerUartThread;
        private _UserComRxRegs mUserComRxRegs;
        SerialPort mUserCom = new SerialPort();
        ComDeviceEnty mComDevice;
        /// <summary>
        /// Polls since the last read. It is shared by the DataReceived thread, which resets it, and
        /// the polling thread, which raises and tests it.
        /// </summary>
        UInt32 sRxOverCnt = 0;

        private struct _UserComRxRegs
        {
            public int rxStep;
            public int nowRxLen;
            public byte[] nowRxBuffer;
            public bool rxThreadOn;
            /// <summary>
            /// Compared with sRxOverCnt, which grows once per Thread.Sleep(5), so the unit is polls
            /// of at least 5 ms: the default 200 ends a frame after about a second of silence.
            /// </summary>
            public int maxWaitTime;      //单位ms， 
        }

        public myComLibAPI(ComDeviceEnty uComDevice)
        {
            mComDevice = uComDevice;
            mUserComRxRegs.rxStep = 0;
            mUserComRxRegs.nowRxLen = 0;
            mUserComRxRegs.nowRxBuffer = new byte[1024];
            mUserComRxRegs.rxThreadOn = false;
            mUserComRxRegs.maxWaitTime = 200;
            //注册接收事件
            mUserCom.DataReceived += new SerialDataReceivedEventHandler(ComPort_DataReceived);
            //设置串口的相关属性
            mUserCom.ReadTimeout = 1000;
            // DataReceived fires as soon as any single byte is pending: that is the default
            // threshold (1), left as it is because Mono throws on setting it.
            
            mUserCom.Close();
        }

        public void setComParament(ComDeviceEnty uComDevice)
        {
            mComDevice = uComDevice;
        }

        public void setComRxEndTimeThr(int xValue)
        {
            // Maps the baud rate to a poll count that shrinks as bytes arrive faster: 9600 gives 8
            // polls, about 40 ms of silence, 1200 gives 60, and any rate not listed gives 2.
            switch (xValue)
            {
                case 1200: mUserComRxRegs.maxWaitTime = 60; break;
                case 2400: mUserComRxRegs.maxWaitTime = 30; break;
                case 4800: mUserComRxRegs.maxWaitTime = 15; break;
                case 9600: mUserComRxRegs.maxWaitTime = 8; break;
                case 19200: mUserComRxRegs.maxWaitTime = 4; break;
                case 38400: mUserComRxRegs.maxWaitTime = 2; break;
                case 57600: mUserComRxRegs.maxWaitTime = 2; break;
                case 115200: mUserComRxRegs.maxWaitTime = 2; break;
                default: mUserComRxRegs.maxWaitTime = 2; break;
            }
        }

            //打开串口
            public bool myComLibAPI_OpenCom()
        {
            //如果串口已打开，直接返回
            if (mUserCom.IsOpen)
            {
                // An open port is returned as it is, so new settings from setComParament apply
                // only after closing and opening again.
                return true;
            }

            if (mComDevice.comNumber == null) return false;

            mUserComRxRegs.rxStep = 0;
            mUserCom.PortName = mComDevice.comNumber;

            try
            {
                mUserCom.BaudRate = mComDevice.comBaud;
                mUserCom.DataBits = mComDevice.comDataLen;
                //停止位
                switch (mComDevice.comStopLen)
                {
                    case "1":
                        mUserCom.StopBits = StopBits.One;
                        break;
                    case "1.5":
                        mUserCom.StopBits = StopBits.OnePointFive;
                        break;
                    case "2":
                        mUserCom.StopBits = StopBits.Two;
                        break;
                    // Here and in the parity switch below, a string not listed returns false
                    // before Open, with the baud rate and data bits already applied to the closed
                    // port.
                    default:
                        return false;
                }
                switch (mComDevice.comChkMode)
                {
                    case "None":
                        mUserCom.Parity = Parity.None;
                        break;
                    case "Odd":
                        mUserCom.Parity = Parity.Odd;
                        break;
                    case "Even":
                        mUserCom.Parity = Parity.Even;
                        break;
                    default:
                        return false;
                }
                // Open throws on a missing or busy port; the catch turns that into false.
                mUserCom.Open();

                return true;
            }
            catch (Exception Ex)
            {
                Console.WriteLine("创建串口失败:" + Ex.Message);
                return false;
            }
        }

        //检查串口是否是打开
        public bool myComLibAPI_ChkComState()
        {
            return mUserCom.IsOpen;
        }

        //关闭串口
        public bool myComLibAPI_CloseCom()
        {
            // The polling thread sees the cleared flag on its next pass and ends without
            // delivering, so bytes already collected are dropped and the next read starts a new
            // frame.
            mUserComRxRegs.rxThreadOn = false;
            timerXx.Stop();
            mUserComRxRegs.rxStep = 0;

            if (mUserCom.IsOpen)
            {
                mUserCom.Close();
                return true;
            }
            else return true;
        }

        //发送数据
        //参数1：发送数组
        //参数2：发送长度（字节个数）
        public bool myComLibAPI_ComSendByte(byte[] desBuf, int len)
        {
            if (!mUserCom.IsOpen) return false;
            else
            {
                // A len of 0 sends the whole array; any other len sends that many bytes from the
                // start. Every send is logged as hex.
                if (len == 0)
                {
                    mUserCom.Write(desBuf, 0, desBuf.Length);
                    Console.WriteLine(mComDevice.deviceType + "_TX:" + MyUtil.byteArray_HexStr(desBuf, desBuf.Length));
                }
                else
                {
                    mUserCom.Write(desBuf, 0, len);
                    Console.WriteLine(mComDevice.deviceType + "_TX:" + MyUtil.byteArray_HexStr(desBuf, len));
                }
                return true;
            }
        }

        public bool myComLibAPI_ComSendStr(string msgStr)
        {
            if (!mUserCom.IsOpen) return false;
            if (msgStr == null) return false;
            // The string is encoded with the port's Encoding, which is ASCII unless set otherwise.
            mUserCom.Write(msgStr);
            return true;
        }

        /// <summary>
        /// Example: with maxWaitTime 8 at 9600 baud, bytes arriving within about 40 ms of each
        /// other keep resetting the count. Once 8 polls pass without a read, the collected bytes go
        /// out as one frame.
        /// </summary>
        private void ThreadUartTask()
        {
            while (mUserComRxRegs.rxThreadOn)//启动表后端线程
            {
                Thread.Sleep(5);
                sRxOverCnt++;
                {
                    // The length is read once, so the copy and the new frame agree.
                    int frameLen = mUserComRxRegs.nowRxLen;
                    if (frameLen > 0)
                    {
                        if (sRxOverCnt >= mUserComRxRegs.maxWaitTime)
                        {
                            // The frame is a copy, so the handler keeps its bytes while the buffer
                            // is reused for the next frame.
                            byte[] frame = new byte[frameLen];

                            Array.Copy(mUserComRxRegs.nowRxBuffer, 0, frame, 0, frameLen);
                            // This thread ends once the frame is handed on, so the next frame's
                            // first read starts a new one, also while the callback still runs.
                            mUserComRxRegs.rxThreadOn = false;
                            mUserComRxRegs.rxStep = 0;
                            mUserComRxRegs.nowRxLen = 0;
                            ComRxMsg_EventCallback(mComDevice.deviceType, frame);
                            Console.WriteLine(mComDevice.deviceType + "_RX:" + MyUtil.byteArray_HexStr(frame, frameLen));
                            break;
                        }
                    }
                }
            }
        }

        //创建数据接收线程
        private void ThreadUartStart()
        {
            mUserComRxRegs.rxThreadOn = true;
            mUserTimerUartThread = new Thread(ThreadUartTask);
            mUserTimerUartThread.Priority = ThreadPriority.Highest;
            mUserTimerUartThread.Start();
        }

        //数据接收，处理函数
        private void ComPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            //如果当前串口是打开的
            if (mUserCom.IsOpen)
            {
                //定义一个数组，用于接收数据
                try
                {
                    byte[] xByte = new byte[512];
                    int RxCnt = mUserCom.Read(xByte, 0, 512);
                    if (RxCnt > 0)
                    {
                        // Any bytes restart the silence count, which keeps the current frame open.
                        sRxOverCnt = 0;
                        // rxStep 0 means no frame is open: the bytes go to the start of the buffer
                        // and the polling thread starts. Otherwise they are appended after
                        // nowRxLen.
                        if (mUserComRxRegs.rxStep == 0)
                        {
                            mUserComRxRegs.rxStep = 1;
                            mUserComRxRegs.nowRxLen = RxCnt;
                            Array.Copy(xByte, mUserComRxRegs.nowRxBuffer, RxCnt);
                            ThreadUartStart();
                        }
                        else
                        {
                            // A frame longer than the buffer makes the buffer grow.
                            if (mUserComRxRegs.nowRxLen + RxCnt > mUserComRxRegs.nowRxBuffer.Length)
                                Array.Resize(ref mUserComRxRegs.nowRxBuffer, mUserComRxRegs.nowRxLen + RxCnt);
                            Array.Copy(xByte, 0, mUserComRxRegs.nowRxBuffer, mUserComRxRegs.nowRxLen, RxCnt);
                            mUserComRxRegs.nowRxLen += RxCnt;
                        }
                    }
                }
                catch (Exception xx)
                {
                    Console.WriteLine("串口通信出错提示:" + xx.Message);
                }
            }
        }
    }
}
