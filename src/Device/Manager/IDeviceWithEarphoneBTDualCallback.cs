/*
 * Callback contract for two replies: version strings with a status code, and a battery level with
 * a status code. The meanings of the codes are listed above each method.
 */
namespace QuadeRex.Device.Manager
{
    public interface IDeviceWithEarphoneBTDualCallback
    {
        /*
         *  talkStatus
         *  
         *   2 - HM60Plus
         *   3 - JBD02
         *   4 - HM60PlusPro
         */
        void ReplyDeviceVersion(string myVersion, string deviceVersion, int talkStatus);

        /*
         *  sppStatus
         *  
         *   2 - HM60Plus
         *   3 - JBD02
         *   4 - HM60PlusPro
         */
        void ReplyDeviceCapabilityStatus(int batteryLevel, int sppStatus);
    }
}
