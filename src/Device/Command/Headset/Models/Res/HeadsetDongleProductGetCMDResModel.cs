/*
 * Adds a HeadsetProductInfoData payload to the inherited status and resource frame; the device
 * product model has the same shape.
 */
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Models.Data;

namespace QuadeRex.Device.Command.Headset.Models.Res
{
    public class HeadsetDongleProductGetCMDResModel:HeadsetBaseDataModel
    {
        private HeadsetProductInfoData data;
        public HeadsetProductInfoData Data
        {
            get => data; set => data = value;
        }
    }
}
