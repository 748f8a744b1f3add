/**
 * SystemUtils
 */
namespace QuadeRex.Utils
{
    /// <summary>
    /// Its fixed name also serves as the Run registry value name and the message box caption.
    /// </summary>
    public class SystemUtils
    {
        private SystemUtils()
        {
        }

        /**
         * @brief 获取程序名称，也是程序数据目录的名称
         */
        public static string GetAppName()
        {
            return "QuadeRex";
        }
    }
}
