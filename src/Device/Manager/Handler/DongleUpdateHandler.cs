/*
 * Reads a firmware file, checks its 4-byte magic and its target byte, and runs an upgrade on a
 * background thread. The upgrade sends a start command with target, image size and version. It
 * then sends the image in 56-byte numbered packets, each waiting for an ack that echoes the index,
 * polls migration progress until it reaches 100, and sends a finish command. Replies arrive from
 * the read thread through ParseUpgradeCMD into a blocking queue that Request drains, matching by
 * command type. isUpgrading gates both accepting replies and starting another upgrade, and the
 * stored callback receives a status and percent at every stage.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Utils;
using QuadeRex.Utils;

namespace QuadeRex.Device.Manager.Handler
{
    /// <summary>
    /// 固件升级发送器：开始(目标、大小、版本) → 逐包发送并等待确认 → 轮询数据迁移直到完成 → 结束。
    /// 升级的响应由读线程交给 ParseUpgradeCMD。
    /// 固件文件(.bin)：标识 "QRFW"(4) + 目标(1) + 版本(4) + 镜像
    /// </summary>
    class DongleUpdateHandler : IDeviceOTACallback
    {
        private static readonly string TAG = "DongleUpdateHandler";

        #region 固件文件

        /// <summary>
        /// Expected at offset 0 of every firmware file; ReadFWFile compares these four bytes before
        /// anything else is read.
        /// </summary>
        private static readonly byte[] FW_FILE_MAGIC = { (byte)'Q', (byte)'R', (byte)'F', (byte)'W' };
        private const int FW_FILE_TARGET_OFFSET = 4;
        private const int FW_FILE_VERSION_OFFSET = 5;
        public const int FW_FILE_VERSION_LENGTH = 4;
        /// <summary>
        /// Magic (4) + target (1) + version (4); the image itself starts at byte 9 and its size is
        /// the file length minus 9.
        /// </summary>
        public const int FW_FILE_HEADER_LENGTH = 9;

        public const byte TARGET_DONGLE = 0x01;
        public const byte TARGET_HEADSET = 0x02;

        #endregion

        // 每包数据：64 字节报告 - 帧(6) - 序号(2)
        private const int PACKET_SIZE = 56;

        /// <summary>
        /// Milliseconds each TryTake in Request waits for the next queued reply.
        /// </summary>
        private const int REPLY_TIMEOUT = 3000;
        /// <summary>
        /// Milliseconds slept before each migration progress request.
        /// </summary>
        private const int MIGRATION_POLL_INTERVAL = 100;
        /// <summary>
        /// Byte 0 of every reply's data is a status; any other value makes Request return null.
        /// </summary>
        private const byte STATUS_OK = 0x00;

        /// <summary>
        /// A false return is treated by Request as an immediate failure, without waiting for a
        /// reply.
        /// </summary>
        private readonly Func<byte, byte[], bool> sendCMD;

        /// <summary>
        /// Filled by the read thread and drained by the upgrade thread; it is also the lock object
        /// guarding the isUpgrading check-and-set in Upgrade.
        /// </summary>
        private readonly BlockingCollection<HeadsetResourceModel> replies = new BlockingCollection<HeadsetResourceModel>();

        private int packageStatus = PackageStatus.INIT;

        /// <summary>
        /// Set under the replies lock in Upgrade and cleared by the upgrade thread when it ends;
        /// ParseUpgradeCMD reads it without the lock.
        /// </summary>
        private bool isUpgrading;

        /// <summary>
        /// Chosen per target before the thread starts, so OtaSendProgress reports dongle or headset
        /// write status.
        /// </summary>
        private UpgradeStatusEnum writeDataStatus;

        private DeviceCallback.UpgradeStatusChanged callback;

        /// <param name="sendCMD">发送一条命令帧：类型、数据</param>
        public DongleUpdateHandler(Func<byte, byte[], bool> sendCMD)
        {
            this.sendCMD = sendCMD;
        }

        #region 固件文件

        /// <summary>
        /// 读取固件文件，不是固件文件时返回 null
        /// </summary>
        public static byte[] ReadFWFile(string path)
        {
            byte[] file;
            try
            {
                file = File.ReadAllBytes(path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                return null;
            }

            // The length must be strictly greater than 9, so a valid file has at least one image
            // byte and offsets 4 to 8 are readable; a 9-byte file returns null.
            if (file.Length <= FW_FILE_HEADER_LENGTH || !file.AsSpan(0, FW_FILE_MAGIC.Length).SequenceEqual(FW_FILE_MAGIC))
            {
                return null;
            }
            return file;
        }

        public static bool IsFWFile(string path, byte target)
        {
            byte[] file = ReadFWFile(path);
            return file != null && file[FW_FILE_TARGET_OFFSET] == target;
        }

        public static byte[] ReadFWFileVersion(string path)
        {
            // Copies the four version bytes at offsets 5 to 8, the same bytes UpgradeRun puts in
            // the start command.
            return ByteUtils.CopyBuffer(ReadFWFile(path), FW_FILE_VERSION_OFFSET, FW_FILE_VERSION_LENGTH);
        }

        #endregion

        public bool IsUpgradeCMD(byte type)
        {
            return HeadsetCMDEnumUtils.IsUpgradeCMDResponse(type);
        }

        /// <summary>
        /// 读线程收到的升级响应；不在升级时丢弃
        /// </summary>
        public void ParseUpgradeCMD(HeadsetResourceModel model)
        {
            if (isUpgrading)
            {
                // Replies that arrive while no upgrade runs are never queued, so they cannot be
                // taken as the answer to a later request.
                replies.Add(model);
            }
        }

        /// <summary>
        /// 发送进度
        /// </summary>
        public void OtaSendProgress(int progress)
        {
            // Uses the callback stored by the latest Upgrade call, so it has to run after Upgrade
            // has set one.
            callback(writeDataStatus, progress);
        }

        /// <summary>
        /// 在升级线程中升级；文件不是该目标的固件或已在升级时回调失败
        /// </summary>
        public void Upgrade(string path, byte target, DeviceCallback.UpgradeStatusChanged callback)
        {
            bool isDongle = TARGET_DONGLE == target;
            UpgradeStatusEnum failed = isDongle ? UpgradeStatusEnum.DongleUpgradeFailed : UpgradeStatusEnum.HeadsetUpgradeFailed;

            byte[] file = ReadFWFile(path);
            // The file and target are checked before the busy flag, so a wrong file fails without
            // touching a running upgrade.
            if (file == null || file[FW_FILE_TARGET_OFFSET] != target)
            {
                LogUtil.Info(TAG, "Upgrade, not a firmware file for target " + target + ", " + path);
                callback(failed, 0);
                return;
            }

            // The lock makes test and set one step, so two concurrent calls cannot both start a
            // thread; the second gets the failed status.
            lock (replies)
            {
                if (isUpgrading)
                {
                    callback(failed, 0);
                    return;
                }
                isUpgrading = true;
            }

            this.callback = callback;
            writeDataStatus = isDongle ? UpgradeStatusEnum.DongleUpgradeWriteData : UpgradeStatusEnum.HeadsetUpgradeWriteData;

            Thread thread = new Thread(() =>
            {
                bool isSuccess = false;
                try
                {
                    isSuccess = UpgradeRun(file, target, isDongle);
                }
                finally
                {
                    // Runs even if UpgradeRun throws, so a later Upgrade call is not rejected as
                    // busy. A false result is reported as failed only after both fields are reset.
                    packageStatus = PackageStatus.INIT;
                    isUpgrading = false;
                }
                if (!isSuccess)
                {
                    callback(failed, 0);
                }
            });
            thread.IsBackground = true;
            thread.Name = TAG;
            thread.Start();
        }

        private bool UpgradeRun(byte[] file, byte target, bool isDongle)
        {
            // Empties replies queued between setting isUpgrading and sending the start command, so
            // the first TryTake sees only answers to this upgrade.
            while (replies.TryTake(out _))
            {
            }

            // For example, a 1009-byte file gives a 1000-byte image.
            int size = file.Length - FW_FILE_HEADER_LENGTH;
            LogUtil.Info(TAG, "UpgradeRun, target = " + target + ", size = " + size);
            callback(isDongle ? UpgradeStatusEnum.DongleUpgradeStart : UpgradeStatusEnum.HeadsetUpgradeStart, 0);

            // 开始
            byte[] start = new byte[9];
            // Start payload: [0] target, [1..4] image size, [5..8] the version bytes copied from
            // the file header.
            start[0] = target;
            ByteUtils.IntToBuffer(start, 1, size);
            ByteUtils.CopyToBuffer(file, FW_FILE_VERSION_OFFSET, start, 5, FW_FILE_VERSION_LENGTH);
            if (Request(HeadsetCMDEnumUtils.UPGRADE_START, start) == null)
            {
                return false;
            }
            packageStatus = PackageStatus.READY_SEND;

            // 数据包
            int count = (size + PACKET_SIZE - 1) / PACKET_SIZE;
            // count is the packet count rounded up: 1000 bytes gives 18 packets, the first 17 of
            // 56 bytes and the last of 1000 - 952 = 48.
            for (int index = 0; index < count; index++)
            {
                int offset = index * PACKET_SIZE;
                int length = Math.Min(PACKET_SIZE, size - offset);
                // Each packet is a 2-byte index followed by up to 56 image bytes.
                byte[] packet = new byte[2 + length];
                ByteUtils.UShortToBuffer(packet, 0, (ushort)index);
                ByteUtils.CopyToBuffer(file, FW_FILE_HEADER_LENGTH + offset, packet, 2, length);

                packageStatus = PackageStatus.SENDING_PACKET;
                byte[] ack = Request(HeadsetCMDEnumUtils.UPGRADE_PACKET, packet);
                // Request has already checked the status byte; bytes 1-2 of the ack must echo this
                // index, otherwise the upgrade stops.
                if (ack == null || ByteUtils.BufferToUShort(ack, 1) != index)
                {
                    return false;
                }
                // With 18 packets this reports 5 after the first packet and 100 after the last.
                OtaSendProgress((index + 1) * 100 / count);
            }
            packageStatus = PackageStatus.SENDING_COMPLETED;

            // 数据迁移
            int percent = 0;
            // The loop ends only when the device reports 100 or more (clamped to 100), or when a
            // poll gets no successful reply.
            while (percent < 100)
            {
                Thread.Sleep(MIGRATION_POLL_INTERVAL);
                byte[] migration = Request(HeadsetCMDEnumUtils.UPGRADE_MIGRATION_GET, new[] { target });
                if (migration == null)
                {
                    return false;
                }
                percent = Math.Min((int)ByteUtils.GetByte(migration, 1), 100);
                callback(isDongle ? UpgradeStatusEnum.DongleUpgradeDataMigration : UpgradeStatusEnum.HeadsetUpgradeDataMigration, percent);
            }

            // 结束
            if (Request(HeadsetCMDEnumUtils.UPGRADE_FINISH, new[] { target }) == null)
            {
                return false;
            }
            // Success is reported here, and the thread adds no failed callback when true is
            // returned.
            callback(isDongle ? UpgradeStatusEnum.DongleUpgradeFinish : UpgradeStatusEnum.HeadsetUpgradeFinish, 100);
            return true;
        }

        /// <summary>
        /// 发送一条升级命令并等待同类型的响应；超时或状态不为成功时返回 null，否则返回响应数据
        /// </summary>
        private byte[] Request(byte type, byte[] data)
        {
            if (!sendCMD(type, data))
            {
                return null;
            }
            // Set only after the send succeeded; on a send failure the status stays as the caller
            // left it.
            packageStatus = PackageStatus.WAITING_ACK;

            HeadsetResourceModel reply;
            // Replies of another type are discarded and the 3000 ms wait starts again, so the
            // total wait can be longer than one timeout.
            while (replies.TryTake(out reply, REPLY_TIMEOUT))
            {
                if (reply.Type == type)
                {
                    if (ByteUtils.GetByte(reply.Data, 0) != STATUS_OK)
                    {
                        LogUtil.Info(TAG, "Request, type = " + type + ", status = " + ByteUtils.GetByte(reply.Data, 0));
                        return null;
                    }
                    return reply.Data;
                }
            }
            LogUtil.Info(TAG, "Request, type = " + type + ", no reply");
            return null;
        }
    }
}
