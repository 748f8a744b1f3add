/*
 * Command object that decodes one send model and one response model, caching each on its first
 * decode and also recording the response in responseModels. decodeModel builds both models, then
 * picks a list entry whose ucc and opcodeSN go to updateResponseStatus. It takes the first entry
 * when sendModel.IsHaveLeft() is true. Otherwise it takes the last entry when the channel mask
 * equals CHANNEL_INDEX_RIGHT, and the first in any other case. When responseType is 1, the
 * command's own ucc and opcodeSN are reported instead of the chosen entry's.
 */
using System.Collections.Generic;
using QuadeRex.Utils;

namespace QuadeRex.Device.Cmds
{
    /// <summary>
    ///  Earbuds双备份命令 
    /// </summary>
    public class CmdInfoW9M : BaseCmd
    {
        public CmdInfoW9M(CmdConfig config)
        {
            // Fields come straight from config, and totalLength is HEADER_LENGTH plus the
            // configured data length. CreateCmdBuffer is called only after all of them are
            // assigned.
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

        /// <summary>
        /// Builds sendModel once. Later calls return the cached model even if a different buffer is
        /// passed, and a null buffer leaves it null.
        /// </summary>
        private CMDSendDataModel decodeSendModel(byte[] sendBuffer) {
            if (sendModel == null && sendBuffer != null)
                sendModel = new CMDSendDataModel(sendBuffer, responseType);
            return sendModel;
        }

        private CMDResponseDataModel decodeResponseModel(byte[] sendBuffer, byte[] responseBuffer)
        {
            
            if (sendModel == null)
                sendModel = decodeSendModel(sendBuffer);

            if (responseModels == null)
                responseModels = new List<CMDResponseDataModel>();
            
            // Only the first non-null response is decoded, with the fixed argument 7 and the send
            // model's channel mask, so this method adds at most one entry to the list.
            if (responseModel == null && responseBuffer != null)
            {
                responseModel = new CMDResponseDataModel(responseBuffer, 7, sendModel.channelMask);
                responseModels.Add(responseModel);
            }
            
            return responseModel;
        }

        public CMDSendDataModel GetSendDataModel()
        {
            return sendModel;
        }

        public List<CMDResponseDataModel> GetResponseModels()
        {
            return responseModels;
        }

        public CMDResponseDataModel GetResponseDataModel()
        {
            return responseModel;
        }

        public override void decodeModel(byte[] sendBuffer, byte[] responseBuffer)
        {
            decodeResponseModel(sendBuffer, responseBuffer);

            int responseChannelUcc;
            int responseChannelOpcodeSN;
            if (sendModel.IsHaveLeft())
            {
                responseChannelUcc = responseModels[0].ucc;
                responseChannelOpcodeSN = responseModels[0].opcodeSN;
            }
            else
            {
                int index = 0;
                if (sendModel.channelMask == ConstUtil.CHANNEL_INDEX_RIGHT)
                {
                    index = responseModels.Count - 1;
                }
                responseChannelUcc = responseModels[index].ucc;
                responseChannelOpcodeSN = responseModels[index].opcodeSN;
            }

            updateResponseStatus(responseType==1?ucc:responseChannelUcc, responseType == 1 ? opcodeSN : responseChannelOpcodeSN);

        }
    }
}
