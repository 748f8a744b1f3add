/*
 * Unit tests that build headset reply frames with HeadsetCMDFieldUtils, check them with
 * HeadsetCMDParserUtil and pass the parsed resource to a HeadsetCMDHandler bound to a fresh
 * DeviceDataModel. No device or shared singleton is involved, so the class is outside the Shared
 * collection, and each test gets its own model and its own list of reported data types.
 */
using System.Collections.Generic;
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Utils;
using QuadeRex.Device.Manager;
using QuadeRex.Device.Manager.Handler;
using QuadeRex.Device.Manager.Models;
using Xunit;

namespace QuadeRex.Tests
{
    // A reply frame is checked by the parser and handled into the shared model.
    public class HeadsetFrameTests
    {
        private readonly DeviceDataModel model = new DeviceDataModel();
        private readonly List<DeviceDataTypeEnum> told = new List<DeviceDataTypeEnum>();
        private readonly HeadsetCMDHandler handler;

        public HeadsetFrameTests()
        {
            // The handler writes into this model and calls told.Add with the data type of each
            // reply it handles.
            handler = new HeadsetCMDHandler(model, told.Add);
        }

        private void Handle(byte[] frame)
        {
            // ParseResourceModel returns null for a frame it rejects, so the NotNull check keeps a
            // bad frame away from the handler.
            HeadsetResourceModel resource = HeadsetCMDParserUtil.ParseResourceModel(frame);
            Assert.NotNull(resource);
            handler.ParseHeadsetCMD(resource);
        }

        [Fact]
        public void PlayVolumeReplyReachesModelAndListener()
        {
            // Trailing report padding after the frame is ignored.
            byte[] frame = HeadsetCMDFieldUtils.BuildCommandBuffer(HeadsetCMDEnumUtils.PLAY_VOLUME_GET, new byte[] { 0x00, 17, 9 });
            byte[] report = new byte[64];
            frame.CopyTo(report, 0);

            Handle(report);

            Assert.Equal(new[] { DeviceDataTypeEnum.HeadsetPlayVolumeGet }, told);
            Assert.True(model.HeadsetDataModel.IsOnline);
            // After the leading status byte 0x00, the next two payload bytes give MaxVolume 17 and
            // then CurrentVolume 9.
            Assert.Equal(17, model.HeadsetDataModel.PlayVolumeData.MaxVolume);
            Assert.Equal(9, model.HeadsetDataModel.PlayVolumeData.CurrentVolume);
        }

        [Fact]
        public void WrongChecksumOrHeadGivesNoModel()
        {
            byte[] frame = HeadsetCMDFieldUtils.BuildCommandBuffer(HeadsetCMDEnumUtils.BATTERY_INFO_GET, new byte[] { 0x00, 80 });
            byte[] badCrc = (byte[])frame.Clone();
            // Flipping every bit of the last byte breaks the checksum and leaves the head intact.
            badCrc[badCrc.Length - 1] ^= 0xFF;
            byte[] badHead = (byte[])frame.Clone();
            badHead[0] = 0x00;

            Assert.Null(HeadsetCMDParserUtil.ParseResourceModel(badCrc));
            Assert.Null(HeadsetCMDParserUtil.ParseResourceModel(badHead));
            // A frame made only of the two head bytes and one more byte is too short and must also
            // give null.
            Assert.Null(HeadsetCMDParserUtil.ParseResourceModel(new byte[] { HeadsetCMDFieldUtils.HEAD_0, HeadsetCMDFieldUtils.HEAD_1, 3 }));
        }

        [Fact]
        public void OfflineStatusMarksHeadsetOfflineAndClearsValue()
        {
            Handle(HeadsetCMDFieldUtils.BuildCommandBuffer(HeadsetCMDEnumUtils.BATTERY_INFO_GET, new byte[] { 0x00, 80 }));
            Assert.Equal(80, model.HeadsetDataModel.BatteryInfoData.BatteryLevel);

            // A first payload byte of 0x02 marks the headset offline; the handler must then clear
            // the battery value instead of storing level 0, and still report the type.
            Handle(HeadsetCMDFieldUtils.BuildCommandBuffer(HeadsetCMDEnumUtils.BATTERY_INFO_GET, new byte[] { 0x02, 0 }));

            Assert.True(model.HeadsetDataModel.IsOffline);
            Assert.Null(model.HeadsetDataModel.BatteryInfoData);
            Assert.Equal(DeviceDataTypeEnum.HeadsetBatteryInfoGet, told[1]);
        }

        [Fact]
        public void UnknownTypeChangesNothingAndTellsNoOne()
        {
            HeadsetDataModel before = model.HeadsetDataModel;

            // 0x7F is a type byte the handler does not know.
            Handle(HeadsetCMDFieldUtils.BuildCommandBuffer(0x7F, new byte[] { 0x00, 1, 2 }));

            Assert.Empty(told);
            // The same instance shows the handler did not replace the headset model.
            Assert.Same(before, model.HeadsetDataModel);
            Assert.False(before.IsOnline);
            Assert.Null(before.PlayVolumeData);
        }
    }
}
