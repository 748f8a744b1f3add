/*
 * Holds a single HeadsetDataModel, created offline in the constructor; ClearDataModel swaps in a
 * new offline instance, so references to the old one keep their old values.
 */
using QuadeRex.Device.Command.Headset.Models.Data;

namespace QuadeRex.Device.Manager.Models
{
    public class DeviceDataModel
    {
        public HeadsetDataModel HeadsetDataModel { get; set; }

        public DeviceDataModel()
        {
            HeadsetDataModel = new HeadsetDataModel();

            HeadsetDataDefaultParam();
        }

        public void ClearDataModel()
        {
            HeadsetDataModel = new HeadsetDataModel();
            HeadsetDataDefaultParam();
        }

        private void HeadsetDataDefaultParam()
        {
            if (HeadsetDataModel == null)
            {
                return;
            }

            HeadsetDataModel.IsOnline = false;
        }
    }
}
