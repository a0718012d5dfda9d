using System;
using System.Collections.Generic;

namespace com.game.utils
{
    /// <summary>
    /// Reads the lists the config tables keep in strings ("[1,2,3]", "[[1,2],[3,4]]", nested a
    /// level deeper per job) and formats numbers for labels.
    /// </summary>
    public static class StringUtils
    {
        /// <summary>One item of a "[key,[[k,v],[k,v]]]" list: the key and its pairs.</summary>
        public class SingleKeyAndKeyPairArrayData
        {
            public string key;
            public List<KeyValuePair<string, string>> kvList = new List<KeyValuePair<string, string>>();
        }

        /// <summary>The XML entities of an address put back (ClientUpdate's own).</summary>
        public static string GetDecodeUrl(string url)
        {
            return ClientUpdate.GetDecodeUrl(url);
        }

        public static bool isEmpty(string text)
        {
            return string.IsNullOrEmpty(text);
        }

        /// <summary>The items of one list level: "[a,[b,c],d]" gives "a", "[b,c]", "d".</summary>
        private static string[] Items(string text)
        {
            List<string> items = new List<string>();
            if (string.IsNullOrEmpty(text))
            {
                return items.ToArray();
            }
            text = text.Trim();
            if (text.StartsWith("[") && text.EndsWith("]"))
            {
                text = text.Substring(1, text.Length - 2);
            }
            int depth = 0;
            int start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '[')
                {
                    depth++;
                }
                else if (text[i] == ']')
                {
                    depth--;
                }
                else if (text[i] == ',' && depth == 0)
                {
                    items.Add(text.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            if (text.Trim().Length > 0)
            {
                items.Add(text.Substring(start).Trim());
            }
            return items.ToArray();
        }

        /// <summary>The numbers of a list, those of nested lists in order ("[[1,2],[3]]" gives 1, 2, 3): the
        /// task tracker reads each tower floor's goods so, the stage's last floor's kept one list a job.</summary>
        public static int[] GetArrayStringToInt(this string text)
        {
            return Array.ConvertAll(Items(text == null ? null : text.Replace("[", string.Empty).Replace("]", string.Empty)), int.Parse);
        }

        public static int[] GetStringToInt(string text)
        {
            return GetArrayStringToInt(text);
        }

        public static uint[] GetStringToUInt(this string text)
        {
            return Array.ConvertAll(Items(text), uint.Parse);
        }

        public static int[][] GetArrayStringToInt2(string text)
        {
            return Array.ConvertAll(Items(text), GetArrayStringToInt);
        }

        /// <summary>One list a job, each a list of lists flattened: [[[1,2],[3,4]],...] gives, per job, 1,2,3,4.</summary>
        public static int[][] GetArrayStringToInt3(string text)
        {
            return Array.ConvertAll(Items(text), job => Array.ConvertAll(Items(job), int.Parse));
        }

        public static string[] GetValueListFromString(string text, char separator = ',')
        {
            return Items(text.Replace(separator, ','));
        }

        public static string[] GetValueListFromString1(string text)
        {
            return Items(text);
        }

        public static string[] GetValueListFromString2(string text)
        {
            return Items(text);
        }

        public static string[] GetValueListFromString3(string text)
        {
            return Items(text);
        }

        /// <summary>The text inside the outer brackets.</summary>
        public static string GetValueString(string text)
        {
            return string.Join(",", Items(text));
        }

        public static string[] SplitVoString(string text, string separator)
        {
            return text.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Drops what stands between the first start mark and the first end mark after it, both included.</summary>
        public static string removeMiddleString(this string text, char start, char end)
        {
            int a = text.IndexOf(start);
            int b = a < 0 ? -1 : text.IndexOf(end, a + 1);
            return b < 0 ? text : text.Remove(a, b - a + 1);
        }

        /// <summary>Equal but for spaces.</summary>
        public static bool isEqualsExcFree(string a, string b)
        {
            return a.Replace(" ", string.Empty) == b.Replace(" ", string.Empty);
        }

        public static string formatFight(ulong fight)
        {
            return fight.ToString();
        }

        /// <summary>An amount in cents as yuan.</summary>
        public static string showRMB(uint cents)
        {
            return (cents / 100f).ToString("0.##");
        }

        /// <summary>Big amounts in ten-thousands.</summary>
        public static string ShowMoney(int money)
        {
            return money >= 100000 ? (money / 10000) + "w" : money.ToString();
        }
    }
}
