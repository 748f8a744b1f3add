/*
 * Time constants, fixed-width text formatting of a DateTime, plausibility checks and
 * float-to-millisecond conversions. Derived constants are computed once from the base ones. The
 * conversions truncate toward zero on their final cast.
 */
using System;


/**
 * DateTimeUtils
 */
namespace QuadeRex.Utils
{
    public class DateTimeUtils
    {
        public readonly static long PER_DAY_OF_HOUR = 24;
        public readonly static long PER_HOUR_OF_MINUTE = 60;
        public readonly static long PER_MINUTE_OF_SECOND = 60;
        public readonly static long PER_SECOND_OF_MILLISECOND = 1000;

        /// <summary>
        /// Derived values are 60,000 ms per minute, 3,600 s and 3,600,000 ms per hour, and 86,400 s
        /// and 86,400,000 ms per day. These fields must stay below the constants they use: static
        /// fields initialise in textual order, and an earlier one would read 0.
        /// </summary>
        public readonly static long PER_MINUTE_OF_MILL_SECOND = PER_MINUTE_OF_SECOND * PER_SECOND_OF_MILLISECOND;
        public readonly static long PER_HOUR_OF_SECOND = PER_HOUR_OF_MINUTE * PER_MINUTE_OF_SECOND;
        public readonly static long PER_HOUR_OF_MILL_SECOND = PER_HOUR_OF_MINUTE * PER_MINUTE_OF_SECOND * PER_SECOND_OF_MILLISECOND;
        public readonly static long PER_DAY_OF_SECOND = PER_DAY_OF_HOUR * PER_HOUR_OF_SECOND;
        public readonly static long PER_DAY_OF_MILL_SECOND = PER_DAY_OF_SECOND * PER_SECOND_OF_MILLISECOND;

        public static string GetDateTimeFormatYYYYMMDD_HHMMSSSS(DateTime dateTime)
        {
            int year = dateTime.Year;
            int month = dateTime.Month;
            int day = dateTime.Day;

            int hour = dateTime.Hour;
            int minute = dateTime.Minute;
            int second = dateTime.Second;
            int millisecond = dateTime.Millisecond;

            // Each part is zero-padded to a fixed width, so 9 h 5 min 3 s 7 ms gives 09:05:03.007.
            // The separators are literal and are not taken from the culture.
            return string.Format("{0}/{1}/{2} {3}:{4}:{5}.{6}",
                year.ToString("d4"), month.ToString("d2"), day.ToString("d2"),
                hour.ToString("d2"), minute.ToString("d2"), second.ToString("d2"), millisecond.ToString("d3"));
        }

        public static string GetDateTimeFormatYYYYMMDD_HHMMSS(DateTime dateTime)
        {
            int year = dateTime.Year;
            int month = dateTime.Month;
            int day = dateTime.Day;

            int hour = dateTime.Hour;
            int minute = dateTime.Minute;
            int second = dateTime.Second;

            return string.Format("{0}/{1}/{2} {3}:{4}:{5}",
                year.ToString("d4"), month.ToString("d2"), day.ToString("d2"),
                hour.ToString("d2"), minute.ToString("d2"), second.ToString("d2"));
        }


        /**
         * @brief 时间是否有效
         * @param dateTime [in]	时间
         * @return				TRUE  有效
         *						FALSE 无效
         */
        public static bool IsDateValid(DateTime dateTime)
        {
            bool isValid = false;

            int year = dateTime.Year;
            int month = dateTime.Month;
            isValid = (year >= 2017 && month <= 12);

            return isValid;
        }

        public static bool IsTimestampValid(long timestamp)
        {
            return timestamp >= 1483200000000L;
        }

        /**
         * @brief 秒转毫秒
         */
        public static long SecondToMillisecond(float second)
        {
            // The product is truncated, so 1.5 s gives 1500 ms and 0.0004 s gives 0.
            return (long)(second * 1000f);
        }

        /**
         * @brief 分钟转毫秒
         */
        public static long MinuteToMillisecond(float minute)
        {
            return SecondToMillisecond(minute * 60f);
        }

        /**
         * @brief 分钟转秒
         */
        public static long MinuteToSecond(float minute)
        {
            return (long)(minute * 60f);
        }

        /**
         * @brief 小时转毫秒
         */
        public static long HourToMillisecond(float hour)
        {
            // Chains through minutes and seconds: 2 h becomes 120 min, then 7200 s, then 7,200,000
            // ms.
            return MinuteToMillisecond(hour * 60f);
        }

        /**
         * @brief 获取当前系统时间
         */
        public static long GetCurrentTimestamp()
        {
            // Ticks are 100 ns units, so dividing by 10,000 gives milliseconds of local time. They
            // are counted from DateTime's own zero point, not from the Unix epoch.
            return DateTime.Now.Ticks / 10000;
        }
    }
}
