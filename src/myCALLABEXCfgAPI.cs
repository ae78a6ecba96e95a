/*
 * Static checks on text typed into the configuration fields: digits only, a dotted IPv4 address,
 * and a range of character codes.
 */
using System;
using System.Windows.Forms;

namespace WIFI_M01_Tool
{
    public static class myCALLABEXCfgAPI
    {
        //判断字符串是否为0-9数字
        public static bool checkStrIsNumStr(string src)
        {
            // A null string throws; an empty one is refused.
            int destLen = src.Length;         //字符串长度
            char[] srcbuf = src.ToCharArray();

            if (destLen < 1) return false;
            else
            {
                for (int i = 0; i < destLen; i++)
                {
                    if (srcbuf[i] < '0' || srcbuf[i] > '9')
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        //判断IP地址字符串是否合符规范
        public static bool checkIPStrIsYes(string src)
        {
            string[] sArray = src.Split('.');

            if (sArray.Length != 4) return false;
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    // An empty or non-numeric part, as in "1..2.3", is not a valid address.
                    Int16 tmpData;
                    if (!Int16.TryParse(sArray[i], out tmpData) || tmpData > 255) return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Accepts char codes 10 to 127, so tab and any non-ASCII char are refused; an empty string
        /// passes.
        /// </summary>
        public static bool checkStr_IsUser(string src)
        {
            int srcLen = src.Length;
            for (int i = 0; i < srcLen; i++)
            {
                Int32 charCode = Convert.ToInt32(src[i]);
                if (charCode < 10 || charCode > 127)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
