/*
 * Adds a HeadsetVersionInfoData payload to the inherited status and resource frame; the device
 * version model has the same shape.
 */
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Models.Data;

namespace QuadeRex.Device.Command.Headset.Models.Res
{
    public class HeadsetDongleVersionGetCMDResModel:HeadsetBaseDataModel
    {
        private HeadsetVersionInfoData data;
        public HeadsetVersionInfoData Data
        {
            get => data; set => data = value;
        }
    }
}
