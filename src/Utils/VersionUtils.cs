/**
 * VersionUtils
 */
namespace QuadeRex.Utils
{
    /// <summary>
    /// Static helpers for version information.
    /// </summary>
    public class VersionUtils
    {
        /**
         * @brief 不支持读取 IC 平台信息的 Dongle 固件版本（HeadsetCMDDataUtil.VersionFormat 格式）
         */
        public static readonly string HEADSET_DONGLE_NOT_SUPPORT_PRODUCT_INFO_VERSION = "1.0.0.0";

        /// <summary>
        /// The private constructor keeps the class from being instantiated; its members are all
        /// static.
        /// </summary>
        private VersionUtils()
        {
        }

        /**
         * @brief 获取程序版本，例如 1.0.0
         */
        public static string GetAppVersion()
        {
            return typeof(VersionUtils).Assembly.GetName().Version.ToString(3);
        }
    }
}
