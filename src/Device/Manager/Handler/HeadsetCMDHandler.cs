/*
 * Turns one parsed headset response into an update of a shared device data model and a single
 * change notification. ParseHeadsetCMD reads the response's type byte and offers it to a fixed
 * chain of feature handlers. Each handler asks HeadsetCMDEnumUtils whether the type is one of its
 * get, set or report responses, parses the payload with HeadsetCMDParserUtil, writes the result
 * into its slot of deviceDataModel.HeadsetDataModel, and returns a DeviceDataTypeEnum naming what
 * changed. The first handler that returns something other than Invalid ends the chain, and that
 * value goes to the callback given at construction. Most responses also carry a status byte, and
 * that byte sets the shared IsOnline flag.
 */
using System;
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Models.Data;
using QuadeRex.Device.Command.Headset.Models.Res;
using QuadeRex.Device.Command.Headset.Utils;
using QuadeRex.Device.Manager.Models;
using QuadeRex.Utils;

namespace QuadeRex.Device.Manager.Handler
{
    /// <summary>
    /// Headset CMD 处理器
    /// </summary>
    public class HeadsetCMDHandler
    {
        /// <summary>
        /// Shared model that every handler writes into through its HeadsetDataModel property, and
        /// the only state this class changes. No handler checks it or HeadsetDataModel for null
        /// before writing. Both must therefore be set by the time a response of a recognised type
        /// is parsed.
        /// </summary>
        private DeviceDataModel deviceDataModel;

        /// <summary>
        /// 设备数据模型更新回调
        /// </summary>
        private DeviceCallback.DeviceDataUpdated callback;

        /// <summary>
        /// Tag passed as the first argument of every LogUtil.Info call in this class, so all of its
        /// log lines carry the same label.
        /// </summary>
        private static readonly string TAG = "HeadsetCMDHandler";

        /// <summary>
        /// 配置设备数据模型更新回调
        /// </summary>
        /// <param name="callback">状态更新 回调</param>
        public HeadsetCMDHandler(DeviceDataModel deviceDataModel, DeviceCallback.DeviceDataUpdated callback)
        {
            // Both arguments are stored without any check. A null callback is allowed and only
            // turns notifications off. A null model shows up later, when a handler first writes to
            // it.
            this.deviceDataModel = deviceDataModel;
            // The callback is the only outward signal of this class, and it receives just a
            // DeviceDataTypeEnum. Listeners read the new values back from the shared model.
            this.callback = callback;
        }

        /// <summary>
        /// 设备数据更新处理
        /// </summary>
        /// <param name="dataType">更新类型</param>
        private void DeviceDataUpdatedHandle(DeviceDataTypeEnum dataType)
        {
            // 设备 数据模型 更新 功能回调接口
            if (null != this.callback)
            {
                // The delegate runs synchronously on the thread that called ParseHeadsetCMD, after
                // the handler has finished writing the model. A listener that reads
                // HeadsetDataModel inside the callback therefore already sees the new value. The
                // null check above lets the class run with no listener at all.
                this.callback(dataType);
            }
        }

        /// <summary>
        /// 解析 Headset 响应命令
        /// </summary>
        /// <param name="model">Headset 响应 数据模型</param>
        public void ParseHeadsetCMD(HeadsetResourceModel model)
        {
            // 数据类型
            byte type = model.Type;

            // 设备数据类型
            DeviceDataTypeEnum dataType = DeviceDataTypeEnum.Invalid;

            // 解析设备的 IC 平台型号
            dataType = ParseHeadsetDeviceProductHandle(type, model);
            // Every step has the same shape: a handler returns Invalid unless the type byte is one
            // of its own and its parser produced a model. Example: a type byte that only the play
            // volume set predicate accepts passes through the four product/version handlers and
            // the battery handler as Invalid. ParseHeadsetPlayVolumeHandle then returns
            // HeadsetPlayVolumeSet, the callback receives that value, and none of the later
            // handlers is called.
            if (dataType != DeviceDataTypeEnum.Invalid)
            {
                DeviceDataUpdatedHandle(dataType);
                // Returning here means one response produces at most one notification, even if a
                // later handler's predicate would also accept the same type byte.
                return;
            }

            // 解析设备的 固件版本
            dataType = ParseHeadsetDeviceVersionHandle(type, model);
            // This runs only after the device product handler declined. A product response whose
            // parser returned null also reaches this point, and it is tested against the version
            // predicate with the same type byte.
            if (dataType != DeviceDataTypeEnum.Invalid)
            {
                DeviceDataUpdatedHandle(dataType);
                return;
            }

            // 解析 Dongle 的 IC 平台型号
            dataType = ParseHeadsetDongleProductHandle(type, model);
            // The two dongle handlers read no status byte, so a dongle response never changes
            // IsOnline.
            if (dataType != DeviceDataTypeEnum.Invalid)
            {
                DeviceDataUpdatedHandle(dataType);
                return;
            }

            // 解析 Dongle 的 固件版本
            dataType = ParseHeadsetDongleVersionHandle(type, model);
            // A dongle version response can also replace DongleProductData. The only notification
            // for that change is HeadsetDongleVersionInfoGet, raised here.
            if (dataType != DeviceDataTypeEnum.Invalid)
            {
                DeviceDataUpdatedHandle(dataType);
                return;
            }

            // 解析 电池信息
            dataType = ParseHeadsetBatteryInfoHandle(type, model);
            // From the battery handler onward, most paths tie a data slot to IsOnline. An offline
            // status still returns a non-Invalid value, so the callback fires even though the
            // handler has just cleared that slot.
            if (dataType != DeviceDataTypeEnum.Invalid)
            {
                DeviceDataUpdatedHandle(dataType);
                return;
            }

            // 解析 播放音量
            dataType = ParseHeadsetPlayVolumeHandle(type, model);
            // Get and set replies for play volume share PlayVolumeData and differ only in the
            // returned value. Listeners can use that value to tell a query reply from a
            // confirmation of a change.
            if (dataType != DeviceDataTypeEnum.Invalid)
            {
                DeviceDataUpdatedHandle(dataType);
                return;
            }

            // 解析 安全听力
            dataType = ParseHeadsetSafeHearingHandle(type, model);
            // Safe hearing, mic volume, voice EQ and Hear Yourself volume follow the same get/set
            // shape as play volume. Each of them owns one data slot.
            if (dataType != DeviceDataTypeEnum.Invalid)
            {
                DeviceDataUpdatedHandle(dataType);
                return;
            }

            // 解析 MIC音量
            dataType = ParseHeadsetMicVolumeHandle(type, model);
            if (dataType != DeviceDataTypeEnum.Invalid)
            {
                DeviceDataUpdatedHandle(dataType);
                return;
            }

            // 解析 语音音效EQ
            dataType = ParseHeadsetVoiceEQHandle(type, model);
            if (dataType != DeviceDataTypeEnum.Invalid)
            {
                DeviceDataUpdatedHandle(dataType);
                return;
            }

            // 解析 Hear Yourself功能的麦克风音量
            dataType = ParseHeadsetHearYourselfVolumeHandle(type, model);
            if (dataType != DeviceDataTypeEnum.Invalid)
            {
                DeviceDataUpdatedHandle(dataType);
                return;
            }

            // 解析 触摸按键控制
            dataType = ParseHeadsetTouchControlHandle(type, model);
            // Touch control stores the three key assignments for single, double and triple click
            // as one data object, replaced as a whole by both get and set replies.
            if (dataType != DeviceDataTypeEnum.Invalid)
            {
                DeviceDataUpdatedHandle(dataType);
                return;
            }

            // 解析 声音EQ
            dataType = ParseHeadsetSoundEQHandle(type, model);
            // Sound EQ is the widest handler. It accepts five response kinds and can return five
            // different values, all of which end the chain here.
            if (dataType != DeviceDataTypeEnum.Invalid)
            {
                DeviceDataUpdatedHandle(dataType);
                return;
            }

            // 解析 通话中麦克风状态
            dataType = ParseHeadsetMicStatusHandle(type, model);
            // Mic status accepts a get reply and a report sent by the device. Only the get reply
            // goes through the status and IsOnline handling.
            if (dataType != DeviceDataTypeEnum.Invalid)
            {
                DeviceDataUpdatedHandle(dataType);
                return;
            }

            // 解析 Hear Yourself 功能状态
            dataType = ParseHeadsetHearYourselfStatusHandle(type, model);
            // If this last handler also declines, the method returns with no notification and the
            // model untouched. This is what happens to a type byte that no predicate accepts.
            if (dataType != DeviceDataTypeEnum.Invalid)
            {
                DeviceDataUpdatedHandle(dataType);
                return;
            }
        }

        /// <summary>
        /// 设备是否离线（当前是否已连接耳机）
        /// </summary>
        /// <param name="status">状态</param>
        /// <returns>状态</returns>
        private bool IsOffline(byte status)
        {
            // Only the exact value 0x02 counts as offline. Every other status byte, 0x00 and 0xFF
            // included, is treated as connected and makes the caller set IsOnline to true. Because
            // every status-bearing handler writes the same flag, the most recent such response
            // decides its value.
            return 0x02 == status;
        }

        /// <summary>
        /// 解析 Headset 设备的 IC 平台型号的响应命令
        /// </summary>
        /// <param name="type">数据类型</param>
        /// <param name="model">Headset 响应 数据模型</param>
        /// <returns>解析是否有效</returns>
        private DeviceDataTypeEnum ParseHeadsetDeviceProductHandle(byte type, HeadsetResourceModel model)
        {
            // The result starts as Invalid. A non-matching type or a null parse result then tells
            // ParseHeadsetCMD to try the next handler.
            DeviceDataTypeEnum dataType = DeviceDataTypeEnum.Invalid;

            // The type predicate is the only gate. The parser is never called for a type byte this
            // handler does not own.
            if (HeadsetCMDEnumUtils.IsDeviceProductGetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetDeviceProductGetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseDeviceProductGetCMDModel(model);
                // A null model from the parser leaves the shared model unchanged and keeps the
                // Invalid result.
                if (null != resModel)
                {
                    // On offline status the stored product data is cleared instead of kept, so
                    // DeviceProductData reads null for as long as the last product reply said the
                    // headset was disconnected.
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.DeviceProductData = null;
                    }
                    else
                    {
                        // Any other status marks the headset online and stores resModel.Data as it
                        // is. That value may itself be null, because the null check further down
                        // only guards the logging.
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.DeviceProductData = resModel.Data;
                    }

                    // Logging reads resModel.Data, not the stored slot. An offline reply that
                    // still carries data is therefore logged even though it was not stored.
                    if (null != resModel.Data)
                    {
                        // 产品信息
                        LogUtil.Info(TAG, "ParseHeadsetDeviceProductHandle, data = " + HeadsetCMDDataUtil.ProductFormat(resModel.Data));

                        // MAC 字符串格式
                        LogUtil.Info(TAG, "ParseHeadsetDeviceProductHandle, mac = " + HeadsetCMDDataUtil.MacFormat(resModel.Data));
                    }

                    // This value is set for both online and offline replies, so every successfully
                    // parsed product response produces a notification.
                    dataType = DeviceDataTypeEnum.HeadsetDeviceProductInfoGet;
                }
            }

            return dataType;
        }

        /// <summary>
        /// 解析 Headset 设备的 固件版本的响应命令
        /// </summary>
        /// <param name="type">数据类型</param>
        /// <param name="model">Headset 响应 数据模型</param>
        /// <returns>解析是否有效</returns>
        private DeviceDataTypeEnum ParseHeadsetDeviceVersionHandle(byte type, HeadsetResourceModel model)
        {
            DeviceDataTypeEnum dataType = DeviceDataTypeEnum.Invalid;

            // Same gate-then-parse pattern as the product handler, with DeviceVersionData as the
            // slot.
            if (HeadsetCMDEnumUtils.IsDeviceVersionGetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetDeviceVersionGetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseDeviceVersionGetCMDModel(model);
                if (null != resModel)
                {
                    // This shares IsOnline with the product handler and the later feature
                    // handlers. A version reply can therefore flip the flag that a product reply
                    // set a moment earlier.
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.DeviceVersionData = null;
                    }
                    else
                    {
                        // DeviceVersionData holds the parsed object. Version text is only produced
                        // for the log below, by HeadsetCMDDataUtil.VersionFormat.
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.DeviceVersionData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        // 设备的 Headset 固件版本
                        LogUtil.Info(TAG, "ParseHeadsetDeviceVersionHandle, device version = "
                            + HeadsetCMDDataUtil.VersionFormat(resModel.Data.Version));
                    }

                    // Returned whatever the status was, just like the device product handler.
                    dataType = DeviceDataTypeEnum.HeadsetDeviceVersionInfoGet;
                }
            }

            return dataType;
        }

        /// <summary>
        /// 解析 Headset Dongle 的 IC 平台型号的响应命令
        /// </summary>
        /// <param name="type">数据类型</param>
        /// <param name="model">Headset 响应 数据模型</param>
        /// <returns>解析是否有效</returns>
        private DeviceDataTypeEnum ParseHeadsetDongleProductHandle(byte type, HeadsetResourceModel model)
        {
            DeviceDataTypeEnum dataType = DeviceDataTypeEnum.Invalid;

            // Dongle product replies are stored without any status check, so DongleProductData is
            // overwritten even with a null Data.
            if (HeadsetCMDEnumUtils.IsDongleProductGetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetDongleProductGetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseDongleProductGetCMDModel(model);
                // IsOnline is left alone on this path. A dongle reply says nothing about whether
                // the headset is connected as far as this class is concerned.
                if (null != resModel)
                {
                    // Dongle 设备数据模型
                    deviceDataModel.HeadsetDataModel.DongleProductData = resModel.Data;

                    // Product fields and MAC are logged on two separate lines, both formatted by
                    // HeadsetCMDDataUtil from the same data object.
                    if (null != resModel.Data)
                    {
                        // 产品信息
                        LogUtil.Info(TAG, "ParseHeadsetDongleProductHandle, data = " 
                            + HeadsetCMDDataUtil.ProductFormat(resModel.Data));

                        // MAC 字符串格式
                        LogUtil.Info(TAG, "ParseHeadsetDongleProductHandle, mac = " 
                            + HeadsetCMDDataUtil.MacFormat(resModel.Data));
                    }

                    // Returned even when Data was null. The notification then signals that
                    // DongleProductData was cleared.
                    dataType = DeviceDataTypeEnum.HeadsetDongleProductInfoGet;
                }
            }

            return dataType;
        }

        /// <summary>
        /// 解析 Headset Dongle 的 固件版本的响应命令
        /// </summary>
        /// <param name="type">数据类型</param>
        /// <param name="model">Headset 响应 数据模型</param>
        /// <returns>解析是否有效</returns>
        private DeviceDataTypeEnum ParseHeadsetDongleVersionHandle(byte type, HeadsetResourceModel model)
        {
            DeviceDataTypeEnum dataType = DeviceDataTypeEnum.Invalid;

            // Dongle version replies are also stored without a status check and without touching
            // IsOnline.
            if (HeadsetCMDEnumUtils.IsDongleVersionGetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetDongleVersionGetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseDongleVersionGetCMDModel(model);
                // When the formatted version equals
                // VersionUtils.HEADSET_DONGLE_NOT_SUPPORT_PRODUCT_INFO_VERSION, compared ignoring
                // case, DongleProductData is replaced by a new HeadsetProductInfoData with all six
                // fields set to 1. The two null checks come first so that VersionFormat never
                // receives a null version. This replacement overwrites whatever a dongle product
                // reply stored before, and a later dongle product reply overwrites it in turn.
                if (null != resModel)
                {
                    // Dongle 设备数据模型
                    deviceDataModel.HeadsetDataModel.DongleVersionData = resModel.Data;

                    // 不支持获取 IC 平台信息的 Dongle 版本，设置固定的 IC 平台信息
                    if (null != resModel.Data 
                        && null != resModel.Data.Version  
                        && HeadsetCMDDataUtil.VersionFormat(resModel.Data.Version)
                            .Equals(VersionUtils.HEADSET_DONGLE_NOT_SUPPORT_PRODUCT_INFO_VERSION, StringComparison.OrdinalIgnoreCase))
                    {
                        // 固定的 Dongle IC 平台信息
                        HeadsetProductInfoData productInfo = new HeadsetProductInfoData();

                        // Dongle 设备数据模型
                        deviceDataModel.HeadsetDataModel.DongleProductData = productInfo;

                        // 产品类型
                        productInfo.ProductType = 1;

                        // 产品型号
                        productInfo.ProductModel = 1;

                        // 平台类型
                        productInfo.PlatformType = 1;

                        // 平台型号
                        productInfo.PlatformModel = 1;

                        // 解决方案ID
                        productInfo.SolutionId = 1;

                        // 应用厂商ID
                        productInfo.ManufactureId = 1;
                    }

                    // The version is logged whether or not the fixed product info was applied. The
                    // substitution itself writes no log line.
                    if (null != resModel.Data)
                    {
                        LogUtil.Info(TAG, "ParseHeadsetDongleVersionHandle, dongle version = "
                            + HeadsetCMDDataUtil.VersionFormat(resModel.Data.Version));
                    }

                    // Only the version notification is raised, even when DongleProductData was
                    // also replaced.
                    dataType = DeviceDataTypeEnum.HeadsetDongleVersionInfoGet;
                }
            }

            return dataType;
        }

        /// <summary>
        /// 解析 Headset 电池信息的响应命令
        /// </summary>
        /// <param name="type">数据类型</param>
        /// <param name="model">Headset 响应 数据模型</param>
        /// <returns>解析是否有效</returns>
        private DeviceDataTypeEnum ParseHeadsetBatteryInfoHandle(byte type, HeadsetResourceModel model)
        {
            DeviceDataTypeEnum dataType = DeviceDataTypeEnum.Invalid;

            // Battery replies have only a get form, so unlike the volume handlers there is no set
            // branch.
            if (HeadsetCMDEnumUtils.IsBatteryInfoGetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetBatteryInfoGetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseBatteryInfoGetCMDModel(model);
                if (null != resModel)
                {
                    // An offline reply drops the battery data, so BatteryInfoData reads null until
                    // an online reply arrives.
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.BatteryInfoData = null;
                    }
                    else
                    {
                        // A successful battery read is one of the ways the headset gets marked
                        // online again after an offline reply to any other command.
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.BatteryInfoData = resModel.Data;
                    }

                    // 电池电量
                    if (null != resModel.Data)
                    {
                        // BatteryLevel is logged through ToString, so the log shows the parsed
                        // number with no unit or scaling added here.
                        LogUtil.Info(TAG, "ParseHeadsetBatteryInfoHandle, level = "
                            + resModel.Data.BatteryLevel.ToString());
                    }

                    // The callback value does not say whether the headset was online. Listeners
                    // check IsOnline or whether BatteryInfoData is null.
                    dataType = DeviceDataTypeEnum.HeadsetBatteryInfoGet;
                }
            }

            return dataType;
        }

        /// <summary>
        /// 解析 Headset 播放音量的响应命令
        /// </summary>
        /// <param name="type">数据类型</param>
        /// <param name="model">Headset 响应 数据模型</param>
        /// <returns>解析是否有效</returns>
        private DeviceDataTypeEnum ParseHeadsetPlayVolumeHandle(byte type, HeadsetResourceModel model)
        {
            DeviceDataTypeEnum dataType = DeviceDataTypeEnum.Invalid;

            // The get branch is tested first. A type byte is expected to match at most one of the
            // two predicates, because the else-if never tests the set predicate once the get one
            // matched.
            if (HeadsetCMDEnumUtils.IsPlayVolumeGetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetPlayVolumeGetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParsePlayVolumeGetCMDModel(model);
                if (null != resModel)
                {
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.PlayVolumeData = null;
                    }
                    else
                    {
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.PlayVolumeData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        // The log label is the predicate name rather than the method name, and
                        // both the current and maximum volume are written.
                        LogUtil.Info(TAG, "IsPlayVolumeGetCMDResponse, CurrentVolume = " 
                            + resModel.Data.CurrentVolume.ToString() + ", MaxVolume = " 
                            + resModel.Data.MaxVolume.ToString());
                    }

                    // A get reply yields HeadsetPlayVolumeGet. The set branch below writes the
                    // same slot but yields HeadsetPlayVolumeSet.
                    dataType = DeviceDataTypeEnum.HeadsetPlayVolumeGet;
                }
            }
            else if (HeadsetCMDEnumUtils.IsPlayVolumeSetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetPlayVolumeSetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParsePlayVolumeSetCMDModel(model);
                if (null != resModel)
                {
                    // Set replies follow the same offline rule as get replies, so an offline reply
                    // to a volume change also clears PlayVolumeData.
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.PlayVolumeData = null;
                    }
                    else
                    {
                        // The stored value is the one the device sent back, not the value that was
                        // requested, so the model follows what the headset reports.
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.PlayVolumeData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        LogUtil.Info(TAG, "IsPlayVolumeSetCMDResponse, CurrentVolume = "
                            + resModel.Data.CurrentVolume.ToString() + ", MaxVolume = "
                            + resModel.Data.MaxVolume.ToString());
                    }

                    // Distinct from the get value so that listeners can react to a confirmed
                    // change differently from a plain query.
                    dataType = DeviceDataTypeEnum.HeadsetPlayVolumeSet;
                }
            }

            return dataType;
        }

        /// <summary>
        /// 解析 Headset 安全听力的响应命令
        /// </summary>
        /// <param name="type">数据类型</param>
        /// <param name="model">Headset 响应 数据模型</param>
        /// <returns>解析是否有效</returns>
        private DeviceDataTypeEnum ParseHeadsetSafeHearingHandle(byte type, HeadsetResourceModel model)
        {
            DeviceDataTypeEnum dataType = DeviceDataTypeEnum.Invalid;

            // Safe hearing uses the same get/set layout as play volume, with SafeHearingData as
            // the slot and Level as the logged field.
            if (HeadsetCMDEnumUtils.IsSafeHearingGetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetSafeHearingGetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseSafeHearingGetCMDModel(model);
                if (null != resModel)
                {
                    // Clearing on offline keeps SafeHearingData from showing a level that was read
                    // while the headset was still connected.
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.SafeHearingData = null;
                    }
                    else
                    {
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.SafeHearingData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        LogUtil.Info(TAG, "IsSafeHearingGetCMDResponse, Level = " 
                            + resModel.Data.Level.ToString());
                    }

                    dataType = DeviceDataTypeEnum.HeadsetSafeHearingGet;
                }
            }
            else if (HeadsetCMDEnumUtils.IsSafeHearingSetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetSafeHearingSetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseSafeHearingSetCMDModel(model);
                if (null != resModel)
                {
                    // The offline rule applies to set replies as well, so a change the headset
                    // rejected as offline clears the stored level.
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.SafeHearingData = null;
                    }
                    else
                    {
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.SafeHearingData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        LogUtil.Info(TAG, "IsSafeHearingSetCMDResponse, Level = "
                            + resModel.Data.Level.ToString());
                    }

                    // Only reached when the set parser returned a model. A null parse result lets
                    // the chain continue to the mic volume handler.
                    dataType = DeviceDataTypeEnum.HeadsetSafeHearingSet;
                }
            }

            return dataType;
        }

        /// <summary>
        /// 解析 Headset MIC 音量的响应命令
        /// </summary>
        /// <param name="type">数据类型</param>
        /// <param name="model">Headset 响应 数据模型</param>
        /// <returns>解析是否有效</returns>
        private DeviceDataTypeEnum ParseHeadsetMicVolumeHandle(byte type, HeadsetResourceModel model)
        {
            DeviceDataTypeEnum dataType = DeviceDataTypeEnum.Invalid;

            // Mic volume uses the same get/set layout, storing into MicVolumeData and logging the
            // single Volume field.
            if (HeadsetCMDEnumUtils.IsMicVolumeGetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetMicVolumeGetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseMicVolumeGetCMDModel(model);
                if (null != resModel)
                {
                    // The offline branch clears MicVolumeData and marks the headset offline, just
                    // like the other feature handlers.
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.MicVolumeData = null;
                    }
                    else
                    {
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.MicVolumeData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        LogUtil.Info(TAG, "IsMicVolumeGetCMDResponse, Volume = "
                            + resModel.Data.Volume.ToString());
                    }

                    dataType = DeviceDataTypeEnum.HeadsetMicVolumeGet;
                }
            }
            else if (HeadsetCMDEnumUtils.IsMicVolumeSetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetMicVolumeSetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseMicVolumeSetCMDModel(model);
                if (null != resModel)
                {
                    // The set branch mirrors the get branch exactly apart from the parser and the
                    // returned value.
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.MicVolumeData = null;
                    }
                    else
                    {
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.MicVolumeData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        LogUtil.Info(TAG, "IsMicVolumeSetCMDResponse, Volume = "
                            + resModel.Data.Volume.ToString());
                    }

                    // A confirmed mic volume change, reported separately from a query reply.
                    dataType = DeviceDataTypeEnum.HeadsetMicVolumeSet;
                }
            }

            return dataType;
        }

        /// <summary>
        /// 解析 Headset 语音音效EQ的响应命令
        /// </summary>
        /// <param name="type">数据类型</param>
        /// <param name="model">Headset 响应 数据模型</param>
        /// <returns>解析是否有效</returns>
        private DeviceDataTypeEnum ParseHeadsetVoiceEQHandle(byte type, HeadsetResourceModel model)
        {
            DeviceDataTypeEnum dataType = DeviceDataTypeEnum.Invalid;

            // The voice EQ data holds three bands, Bass, Mids and Highs, which are stored together
            // as one object.
            if (HeadsetCMDEnumUtils.IsVoiceEQGetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetVoiceEQGetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseVoiceEQGetCMDModel(model);
                if (null != resModel)
                {
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.VoiceEQData = null;
                    }
                    else
                    {
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.VoiceEQData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        // All three bands are written on one log line for each reply.
                        LogUtil.Info(TAG, "IsVoiceEQGetCMDResponse, bass = "
                            + resModel.Data.Bass.ToString() + ", mids = "
                            + resModel.Data.Mids.ToString() + ", highs = "
                            + resModel.Data.Highs.ToString());
                    }

                    dataType = DeviceDataTypeEnum.HeadsetVoiceEQGet;
                }
            }
            else if (HeadsetCMDEnumUtils.IsVoiceEQSetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetVoiceEQSetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseVoiceEQSetCMDModel(model);
                if (null != resModel)
                {
                    // Offline set replies clear VoiceEQData in the same way as offline get
                    // replies.
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.VoiceEQData = null;
                    }
                    else
                    {
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.VoiceEQData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        LogUtil.Info(TAG, "IsVoiceEQSetCMDResponse, bass = "
                            + resModel.Data.Bass.ToString() + ", mids = "
                            + resModel.Data.Mids.ToString() + ", highs = "
                            + resModel.Data.Highs.ToString());
                    }

                    // Returned for both online and offline set replies.
                    dataType = DeviceDataTypeEnum.HeadsetVoiceEQSet;
                }
            }

            return dataType;
        }

        /// <summary>
        /// 解析 Headset Hear Yourself功能的麦克风音量的响应命令
        /// </summary>
        /// <param name="type">数据类型</param>
        /// <param name="model">Headset 响应 数据模型</param>
        /// <returns>解析是否有效</returns>
        private DeviceDataTypeEnum ParseHeadsetHearYourselfVolumeHandle(byte type, HeadsetResourceModel model)
        {
            DeviceDataTypeEnum dataType = DeviceDataTypeEnum.Invalid;

            // Hear Yourself volume has its own slot, HearYourselfVolumeData, separate from the
            // Hear Yourself on/off status handled in the last handler.
            if (HeadsetCMDEnumUtils.IsHearYourselfVolumeGetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetHearYourselfVolumeGetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseHearYourselfVolumeGetCMDModel(model);
                if (null != resModel)
                {
                    // An offline status clears the Hear Yourself volume and marks the headset
                    // offline.
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.HearYourselfVolumeData = null;
                    }
                    else
                    {
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.HearYourselfVolumeData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        LogUtil.Info(TAG, "IsHearYourselfVolumeGetCMDResponse, volume = "
                            + resModel.Data.Volume.ToString());
                    }

                    dataType = DeviceDataTypeEnum.HeadsetHearYourselfVolumeGet;
                }
            }
            else if (HeadsetCMDEnumUtils.IsHearYourselfVolumeSetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetHearYourselfVolumeSetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseHearYourselfVolumeSetCMDModel(model);
                if (null != resModel)
                {
                    // The set branch stores the echoed volume or clears it on offline, with the
                    // same rule as the get branch.
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.HearYourselfVolumeData = null;
                    }
                    else
                    {
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.HearYourselfVolumeData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        LogUtil.Info(TAG, "IsHearYourselfVolumeSetCMDResponse, volume = "
                            + resModel.Data.Volume.ToString());
                    }

                    // Reported apart from the get value, so listeners can tell a confirmation from
                    // a query reply.
                    dataType = DeviceDataTypeEnum.HeadsetHearYourselfVolumeSet;
                }
            }

            return dataType;
        }

        /// <summary>
        /// 解析 Headset 触摸按键控制的响应命令
        /// </summary>
        /// <param name="type">数据类型</param>
        /// <param name="model">Headset 响应 数据模型</param>
        /// <returns>解析是否有效</returns>
        private DeviceDataTypeEnum ParseHeadsetTouchControlHandle(byte type, HeadsetResourceModel model)
        {
            DeviceDataTypeEnum dataType = DeviceDataTypeEnum.Invalid;

            // Touch control replies store the click, double click and triple click key assignments
            // together in TouchControlData.
            if (HeadsetCMDEnumUtils.IsTouchControlGetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetTouchControlGetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseTouchControlGetCMDModel(model);
                if (null != resModel)
                {
                    // An offline reply removes all three key assignments at once, because they
                    // live in a single object.
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.TouchControlData = null;
                    }
                    else
                    {
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.TouchControlData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        LogUtil.Info(TAG, "IsTouchControlGetCMDResponse, ClickKey = "
                            + resModel.Data.ClickKey.ToString() + ", DoubleClickKey = "
                            + resModel.Data.DoubleClickKey.ToString() + ", TripleClickKey = "
                            + resModel.Data.TripleClickKey.ToString());
                    }

                    dataType = DeviceDataTypeEnum.HeadsetTouchControlGet;
                }
            }
            else if (HeadsetCMDEnumUtils.IsTouchControlSetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetTouchControlSetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseTouchControlSetCMDModel(model);
                if (null != resModel)
                {
                    // The set reply replaces the whole TouchControlData object, not single keys,
                    // with the device's echoed assignments.
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.TouchControlData = null;
                    }
                    else
                    {
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.TouchControlData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        LogUtil.Info(TAG, "IsTouchControlSetCMDResponse, ClickKey = "
                            + resModel.Data.ClickKey.ToString() + ", DoubleClickKey = "
                            + resModel.Data.DoubleClickKey.ToString() + ", TripleClickKey = "
                            + resModel.Data.TripleClickKey.ToString());
                    }

                    // Returned for online and offline set replies alike.
                    dataType = DeviceDataTypeEnum.HeadsetTouchControlSet;
                }
            }

            return dataType;
        }

        /// <summary>
        /// 解析 Headset 声音EQ的响应命令
        /// </summary>
        /// <param name="type">数据类型</param>
        /// <param name="model">Headset 响应 数据模型</param>
        /// <returns>解析是否有效</returns>
        private DeviceDataTypeEnum ParseHeadsetSoundEQHandle(byte type, HeadsetResourceModel model)
        {
            DeviceDataTypeEnum dataType = DeviceDataTypeEnum.Invalid;

            // Get, set and report replies for the preset EQ all write SoundEQData. The two custom
            // branches further down write SoundEQCustomData instead.
            if (HeadsetCMDEnumUtils.IsSoundEQGetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetSoundEQGetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseSoundEQGetCMDModel(model);
                if (null != resModel)
                {
                    // An offline get reply clears SoundEQData but leaves SoundEQCustomData as it
                    // was.
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.SoundEQData = null;
                    }
                    else
                    {
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.SoundEQData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        // SoundEQBuffer is turned into hex by StringUtils.ToHexString for the log
                        // only. The stored data object keeps the buffer as parsed.
                        LogUtil.Info(TAG, "IsSoundEQGetCMDResponse, SoundEQType = "
                            + resModel.Data.SoundEQType.ToString() + ", SoundEQData = "
                            + StringUtils.ToHexString(resModel.Data.SoundEQBuffer));
                    }

                    dataType = DeviceDataTypeEnum.HeadsetSoundEQGet;
                }
            }
            else if (HeadsetCMDEnumUtils.IsSoundEQSetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetSoundEQSetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseSoundEQSetCMDModel(model);
                if (null != resModel)
                {
                    // Set replies follow the same offline rule as get replies for SoundEQData.
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.SoundEQData = null;
                    }
                    else
                    {
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.SoundEQData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        LogUtil.Info(TAG, "IsSoundEQSetCMDResponse, SoundEQType = "
                            + resModel.Data.SoundEQType.ToString() + ", SoundEQData = "
                            + StringUtils.ToHexString(resModel.Data.SoundEQBuffer));
                    }

                    dataType = DeviceDataTypeEnum.HeadsetSoundEQSet;
                }
            }
            else if (HeadsetCMDEnumUtils.IsSoundEQCMDReceive(type))
            {
                // 响应数据模型
                HeadsetSoundEQReceiveCMDModel resModel = HeadsetCMDParserUtil
                    .ParseSoundEQReceiveCMDModel(model);
                // A report sent by the device carries no status byte here. IsOnline keeps its
                // previous value, and SoundEQData is overwritten unconditionally, even with null.
                if (null != resModel)
                {
                    // 设备数据模型
                    deviceDataModel.HeadsetDataModel.SoundEQData = resModel.Data;

                    if (null != resModel.Data)
                    {
                        LogUtil.Info(TAG, "IsSoundEQCMDReceive, SoundEQType = "
                            + resModel.Data.SoundEQType.ToString() + ", SoundEQData = "
                            + StringUtils.ToHexString(resModel.Data.SoundEQBuffer));
                    }

                    // Reports get their own value so that listeners can tell a change made on the
                    // headset from a reply to a request.
                    dataType = DeviceDataTypeEnum.HeadsetSoundEQReport;
                }
            }
            else if (HeadsetCMDEnumUtils.IsSoundEQCustomGetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetSoundEQGetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseSoundEQCustomGetCMDModel(model);
                // Custom get parses into the same response model type as the preset get, but with
                // its own parser and its own slot. Preset and custom EQ data therefore never
                // overwrite each other.
                if (null != resModel)
                {
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.SoundEQCustomData = null;
                    }
                    else
                    {
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.SoundEQCustomData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        // Only the buffer is logged for custom EQ. SoundEQType is not written on
                        // this line.
                        LogUtil.Info(TAG, "IsSoundEQCustomGetCMDResponse, SoundEQCustomData = "
                            + StringUtils.ToHexString(resModel.Data.SoundEQBuffer));
                    }

                    dataType = DeviceDataTypeEnum.HeadsetSoundEQCustomGet;
                }
            }
            else if (HeadsetCMDEnumUtils.IsSoundEQCustomSetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetSoundEQGetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseSoundEQCustomSetCMDModel(model);
                // Custom set replies are also parsed into HeadsetSoundEQGetCMDResModel. They
                // replace whatever a custom get stored in SoundEQCustomData, or clear it on
                // offline.
                if (null != resModel)
                {
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.SoundEQCustomData = null;
                    }
                    else
                    {
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.SoundEQCustomData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        LogUtil.Info(TAG, "IsSoundEQCustomSetCMDResponse, SoundEQCustomData = "
                            + StringUtils.ToHexString(resModel.Data.SoundEQBuffer));
                    }

                    // This is the last of the five values this handler can return, and it is
                    // reached only when the custom set predicate accepted the type.
                    dataType = DeviceDataTypeEnum.HeadsetSoundEQCustomSet;
                }
            }

            return dataType;
        }

        /// <summary>
        /// 解析 Headset 通话中麦克风状态的响应命令
        /// </summary>
        /// <param name="type">数据类型</param>
        /// <param name="model">Headset 响应 数据模型</param>
        /// <returns>解析是否有效</returns>
        private DeviceDataTypeEnum ParseHeadsetMicStatusHandle(byte type, HeadsetResourceModel model)
        {
            DeviceDataTypeEnum dataType = DeviceDataTypeEnum.Invalid;

            // Mic status has no set branch here. The device either answers a get request or sends
            // a report on its own.
            if (HeadsetCMDEnumUtils.IsMicStatusGetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetMicStatusGetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseMicStatusGetCMDModel(model);
                if (null != resModel)
                {
                    // On an offline get reply, MicStatusData is cleared and the headset is marked
                    // offline.
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.MicStatusData = null;
                    }
                    else
                    {
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.MicStatusData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        LogUtil.Info(TAG, "IsMicStatusGetCMDResponse, Status = "
                            + resModel.Data.Status.ToString());
                    }

                    dataType = DeviceDataTypeEnum.HeadsetMicStatusGet;
                }
            }
            else if (HeadsetCMDEnumUtils.IsMicStatusCMDReceive(type))
            {
                // 响应数据模型
                HeadsetMicStatusReceiveCMDModel resModel = HeadsetCMDParserUtil
                    .ParseMicStatusReceiveCMDModel(model);
                // The report path skips IsOnline and the offline rule, and stores the reported
                // data directly, even when it is null.
                if (null != resModel)
                {
                    // 设备数据模型
                    deviceDataModel.HeadsetDataModel.MicStatusData = resModel.Data;

                    if (null != resModel.Data)
                    {
                        LogUtil.Info(TAG, "IsMicStatusCMDReceive, Status = "
                            + resModel.Data.Status.ToString());
                    }

                    // Reports get their own value so that listeners can tell a change made on the
                    // headset from a reply to a query.
                    dataType = DeviceDataTypeEnum.HeadsetMicStatusReport;
                }
            }

            return dataType;
        }

        /// <summary>
        /// 解析 Headset Hear Yourself 功能状态的响应命令
        /// </summary>
        /// <param name="type">数据类型</param>
        /// <param name="model">Headset 响应 数据模型</param>
        /// <returns>解析是否有效</returns>
        private DeviceDataTypeEnum ParseHeadsetHearYourselfStatusHandle(byte type, HeadsetResourceModel model)
        {
            DeviceDataTypeEnum dataType = DeviceDataTypeEnum.Invalid;

            // The get branch stores HearYourselfStatusData with the same offline rule as the other
            // feature handlers.
            if (HeadsetCMDEnumUtils.IsHearYourselfStatusGetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetHearYourselfStatusGetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseHearYourselfStatusGetCMDModel(model);
                if (null != resModel)
                {
                    // An offline get reply clears the stored Hear Yourself status.
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.HearYourselfStatusData = null;
                    }
                    else
                    {
                        deviceDataModel.HeadsetDataModel.IsOnline = true;

                        // 设备数据模型
                        deviceDataModel.HeadsetDataModel.HearYourselfStatusData = resModel.Data;
                    }

                    if (null != resModel.Data)
                    {
                        LogUtil.Info(TAG, "IsHearYourselfStatusGetCMDResponse, Status = "
                            + resModel.Data.Status.ToString());
                    }

                    dataType = DeviceDataTypeEnum.HeadsetHearYourselfStatusGet;
                }
            }
            else if (HeadsetCMDEnumUtils.IsHearYourselfStatusSetCMDResponse(type))
            {
                // 响应数据模型
                HeadsetHearYourselfStatusSetCMDResModel resModel = HeadsetCMDParserUtil
                    .ParseHearYourselfStatusSetCMDModel(model);
                if (null != resModel)
                {
                    // The set reply is parsed only for its status byte. IsOnline is updated, but
                    // HearYourselfStatusData keeps whatever a previous get reply stored, even when
                    // this reply reports offline.
                    if (IsOffline(resModel.Status))
                    {
                        // 设备离线（未连接）
                        deviceDataModel.HeadsetDataModel.IsOnline = false;
                    }
                    else
                    {
                        deviceDataModel.HeadsetDataModel.IsOnline = true;
                    }

                    // Only the label is logged, because no data field is read from this reply.
                    LogUtil.Info(TAG, "IsHearYourselfStatusSetCMDResponse");

                    // Returned for both online and offline set replies. This notification brings
                    // no new status value, only the updated IsOnline flag.
                    dataType = DeviceDataTypeEnum.HeadsetHearYourselfStatusSet;
                }
            }

            // Invalid here means neither Hear Yourself predicate matched or the matching parser
            // returned null. Since this is the last handler, ParseHeadsetCMD then ends without a
            // notification.
            return dataType;
        }

    }
}
