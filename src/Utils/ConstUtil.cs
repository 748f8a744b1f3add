/**
 * ConstUtil
 */
namespace QuadeRex.Utils
{
    public class ConstUtil
    {
        // 命令功能类型：命令
        public const int CMD_FUNCTION_CMD_TYPE = 0x01;

        // 通道掩码
        public const int CHANNEL_INDEX_LEFT = 0x01;
        /// <summary>
        /// Distinct bits, so 0x01 | 0x02 = 0x03 addresses both channels.
        /// </summary>
        public const int CHANNEL_INDEX_RIGHT = 0x02;

        private ConstUtil()
        {
        }
    }
}
