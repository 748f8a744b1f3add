/*
 * Adds a HeadsetMicVolumeData payload to the inherited status and resource frame, the same shape
 * as the mic volume get model.
 */
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Models.Data;

namespace QuadeRex.Device.Command.Headset.Models.Res
{
    public class HeadsetMicVolumeSetCMDResModel:HeadsetBaseDataModel
    {
        private HeadsetMicVolumeData data;
        public HeadsetMicVolumeData Data
        {
            get => data; set => data = value;
        }
    }
}
