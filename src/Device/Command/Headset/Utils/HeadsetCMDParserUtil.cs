/*
 * Turns raw byte frames from the headset into typed response models, in two stages.
 * ParseResourceModel first calls ParseResourceData, which checks the two-byte header and cuts the
 * frame to its declared length. ParseResourceData also verifies a CRC-16/MODBUS checksum through
 * Checksum, and the frame is then split into header, length, type, payload and checksum. A caller
 * hands the resulting HeadsetResourceModel to the Parse*CMDModel method for the expected command.
 * That method checks model.Type with a HeadsetCMDEnumUtils predicate, and returns null for a null
 * model or another type. Otherwise it reads the payload at fixed offsets, starting with a status
 * byte at index 0; the methods are static and share no state.
 */
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Models.Data;
using QuadeRex.Device.Command.Headset.Models.Res;
using QuadeRex.Utils;

namespace QuadeRex.Device.Command.Headset.Utils;

/// <summary>
/// 头戴式蓝牙耳机-设备-命令解析工具类
/// </summary>
public class HeadsetCMDParserUtil
{
#region 资源

    /// <summary>
    /// 解析buffer到资源模型类
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    public static HeadsetResourceModel ParseResourceModel(byte[] buffer)
    {
        // Stays null unless the frame passes the header, length and checksum checks, so any
        // rejected input reaches the caller as null.
        HeadsetResourceModel model = null;
        // ParseResourceData returns a copy already trimmed to 3 + length bytes with its CRC
        // verified, so every read below works on one validated frame. Any bytes in the input past
        // that frame are dropped here.
        byte[] resourceBuffer = ParseResourceData(buffer);
        // The same minimum-length test ParseResourceData applies is repeated on the trimmed copy
        // before indices 0 to 3 are read.
        if (resourceBuffer != null && resourceBuffer.Length >= HeadsetCMDFieldUtils.GetCommandBufferMinLength())
        {
            // Reading starts at index 2, just after the two header bytes at indices 0 and 1.
            int pos = 2;
            int count = 0;
            // The header is read again from the trimmed frame so it can be stored in Head; the
            // copy starts at index 0 of the input, so these are the bytes ParseResourceData
            // already matched.
            byte h0 = ByteUtils.BufferToByte(resourceBuffer, 0);
            byte h1 = ByteUtils.BufferToByte(resourceBuffer, 1);
            if (HeadsetCMDFieldUtils.IsHeadValue(h0, h1))
            {
                model = new HeadsetResourceModel();
                model.Head = new byte[] { h0, h1 };
                // The length byte counts everything after itself: the type byte, the payload and
                // the two checksum bytes.
                model.Length = ByteUtils.BufferToByte(resourceBuffer, pos++); // 长度
                model.Type = ByteUtils.BufferToByte(resourceBuffer, pos++); // 类型
                // Worked example: Length 5 gives count 5 - 1 - 2 = 2 payload bytes at indices 4
                // and 5. The checksum then starts at index 6, the last two bytes of an 8-byte
                // frame.
                count = model.Length - 1 - 2; // remove 命令类型、校验码
                // With Length 3 or less there is no payload, so Data is not assigned. The
                // per-command parsers then hand back a result with no status or data filled in.
                if (count > 0)
                {
                    model.Data = ByteUtils.CopyBuffer(resourceBuffer, pos, count);
                    // pos now points at the first of the two checksum bytes.
                    pos = pos + count;
                }
                // These are the same two bytes Checksum compared against the computed CRC; they
                // are kept on the model for reference and are not checked again.
                model.Checksum = ByteUtils.BufferToUShort(resourceBuffer, pos); // 校验码
            }
        }
        // Null here means an invalid header, a too-short buffer or a checksum mismatch; the caller
        // cannot tell which one.
        return model;
    }

    /// <summary>
    /// 解析buffer到资源数据
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    public static byte[] ParseResourceData(byte[] buffer)
    {
        // Remains null for every rejected input; a non-null result is always a complete frame
        // whose checksum matched.
        byte[] resourceBuffer = null;
        // Null or too-short input is rejected before any byte is read.
        if (buffer != null && buffer.Length >= HeadsetCMDFieldUtils.GetCommandBufferMinLength())
        {
            // The two frame-header bytes are checked as a pair by IsHeadValue.
            byte head0 = ByteUtils.BufferToByte(buffer, 0); // 帧头0
            byte head1 = ByteUtils.BufferToByte(buffer, 1); // 帧头1
            if (HeadsetCMDFieldUtils.IsHeadValue(head0, head1))
            {
                // The length byte is read as an unsigned byte, so a frame spans 3 to 258 bytes.
                // Example: a length byte of 16 yields a 19-byte frame.
                int resourceBufferCount = 3 + buffer[2]; // 3=帧头(2)+长度(1)
                // Copying from index 0 keeps the header and length byte in the slice, which
                // matters because the CRC is computed over them as well.
                resourceBuffer = ByteUtils.CopyBuffer(buffer, 0, resourceBufferCount); // 资源缓冲
                // On a checksum mismatch the whole frame is discarded rather than partly returned.
                if (!Checksum(resourceBuffer))
                {
                    resourceBuffer = null;
                }
            }
        }
        return resourceBuffer;
    }

    /// <summary>
    /// 校验和：false=不通过，true=通过
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    public static bool Checksum(byte[] buffer)
    {
        // Defaults to failure, so null or short buffers report false.
        bool isSuccess = false;
        // More than two bytes are needed so that at least one byte comes before the two checksum
        // bytes; a buffer of two or fewer bytes fails.
        if (buffer != null && buffer.Length > 2)
        {
            // The checksum occupies the last two bytes. For an 8-byte frame crcPos is 6, and the
            // CRC covers indices 0 to 5.
            int crcPos = buffer.Length - 2;
            ushort bufferCrc = ByteUtils.BufferToUShort(buffer, crcPos);
            // CRC-16/MODBUS is computed over every byte before the checksum, including the header
            // and length byte.
            ushort calCrc = CRC16Utils.GetMODBusCRC(buffer, 0, crcPos); // 计算CRC
            // The stored value is decoded with ByteUtils.BufferToUShort, so the sender must write
            // the checksum in the byte order that reader expects.
            isSuccess = bufferCrc == calCrc;
        }
        return isSuccess;
    }

#endregion

#region 设备

    /// <summary>
    /// 解析设备读取产品信息命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetDeviceProductGetCMDResModel ParseDeviceProductGetCMDModel(HeadsetResourceModel model)
    {
        // Returns null for a null model or one whose Type is not the device product-info response.
        // A caller can therefore offer one frame to several parsers and keep the non-null result.
        HeadsetDeviceProductGetCMDResModel deviceProductGetCmdResModel = null;
        if (model != null && HeadsetCMDEnumUtils.IsDeviceProductGetCMDResponse(model.Type))
        {
            // Once the type matches, a result is always created. If Data is null or empty it is
            // returned with Status, ResourceModel and Data left unset.
            deviceProductGetCmdResModel = new HeadsetDeviceProductGetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                // pos moves one byte per field. The layout is status at 0, six one-byte product
                // fields at 1 to 6 and a six-byte MAC at 7 to 12: 13 payload bytes, which means a
                // Length byte of 16.
                deviceProductGetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                // The raw resource model is kept alongside the parsed fields, so callers can still
                // reach the frame's type and checksum.
                deviceProductGetCmdResModel.ResourceModel = model;
                // Each call builds a new data object; nothing is shared between results.
                HeadsetProductInfoData headsetProductInfoData = new HeadsetProductInfoData();
                deviceProductGetCmdResModel.Data = headsetProductInfoData;
                headsetProductInfoData.ProductType = ByteUtils.GetByte(buffer, pos++);
                headsetProductInfoData.ProductModel = ByteUtils.GetByte(buffer, pos++);
                headsetProductInfoData.PlatformType = ByteUtils.GetByte(buffer, pos++);
                headsetProductInfoData.PlatformModel = ByteUtils.GetByte(buffer, pos++);
                headsetProductInfoData.SolutionId = ByteUtils.GetByte(buffer, pos++);
                headsetProductInfoData.ManufactureId = ByteUtils.GetByte(buffer, pos++);
                // The MAC field has a fixed six-byte size, and the loop copies the bytes in wire
                // order, leaving pos at 13.
                headsetProductInfoData.MacInfo = new byte[6];
                for (int i = 0; i < headsetProductInfoData.MacInfo.Length; i++)
                {
                    headsetProductInfoData.MacInfo[i] = ByteUtils.GetByte(buffer, pos++);
                }
            }
        }
        return deviceProductGetCmdResModel;
    }

    /// <summary>
    /// 解析设备读取版本信息命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetDeviceVersionGetCMDResModel ParseDeviceVersionGetCMDModel(HeadsetResourceModel model)
    {
        // Null for a null model or a Type other than the device version response.
        HeadsetDeviceVersionGetCMDResModel deviceVersionGetCmdResModel = null;
        if (model != null && HeadsetCMDEnumUtils.IsDeviceVersionGetCMDResponse(model.Type))
        {
            // As in the other parsers, a matching type with an empty payload still yields a
            // result, only without its fields set.
            deviceVersionGetCmdResModel = new HeadsetDeviceVersionGetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                deviceVersionGetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                deviceVersionGetCmdResModel.ResourceModel = model;
                HeadsetVersionInfoData headsetVersionInfoData = new HeadsetVersionInfoData();
                deviceVersionGetCmdResModel.Data = headsetVersionInfoData;
                // Version is a copy of the four bytes at payload indices 1 to 4. A full payload is
                // therefore 5 bytes, and the frame's Length byte is 8.
                headsetVersionInfoData.Version = ByteUtils.CopyBuffer(buffer, pos, 4);
            }
        }
        return deviceVersionGetCmdResModel;
    }

#endregion

#region 转接

    /// <summary>
    /// 解析转接读取产品信息命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetDongleProductGetCMDResModel ParseDongleProductGetCMDModel(HeadsetResourceModel model)
    {
        // Null for a null model or a Type other than the dongle product-info response.
        HeadsetDongleProductGetCMDResModel dongleProductGetCmdResModel = null;
        if (model != null && HeadsetCMDEnumUtils.IsDongleProductGetCMDResponse(model.Type))
        {
            // The dongle result has the same shape as the device one; only the type predicate and
            // the result class differ.
            dongleProductGetCmdResModel = new HeadsetDongleProductGetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                dongleProductGetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                dongleProductGetCmdResModel.ResourceModel = model;
                HeadsetProductInfoData headsetProductInfoData = new HeadsetProductInfoData();
                dongleProductGetCmdResModel.Data = headsetProductInfoData;
                // Same byte layout as the device product parser: six one-byte fields at payload
                // indices 1 to 6. A layout change must be made in both methods to keep them in
                // step.
                headsetProductInfoData.ProductType = ByteUtils.GetByte(buffer, pos++);
                headsetProductInfoData.ProductModel = ByteUtils.GetByte(buffer, pos++);
                headsetProductInfoData.PlatformType = ByteUtils.GetByte(buffer, pos++);
                headsetProductInfoData.PlatformModel = ByteUtils.GetByte(buffer, pos++);
                headsetProductInfoData.SolutionId = ByteUtils.GetByte(buffer, pos++);
                headsetProductInfoData.ManufactureId = ByteUtils.GetByte(buffer, pos++);
                // Six MAC bytes from payload indices 7 to 12, copied in wire order.
                headsetProductInfoData.MacInfo = new byte[6];
                for (int i = 0; i < headsetProductInfoData.MacInfo.Length; i++)
                {
                    headsetProductInfoData.MacInfo[i] = ByteUtils.GetByte(buffer, pos++);
                }
            }
        }
        return dongleProductGetCmdResModel;
    }

    /// <summary>
    /// 解析转接读取版本信息命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetDongleVersionGetCMDResModel ParseDongleVersionGetCMDModel(HeadsetResourceModel model)
    {
        // Null for a null model or a Type other than the dongle version response.
        HeadsetDongleVersionGetCMDResModel dongleVersionGetCmdResModel = null;
        if (model != null && HeadsetCMDEnumUtils.IsDongleVersionGetCMDResponse(model.Type))
        {
            dongleVersionGetCmdResModel = new HeadsetDongleVersionGetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                dongleVersionGetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                dongleVersionGetCmdResModel.ResourceModel = model;
                HeadsetVersionInfoData headsetVersionInfoData = new HeadsetVersionInfoData();
                dongleVersionGetCmdResModel.Data = headsetVersionInfoData;
                // Four version bytes at payload indices 1 to 4, the same layout as the device
                // version parser.
                headsetVersionInfoData.Version = ByteUtils.CopyBuffer(buffer, pos, 4);
            }
        }
        return dongleVersionGetCmdResModel;
    }

#endregion

#region 电量

    /// <summary>
    /// 解析读取设备电量信息命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetBatteryInfoGetCMDResModel ParseBatteryInfoGetCMDModel(HeadsetResourceModel model)
    {
        // Null for a null model or a Type other than the battery-info response.
        HeadsetBatteryInfoGetCMDResModel batteryInfoGetCmdResModel = null;
        if (model != null && HeadsetCMDEnumUtils.IsBatteryInfoGetCMDResponse(model.Type))
        {
            batteryInfoGetCmdResModel = new HeadsetBatteryInfoGetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                // Status comes first, at payload index 0, and the battery field follows it.
                batteryInfoGetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                batteryInfoGetCmdResModel.ResourceModel = model;
                HeadsetBatteryInfoData batteryInfoData = new HeadsetBatteryInfoData();
                batteryInfoGetCmdResModel.Data = batteryInfoData;
                // Battery level is the single byte at payload index 1; it is stored as read, with
                // no scaling or range check.
                batteryInfoData.BatteryLevel = ByteUtils.GetByte(buffer, pos++);
            }
        }
        return batteryInfoGetCmdResModel;
    }

#endregion

#region 播放音量

    /// <summary>
    /// 解析播放音量读取命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetPlayVolumeGetCMDResModel ParsePlayVolumeGetCMDModel(HeadsetResourceModel model)
    {
        // Null for a null model or a Type other than the play-volume get response.
        HeadsetPlayVolumeGetCMDResModel playVolumeGetCmdResModel = null;
        if (model != null && HeadsetCMDEnumUtils.IsPlayVolumeGetCMDResponse(model.Type))
        {
            playVolumeGetCmdResModel = new HeadsetPlayVolumeGetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                playVolumeGetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                playVolumeGetCmdResModel.ResourceModel = model;
                HeadsetPlayVolumeData playVolumeData = new HeadsetPlayVolumeData();
                playVolumeGetCmdResModel.Data = playVolumeData;
                // Maximum comes before current: payload index 1 is MaxVolume and index 2 is
                // CurrentVolume, so a full payload is 3 bytes.
                playVolumeData.MaxVolume = ByteUtils.GetByte(buffer, pos++);
                playVolumeData.CurrentVolume = ByteUtils.GetByte(buffer, pos++);
            }
        }
        return playVolumeGetCmdResModel;
    }

    /// <summary>
    /// 解析播放音量设置命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetPlayVolumeSetCMDResModel ParsePlayVolumeSetCMDModel(HeadsetResourceModel model)
    {
        // Null for a null model or a Type other than the play-volume set response.
        HeadsetPlayVolumeSetCMDResModel playVolumeSetCmdResModel = null;
        if (model != null && HeadsetCMDEnumUtils.IsPlayVolumeSetCMDResponse(model.Type))
        {
            playVolumeSetCmdResModel = new HeadsetPlayVolumeSetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                playVolumeSetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                playVolumeSetCmdResModel.ResourceModel = model;
                HeadsetPlayVolumeData playVolumeData = new HeadsetPlayVolumeData();
                playVolumeSetCmdResModel.Data = playVolumeData;
                // The set response is decoded with the same layout as the get response: maximum at
                // index 1, current at index 2.
                playVolumeData.MaxVolume = ByteUtils.GetByte(buffer, pos++);
                playVolumeData.CurrentVolume = ByteUtils.GetByte(buffer, pos++);
            }
        }
        return playVolumeSetCmdResModel;
    }

#endregion

#region 听力保护音量

    /// <summary>
    /// 解析听力保护音量读取命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetSafeHearingGetCMDResModel ParseSafeHearingGetCMDModel(HeadsetResourceModel model)
    {
        // Null for a null model or a Type other than the hearing-protection get response.
        HeadsetSafeHearingGetCMDResModel safeHearingGetCmdResModel = null;
        if (model != null && HeadsetCMDEnumUtils.IsSafeHearingGetCMDResponse(model.Type))
        {
            safeHearingGetCmdResModel = new HeadsetSafeHearingGetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                safeHearingGetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                safeHearingGetCmdResModel.ResourceModel = model;
                HeadsetSafeHearingData safeHearingData = new HeadsetSafeHearingData();
                safeHearingGetCmdResModel.Data = safeHearingData;
                // The protection level is the one byte at payload index 1, stored unchanged.
                safeHearingData.Level = ByteUtils.GetByte(buffer, pos++);
            }
        }
        return safeHearingGetCmdResModel;
    }

    /// <summary>
    /// 解析听力保护音量设置命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetSafeHearingSetCMDResModel ParseSafeHearingSetCMDModel(HeadsetResourceModel model)
    {
        HeadsetSafeHearingSetCMDResModel safeHearingSetCmdResModel = null;
        // Null for a null model or a Type other than the hearing-protection set response.
        if (model != null && HeadsetCMDEnumUtils.IsSafeHearingSetCMDResponse(model.Type))
        {
            safeHearingSetCmdResModel = new HeadsetSafeHearingSetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                safeHearingSetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                safeHearingSetCmdResModel.ResourceModel = model;
                HeadsetSafeHearingData safeHearingData = new HeadsetSafeHearingData();
                safeHearingSetCmdResModel.Data = safeHearingData;
                // Same one-byte level at payload index 1 as the get parser.
                safeHearingData.Level = ByteUtils.GetByte(buffer, pos++);
            }
        }
        return safeHearingSetCmdResModel;
    }

#endregion

#region 录音音量

    /// <summary>
    /// 解析录音音量读取命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetMicVolumeGetCMDResModel ParseMicVolumeGetCMDModel(HeadsetResourceModel model)
    {
        HeadsetMicVolumeGetCMDResModel micVolumeGetCmdResModel = null;
        // Null for a null model or a Type other than the microphone-volume get response.
        if (model != null && HeadsetCMDEnumUtils.IsMicVolumeGetCMDResponse(model.Type))
        {
            micVolumeGetCmdResModel = new HeadsetMicVolumeGetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                micVolumeGetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                micVolumeGetCmdResModel.ResourceModel = model;
                HeadsetMicVolumeData micVolumeData = new HeadsetMicVolumeData();
                micVolumeGetCmdResModel.Data = micVolumeData;
                // Microphone volume is the one byte at payload index 1.
                micVolumeData.Volume = ByteUtils.GetByte(buffer, pos++);
            }
        }
        return micVolumeGetCmdResModel;
    }

    /// <summary>
    /// 解析录音音量设置命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetMicVolumeSetCMDResModel ParseMicVolumeSetCMDModel(HeadsetResourceModel model)
    {
        HeadsetMicVolumeSetCMDResModel micVolumeSetCmdResModel = null;
        // Null for a null model or a Type other than the microphone-volume set response.
        if (model != null && HeadsetCMDEnumUtils.IsMicVolumeSetCMDResponse(model.Type))
        {
            micVolumeSetCmdResModel = new HeadsetMicVolumeSetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                micVolumeSetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                micVolumeSetCmdResModel.ResourceModel = model;
                HeadsetMicVolumeData micVolumeData = new HeadsetMicVolumeData();
                micVolumeSetCmdResModel.Data = micVolumeData;
                // Same layout as the get response: a single volume byte at index 1.
                micVolumeData.Volume = ByteUtils.GetByte(buffer, pos++);
            }
        }
        return micVolumeSetCmdResModel;
    }

#endregion

#region 通话均衡

    /// <summary>
    /// 解析通话均衡读取命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetVoiceEQGetCMDResModel ParseVoiceEQGetCMDModel(HeadsetResourceModel model)
    {
        HeadsetVoiceEQGetCMDResModel voiceEQGetCmdResModel = null;
        // Null for a null model or a Type other than the voice-EQ get response.
        if (model != null && HeadsetCMDEnumUtils.IsVoiceEQGetCMDResponse(model.Type))
        {
            voiceEQGetCmdResModel = new HeadsetVoiceEQGetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                voiceEQGetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                voiceEQGetCmdResModel.ResourceModel = model;
                HeadsetVoiceEQData voiceEqData = new HeadsetVoiceEQData();
                voiceEQGetCmdResModel.Data = voiceEqData;
                // Each band is a 16-bit signed value read with BufferToShort: bass at payload
                // indices 1 and 2, mids at 3 and 4, highs at 5 and 6. A full payload is 7 bytes.
                voiceEqData.Bass = ByteUtils.BufferToShort(buffer, pos);
                // pos is advanced by hand because BufferToShort receives the index by value and
                // cannot move it.
                pos += 2;
                voiceEqData.Mids = ByteUtils.BufferToShort(buffer, pos);
                pos += 2;
                voiceEqData.Highs = ByteUtils.BufferToShort(buffer, pos);
                // This leaves pos at 7, just past the highs band; nothing is read after it.
                pos += 2;
            }
        }
        return voiceEQGetCmdResModel;
    }

    /// <summary>
    /// 解析通话均衡设置命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetVoiceEQSetCMDResModel ParseVoiceEQSetCMDModel(HeadsetResourceModel model)
    {
        HeadsetVoiceEQSetCMDResModel voiceEQSetCmdResModel = null;
        // Null for a null model or a Type other than the voice-EQ set response.
        if (model != null && HeadsetCMDEnumUtils.IsVoiceEQSetCMDResponse(model.Type))
        {
            voiceEQSetCmdResModel = new HeadsetVoiceEQSetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                voiceEQSetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                voiceEQSetCmdResModel.ResourceModel = model;
                HeadsetVoiceEQData voiceEqData = new HeadsetVoiceEQData();
                voiceEQSetCmdResModel.Data = voiceEqData;
                // The set response uses the same three signed 16-bit bands at indices 1, 3 and 5
                // as the get response.
                voiceEqData.Bass = ByteUtils.BufferToShort(buffer, pos);
                pos += 2;
                voiceEqData.Mids = ByteUtils.BufferToShort(buffer, pos);
                pos += 2;
                voiceEqData.Highs = ByteUtils.BufferToShort(buffer, pos);
                pos += 2;
            }
        }
        return voiceEQSetCmdResModel;
    }

#endregion

#region 听到自己音量

    /// <summary>
    /// 解析听到自己音量读取命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetHearYourselfVolumeGetCMDResModel ParseHearYourselfVolumeGetCMDModel(
        HeadsetResourceModel model)
    {
        HeadsetHearYourselfVolumeGetCMDResModel hearYourselfVolumeGetCmdResModel = null;
        // Null for a null model or a Type other than the hear-yourself volume get response.
        if (model != null && HeadsetCMDEnumUtils.IsHearYourselfVolumeGetCMDResponse(model.Type))
        {
            hearYourselfVolumeGetCmdResModel = new HeadsetHearYourselfVolumeGetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                hearYourselfVolumeGetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                hearYourselfVolumeGetCmdResModel.ResourceModel = model;
                HeadsetHearYourselfVolumeData hearYourselfVolumeData = new HeadsetHearYourselfVolumeData();
                hearYourselfVolumeGetCmdResModel.Data = hearYourselfVolumeData;
                // The volume is the single byte at payload index 1.
                hearYourselfVolumeData.Volume = ByteUtils.GetByte(buffer, pos++);
            }
        }
        return hearYourselfVolumeGetCmdResModel;
    }

    /// <summary>
    /// 解析听到自己音量设置命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetHearYourselfVolumeSetCMDResModel ParseHearYourselfVolumeSetCMDModel(
        HeadsetResourceModel model)
    {
        HeadsetHearYourselfVolumeSetCMDResModel hearYourselfVolumeSetCmdResModel = null;
        // Null for a null model or a Type other than the hear-yourself volume set response.
        if (model != null && HeadsetCMDEnumUtils.IsHearYourselfVolumeSetCMDResponse(model.Type))
        {
            hearYourselfVolumeSetCmdResModel = new HeadsetHearYourselfVolumeSetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                hearYourselfVolumeSetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                hearYourselfVolumeSetCmdResModel.ResourceModel = model;
                HeadsetHearYourselfVolumeData hearYourselfVolumeData = new HeadsetHearYourselfVolumeData();
                hearYourselfVolumeSetCmdResModel.Data = hearYourselfVolumeData;
                // Same one-byte volume at payload index 1 as the get parser.
                hearYourselfVolumeData.Volume = ByteUtils.GetByte(buffer, pos++);
            }
        }
        return hearYourselfVolumeSetCmdResModel;
    }

#endregion

#region 触控

    /// <summary>
    /// 解析触控读取命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetTouchControlGetCMDResModel ParseTouchControlGetCMDModel(HeadsetResourceModel model)
    {
        HeadsetTouchControlGetCMDResModel touchControlGetCmdResModel = null;
        // Null for a null model or a Type other than the touch-control get response.
        if (model != null && HeadsetCMDEnumUtils.IsTouchControlGetCMDResponse(model.Type))
        {
            touchControlGetCmdResModel = new HeadsetTouchControlGetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                touchControlGetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                touchControlGetCmdResModel.ResourceModel = model;
                HeadsetTouchControlData touchControlData = new HeadsetTouchControlData();
                touchControlGetCmdResModel.Data = touchControlData;
                // Three one-byte key assignments follow the status: single, double and triple
                // click at indices 1, 2 and 3. A full payload is 4 bytes.
                touchControlData.ClickKey = ByteUtils.GetByte(buffer, pos++);
                touchControlData.DoubleClickKey = ByteUtils.GetByte(buffer, pos++);
                touchControlData.TripleClickKey = ByteUtils.GetByte(buffer, pos++);
            }
        }
        return touchControlGetCmdResModel;
    }

    /// <summary>
    /// 解析触控设置命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetTouchControlSetCMDResModel ParseTouchControlSetCMDModel(HeadsetResourceModel model)
    {
        HeadsetTouchControlSetCMDResModel touchControlSetCmdResModel = null;
        // Null for a null model or a Type other than the touch-control set response.
        if (model != null && HeadsetCMDEnumUtils.IsTouchControlSetCMDResponse(model.Type))
        {
            touchControlSetCmdResModel = new HeadsetTouchControlSetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                touchControlSetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                touchControlSetCmdResModel.ResourceModel = model;
                HeadsetTouchControlData touchControlData = new HeadsetTouchControlData();
                touchControlSetCmdResModel.Data = touchControlData;
                // The set response carries the same three key bytes, in the same order, as the get
                // response.
                touchControlData.ClickKey = ByteUtils.GetByte(buffer, pos++);
                touchControlData.DoubleClickKey = ByteUtils.GetByte(buffer, pos++);
                touchControlData.TripleClickKey = ByteUtils.GetByte(buffer, pos++);
            }
        }
        return touchControlSetCmdResModel;
    }

#endregion

#region 声音效果

    /// <summary>
    /// 解析声音效果读取命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetSoundEQGetCMDResModel ParseSoundEQGetCMDModel(HeadsetResourceModel model)
    {
        HeadsetSoundEQGetCMDResModel soundEQGetCmdResModel = null;
        // Null for a null model or a Type other than the sound-EQ get response.
        if (model != null && HeadsetCMDEnumUtils.IsSoundEQGetCMDResponse(model.Type))
        {
            soundEQGetCmdResModel = new HeadsetSoundEQGetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                soundEQGetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                soundEQGetCmdResModel.ResourceModel = model;
                HeadsetSoundEQData soundEQData = new HeadsetSoundEQData();
                soundEQGetCmdResModel.Data = soundEQData;
                // The EQ type byte sits at payload index 1, right after the status.
                soundEQData.SoundEQType = ByteUtils.GetByte(buffer, pos++);
                // The post-increment passes 2, so SoundEQBuffer is taken from payload index 2
                // onward with no count field. Its size follows from the frame's Length byte alone.
                soundEQData.SoundEQBuffer = ByteUtils.CopyBufferFromOffset(buffer, pos++);
            }
        }
        return soundEQGetCmdResModel;
    }

    /// <summary>
    /// 解析声音效果设置命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetSoundEQSetCMDResModel ParseSoundEQSetCMDModel(HeadsetResourceModel model)
    {
        HeadsetSoundEQSetCMDResModel soundEQSetCmdResModel = null;
        // Null for a null model or a Type other than the sound-EQ set response.
        if (model != null && HeadsetCMDEnumUtils.IsSoundEQSetCMDResponse(model.Type))
        {
            soundEQSetCmdResModel = new HeadsetSoundEQSetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                soundEQSetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                soundEQSetCmdResModel.ResourceModel = model;
                HeadsetSoundEQData soundEQData = new HeadsetSoundEQData();
                soundEQSetCmdResModel.Data = soundEQData;
                soundEQData.SoundEQType = ByteUtils.GetByte(buffer, pos++);
                // As in the get parser: type at index 1, then the EQ bytes from index 2, the value
                // passed before the post-increment.
                soundEQData.SoundEQBuffer = ByteUtils.CopyBufferFromOffset(buffer, pos++);
            }
        }
        return soundEQSetCmdResModel;
    }

    /// <summary>
    /// 解析声音效果-接收
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetSoundEQReceiveCMDModel ParseSoundEQReceiveCMDModel(HeadsetResourceModel model)
    {
        HeadsetSoundEQReceiveCMDModel soundEQReceiveCmdResModel = null;
        // The receive variant matches frames with IsSoundEQCMDReceive instead of a response
        // predicate. It decodes the same layout into a HeadsetSoundEQReceiveCMDModel.
        if (model != null && HeadsetCMDEnumUtils.IsSoundEQCMDReceive(model.Type))
        {
            soundEQReceiveCmdResModel = new HeadsetSoundEQReceiveCMDModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                soundEQReceiveCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                soundEQReceiveCmdResModel.ResourceModel = model;
                HeadsetSoundEQData soundEQData = new HeadsetSoundEQData();
                soundEQReceiveCmdResModel.Data = soundEQData;
                soundEQData.SoundEQType = ByteUtils.GetByte(buffer, pos++);
                // The EQ bytes start at payload index 2, after the status and type bytes, just as
                // in the get and set parsers.
                soundEQData.SoundEQBuffer = ByteUtils.CopyBufferFromOffset(buffer, pos++);
            }
        }
        return soundEQReceiveCmdResModel;
    }

#endregion

#region 声音效果-自定义

    /// <summary>
    /// 解析声音效果读取命令-自定义模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetSoundEQGetCMDResModel ParseSoundEQCustomGetCMDModel(HeadsetResourceModel model)
    {
        HeadsetSoundEQGetCMDResModel soundEQGetCmdResModel = null;
        // Null for a null model or a Type other than the custom sound-EQ get response.
        if (model != null && HeadsetCMDEnumUtils.IsSoundEQCustomGetCMDResponse(model.Type))
        {
            soundEQGetCmdResModel = new HeadsetSoundEQGetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                soundEQGetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                soundEQGetCmdResModel.ResourceModel = model;
                // No SoundEQType is read here, so that field keeps its default on custom results.
                HeadsetSoundEQData soundEQData = new HeadsetSoundEQData();
                soundEQGetCmdResModel.Data = soundEQData;
                // Custom frames carry no type byte, so the post-increment passes 1 and the EQ
                // bytes start right after the status.
                soundEQData.SoundEQBuffer = ByteUtils.CopyBufferFromOffset(buffer, pos++);
            }
        }
        return soundEQGetCmdResModel;
    }

    /// <summary>
    /// 解析声音效果设置命令-自定义模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetSoundEQGetCMDResModel ParseSoundEQCustomSetCMDModel(HeadsetResourceModel model)
    {
        HeadsetSoundEQGetCMDResModel soundEQSetCmdResModel = null;
        // Null for a null model or a Type other than the custom sound-EQ set response.
        if (model != null && HeadsetCMDEnumUtils.IsSoundEQCustomSetCMDResponse(model.Type))
        {
            // The result is a HeadsetSoundEQGetCMDResModel, the same class the get parsers return.
            // The Type kept in ResourceModel is what tells a set result from a get result.
            soundEQSetCmdResModel = new HeadsetSoundEQGetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                soundEQSetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                soundEQSetCmdResModel.ResourceModel = model;
                HeadsetSoundEQData soundEQData = new HeadsetSoundEQData();
                soundEQSetCmdResModel.Data = soundEQData;
                // Same layout as the custom get parser: EQ bytes from payload index 1 onward.
                soundEQData.SoundEQBuffer = ByteUtils.CopyBufferFromOffset(buffer, pos++);
            }
        }
        return soundEQSetCmdResModel;
    }

#endregion

#region 麦克风

    /// <summary>
    /// 解析麦克风状态读取命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetMicStatusGetCMDResModel ParseMicStatusGetCMDModel(HeadsetResourceModel model)
    {
        HeadsetMicStatusGetCMDResModel micStatusGetCmdResModel = null;
        // Null for a null model or a Type other than the microphone-status get response.
        if (model != null && HeadsetCMDEnumUtils.IsMicStatusGetCMDResponse(model.Type))
        {
            micStatusGetCmdResModel = new HeadsetMicStatusGetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                micStatusGetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                micStatusGetCmdResModel.ResourceModel = model;
                HeadsetMicStatusData micStatusData = new HeadsetMicStatusData();
                micStatusGetCmdResModel.Data = micStatusData;
                // The inner Status at payload index 1 is the microphone state. It is separate from
                // the command status at index 0 stored on the result.
                micStatusData.Status = ByteUtils.GetByte(buffer, pos++);
            }
        }
        return micStatusGetCmdResModel;
    }

    /// <summary>
    /// 解析麦克风状态-接收
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetMicStatusReceiveCMDModel ParseMicStatusReceiveCMDModel(HeadsetResourceModel model)
    {
        HeadsetMicStatusReceiveCMDModel micStatusReceiveCmdResModel = null;
        // The receive variant matches frames with IsMicStatusCMDReceive but decodes the same
        // two-byte layout as the get parser.
        if (model != null && HeadsetCMDEnumUtils.IsMicStatusCMDReceive(model.Type))
        {
            micStatusReceiveCmdResModel = new HeadsetMicStatusReceiveCMDModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                micStatusReceiveCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                micStatusReceiveCmdResModel.ResourceModel = model;
                HeadsetMicStatusData micStatusData = new HeadsetMicStatusData();
                micStatusReceiveCmdResModel.Data = micStatusData;
                // Microphone state from payload index 1, as in the get parser.
                micStatusData.Status = ByteUtils.GetByte(buffer, pos++);
            }
        }
        return micStatusReceiveCmdResModel;
    }

#endregion

#region 听到自己

    /// <summary>
    /// 解析听到自己开关状态读取命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetHearYourselfStatusGetCMDResModel ParseHearYourselfStatusGetCMDModel(HeadsetResourceModel model)
    {
        HeadsetHearYourselfStatusGetCMDResModel hearYourselfStatusGetCmdResModel = null;
        // Null for a null model or a Type other than the hear-yourself switch get response.
        if (model != null && HeadsetCMDEnumUtils.IsHearYourselfStatusGetCMDResponse(model.Type))
        {
            hearYourselfStatusGetCmdResModel = new HeadsetHearYourselfStatusGetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                hearYourselfStatusGetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                hearYourselfStatusGetCmdResModel.ResourceModel = model;
                HeadsetHearYourselfStatusData hearYourselfStatusData = new HeadsetHearYourselfStatusData();
                hearYourselfStatusGetCmdResModel.Data = hearYourselfStatusData;
                // The switch state is the byte at payload index 1, distinct from the command
                // status at index 0.
                hearYourselfStatusData.Status = ByteUtils.GetByte(buffer, pos++);
            }
        }
        return hearYourselfStatusGetCmdResModel;
    }

    /// <summary>
    /// 解析听到自己开关状态设置命令模型
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static HeadsetHearYourselfStatusSetCMDResModel ParseHearYourselfStatusSetCMDModel(HeadsetResourceModel model)
    {
        HeadsetHearYourselfStatusSetCMDResModel hearYourselfStatusSetCmdResModel = null;
        // Null for a null model or a Type other than the hear-yourself switch set response.
        if (model != null && HeadsetCMDEnumUtils.IsHearYourselfStatusSetCMDResponse(model.Type))
        {
            hearYourselfStatusSetCmdResModel = new HeadsetHearYourselfStatusSetCMDResModel();
            int pos = 0;
            byte[] buffer = model.Data;
            if (buffer != null && buffer.Length > 0)
            {
                hearYourselfStatusSetCmdResModel.Status = ByteUtils.GetByte(buffer, pos++); // 状态
                hearYourselfStatusSetCmdResModel.ResourceModel = model;
                HeadsetHearYourselfStatusData hearYourselfStatusData = new HeadsetHearYourselfStatusData();
                hearYourselfStatusSetCmdResModel.Data = hearYourselfStatusData;
                // Same layout as the get response: the switch state byte at payload index 1.
                hearYourselfStatusData.Status = ByteUtils.GetByte(buffer, pos++);
            }
        }
        return hearYourselfStatusSetCmdResModel;
    }

#endregion
}
