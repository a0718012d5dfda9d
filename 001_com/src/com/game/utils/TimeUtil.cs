/*
 * Turns Unix-second timestamps into local-time date strings, turns second counts into countdown
 * strings for labels, and reads the current server timestamp from ServerTime. Every timestamp
 * format passes through GetTime, so its output follows the device's time zone. Every duration
 * format first clamps negative input to zero, then splits the count by integer division, so each
 * part is truncated and never rounded.
 */
using System;
using com.game.module.SystemData;

namespace com.game.utils
{
    /// <summary>
    /// Times as the labels show them. A timestamp is Unix seconds of the server's clock (local
    /// time of day on the label); a duration is a number of seconds.
    /// </summary>
    public class TimeUtil
    {
        /// <summary>
        /// Kind is Utc so that ToLocalTime in GetTime treats the sum as UTC and shifts it into the
        /// device's zone; timestamp 0 is midnight on 1 January 1970 UTC.
        /// </summary>
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static DateTime GetTime(long timestamp)
        {
            return Epoch.AddSeconds(timestamp).ToLocalTime();
        }

        public static DateTime GetServerDateTime()
        {
            return GetTime(ServerTime.Instance.Timestamp);
        }

        public static uint ConvertDateTimeInt(DateTime time)
        {
            // This is the inverse of GetTime: the time is moved to UTC first, so local and UTC
            // inputs give the same count, and the cast drops any fraction of a second.
            return (uint) (time.ToUniversalTime() - Epoch).TotalSeconds;
        }

        public static int GetTimeStamp()
        {
            return ServerTime.Instance.Timestamp;
        }

        // Timestamps.
        public static string GetTimeYyyymmdd(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyy-MM-dd");
        }

        public static string GetTimeYyyymmdd2(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyy.MM.dd");
        }

        public static string GetTimeYyyymmdd3(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyy/MM/dd");
        }

        public static string GetTimeYyyymmddHhmm(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyy-MM-dd HH:mm");
        }

        public static string GetTimeYyyymmddHhmmss(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyy-MM-dd HH:mm:ss");
        }

        public static string GetTimeYyyymmddHhmmss2(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyy.MM.dd HH:mm:ss");
        }

        public static string GetTimeYyyymmddHhmmss3(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyy/MM/dd HH:mm:ss");
        }

        public static string GetTimeYyyymmddHhmmss4(long timestamp)
        {
            // With no separators the fixed-width digits sort as text; for example, 129600 in a UTC
            // zone gives "19700102120000".
            return GetTime(timestamp).ToString("yyyyMMddHHmmss");
        }

        public static string GetTimeYyyymmddHhmmss5(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyy.MM.dd HH:mm");
        }

        public static string GetTimemmddHhmm(long timestamp)
        {
            return GetTime(timestamp).ToString("MM-dd HH:mm");
        }

        public static string GetTimemmddHhmm2(long timestamp)
        {
            return GetTime(timestamp).ToString("MM.dd HH:mm");
        }

        public static string GetTimeHhmm(long timestamp)
        {
            return GetTime(timestamp).ToString("HH:mm");
        }

        public static string GetTimeHhmmssZ(long timestamp)
        {
            return GetTime(timestamp).ToString("HH:mm:ss");
        }

        // Durations.
        public static string GetTimeHhmmss(long seconds)
        {
            // Hours are not wrapped at 24: 3725 gives "01:02:05" and 90000 gives "25:00:00", and
            // an overrun (negative) countdown shows "00:00:00".
            seconds = Math.Max(seconds, 0);
            return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
        }

        public static string GetTimeHhmmss2(long seconds)
        {
            seconds = Math.Max(seconds, 0);
            // Same split as GetTimeHhmmss but with unpadded hours, so 3725 gives "1:02:05".
            return string.Format("{0}:{1:D2}:{2:D2}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
        }

        public static string GetTimeHhmm2(long seconds)
        {
            seconds = Math.Max(seconds, 0);
            // Seconds are dropped, not rounded, so 3725 and 3779 both give "01:02".
            return string.Format("{0:D2}:{1:D2}", seconds / 3600, seconds % 3600 / 60);
        }

        public static string GetTimeMmss(long seconds)
        {
            seconds = Math.Max(seconds, 0);
            // Minutes are not capped at 59, so 3725 gives "62:05".
            return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
        }

        public static string GetTimeMmssStr(long seconds)
        {
            return GetTimeMmss(seconds);
        }

        public static string GetCountdown(int seconds)
        {
            return GetTimeHhmmss(seconds);
        }

        public static string GetTimeDdHh(long seconds)
        {
            seconds = Math.Max(seconds, 0);
            // 90061 (one day, hour, minute and second) gives "1d 01h", and the minutes and seconds
            // are dropped.
            return string.Format("{0}d {1:D2}h", seconds / 86400, seconds % 86400 / 3600);
        }

        public static string GetTimeDdHhmm(long seconds)
        {
            seconds = Math.Max(seconds, 0);
            // 90061 gives "1d 01:01".
            return string.Format("{0}d {1:D2}:{2:D2}", seconds / 86400, seconds % 86400 / 3600, seconds % 3600 / 60);
        }

        public static string GetTimeDdHhmm2(long seconds)
        {
            seconds = Math.Max(seconds, 0);
            // Nothing is padded, so 90061 gives "1d 1h 1m".
            return string.Format("{0}d {1}h {2}m", seconds / 86400, seconds % 86400 / 3600, seconds % 3600 / 60);
        }

        public static string GetTimeDdHhmmss(long seconds)
        {
            seconds = Math.Max(seconds, 0);
            // The remainder under a day goes through GetTimeHhmmss, so 90061 gives "1d 01:01:01".
            return string.Format("{0}d {1}", seconds / 86400, GetTimeHhmmss(seconds % 86400));
        }

        public static string GetTimeDdHhmmss2(long seconds)
        {
            // Days appear only from one full day up: 86399 gives "23:59:59", while 86400 gives "1d
            // 00:00:00".
            return seconds >= 86400 ? GetTimeDdHhmmss(seconds) : GetTimeHhmmss(seconds);
        }

        /// <summary>How long ago a timestamp was, in the largest whole unit.</summary>
        public static string GetElapesdTimeDesc(long timestamp)
        {
            // A timestamp ahead of server time counts as 0 seconds ago. Each unit is truncated, so
            // 7199 seconds give "1h", and anything under two minutes, including 0, gives "1m".
            long seconds = Math.Max(GetTimeStamp() - timestamp, 0);
            if (seconds >= 86400)
            {
                return seconds / 86400 + "d";
            }
            if (seconds >= 3600)
            {
                return seconds / 3600 + "h";
            }
            return Math.Max(seconds / 60, 1) + "m";
        }
    }
}
