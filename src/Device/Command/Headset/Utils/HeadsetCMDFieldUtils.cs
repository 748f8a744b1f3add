using QuadeRex.Utils;

namespace QuadeRex.Device.Command.Headset.Utils;

/// <summary>
/// 头戴式蓝牙耳机-设备-命令字段工具类
/// 帧：帧头(2) + 长度(1) + 类型(1) + 数据(n) + 校验码(2, MODBUS CRC-16, 低字节在前)
/// 长度 = 类型(1) + 数据(n) + 校验码(2)
/// </summary>
public class HeadsetCMDFieldUtils
{
    public const byte HEAD_0 = 0xAA; // 帧头0
    public const byte HEAD_1 = 0x55; // 帧头1

    /// <summary>
    /// 帧头(2) + 长度(1) + 类型(1) + 校验码(2)
    /// </summary>
    private const int COMMAND_BUFFER_MIN_LENGTH = 6;

    public static bool IsHeadValue(byte head0, byte head1)
    {
        return head0 == HEAD_0 && head1 == HEAD_1;
    }

    public static int GetCommandBufferMinLength()
    {
        return COMMAND_BUFFER_MIN_LENGTH;
    }

    /// <summary>
    /// 构建命令帧，与 HeadsetCMDParserUtil 解析的格式相同
    /// </summary>
    /// <param name="type">命令类型</param>
    /// <param name="data">数据，可为 null</param>
    /// <returns></returns>
    public static byte[] BuildCommandBuffer(byte type, byte[] data)
    {
        int count = data != null ? data.Length : 0;
        byte[] buffer = new byte[COMMAND_BUFFER_MIN_LENGTH + count];
        int pos = 0;
        ByteUtils.ByteToBuffer(buffer, pos++, HEAD_0);
        ByteUtils.ByteToBuffer(buffer, pos++, HEAD_1);
        ByteUtils.ByteToBuffer(buffer, pos++, (byte)(1 + count + 2)); // 长度
        ByteUtils.ByteToBuffer(buffer, pos++, type); // 类型
        ByteUtils.CopyToBuffer(data, 0, buffer, pos, count); // 数据
        pos += count;
        ByteUtils.UShortToBuffer(buffer, pos, CRC16Utils.GetMODBusCRC(buffer, 0, pos)); // 校验码
        return buffer;
    }
}
