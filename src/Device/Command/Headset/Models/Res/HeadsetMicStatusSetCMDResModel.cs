/*
 * Adds a HeadsetMicStatusData payload to the inherited status and resource frame, the same shape
 * as the mic status get model.
 */
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Models.Data;

namespace QuadeRex.Device.Command.Headset.Models.Res
{
    public class HeadsetMicStatusSetCMDResModel:HeadsetBaseDataModel
    {
        private HeadsetMicStatusData data;
        public HeadsetMicStatusData Data
        {
            get => data; set => data = value;
        }
    }
}
