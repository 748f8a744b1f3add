/*
 * Adds a HeadsetPlayVolumeData payload to the inherited status and resource frame, the same shape
 * as the play volume get model.
 */
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Models.Data;

namespace QuadeRex.Device.Command.Headset.Models.Res
{
    public class HeadsetPlayVolumeSetCMDResModel:HeadsetBaseDataModel
    {
        private HeadsetPlayVolumeData data;
        public HeadsetPlayVolumeData Data
        {
            get => data; set => data = value;
        }
    }
}
