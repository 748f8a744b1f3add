/*
 * Adds a HeadsetVoiceEQData payload to the inherited status and resource frame, the same shape as
 * the voice EQ get model.
 */
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Models.Data;

namespace QuadeRex.Device.Command.Headset.Models.Res
{
    public class HeadsetVoiceEQSetCMDResModel:HeadsetBaseDataModel
    {
        private HeadsetVoiceEQData data;
        public HeadsetVoiceEQData Data
        {
            get => data; set => data = value;
        }
    }
}
