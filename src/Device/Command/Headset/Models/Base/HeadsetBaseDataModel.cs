/*
 * Holds a status byte and a HeadsetResourceModel; each Res model shown here inherits both and adds
 * a typed Data payload.
 */
namespace QuadeRex.Device.Command.Headset.Models.Base
{
    public class HeadsetBaseDataModel
    {
        private byte status;
        private HeadsetResourceModel resourceModel;
        public byte Status { get => status; set => status = value; }
        public HeadsetResourceModel ResourceModel { get => resourceModel; set => resourceModel = value; }
    }
}
