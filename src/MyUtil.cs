/*
 * Static helpers for byte handling: a CRC-16 over a byte range, array slicing, parsing a grid cell
 * into an int, and turning bytes into spaced hex text, which myComLibAPI uses to log every frame
 * it sends and receives.
 */
using System;
using System.Windows.Forms;

namespace WIFI_M01_Tool
{
    class MyUtil
    {
        /// <summary>
        /// Computes the reflected CRC-16 with polynomial 0xA001 and start value 0xFFFF, the one
        /// Modbus RTU uses, over the first len bytes. A len of zero or less returns 0, and a len
        /// past the array's end throws. The cast to short makes results of 0x8000 and above
        /// negative.
        /// </summary>
        public static short get485Msg_CRC(byte[] uDes, short len)
        {
            UInt32 crc_reg = (0xFFFF);
            UInt16 xx;
            if (len <= 0) return (0);
            else
            {
                for (short i = 0; i < len; i++)
                {
                    xx = (UInt16)(uDes[i] & 0xff);
                    crc_reg = crc_reg ^ xx;
                    for (short j = 0; j < 8; j++)
                    {
                        if ((crc_reg & 0x1) != 0)
                        {
                            crc_reg = (crc_reg >> 1) ^ 0xA001;
                        }
                        else
                        {
                            crc_reg = crc_reg >> 1;
                        }
                    }
                }
                return ((short)crc_reg);
            }
        }

        /// <summary>
        /// 数组截取（数组）
        /// </summary>
        /// <param name="data">源数组</param>
        /// <param name="start">开始位置</param>
        /// <param name="end">结束位置</param>
        /// <returns></returns>
        public static byte[] getByteArr(byte[] data, int start, int end)
        {
            // The end index is exclusive: start 2 and end 5 copy data[2], data[3] and data[4]. End
            // equal to start gives an empty array, and end below start throws because the array
            // size is negative.
            byte[] msg = new byte[end - start];
            for (int i = 0; (start + i) < end; i++)
            {
                msg[i] = data[start + i];
            }
            return msg;
        }

        /// <summary>
        /// Number typed in a grid cell. An empty cell gives 0, as Convert.ToInt32 does; text that is
        /// no number gives -1, which every range check on these cells refuses.
        /// </summary>
        public static int cellValue_ToInt(object value)
        {
            string text = Convert.ToString(value);
            int result;
            if (text.Length == 0) return 0;
            return int.TryParse(text, out result) ? result : -1;
        }

        /// <summary>
        /// 字节数组转十六进制字符串
        /// </summary>
        /// <param name="msg">源数组</param>
        /// <param name="len">转换长度</param>
        /// <returns></returns>
        public static string byteArray_HexStr(byte[] msg, int len)
        {
            String s;
            // Three chars per byte, so the text keeps a trailing space: {0x1A, 0xFF} becomes "1A
            // FF ".
            char[] hexchar = new char[len * 3];
            int i = 0;
            for (int j = 0; j < len; j++)
            {
                byte byt = msg[j];
                hexchar[i++] = HexByte_Char((byte)(((byte)(byt & 0xf0)) >> 4));
                hexchar[i++] = HexByte_Char((byte)(byt & 0x0f));
                hexchar[i++] = ' ';
            }
            s = new String(hexchar);
            return s;
        }

        public static char HexByte_Char(byte tData)
        {
            // Only a nibble 0 to 15 maps to a hex digit; anything larger gives the null char
            // instead of throwing.
            if (tData > 0x0f)
            {
                return '\0';
            }
            else
            {

                if (tData < 10)
                {
                    return (char)(tData + '0');
                }
                else
                {
                    return (char)(tData - 10 + 'A');
                }
            }
        }
    }
}
