/*
 * Adds a HeadsetSoundEQData payload to the inherited status and resource frame, the same shape as
 * the sound EQ get model.
 */
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Models.Data;

namespace QuadeRex.Device.Command.Headset.Models.Res
{
    public class HeadsetSoundEQSetCMDResModel:HeadsetBaseDataModel
    {
        private HeadsetSoundEQData data;
        public HeadsetSoundEQData Data
        {
            get => data; set => data = value;
        }
    }
}
