/*
 * Holds a static key-to-text table filled from "key:value" lines by SetUp and read through the
 * GetWord overloads, which substitute numbered placeholders. SetUp must run before any lookup, and
 * IsInited records that it has.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
public class LanguageManager 
{

    private static Dictionary<string, string> _words = new Dictionary<string, string>();

    public delegate void SetUpCallBack(UnityEngine.Object obj);
    public static LanguageManager instance = new LanguageManager();
	public static string URL = "Design/zh.assetbundle";
    static public bool IsInited=false;
    
    
    // Use this for initialization
    public static void SetUp(string data)
    {

        // Reading stops at the end of data or at the first empty line. Lines without a colon are
        // skipped. The key is the text before the first colon and the value is the rest, so
        // "a:b:c" maps a to "b:c".
        StringReader sr = new StringReader(data);
        string line = sr.ReadLine();
        while (line != null && !line.Equals(string.Empty))
        {
            int index = line.IndexOf(":");
            if (index != -1)
            {
                string key = line.Substring(0, index);
                string value = line.Substring(index + 1);

                // A repeated key overwrites the earlier value.
                _words[key] = value;
            }
            line = sr.ReadLine();
        }
        sr.Close();
        sr.Dispose();
        IsInited = true;
    }


    public static string GetWord(string key , params string[] param)
    {
    
        string s;
        _words.TryGetValue(key, out s);
        if (s != null)
        { 
            if(param.Length>0){
                for (int i = 0; i < param.Length; i++)
                {
                   // Placeholders are 1-based: with s = "{1} has {2}" and params "x", "3", s
                   // becomes "x has 3".
                   s= s.Replace("{" + (i + 1) + "}" , param[i]);
                }
            }
            return s;
        }
        else
        {
            Debug.LogError("【严重】:语言包找不到如下的翻译：" + key);
            return string.Empty;
        }
    }
    public static string GetWord(string key, string param)
    {
        
            string s;
            _words.TryGetValue(key, out s);
            if (s != null)
            {
                s = s.Replace("{1}", param);
                return s;
            }
            else
            {
                Debug.LogError("【严重】:语言包找不到如下的翻译：" + key);
                return string.Empty;
            }
    }
    /// <summary>
    /// Returns null for an unknown key, whereas the other overloads return an empty string.
    /// </summary>
    public static string GetWord(string key)
    {
        if (!_words.ContainsKey(key))
        {
            Debug.LogError("【严重】:语言包找不到如下的翻译：" + key);
            return null;
        }
        string s = _words[key];
        if (s != null)
        {
            return s;
        }
        else
        {
            Debug.LogError("【严重】:语言包找不到如下的翻译：" + key);
            return string.Empty;
        }
    }

    public static bool ContainsKey(string key)
    {
        return _words.ContainsKey(key);
    }
    private static string JoinStringArray(string[] list, string joinValue)
    {
        // Puts joinValue between entries but not after the last one; an empty array yields an
        // empty string.
        string temp = string.Empty;
        for (int i = 0; i < list.Length; i++)
        {
             temp += list[i]; 
            if (i != list.Length - 1)
            {
                temp += joinValue; 
            }
        }
            
        return temp;
    }
}
