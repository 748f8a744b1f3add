/*
 * Tests that CmdInfoW9M.decodeModel accepts a reply only when its serial number suits the command,
 * using a right-channel-only function built by CmdUtils.BuildFunction.
 */
using QuadeRex.Common;
using QuadeRex.Device.Cmds;
using QuadeRex.Utils;
using Xunit;

namespace QuadeRex.Tests
{
    // The W9 commands: a reply is matched to its command by maker code and serial number.
    public class W9CmdTests
    {
        private static readonly byte[] CMD_BASE = { 0x0A, 0x02, 0x01, 0x20, 0x00, 0x00, 0x00 };

        private static bool Decode(int function, byte serial)
        {
            CmdInfoW9M cmd = new CmdInfoW9M(new CmdConfig(CMD_BASE, function, null, "Write"));
            // The reply holds the function byte, then 0x0A, 0x01 and the serial under test.
            cmd.decodeModel(cmd.CmdBuffer, new byte[] { (byte)function, 0x0A, 0x01, serial, 0x00, 0x00, 0x00 });
            return cmd.ResponseStatus;
        }

        [Fact]
        public void RightChannelReplyIsMatchedBySerialNumber()
        {
            int rightOnly = CmdUtils.BuildFunction(0, 1, ConstUtil.CMD_FUNCTION_CMD_TYPE);

            // For the right-only command the reply must carry serial 0x02; 0x03 is refused.
            Assert.True(Decode(rightOnly, 0x02));
            Assert.False(Decode(rightOnly, 0x03));
        }
    }
}
