/*
 * Adds a HeadsetBatteryInfoData payload to the inherited status byte and resource frame; it is
 * separate from the bytes in ResourceModel.Data.
 */
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Models.Data;

namespace QuadeRex.Device.Command.Headset.Models.Res
{
    public class HeadsetBatteryInfoGetCMDResModel:HeadsetBaseDataModel
    {
        private HeadsetBatteryInfoData data;
        public HeadsetBatteryInfoData Data
        {
            get => data; set => data = value;
        }
    }
}
