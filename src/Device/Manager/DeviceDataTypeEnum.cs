/*
 * Names which part of the device data model changed and is passed to data-updated listeners. The
 * members after Invalid follow the headset get, set and report commands.
 */
namespace QuadeRex.Device.Manager
{
    /// <summary>
    /// 设备数据更新类型
    /// </summary>
    public enum DeviceDataTypeEnum
    {
        /// <summary>
        /// Being first, Invalid is the zero value and so the default for an unset field of this
        /// type.
        /// </summary>
        Invalid,
        HeadsetDeviceProductInfoGet,
        HeadsetDeviceVersionInfoGet,
        HeadsetDongleProductInfoGet,
        HeadsetDongleVersionInfoGet,
        HeadsetBatteryInfoGet,
        HeadsetPlayVolumeGet,
        HeadsetPlayVolumeSet,
        HeadsetSafeHearingGet,
        HeadsetSafeHearingSet,
        HeadsetMicVolumeGet,
        HeadsetMicVolumeSet,
        HeadsetVoiceEQGet,
        HeadsetVoiceEQSet,
        HeadsetHearYourselfVolumeGet,
        HeadsetHearYourselfVolumeSet,
        HeadsetTouchControlGet,
        HeadsetTouchControlSet,
        HeadsetSoundEQGet,
        HeadsetSoundEQSet,
        HeadsetSoundEQReport,
        HeadsetSoundEQCustomGet,
        HeadsetSoundEQCustomSet,
        HeadsetMicStatusGet,
        HeadsetMicStatusReport,
        HeadsetHearYourselfStatusGet,
        HeadsetHearYourselfStatusSet
    }
}
