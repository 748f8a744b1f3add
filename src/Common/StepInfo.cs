/*
 * Groups the commands one step sends, kept in insertion order in Cmds. ResponseMode pairs a
 * request buffer with optional data and reports which of the two was supplied.
 */
using System.Collections.Generic;
using QuadeRex.Device.Cmds;

namespace QuadeRex.Common
{
    /// <summary>
    /// 命令步骤：一个步骤依次发送的命令
    /// </summary>
    public class StepInfo
    {
        public int Index { get; }

        public List<BaseCmd> Cmds { get; } = new List<BaseCmd>();

        public StepInfo(int index)
        {
            Index = index;
        }

        /// <summary>
        /// Appends without checks, so the same command can appear twice.
        /// </summary>
        public void OnceCmd(BaseCmd cmd)
        {
            Cmds.Add(cmd);
        }
    }

    /// <summary>
    /// 命令的请求方式与数据
    /// </summary>
    public class ResponseMode
    {
        public byte[] Request { get; }

        public byte[] Data { get; }

        public bool IsRequest => Request != null;

        public bool IsData => Data != null;

        public ResponseMode(byte[] request, byte[] data = null)
        {
            Request = request;
            Data = data;
        }
    }
}
