/*
 * Formats headset data for display. Versions become dotted decimals, product fields two-digit
 * uppercase hex joined by dashes, and MAC bytes hex joined by colons. Null input gives an empty
 * string.
 */
using System;
using QuadeRex.Device.Command.Headset.Models.Data;

namespace QuadeRex.Device.Command.Headset.Utils;

/// <summary>
/// 头戴式蓝牙耳机-设备-数据格式化工具类
/// </summary>
public class HeadsetCMDDataUtil
{
    /// <summary>
    /// 版本格式：每个字节一段，以 "." 分隔，例如 1.0.2.10
    /// </summary>
    public static string VersionFormat(byte[] version)
    {
        if (version == null)
        {
            return "";
        }
        return string.Join(".", Array.ConvertAll(version, b => b.ToString()));
    }

    /// <summary>
    /// 产品信息格式：产品类型-产品型号-平台类型-平台型号-解决方案ID-厂商ID（十六进制）
    /// </summary>
    public static string ProductFormat(HeadsetProductInfoData data)
    {
        if (data == null)
        {
            return "";
        }
        return string.Format("{0:X2}-{1:X2}-{2:X2}-{3:X2}-{4:X2}-{5:X2}", data.ProductType, data.ProductModel,
            data.PlatformType, data.PlatformModel, data.SolutionId, data.ManufactureId);
    }

    /// <summary>
    /// MAC 字符串格式，例如 A1:B2:C3:D4:E5:F6
    /// </summary>
    public static string MacFormat(HeadsetProductInfoData data)
    {
        if (data == null || data.MacInfo == null)
        {
            return "";
        }
        // BitConverter yields uppercase hex pairs joined by dashes, which are then swapped for
        // colons.
        return BitConverter.ToString(data.MacInfo).Replace("-", ":");
    }
}
