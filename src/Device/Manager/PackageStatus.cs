/*
 * Integer states 0 to 4 for packet sending, from initial through waiting for acknowledgement to
 * completed.
 */
namespace QuadeRex.Device.Manager
{
    class PackageStatus
    {
        public const int INIT = 0;
        public const int READY_SEND = 1;
        public const int SENDING_PACKET = 2;
        public const int WAITING_ACK = 3;
        public const int SENDING_COMPLETED = 4;
    }
}
