/*
 * Packs W9 command frames as an 11-byte header, the data, then a 6-byte response block, and
 * provides helpers for the function byte and the 16-bit keys. BuildFunction writes the channel
 * bits that GetChannelMask reads back. BuildKeyByOpcode and SendCmdKeyCreator.GetKey each join two
 * bytes into one int.
 */
using QuadeRex.Utils;

namespace QuadeRex.Common
{
    /// <summary>
    /// W9 命令缓冲工具类
    /// 命令：功能(1) 原厂标识码(1) 命令项目(1) 命令流水号(1) 密码(4) 数据长度(2) 交互方式(1) 数据(n)
    ///       响应命令项目(1) 响应命令项目密码(4) 响应交互方式(1)
    /// </summary>
    public class CmdUtils
    {
        public const int CMD_HEADER_LENGTH = 11;
        public const int CMD_RESPONSE_LENGTH = 6;

        /// <summary>
        /// 功能：bit7 左通道，bit6 右通道，bit0-5 操作类型
        /// </summary>
        public static int BuildFunction(int left, int right, int type)
        {
            // Example: left 1, right 0, type 5 gives 0x80 | 0x05 = 0x85. Only bit 0 of each
            // channel argument is used, and a type above 63 loses its upper bits.
            return ((left & 0x01) << 7) | ((right & 0x01) << 6) | (type & 0x3F);
        }

        public static int GetChannelMask(int function)
        {
            int mask = 0;
            if ((function & 0x80) != 0)
            {
                mask |= ConstUtil.CHANNEL_INDEX_LEFT;
            }
            if ((function & 0x40) != 0)
            {
                mask |= ConstUtil.CHANNEL_INDEX_RIGHT;
            }
            return mask;
        }

        public static int BuildKeyByOpcode(int opcode, int opcodeAnti)
        {
            // The first value becomes the high byte and the second the low byte, so 0x12 and 0xED
            // give 0x12ED.
            return ((opcode & 0xff) << 8) | (opcodeAnti & 0xff);
        }

        public static byte[] BuildCmdBuffer(int function, int ucc, int opcode, int opcodeSN, int key, int dataLength,
            int tradeType, byte[] data, int responseOpcode, int responseKey, int responseType)
        {
            // Length is 11 + dataLength + 6, so a 3-byte payload gives 20 bytes. data must hold at
            // least dataLength bytes.
            byte[] buffer = new byte[CMD_HEADER_LENGTH + dataLength + CMD_RESPONSE_LENGTH];
            int pos = 0;
            ByteUtils.ByteToBuffer(buffer, pos++, (byte)function);
            ByteUtils.ByteToBuffer(buffer, pos++, (byte)ucc);
            ByteUtils.ByteToBuffer(buffer, pos++, (byte)opcode);
            ByteUtils.ByteToBuffer(buffer, pos++, (byte)opcodeSN);
            // The key fills bytes 4 to 7 and the length fills bytes 8 and 9. ByteUtils decides the
            // byte order of both.
            ByteUtils.IntToBuffer(buffer, pos, key);
            pos += 4;
            ByteUtils.ShortToBuffer(buffer, pos, (short)dataLength);
            pos += 2;
            ByteUtils.ByteToBuffer(buffer, pos++, (byte)tradeType);
            ByteUtils.CopyToBuffer(data, 0, buffer, pos, dataLength);
            pos += dataLength;
            ByteUtils.ByteToBuffer(buffer, pos++, (byte)responseOpcode);
            ByteUtils.IntToBuffer(buffer, pos, responseKey);
            pos += 4;
            ByteUtils.ByteToBuffer(buffer, pos++, (byte)responseType);
            return buffer;
        }
    }

    /// <summary>
    /// 命令密码
    /// </summary>
    public class SendCmdKeyCreator
    {
        /// <summary>
        /// Same layout as BuildKeyByOpcode: ucc goes in bits 8 to 15 and the serial number in bits
        /// 0 to 7.
        /// </summary>
        public static int GetKey(int ucc, int opcodeSN)
        {
            return ((ucc & 0xff) << 8) | (opcodeSN & 0xff);
        }
    }
}
