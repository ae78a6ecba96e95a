/*
 * Holds one device's serial settings in a private struct and exposes each field through a
 * read/write property. The constructor fills every field from its arguments. Two properties,
 * comUserName and deviceType, read and write the same comType field.
 */
namespace WIFI_M01_Tool
{
    class ComDeviceEnty
    {
        /// <summary>
        /// Parity and stop settings are kept as strings; buad and dataLen are kept as integers.
        /// </summary>
        struct _SysComRxRegs
        {
            public string comName;
            public string chkMode;
            public string stopLen;
            public int buad;
            public int dataLen;
            public string comType;
        }
        /// <summary>
        /// A struct field rather than a property, so the setters below change it in place.
        /// </summary>
        _SysComRxRegs gSysComRxRegs = new _SysComRxRegs();
        /// <summary>
        /// The default values assigned first are all overwritten by the parameters that follow, so
        /// the arguments alone decide the result.
        /// </summary>
        public ComDeviceEnty(string userName, string comName, int uBaud, int uDataLen, string uChksum, string uStopMode)
        {
            gSysComRxRegs.buad = 9600;
            gSysComRxRegs.chkMode = "None";
            gSysComRxRegs.comName = "";
            gSysComRxRegs.dataLen = 8;
            gSysComRxRegs.stopLen = "1";
            gSysComRxRegs.comType = userName;
            gSysComRxRegs.comName = comName;
            gSysComRxRegs.buad = uBaud;
            gSysComRxRegs.dataLen = uDataLen;
            gSysComRxRegs.chkMode = uChksum;
            gSysComRxRegs.stopLen = uStopMode;
        }

        /// <summary>
        /// Same storage as deviceType; setting either one changes both.
        /// </summary>
        public string comUserName
        {
            get
            {
                return gSysComRxRegs.comType;
            }
            set
            {
                gSysComRxRegs.comType = value;
            }
        }

        public string comNumber
        {
            get
            {
                return gSysComRxRegs.comName;
            }
            set
            {
                gSysComRxRegs.comName = value;
            }
        }

        public string comChkMode
        {
            get
            {
                return gSysComRxRegs.chkMode;
            }
            set
            {
                gSysComRxRegs.chkMode = value;
            }
        }

        public string comStopLen
        {
            get
            {
                return gSysComRxRegs.stopLen;
            }
            set
            {
                gSysComRxRegs.stopLen = value;
            }
        }

        /// <summary>
        /// Reads and writes buad.
        /// </summary>
        public int comBaud
        {
            get
            {
                return gSysComRxRegs.buad;
            }
            set
            {
                gSysComRxRegs.buad = value;
            }
        }

        public int comDataLen
        {
            get
            {
                return gSysComRxRegs.dataLen;
            }
            set
            {
                gSysComRxRegs.dataLen = value;
            }
        }

        public string deviceType
        {
            get
            {
                return gSysComRxRegs.comType;
            }
            set
            {
                gSysComRxRegs.comType = value;
            }
        }
    }
}
