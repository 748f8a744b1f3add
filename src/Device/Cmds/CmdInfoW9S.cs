/*
 * Command object whose decodeModel ignores the send buffer and decodes the first non-null response
 * once, with the fixed argument 7. It then reports the command's own ucc and opcodeSN to
 * updateResponseStatus, whatever the response holds.
 */
using QuadeRex.Utils;

namespace QuadeRex.Device.Cmds
{
    /// <summary>
    ///  Earbuds双备份命令 
    /// </summary>
    public class CmdInfoW9S : BaseCmd
    {
        public CmdInfoW9S(CmdConfig config)
        {
            // Copies the config values into the fields. CreateCmdBuffer is called last, once
            // totalLength has been derived.
            this.type = config.CmdType;
            this.ucc = config.Ucc;
            this.function = config.Function;
            this.opcode = config.Opcode;
            this.opcodeSN = config.OpcodeSN;
            this.key = config.Key;
            this.dataLength = config.DataLength;
            this.data = config.Data;
            this.responseOpcode = config.ResponseOpcode;
            this.responseKey = config.ResponseKey;
            this.responseType = config.ResponseType; // 响应数据TradeType  
            this.totalLength = HEADER_LENGTH + dataLength;
            this.tradeType = config.TradeType; // 请求数据TradeType 
            CreateCmdBuffer();
        }

        public override void decodeModel(byte[] sendBuffer, byte[] responseBuffer)
        {
            if (responseModel == null && responseBuffer != null)
            {
                responseModel = new CMDResponseDataModel(responseBuffer, 7);
            }

            updateResponseStatus(ucc, opcodeSN);
        }
    }
}
