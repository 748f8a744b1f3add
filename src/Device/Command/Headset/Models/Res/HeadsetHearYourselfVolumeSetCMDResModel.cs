/*
 * Adds a HeadsetHearYourselfVolumeData payload to the inherited status and resource frame, the
 * same shape as the get model.
 */
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Models.Data;

namespace QuadeRex.Device.Command.Headset.Models.Res
{
    public class HeadsetHearYourselfVolumeSetCMDResModel:HeadsetBaseDataModel
    {
        private HeadsetHearYourselfVolumeData data;
        public HeadsetHearYourselfVolumeData Data
        {
            get => data; set => data = value;
        }
    }
}
