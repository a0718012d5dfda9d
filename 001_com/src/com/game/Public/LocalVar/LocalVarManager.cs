/*
 * Keeps a static string cache in front of Unity PlayerPrefs. Each setter writes both the cache and
 * PlayerPrefs. Each getter returns the cached text, parsed back to its type, or on a miss reads
 * PlayerPrefs with the given default and caches that result. Keys get the current player's Id
 * prepended, except int calls passed isWorld = true, so vo.MeVo.instance must be set before any
 * per-player call.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace com.game.Public.LocalVar
{
    public class LocalVarManager
    {
        /// <summary>
        /// Keyed by the final, prefixed key, and never cleared here. A default is cached on a miss,
        /// so GetInt("x", 5) then GetInt("x", 7) returns 5 both times.
        /// </summary>
        public static Dictionary<string, string> cache = new Dictionary<string,string>();
        public static void SetInt(string key, int value,bool isWorld = false)
        {
            if (!isWorld)
            {
                // An Id of 1001 with key "Guide_Soul" gives "1001Guide_Soul"; world keys skip this
                // and are shared by all players.
                key = vo.MeVo.instance.Id + key;
            }

            if (cache.ContainsKey(key))
            {
                cache[key] = value.ToString();
            }
            else
            {
                cache.Add(key, value.ToString());
            }
            PlayerPrefs.SetInt(key, value);
        }

        public static int GetInt(string key,int defaultValue = 0,bool isWorld = false)
        {
            if (!isWorld)
            {
                key = vo.MeVo.instance.Id + key;
            }

            if (cache.ContainsKey(key))
            {
                // The cache holds text, so the int is parsed back from the string written by
                // SetInt or GetInt.
                return int.Parse(cache[key]);
            }
            int val = PlayerPrefs.GetInt(key, defaultValue);
            cache.Add(key, val.ToString());
            return val;
        }

        public static void SetBool(string key, bool value)
        {
            key = vo.MeVo.instance.Id + key;
            if (cache.ContainsKey(key))
            {
                cache[key] = value ? "1" : "0";
            }
            else
            {
                cache.Add(key, value ? "1" : "0");
            }
            // Bools are stored in PlayerPrefs as ints 1 and 0, matching the text cached above.
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static bool GetBool(string key)
        {
            key = vo.MeVo.instance.Id + key;
            if (cache.ContainsKey(key))
            {
                // Any non-zero stored value reads as true.
                return int.Parse(cache[key])==0 ? false : true;
            }
            int val = PlayerPrefs.GetInt(key, 0);
            cache.Add(key, val.ToString());
            return val == 0 ? false : true;
        }

        public static void SetString(string key, string value)
        {
            key = vo.MeVo.instance.Id + key;

            if (cache.ContainsKey(key))
            {
                cache[key] = value;
            }
            else
            {
                cache.Add(key, value);
            }

            PlayerPrefs.SetString(key, value);
        }

        public static string GetString(string key, string defaultValue)
        {
            key = vo.MeVo.instance.Id + key;
            if (cache.ContainsKey(key))
            {
                return cache[key];
            }
            string val = PlayerPrefs.GetString(key, defaultValue);
            cache.Add(key, val);
            return val;
        }

        /// <summary>
        /// Floats are cached as ToString text and read back with float.Parse, both using the
        /// current culture.
        /// </summary>
        public static void SetFloat(string key, float value)
        {
            key = vo.MeVo.instance.Id + key;
            if (cache.ContainsKey(key))
            {
                cache[key] = value.ToString();
            }
            else
            {
                cache.Add(key, value.ToString());
            }
            PlayerPrefs.SetFloat(key, value);
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            key = vo.MeVo.instance.Id + key;
            if (cache.ContainsKey(key))
            {
                return float.Parse(cache[key]);
            }
            float val = PlayerPrefs.GetFloat(key, defaultValue);
            cache.Add(key, val.ToString());
            return val;
        }
        /// <summary>
        /// Sets each newbie step flag to false for the current player by walking StepAll from last
        /// to first; an empty array does nothing.
        /// </summary>
        public static void ResetData()
        {
            int i = com.net.debug.StatisLog.StepAll.Length;
            while (--i > -1)
            {
                // The final key is Id + NEWBIE_STEP_SEND + step value, because SetBool adds the Id
                // prefix itself.
                SetBool(LocalVarConst.NEWBIE_STEP_SEND + com.net.debug.StatisLog.StepAll[i], false);
            }
        }
    }
}
