/*
 * Lists the one-byte type codes carried in headset frames, with one test per code. A request and
 * its reply share a code, so each response test is a plain equality check on the reply's type
 * byte. Codes 0x40 to 0x43 belong to firmware upgrade, and 0x80 and 0x81 are receive codes.
 */
namespace QuadeRex.Device.Command.Headset.Utils;

/// <summary>
/// 头戴式蓝牙耳机-设备-命令类型工具类
/// 请求与响应使用同一个类型码；耳机主动上报使用接收类型码
/// </summary>
public class HeadsetCMDEnumUtils
{
#region 类型码

    /// <summary>
    /// Info queries: product and version for the headset, then for the dongle, then battery.
    /// </summary>
    public const byte DEVICE_PRODUCT_GET = 0x01;
    public const byte DEVICE_VERSION_GET = 0x02;
    public const byte DONGLE_PRODUCT_GET = 0x03;
    public const byte DONGLE_VERSION_GET = 0x04;
    public const byte BATTERY_INFO_GET = 0x05;

    /// <summary>
    /// Settings mostly come in get/set pairs where the set code is the get code plus one, such as
    /// 0x10 and 0x11. MIC_STATUS_GET at 0x20 has no set partner.
    /// </summary>
    public const byte PLAY_VOLUME_GET = 0x10;
    public const byte PLAY_VOLUME_SET = 0x11;
    public const byte SAFE_HEARING_GET = 0x12;
    public const byte SAFE_HEARING_SET = 0x13;
    public const byte MIC_VOLUME_GET = 0x14;
    public const byte MIC_VOLUME_SET = 0x15;
    public const byte VOICE_EQ_GET = 0x16;
    public const byte VOICE_EQ_SET = 0x17;
    public const byte HEAR_YOURSELF_VOLUME_GET = 0x18;
    public const byte HEAR_YOURSELF_VOLUME_SET = 0x19;
    public const byte TOUCH_CONTROL_GET = 0x1A;
    public const byte TOUCH_CONTROL_SET = 0x1B;
    public const byte SOUND_EQ_GET = 0x1C;
    public const byte SOUND_EQ_SET = 0x1D;
    public const byte SOUND_EQ_CUSTOM_GET = 0x1E;
    public const byte SOUND_EQ_CUSTOM_SET = 0x1F;
    public const byte MIC_STATUS_GET = 0x20;
    public const byte HEAR_YOURSELF_STATUS_GET = 0x22;
    public const byte HEAR_YOURSELF_STATUS_SET = 0x23;

    // 固件升级
    // 开始：目标(1) 大小(4) 版本(4)；响应：状态
    public const byte UPGRADE_START = 0x40;
    // 数据包：序号(2) 数据(n)；响应：状态 序号(2)
    public const byte UPGRADE_PACKET = 0x41;
    // 数据迁移进度：目标(1)；响应：状态 百分比(1)
    public const byte UPGRADE_MIGRATION_GET = 0x42;
    // 结束：目标(1)；响应：状态
    public const byte UPGRADE_FINISH = 0x43;

    /// <summary>
    /// Receive codes have the top bit set, which keeps them apart from every request and upgrade
    /// code below 0x80.
    /// </summary>
    public const byte SOUND_EQ_RECEIVE = 0x80;
    public const byte MIC_STATUS_RECEIVE = 0x81;

#endregion

    /// <summary>
    /// Each test matches exactly one code, so a type byte not listed here matches none of them.
    /// </summary>
    public static bool IsDeviceProductGetCMDResponse(byte type) { return type == DEVICE_PRODUCT_GET; }
    public static bool IsDeviceVersionGetCMDResponse(byte type) { return type == DEVICE_VERSION_GET; }
    public static bool IsDongleProductGetCMDResponse(byte type) { return type == DONGLE_PRODUCT_GET; }
    public static bool IsDongleVersionGetCMDResponse(byte type) { return type == DONGLE_VERSION_GET; }
    public static bool IsBatteryInfoGetCMDResponse(byte type) { return type == BATTERY_INFO_GET; }

    public static bool IsPlayVolumeGetCMDResponse(byte type) { return type == PLAY_VOLUME_GET; }
    public static bool IsPlayVolumeSetCMDResponse(byte type) { return type == PLAY_VOLUME_SET; }
    public static bool IsSafeHearingGetCMDResponse(byte type) { return type == SAFE_HEARING_GET; }
    public static bool IsSafeHearingSetCMDResponse(byte type) { return type == SAFE_HEARING_SET; }
    public static bool IsMicVolumeGetCMDResponse(byte type) { return type == MIC_VOLUME_GET; }
    public static bool IsMicVolumeSetCMDResponse(byte type) { return type == MIC_VOLUME_SET; }
    public static bool IsVoiceEQGetCMDResponse(byte type) { return type == VOICE_EQ_GET; }
    public static bool IsVoiceEQSetCMDResponse(byte type) { return type == VOICE_EQ_SET; }
    public static bool IsHearYourselfVolumeGetCMDResponse(byte type) { return type == HEAR_YOURSELF_VOLUME_GET; }
    public static bool IsHearYourselfVolumeSetCMDResponse(byte type) { return type == HEAR_YOURSELF_VOLUME_SET; }
    public static bool IsTouchControlGetCMDResponse(byte type) { return type == TOUCH_CONTROL_GET; }
    public static bool IsTouchControlSetCMDResponse(byte type) { return type == TOUCH_CONTROL_SET; }
    public static bool IsSoundEQGetCMDResponse(byte type) { return type == SOUND_EQ_GET; }
    public static bool IsSoundEQSetCMDResponse(byte type) { return type == SOUND_EQ_SET; }
    public static bool IsSoundEQCustomGetCMDResponse(byte type) { return type == SOUND_EQ_CUSTOM_GET; }
    public static bool IsSoundEQCustomSetCMDResponse(byte type) { return type == SOUND_EQ_CUSTOM_SET; }
    public static bool IsMicStatusGetCMDResponse(byte type) { return type == MIC_STATUS_GET; }
    public static bool IsHearYourselfStatusGetCMDResponse(byte type) { return type == HEAR_YOURSELF_STATUS_GET; }
    public static bool IsHearYourselfStatusSetCMDResponse(byte type) { return type == HEAR_YOURSELF_STATUS_SET; }

    /// <summary>
    /// This range check covers all four upgrade codes, 0x40 to 0x43, so any new code placed inside
    /// that range would also pass it.
    /// </summary>
    public static bool IsUpgradeCMDResponse(byte type) { return type >= UPGRADE_START && type <= UPGRADE_FINISH; }

    /// <summary>
    /// Receive codes get their own tests so callers can tell them apart from replies to requests.
    /// </summary>
    public static bool IsSoundEQCMDReceive(byte type) { return type == SOUND_EQ_RECEIVE; }
    public static bool IsMicStatusCMDReceive(byte type) { return type == MIC_STATUS_RECEIVE; }
}
