/*
 * Models W9 commands. BaseCmd holds one command's fields, packs them through CmdUtils, and matches
 * a response by vendor code and serial number. CmdConfig turns a 7- or 8-byte command-table entry
 * into those field values, deriving both keys. CMDSendDataModel and CMDResponseDataModel read
 * fields back from sent and received buffers at fixed offsets. decodeModel is left to subclasses.
 */
using System.Collections.Generic;
using QuadeRex.Common;
using QuadeRex.Utils;

namespace QuadeRex.Device.Cmds
{
    /// <summary>
    /// W9 命令基类
    /// </summary>
    public abstract class BaseCmd
    {
        // 命令头(11) + 响应信息(6)，数据长度另计
        protected const int HEADER_LENGTH = CmdUtils.CMD_HEADER_LENGTH + CmdUtils.CMD_RESPONSE_LENGTH;

        protected string type;
        protected int ucc;
        protected int function;
        protected int opcode;
        protected int opcodeSN;
        protected int key;
        protected int dataLength;
        protected byte[] data;
        protected int responseOpcode;
        protected int responseKey;
        protected int responseType;
        protected int totalLength;
        protected int tradeType;

        protected byte[] cmdBuffer;
        protected bool responseStatus;

        protected CMDSendDataModel sendModel;
        protected CMDResponseDataModel responseModel;
        protected List<CMDResponseDataModel> responseModels;

        public byte[] CmdBuffer => cmdBuffer;

        public bool ResponseStatus => responseStatus;

        /// <summary>
        /// Uses the current field values, so set them before calling. Changing a field later does
        /// not update cmdBuffer.
        /// </summary>
        protected void CreateCmdBuffer()
        {
            cmdBuffer = CmdUtils.BuildCmdBuffer(function, ucc, opcode, opcodeSN, key, dataLength, tradeType, data,
                responseOpcode, responseKey, responseType);
        }

        /// <summary>
        /// 响应的原厂标识码与流水号与本命令相同时，命令已响应
        /// </summary>
        protected void updateResponseStatus(int responseUcc, int responseOpcodeSN)
        {
            // The opcode is not compared, so a reply with the same vendor code and serial but a
            // different opcode still sets the status true.
            responseStatus = responseUcc == ucc && responseOpcodeSN == opcodeSN;
        }

        public abstract void decodeModel(byte[] sendBuffer, byte[] responseBuffer);
    }

    /// <summary>
    /// W9 命令配置，来自命令表的一项：
    /// 原厂标识码 流水号 命令项目 命令项目反码 响应命令项目 响应交互方式 交互方式（7字节），
    /// 有响应时在第4字节插入通知值（8字节）
    /// </summary>
    public class CmdConfig
    {
        public string CmdType { get; }
        public int Ucc { get; }
        public int Function { get; }
        public int Opcode { get; }
        public int OpcodeSN { get; }
        public int Key { get; }
        public int DataLength { get; }
        public byte[] Data { get; }
        public int ResponseOpcode { get; }
        public int ResponseKey { get; }
        public int ResponseType { get; }
        public int TradeType { get; }
        public int ChannelMask { get; }

        public CmdConfig(byte[] cmdBase, int function, byte[] data, string cmdType)
            : this(cmdBase, function, data, CmdUtils.GetChannelMask(function), cmdType)
        {
        }

        public CmdConfig(byte[] cmdBase, int function, byte[] data, int channelMask, string cmdType)
        {
            // An entry longer than 7 bytes carries an extra value at index 4, which shifts the
            // three response fields by one. For 8 bytes they come from indexes 5, 6 and 7.
            int offset = cmdBase.Length > 7 ? 1 : 0; // 通知值
            // Index 3 is used only as the low byte of the response key.
            int opcodeAnti = cmdBase[3] & 0xff;

            CmdType = cmdType;
            Ucc = cmdBase[0] & 0xff;
            OpcodeSN = cmdBase[1] & 0xff;
            Opcode = cmdBase[2] & 0xff;
            // Example: ucc 0x01 and serial 0x22 give key 0x0122.
            Key = SendCmdKeyCreator.GetKey(Ucc, OpcodeSN);
            Function = function;
            Data = data;
            DataLength = data != null ? data.Length : 0;
            ResponseOpcode = cmdBase[4 + offset] & 0xff;
            ResponseType = cmdBase[5 + offset] & 0xff;
            TradeType = cmdBase[6 + offset] & 0xff;
            // Pairs the response opcode, as the high byte, with the request entry's index-3 byte,
            // as the low byte.
            ResponseKey = CmdUtils.BuildKeyByOpcode(ResponseOpcode, opcodeAnti);
            ChannelMask = channelMask;
        }
    }

    /// <summary>
    /// W9 发送命令模型，从命令缓冲解析
    /// </summary>
    public class CMDSendDataModel
    {
        public int function;
        public int ucc;
        public int opcode;
        public int opcodeSN;
        public int responseType;
        public int channelMask;

        public CMDSendDataModel(byte[] sendBuffer, int responseType)
        {
            // Offsets follow CmdUtils.BuildCmdBuffer: function at 0, ucc at 1, opcode at 2, serial
            // at 3.
            function = ByteUtils.GetByte(sendBuffer, 0);
            ucc = ByteUtils.GetByte(sendBuffer, 1);
            opcode = ByteUtils.GetByte(sendBuffer, 2);
            opcodeSN = ByteUtils.GetByte(sendBuffer, 3);
            this.responseType = responseType;
            channelMask = CmdUtils.GetChannelMask(function);
        }

        public bool IsHaveLeft()
        {
            return (channelMask & ConstUtil.CHANNEL_INDEX_LEFT) != 0;
        }
    }

    /// <summary>
    /// W9 响应命令模型：功能(1) 原厂标识码(1) 命令项目(1) 流水号(1) 数据长度(2) 状态(1)，数据从 headerLength 开始
    /// </summary>
    public class CMDResponseDataModel
    {
        public int ucc;
        public int opcode;
        public int opcodeSN;
        public int status;
        public int channelMask;
        public byte[] data;

        public CMDResponseDataModel(byte[] responseBuffer, int headerLength, int channelMask = ConstUtil.CHANNEL_INDEX_LEFT)
        {
            // Byte 0 is not read. The status sits at index 6, after the two length bytes at 4 and
            // 5.
            ucc = ByteUtils.GetByte(responseBuffer, 1);
            opcode = ByteUtils.GetByte(responseBuffer, 2);
            opcodeSN = ByteUtils.GetByte(responseBuffer, 3);
            status = ByteUtils.GetByte(responseBuffer, 6);
            // Everything from headerLength to the end becomes data, so any trailing bytes are
            // included.
            data = ByteUtils.CopyBufferFromOffset(responseBuffer, headerLength);
            this.channelMask = channelMask;
        }
    }
}
