/*
 * Adds a HeadsetTouchControlData payload to the inherited status and resource frame, the same
 * shape as the touch control get model.
 */
using QuadeRex.Device.Command.Headset.Models.Base;
using QuadeRex.Device.Command.Headset.Models.Data;

namespace QuadeRex.Device.Command.Headset.Models.Res
{
    public class HeadsetTouchControlSetCMDResModel:HeadsetBaseDataModel
    {
        private HeadsetTouchControlData data;
        public HeadsetTouchControlData Data
        {
            get => data; set => data = value;
        }
    }
}
