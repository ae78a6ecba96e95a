/*
 * Builds and parses byte frames exchanged with a WiFi module. Each built frame starts with two
 * 0x29 bytes and carries a big-endian length, command, product ID, device ID, payload and sequence
 * number, and it ends with an additive checksum and 0x0D. A caller stages payload with
 * setMsgBuffer, then calls makeCALLABEX_IOT_Packaget, which uses that payload once and advances
 * the sequence number. decodeCALLABEX_IOT_Packaget returns a received frame's command, or 0 when
 * it rejects the frame, and leaves pass-through payload in msgDataBuffer.
 */
using System;

namespace WIFI_M01_Tool
{
    class CALLABEX_IOT_Pro
    {
        public event AMXIOT_Handler AMXIOT_HandlerCallback;
        public delegate void AMXIOT_Handler(int cmd, byte[] bMsg, int Len);

        public const UInt16 CON_UPCMD_HEART = 0x0001;//心跳包通訊
        public const UInt16 CON_UPCMD_TC = 0X0024;//MCU透傳數據
        public const UInt16 CON_UPCMD_TCACK = 0X0023;//MCU透傳數據應答

        /// <summary>
        /// Incoming codes swap 0x0023 and 0x0024 relative to the outgoing set, so incoming
        /// pass-through data has the same value as outgoing acknowledgement.
        /// </summary>
        public const UInt16 CON_DOWNCMD_HEART = 0x0001;//心跳包通訊
        public const UInt16 CON_DOWNCMD_TC = 0X0023;//WiFi透傳數據
        public const UInt16 CON_DOWNCMD_TCACK = 0X0024;//透傳數據應答

        /// <summary>
        /// Byte offsets in a frame: length at 2–3, command at 4–5; the length counts bytes from
        /// offset 4 onward.
        /// </summary>
        static private UInt16 CON_PACKAGE_LEN_H = 2;
        static private UInt16 CON_PACKAGE_LEN_L = 3;
        static private UInt16 CON_LEN_STARTPOS = 4;
        static private UInt16 CON_PACKAGE_CMD_H = 4;
        static private UInt16 CON_PACKAGE_CMD_L = 5;

        private byte[] regHead;
        private UInt16 regCmd;
        private byte[] productID;
        private byte[] deviceID;
        /// <summary>
        /// Sequence number written into each built frame, starting at 1; as a UInt16 it wraps to 0
        /// after 65535 in the default unchecked context.
        /// </summary>
        private UInt16 regNumber;
        private byte regChksum;

        private Byte[] msgBuffer = null;
        /// <summary>
        /// Holds the payload of the last decoded pass-through frame, or null.
        /// </summary>
        public Byte[] msgDataBuffer = null;
        private bool sEnableMake = true;
        /// <summary>
        /// Set when setMsgBuffer stages a payload and cleared once a pass-through frame consumes
        /// it.
        /// </summary>
        private bool sMsgYes = false;

        public CALLABEX_IOT_Pro()
        { 
            sEnableMake = false;
        }
        public CALLABEX_IOT_Pro(byte[] productid, byte[] deviceid)
        {
            // Frames start with two 0x29 bytes; decoding compares the first received byte against
            // these, so the parameterless constructor leaves regHead null and decoding then cannot
            // run, and it disables packet building.
            regHead = new byte[2] { 0x29, 0x29 };
            productID = new byte[5];
            deviceID = new byte[8];
            // A product ID that is not exactly 5 bytes or a device ID that is not exactly 8 bytes
            // disables packet building for good; makeCALLABEX_IOT_Packaget then returns null.
            if (productid.Length == 5)
            {
                Array.Copy(productid, productID, 5);
            }
            else
            {
                sEnableMake = false;
            }
             if (deviceid.Length == 8)
            {
                Array.Copy(deviceid, deviceID, 8);
            }
            else
            {
                sEnableMake = false;
            }
            sMsgYes = false;
            regNumber = 1;
        }

        /// <summary>
        /// Copies the first tLen bytes of msg. A zero tLen or a too-short msg leaves nothing
        /// staged, but the previous msgBuffer array is kept.
        /// </summary>
        public void setMsgBuffer(byte[] msg, UInt16 tLen)
        {
            sMsgYes = false;
 
            if (tLen == 0)
            {
                return;
            }
            if (msg.Length < tLen)
            {
                return;
            }
            msgBuffer = new byte[tLen];
            Array.Copy(msg, msgBuffer, tLen);
            sMsgYes = true;
        }


        public byte[] makeCALLABEX_IOT_Packaget(UInt16 cmdID)
        {
            // Sized to leave room for the fixed fields plus any staged payload; i then tracks the
            // write position.
            byte[] tMsg = new byte[2048 + (msgBuffer == null ? 0 : msgBuffer.Length)];
            UInt16 i = 0;
            if (sEnableMake==false)
            {
                return null;
            }
            regCmd = cmdID;
            tMsg[i++] = regHead[0];
            tMsg[i++] = regHead[1];
            // These length bytes are placeholders that are filled in once the frame size is known.
            tMsg[i++] = 0x00;
            tMsg[i++] = 0x00;
            tMsg[i++] = (byte)(((regCmd) >> 8) & 0xFF);
            tMsg[i++] = (byte)((regCmd) & 0xFF);
            for (int x = 0; x < 5; x++)
            {
                tMsg[i++] = productID[x];
            }
            for (int x = 0; x < 8; x++)
            {
                tMsg[i++] = deviceID[x];
            }

            switch (regCmd)
            {
                // A heartbeat carries a single zero byte as payload; other commands carry none.
                case CON_UPCMD_HEART://向wifi模塊發送心跳
                    tMsg[i++] = 0;
                    break;
                case CON_UPCMD_TC://向wifi模塊發送數據
                    // A pass-through frame with no staged payload is built with an empty payload.
                    if (sMsgYes)
                    {
                        for (int x = 0; x < msgBuffer.Length; x++)
                        {
                            tMsg[i++] = msgBuffer[x];
                        }
                        sMsgYes = false;
                    }
                    break;
            }

            tMsg[i++] = (byte)(((regNumber) >> 8) & 0xFF);
            tMsg[i++] = (byte)((regNumber) & 0xFF);
            regNumber++;

            // The + 2 covers the checksum and terminator that are still to come. For a heartbeat,
            // i is 22, so the length is 24 - 4 = 20 (0x0014) and the frame is 24 bytes.
            tMsg[CON_PACKAGE_LEN_H] = (byte)((((i + 2) - CON_LEN_STARTPOS) >> 8) & 0xFF);
            tMsg[CON_PACKAGE_LEN_L] = (byte)(((i + 2) - CON_LEN_STARTPOS) & 0xFF);
            // Byte-wise sum modulo 256 over every byte before it, header and length included.
            regChksum = 0;
            for (int x = 0; x < i; x++)
            {
                regChksum = (byte)(regChksum + tMsg[x]);
            }
            tMsg[i++] = regChksum;
            tMsg[i++] = 0x0D;
            byte[] cMsg = new byte[i];
            Array.Copy(tMsg, cMsg, i);
            return cMsg;
        }

        public UInt16 decodeCALLABEX_IOT_Packaget(byte[] msg)
        {
            UInt16 cmd = 0;
            UInt16 mLen;
            byte[] data;
            int dataPos=0;
            // A frame needs at least 6 bytes, so that the length and command can be read.
            if (msg.Length <= CON_PACKAGE_CMD_L)
            {
                return 0;
            }
            // Both header bytes are 0x29, so this only requires the first byte to be 0x29.
            if ((msg[0] != regHead[0]) && (msg[0] != regHead[1]))
            {
                return 0;
            }
            // Cleared only after the first checks pass, so an early rejection keeps the previous
            // payload.
            msgDataBuffer = null;
            mLen = msg[CON_PACKAGE_LEN_H];
            mLen <<= 8;
            mLen = (UInt16)(mLen + msg[CON_PACKAGE_LEN_L]);
            cmd = msg[CON_PACKAGE_CMD_H];
            cmd <<= 8;
            cmd = (UInt16)(cmd + msg[CON_PACKAGE_CMD_L]);
            // Payload is taken from offset 11 with length mLen - 11. For example, mLen 20 copies 9
            // bytes from offsets 11–19. A payload that would run past the end of msg rejects the
            // frame.
            dataPos = 11;

            if (mLen > 11)
            {
                mLen = (UInt16)(mLen - 11);
                if (mLen > msg.Length - dataPos)
                {
                    return 0;
                }
                data = new byte[mLen];
                for (int x = 0; x < mLen; x++)
                {
                    data[x] = msg[dataPos++];
                }
            }
            else
            {
                return 0;
            }

            switch (cmd)
            {
                case CON_DOWNCMD_HEART://心跳包
                    break;
                case CON_DOWNCMD_TC://透傳數據
                    if (data.Length != 0)
                    {
                        msgDataBuffer = new byte[data.Length];
                        for (int x = 0; x < msgDataBuffer.Length; x++)
                        {
                            msgDataBuffer[x] = data[x];
                        }
                    }
                    break;
                case CON_DOWNCMD_TCACK://應答透傳數據
                    break;
                // Unknown commands return 0, the same as a rejected frame.
                default:
                    cmd = 0;
                    break;
            }
            return cmd;
        }
    }
}
