using System;

/**
 * LogUtil
 */
namespace QuadeRex.Utils
{
    public class LogUtil
    {
        public delegate void Callback(string content);

        private static Callback callback;

        private LogUtil()
        {
        }

        /**
         * @brief 设置日志回调，每条日志以换行结尾
         */
        public static void SetCallback(Callback logCallback)
        {
            callback = logCallback;
        }

        public static void Info(string tag, string content)
        {
            string line = DateTimeUtils.GetDateTimeFormatYYYYMMDD_HHMMSSSS(DateTime.Now) + " " + tag + ": " + content + Environment.NewLine;

            Callback logCallback = callback;
            if (logCallback != null)
            {
                logCallback(line);
            }
        }
    }
}
