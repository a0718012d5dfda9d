/*
 * Routes log messages from any object to the Unity console under a debug, info, warin or error
 * label. Each public overload turns the caller into its runtime type name and hands it to a
 * private overload of the same name. That private overload passes the name and a level word to
 * format, which builds one string and picks the console channel. Output happens only while
 * printWay is true. Calls to debug, info and warin are compiled in only when DEBUG1 is defined.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using com.game.vo;
using UnityEngine;
using System;


namespace com.u3d.bases.debug
{
    public class Log
    {
        /// <summary>
        /// While false, format returns before building any string, so no level reaches the console.
        /// </summary>
        public static bool printWay { get; set; }
        private const int DEBUG = 1;
        private const int INFO = 2;
        private const int WARIN = 3;
        private const int ERROR = 4;
        private const int ALL = 5;
        private const int CLOSE = 6;

        /// <summary>
        /// Filled by both addLevel overloads and emptied by ClearLog.
        /// </summary>
        static IList<int> levelList = new List<int>();

        public static void addLevel(int level)
        {
            // Only positive levels are stored; zero and negatives are dropped silently, while
            // duplicates are kept.
            if (level > 0)
            {
                levelList.Add(level);
            }
        }
        public static void ClearLog()
        {
            levelList.Clear();
        }
        public static void addLevel(string format)
        {
            var args = format.Split(',');

            foreach (var arg in args)
            {
                // Parts of ten characters or fewer are skipped. From a longer part, everything
                // from index 10 on is parsed, so ten arbitrary characters followed by "4" add
                // level 4; int.Parse throws if that tail is not an integer.
                if (arg.Length > 10)
                {
                    addLevel(int.Parse(arg.Substring(10)));
                }
            }
        }

        private static void debug(string name, string log)
        {
            format(name, "debug", log);
        }

        /// <summary>
        /// Unless DEBUG1 is defined where this is called, the compiler removes the call and its
        /// arguments are not evaluated. error has no such attribute, so its calls always stay.
        /// </summary>
        [Conditional("DEBUG1")]
        public static void debug(object obj, string log)
        {
            debug(obj.GetType().ToString(), log);
        }

        private static void info(string name, string log)
        {
            format(name, "info", log);
        }
        [Conditional("DEBUG1")]
        public static void info(object obj, string log)
        {
            info(obj.GetType().ToString(), log);
        }

        private static void warin(string name, string log)
        {
            format(name, "warin", log);
        }
        [Conditional("DEBUG1")]
        public static void warin(object obj, string log)
        {
            warin(obj.GetType().ToString(), log);
        }

        private static void error(string name, string log)
        {
            format(name, "error", log);
        }
        public static void error(object obj, string log)
        {
            error(obj.GetType().ToString(), log);
        }

        private static void format(string name, string level, string log)
        {
            if (!printWay)
                return;
            else
            {

                string str = string.Format("name:{0},format:{1},message:{2}", name, level, log);

                // debug and info both use Debug.Log; only warin and error get the warning and
                // error channels. For example, error from a Foo gives
                // "name:Foo,format:error,message:…" via LogError.
                if (level.Equals("debug"))
                {
                    UnityEngine.Debug.Log(str);
                }
                else if (level.Equals("info"))
                {
                    UnityEngine.Debug.Log(str);
                }
                else if (level.Equals("warin"))
                {
                    UnityEngine.Debug.LogWarning(str);
                }
                else if (level.Equals("error"))
                {
                    UnityEngine.Debug.LogError(str);
                }
                
            }
        }
    }
}
