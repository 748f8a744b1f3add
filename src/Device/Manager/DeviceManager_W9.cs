/*
 * Builds the command steps for this device family: InitCmdsW9 resets the step map and puts three
 * commands into step 0, two taken from CMD_W9M and one from CMD_W9S. AddCmdInfoW9M and
 * AddCmdInfoW9S parse a 7-byte record into request and response fields. They expand the record by
 * one byte when its responseOpcode is non-zero, then hand a command object built from a CmdConfig
 * to the step through OnceCmd.
 */
using System;
using QuadeRex.Common;
using QuadeRex.Device.Cmds;
using QuadeRex.Utils;

namespace QuadeRex.Device.Manager
{
    public partial class DeviceManager
    {
        private bool InitCmdsW9()
        {

            // Clearing first is what lets the Add below succeed on repeat calls, because
            // Dictionary.Add throws when key 0 is already present.
            sendCmdStepsMap.Clear();

            StepInfo stepInfo0 = new StepInfo(StepIndex.STEP_INDEX_0);
            // CopyBuffer(CMD_W9M, 0, 7) and CopyBuffer(CMD_W9M, 7, 7) yield the first and second
            // 7-byte records. The commands enter step 0 in this order, with CMD_W9S last.
            AddCmdInfoW9M(ByteUtils.CopyBuffer(CMD_W9M, 0, 7), new ResponseMode(null), stepInfo0);
            AddCmdInfoW9M(ByteUtils.CopyBuffer(CMD_W9M, 7, 7), new ResponseMode(null), stepInfo0);
            AddCmdInfoW9S(CMD_W9S, null, stepInfo0);

            sendCmdStepsMap.Add(StepIndex.STEP_INDEX_0, stepInfo0);

            return true;
        }



        private void AddCmdInfoW9M(byte[] cmdBase, ResponseMode options, StepInfo stepInfo)
        {
            // Positions 0 and 1 give ucc and opcodeSN, which together also produce the key.
            // Masking with 0xff keeps each value in 0–255 as an int.
            int ucc = cmdBase[0] & 0xff;
            int opcodeSN = cmdBase[1] & 0xff;
            int key = SendCmdKeyCreator.GetKey(ucc, opcodeSN);
            int function = CmdUtils.BuildFunction(1, 0, ConstUtil.CMD_FUNCTION_CMD_TYPE);


            // Both stay 0, so any data copied below is a zero-length array.
            int dataOffset = 0;
            int dataLength = 0;
            byte[] data = null;

     

            int opcode;
            int opcodeAnti;
            int responseOpcode;
            int responseKey;
            int responseType;
            int tradeType;


            // 作出响应的通道
            int cmdresponseMask = ConstUtil.CHANNEL_INDEX_LEFT;

            opcode = cmdBase[2] & 0xff;
            opcodeAnti = cmdBase[3] & 0xff;

            responseOpcode = cmdBase[4] & 0xff;
            responseType = cmdBase[5] & 0xff;
            responseKey = CmdUtils.BuildKeyByOpcode(responseOpcode, opcodeAnti);
            tradeType = cmdBase[6] & 0xff;

            // A non-empty request overrides the table's tradeType with the request's first byte.
            // An empty request leaves the table value in place.
            if (options.IsRequest)
            {
                byte[] request = options.Request;
                if (request.Length > 0)
                {
                    tradeType = request[0] & 0xff;
                }
            }

            // With dataLength 0 the length check passes for any non-null send array, so data
            // becomes a zero-length array rather than staying null.
            if (options.IsData)
            {
                byte[] send = options.Data;
                if (send != null)
                {
                    int sendLength = send.Length;
                    if (sendLength >= dataOffset + dataLength)
                    {
                        data = new byte[dataLength];
                        Buffer.BlockCopy(send, dataOffset, data, 0, dataLength);
                    }
                }
            }


            byte[] cmdBuffer = CmdUtils.BuildCmdBuffer(
            // ******************请求信息******************
            function, // 功能及操作类型
            ucc, // 原厂标识码
            opcode, // 命令项目
            opcodeSN, // 命令流水号
            key, // 密码为0x00000000

            dataLength, // 数据长度

            tradeType, // 交互方式

            data, // 数据

            // ******************响应信息******************
            responseOpcode, // 响应命令项目
            responseKey, // 响应命令项目密码 
            responseType // 响应交互方式
            );


            byte[] cmdResponseBuffer = null;
            // Expansion trace for a record b0..b6 with b4 non-zero: the result is b0 b1 b2 b3,
            // then NOTIFICATION_RX_MAJOR_UPDATE, then b4 b5 b6. That makes eight bytes in all,
            // because positions after 4 read cmdBase[index - 1].
            if ((cmdBase[4] & 0xff) != 0x00)
            {
                cmdResponseBuffer = new byte[cmdBase.Length + 1];
                for (int index = 0; index < cmdResponseBuffer.Length; index++)
                {
                    if (index <= 3)
                    {
                        cmdResponseBuffer[index] = (byte)(cmdBase[index] & 0xff);
                    }
                    else if (index == 4)
                    {
                        cmdResponseBuffer[index] = NotificationValueW9M.NOTIFICATION_RX_MAJOR_UPDATE & 0xff;
                    }
                    else
                    {
                        cmdResponseBuffer[index] = (byte)(cmdBase[index - 1] & 0xff);
                    }
                }
            }

            // The expanded buffer is used when one was built, otherwise the original record. The
            // left channel mask set above goes into CmdConfig along with function and data.
            stepInfo.OnceCmd(new CmdInfoW9M(new CmdConfig((cmdResponseBuffer != null) ? cmdResponseBuffer : cmdBase, function, data, cmdresponseMask, "Write")));
        }


        private void AddCmdInfoW9S(byte[] cmdBase, byte[] cmdDataBase, StepInfo stepInfo)
        {
            int ucc = cmdBase[0] & 0xff;
            int opcodeSN = cmdBase[1] & 0xff;
            int key = SendCmdKeyCreator.GetKey(ucc, opcodeSN);
            int function = CmdUtils.BuildFunction(1, 0, ConstUtil.CMD_FUNCTION_CMD_TYPE);


            byte[] data = null;
            int dataOffset = 0;
            int dataLength = 0;

         

            int opcode;
            int opcodeAnti;
            int responseOpcode;
            int responseKey;
            int responseType;
            int tradeType;

            byte[] cmdResponseBuffer = null;

            // 作出响应的通道
            int cmdresponseMask = ConstUtil.CHANNEL_INDEX_LEFT;


            opcode = cmdBase[2] & 0xff;
            opcodeAnti = cmdBase[3] & 0xff;

            responseOpcode = cmdBase[4] & 0xff;
            responseType = cmdBase[5] & 0xff;
            responseKey = CmdUtils.BuildKeyByOpcode(responseOpcode, opcodeAnti);
            tradeType = cmdBase[6] & 0xff;

            // Only the length of cmdDataBase is kept, and data itself stays null. InitCmdsW9
            // passes null, so dataLength is 0 there.
            if(cmdDataBase != null)
            {
                dataLength = cmdDataBase.Length;
            }


            if ((cmdBase[4] & 0xff) != 0x00)
            {
                cmdResponseBuffer = new byte[cmdBase.Length + 1];
                for (int index = 0; index < cmdResponseBuffer.Length; index++)
                {
                    if (index <= 3)
                    {
                        cmdResponseBuffer[index] = (byte)(cmdBase[index] & 0xff);
                    }
                    else if (index == 4)
                    {
                        // Uses the W9M notification constant, which has the same value as the W9S
                        // one.
                        cmdResponseBuffer[index] = NotificationValueW9M.NOTIFICATION_RX_MAJOR_UPDATE & 0xff;
                    }
                    else
                    {
                        cmdResponseBuffer[index] = (byte)(cmdBase[index - 1] & 0xff);
                    }
                }
            }


            byte[] cmdBuffer = CmdUtils.BuildCmdBuffer(
           // ******************请求信息******************
           function, // 功能及操作类型
           ucc, // 原厂标识码
           opcode, // 命令项目
           opcodeSN, // 命令流水号
           key, // 密码为0x00000000

           dataLength, // 数据长度

           tradeType, // 交互方式

           data, // 数据

           // ******************响应信息******************
           responseOpcode, // 响应命令项目
           responseKey, // 响应命令项目密码 
           responseType // 响应交互方式
           );


            // Unlike the W9M path, no channel mask is given to CmdConfig.
            stepInfo.OnceCmd(new CmdInfoW9S(new CmdConfig((cmdResponseBuffer != null) ? cmdResponseBuffer : cmdBase, function, data, "Write")));
        }

    
    }
}
