/*
 * Declares the nested types MainForm works with: the command kinds also used by UDPWorkThread, the
 * module's mode values for the two TCP modes, the work modes in combo-box order, and plain records
 * for station IP settings, OTA update state, generic MQTT cloud settings and one Modbus-over-MQTT
 * entry. Only declarations live here; other parts of the partial class set and read the values.
 */
using System.Windows.Forms;

namespace WIFI_M01_Tool
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Same members in the same order as UDPWorkThread's private E_CmdType, whose int value
        /// reaches subscribers of UDPServerHandlerCallback. A cast from that int names the right
        /// command only while both lists keep this order, with Err_CMD last.
        /// </summary>
        enum E_CmdType
        {
            WR_PARM_ENABLE, WR_PARM_DISABLE, SCAN_DEVICE, WRITE_LOCAL_IP, WRITE_DEVICE_ID,
            WRITE_WIFI_MODE, READ_COMM_PARM, WRITE_COMM_PARM, READ_WIFI_PARM, WRITE_WIFI_PARM,
            READ_CLOUD_PARM, WRITE_CLOUD_PARM, READ_MODBUS_PARM, WRITE_MODBUS_PARM,
            READ_DEVICE_PARM, WRITE_DEVICE_PARM, RST_MODULE, RST_PARM, No_MbParm_set,
            Err_CMD
        }

        /// <summary>
        /// Mode values the module uses for the TCP modes (combo indexes 5 and 6).
        /// </summary>
        enum E_MODBUS_MODE_VALUE
        {
            E_MODE_TCP_CLI = 8,
            E_MODE_TCP_SER = 9
        }

        /// <summary>
        /// Work modes in the order of comboBox_MODE's items.
        /// </summary>
        enum devMode
        {
            TRANS, MQTT, DTU, WG_IN, WG_OUT, TCP_SER, TCP_CLI
        }

        /*STA模式 IP配置信息*/
        private struct _staIpParaRegs
        {
            public string local_ip;
            public string local_nm;
            public string local_gw;
            public int dhcpFlag;    //0=STATIC,1=DHCP
        };

        /*更新相关参数*/
        private struct _updateParaRegs
        {
            public bool updatingFlag;                                                //执行OTA
            public bool waitOtaDvcAckFlag;                                           //等待OTA升级超时标志
            public bool waitOtaDvcAckTimeOutFlag;                                    //等待OTA升级结束超时标志
            public int waitOtaDvcAckCurTime;
            public int waitOtaDvcAckMaxTime;
        };

        /*通用连接云平台*/
        struct _mqttCloudParaRegs
        {
            public string host_url;
            public int host_port;
            public string client_id;
            public string username;
            public string passwd;
            public int subscribe_qos;
            /// <summary>
            /// The ten key fields carry the same names as the strings in UDPWorkThread.topicStr.
            /// </summary>
            public string subscribe_key1;
            public string subscribe_key2;
            public string subscribe_key3;
            public string subscribe_key4;
            public string subscribe_key5;
            public int publish_qos;
            public string publish_key1;
            public string publish_key2;
            public string publish_key3;
            public string publish_key4;
            public string publish_key5;
        };

        /*NB-MODBUS相关参数*/
        struct _mqttModbusParaRegs
        {
            public string function_tag;
            public int slave_addr;
            public int function_code;
            public int register_addr;
            public string topic;
        };

    }
}
