/*
 * Flags chat text as advertising by measuring how many of its characters appear in a localized
 * sample string of advertising characters. isAdvertisement first rejects short text. Text of three
 * to twelve characters must also contain at least one character that passes isChinese and is in
 * the sample; longer text goes straight to scoring. Scoring drops everything isNormalWord rejects
 * and counts the kept characters found in the sample. Both sample strings are fetched from
 * LanguageManager once, when the class is first used.
 */
using System;
using System.Collections.Generic;

namespace com.game.utils
{   
    public class ChatFilterUtil
    {
        /// <summary>
        /// Static initializers run in textual order, so init runs before any other static member
        /// and leaves the history string empty and the length list allocated; the field itself only
        /// receives init's return of 0.
        /// </summary>
        static int i = init();

        static int SAMPLE_LEN = 10;

        static int MIN_WORD_LEN_1 = 3;
        static int MIN_WORD_LEN_2 = 12;

        static int MIN_REPEAT_LEN_1 = 5;

        /// <summary>
        /// The fraction of kept characters that must be in the sample; it is compared with a strict
        /// greater-than.
        /// </summary>
        static float MAX_SIMILARITY = 0.75f;
        
        static string ADVERTISEMENT_SAMPLE = LanguageManager.GetWord("ChatFilterUtil_100");
        static string NAME_ADVERTISEMENT_SAMPLE = LanguageManager.GetWord("ChatFilterUtil_200");

        private static string wordsHistory;

        private static List<int> wordsLenVec;

        private static int MAX_CHAT_LIMIT_TIMES = 345600;

        private static int init()
        {
            wordsHistory = string.Empty;
            wordsLenVec = new List<int>();

            return 0;
        }

        /// <summary>
        /// Example: 20 kept characters with 16 in the sample gives 0.8, which is above 0.75, so the
        /// result is true; 40 kept characters with 15 hits gives only 0.375 but is still true,
        /// because 15 hits meet the absolute count.
        /// </summary>
        public static bool isAdvertisement(string words)
        {
            if (words.Length < MIN_WORD_LEN_1)
            {
                return false;
            }
            else if (words.Length >= MIN_WORD_LEN_1 && words.Length <= MIN_WORD_LEN_2
                && !isContainChineseAdvertisementWords(words))
            {
                return false;
            }

            int adCounts = 0;

            // Counting runs on the filtered text, so spaces and symbols placed between characters
            // neither dilute the ratio nor hide sample characters.
            string newWords = filterUnNormalWords(words);

            for (int i = 0; i < newWords.Length; i++)
            {
                if (ADVERTISEMENT_SAMPLE.IndexOf(newWords[i]) != -1)
                {
                    adCounts++;
                }
            }

            // Text made only of dropped characters returns false here instead of reaching the
            // division.
            if (newWords.Length == 0)
                return false;

            if ((float)adCounts / newWords.Length > MAX_SIMILARITY || adCounts >= 15)
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Returns true at the first character that both passes isChinese and occurs in the sample,
        /// so Latin letters in the sample never trigger it.
        /// </summary>
        private static bool isContainChineseAdvertisementWords(string words)
        {
            for (int i = 0; i < words.Length; i++)
            {
                if (isChinese(words[i]) && ADVERTISEMENT_SAMPLE.IndexOf(words[i]) != -1)
                {
                    return true;
                }
            }
            return false;
        }

        private static string updateHistory(string words)
        {
            return string.Empty;
        }

        /// <summary>
        /// Characters outside these ranges are removed by filterUnNormalWords, so only these count
        /// toward the length and ratio in isAdvertisement; the first range is the same one
        /// isChinese tests.
        /// </summary>
        private static bool isNormalWord(char charCode)
        {
            if (charCode >= 19968 && charCode <= 40891)
                return true;
            //a~z, A~Z
            if (charCode >= 65 && charCode <= 90 || charCode >= 97 && charCode <= 122)
                return true;
            //0~9
            if (charCode >= 48 && charCode <= 57)
                return true;
            //①~⑨
            if (charCode >= 9352 && charCode <= 9360)
                return true;
            //０~９
            if (charCode >= 65296 && charCode <= 65305)
                return true;
            //[M][m][L][l]【】[]
            if (charCode == 65337 || charCode == 65369 || charCode == 65329 || charCode == 65361 ||
                charCode == 12304 || charCode == 12305 || charCode == 91 || charCode == 93)
                return true;

            return false;
        }

        public static bool isChinese(char charCode)
        {
            if (charCode >= 19968 && charCode <= 40891)
                return true;
            return false;
        }

        /// <summary>
        /// Builds a copy that keeps only the characters accepted by isNormalWord, in their original
        /// order; empty input gives an empty string.
        /// </summary>
        private static string filterUnNormalWords(string words)
        {
            string newWords = string.Empty;
            int i = 0;
            for (i = 0; i < words.Length; i++)
            {
                if (isNormalWord(words[i]))
                {
                    newWords += words[i];
                }
            }
            return newWords;
        }

        /// <summary>
        /// Uses the same range as isChinese and stops at the first match; empty text returns false.
        /// </summary>
        public static bool containChinese(string words)
        {
            int i = 0;
            for (i = 0; i < words.Length; i++)
            {
                if (words[i] >= 19968 && words[i] <= 40891)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
