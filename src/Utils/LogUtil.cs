/*
 * Writes timestamped log lines to a file in the app data directory when logging is enabled in
 * config, and always forwards each line to an optional callback. Info builds the line once, so the
 * file and the callback get identical text.
 */
using System;
using System.IO;
using QuadeRex.Config;

/**
 * LogUtil
 */
namespace QuadeRex.Utils
{
    public class LogUtil
    {
        public delegate void Callback(string content);

        private static readonly string LOG_FILE_NAME = "log.txt";

        /// <summary>
        /// Serializes file access across threads, so concurrent Info calls do not interleave size
        /// checks and appends.
        /// </summary>
        private static readonly object fileLock = new object();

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

            if (ConfigManager.IsLogEnable)
            {
                WriteFile(line);
            }

            // Copied to a local so that a concurrent SetCallback(null) between the check and the
            // call cannot leave a null delegate to invoke.
            Callback logCallback = callback;
            if (logCallback != null)
            {
                logCallback(line);
            }
        }

        /**
         * @brief 写入程序数据目录的日志文件，超过大小时重新开始
         */
        private static void WriteFile(string line)
        {
            lock (fileLock)
            {
                // I/O and access errors are dropped, so a locked or unwritable log file does not
                // break the caller.
                try
                {
                    string directory = FileUtils.GetAppDataDirectory();
                    string path = FileUtils.PathCombine(directory, LOG_FILE_NAME);
                    FileUtils.CreateDirectory(directory);
                    // Runs before the append, so the new line is written after any truncation and
                    // is not lost by it.
                    FileUtils.CheckFileSizeAndTruncate(path);
                    File.AppendAllText(path, line);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
