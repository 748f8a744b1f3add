/*
 * Holds the constant tables from which commands are built. Each byte array is a run of 7-byte
 * records that AddCmdInfoW9M and AddCmdInfoW9S read by position as ucc, opcodeSN, opcode,
 * opcodeAnti, responseOpcode, responseType and tradeType. InitCmdsW9 cuts CMD_W9M into its two
 * records at offsets 0 and 7 and passes CMD_W9S whole. The remaining integers set notification and
 * command type codes.
 */
using QuadeRex.Common;
using QuadeRex.Device.Cmds;
using QuadeRex.Utils;


/**
 * 管理类数据配置
 */
namespace QuadeRex.Device.Manager
{
    public partial class DeviceManager
    {
        /// <summary>
        /// Each LEFT constant has the same value as its RIGHT counterpart, so these values alone do
        /// not tell the two sides apart.
        /// </summary>
        private static readonly int CMD_BATTERY_LEVEL_LEFT = 0x11;
        private static readonly int CMD_ENABLE_ADV_LEFT = 0x35;//ok
        private static readonly int CMD_STATUS_INFO_LEFT = 0x48;//ok
        private static readonly int CMD_UPDATE_INFO_LEFT = 0x4C;
        private static readonly int CMD_SELECT_EQ_MODE_LEFT = 0x51;
        private static readonly int CMD_SELECT_EQ_MODE_SINGLE_LEFT = 0x55;

        private static readonly int CMD_BATTERY_LEVEL_RIGHT = 0x11;
        private static readonly int CMD_ENABLE_ADV_RIGHT = 0x35;
        private static readonly int CMD_STATUS_INFO_RIGHT = 0x48;
        private static readonly int CMD_UPDATE_INFO_RIGHT = 0x4C;
        private static readonly int CMD_SELECT_EQ_MODE_RIGHT = 0x51;
        private static readonly int CMD_SELECT_EQ_MODE_SINGLE_RIGHT = 0x55;

        //W7B配置
        private static readonly int CMD_PAIRED_ADDRESSINFO_LEFT = 0x18;
        /// <summary>
        /// All three paired-address constants share one value.
        /// </summary>
        private static readonly int CMD_PAIRED_ADDRESSINFO_RIGHT = 0x18;
        private static readonly int CMD_PAIRED_ADDRESSINFO_PHONE = 0x18; // 打开/关闭TWS手机对箱

        private static readonly int CMD_PLAY_MUSIC = 0x01;
        private static readonly int CMD_CURRENT_DEVICE_STATUS = 0x48;

        /// <summary>
        /// Two records, 14 bytes. Each record's fifth byte (responseOpcode) is 0x00, so
        /// AddCmdInfoW9M passes each record to CmdConfig unchanged instead of building the expanded
        /// response buffer.
        /// </summary>
        private static readonly byte[] CMD_W9M = new byte[]
        {
            /**
             * W9M命令
             */
            0x0A, 0x02, 0x01, 0x20,
            0x00, 0x01, 0x00,

            0x0A, 0x02, 0x02, 0x21,
            0x00, 0x01, 0x00,
        };

        /// <summary>
        /// Four records, of which the first two are identical to CMD_W9M.
        /// </summary>
        private static readonly byte[] CMD_W9M_CONFIG = new byte[]
        {
            /**
             * W9M命令
             */
            0x0A, 0x02, 0x01, 0x20,
            0x00, 0x01, 0x00,

            0x0A, 0x02, 0x02, 0x21,
            0x00, 0x01, 0x00,
            
            
            //查询设备配置
            0x0A, 0x02, 0x08, 0x27,
            0x00, 0x01, 0x00,

            //烧写设备配置
            0x0A, 0x02, 0x09, 0x26,
            0x00, 0x01, 0x00,

        };

        /// <summary>
        /// A single 7-byte record, so AddCmdInfoW9S can take the array as it is. Its responseOpcode
        /// byte is 0x00 as well.
        /// </summary>
        private static readonly byte[] CMD_W9S = new byte[]
       {
            /**
             * W9S命令
             */
            0x0A, 0x02, 0x46, 0xB9,
            0x00, 0x01, 0x00,
       };


        /// <summary>
        /// Nine records. Boundaries fall every 7 bytes, so a slice for record n (counted from 0)
        /// starts at offset 7 × n; the fourth record, for example, starts at 21.
        /// </summary>
        private static readonly byte[] CMD_W9M_EQ = new byte[]
        {


            //查询设备EQ列表
            0x0A, 0x02, 0x40, 0x2F,
            0x00, 0x01, 0x00,

            //查询当前设备EQ值 
            0x0A, 0x02, 0x42, 0x2D,
            0x00, 0x01, 0x00,

            //查询定制EQ列表
            0x0A, 0x02, 0x63, 0x0C,
            0x00, 0x01, 0x00,

            //请求保存EQ值
            0x0A, 0x02, 0x4A, 0x25,
            0x00, 0x01, 0x00,

            //保存EQ值
            0x0A, 0x02, 0x4C, 0x23,
            0x00, 0x01, 0x00,

            //请求读取EQ值
            0x0A, 0x02, 0x4B, 0x24,
            0x00, 0x01, 0x00,

            //读取EQ值
            0x0A, 0x02, 0x4D, 0x22,
            0x00, 0x01, 0x00,

            //写EQ参数值表
            0x0A, 0x02, 0x0c, 0x23,
            0x00, 0x01, 0x00,

            //写EQ总量
            0x0A, 0x02, 0x0e, 0x21,
            0x00, 0x01, 0x00,
        };


        private static readonly byte[] CMD_W9S_EQ = new byte[]
        {

            //查询EQ 
            0x0A, 0x02, 0x4E, 0xB1,
            0x00, 0x01, 0x00,

            //切换EQ
            0x0A, 0x02, 0x4F, 0xB0,
            0x00, 0x01, 0x00,

            //切换EQ
            0x0A, 0x02, 0x50, 0xAf,
            0x00, 0x01, 0x00,


            //当前EQ
            0x0A, 0x02, 0x1c, 0x03,
            0x00, 0x01, 0x00,

            //查询实时状态信息
            0x0A, 0x02, 0x04, 0x3B,
            0x00, 0x01, 0x00,

            //查询实时状态信息同步
            0x0A, 0x02, 0x05, 0x3A,
            0x00, 0x01, 0x00,

            //写EQ总量
            0x0A, 0x02, 0x0F, 0x20,
            0x00, 0x01, 0x00,
        };


        /// <summary>
        /// The first record matches the first record of CMD_W9S_FW byte for byte.
        /// </summary>
        private static readonly byte[] CMD_W9M_FW = new byte[]
        {

            //开始进行软件制式固件升级
            0x0A, 0x02, 0x53, 0xAC,
            0x00, 0x01, 0x00,
                       

            //结束进行软件制式固件升级
            0x0A, 0x02, 0x54, 0xAB,
            0x00, 0x01, 0x00,
        };

        /// <summary>
        /// The second record alone ends in 0x01, so the tradeType read from position 6 is 1 for it
        /// and 0 for the other three.
        /// </summary>
        private static readonly byte[] CMD_W9S_FW = new byte[]
        {
            //询问是否可以升级
            0x0A, 0x02, 0x53, 0xAC,
            0x00, 0x01, 0x00,

            //升级命令
            0x0A, 0x02, 0x55, 0xaa,
            0x00, 0x01, 0x01,
                       

            //数据传输升级命令
            0x0A, 0x02, 0x56, 0xa9,
            0x00, 0x01, 0x00,

            //结束升级
            0x0A, 0x02, 0x57, 0xa8,
            0x00, 0x01, 0x00,
        };

        /// <summary>
        /// These two records are byte for byte the third and fourth records of CMD_W9M_CONFIG.
        /// </summary>
        private static readonly byte[] CMD_W9M_DIAL = new byte[]
        {
            /**
             * W9M命令
             */
            //写数据指令
            0x0A, 0x02, 0x08, 0x27,
            0x00, 0x01, 0x00,

            //写表盘指令(升级)
            0x0A, 0x02, 0x09, 0x26,
            0x00, 0x01, 0x00,
        };

        private static readonly byte[] CMD_W9S_DIAL = new byte[]
        {
            /**
             * W9S命令
             */
            //写表盘指令
            0x0A, 0x02, 0x5D, 0xA2,
            0x00, 0x01, 0x00,
                      

            //写表盘数据指令
            0x0A, 0x02, 0x06, 0x29,
            0x00, 0x01, 0x00,
        };


        // 声明 Notification 类型
        public const int NOTIFY_TYPE_W9M = 1;


        public class NotificationValueW9M
        {
            /// <summary>
            /// Same value as NotificationValueW9S's constant. AddCmdInfoW9M and AddCmdInfoW9S both
            /// insert this one at position 4 of an expanded response buffer.
            /// </summary>
            public const int NOTIFICATION_RX_MAJOR_UPDATE = 0xee;
        }


        /// <summary>
        /// Both send-command type fields are mutable statics equal to 1, whereas the public
        /// CMD_TYPE_W9M and CMD_TYPE_W9S constants below are 1 and 2.
        /// </summary>
        private static int CMD_TYPE_SEND_CMD_W9M = 1;   // W9M 类型 发送命令

        
        // 声明 Notification 类型
        public const int NOTIFY_TYPE_W9S = 2;

        public class NotificationValueW9S
        {
            public const int NOTIFICATION_RX_MAJOR_UPDATE = 0xee;
        }

        private static int CMD_TYPE_SEND_CMD_W9S = 1;   // W9S 类型 发送命令

        //区分发送命令的类型
        public const int CMD_TYPE_W9M = 1;   // W9M 类型 发送命令

        public const int CMD_TYPE_W9S = 2;   // W9S 类型 发送命令

    }
}
