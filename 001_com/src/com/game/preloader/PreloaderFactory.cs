/*
 * Keeps one shared PreloaderFactory in the static Instance field. The private constructor stops
 * other code from making more.
 */
using com.game.module.fight;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using XLua;
using com.game.data;
using com.game.module.test;

namespace com.game.preloader
{
    public class PreloaderFactory
    {
        /// <summary>
        /// 单例
        /// </summary>
        public static PreloaderFactory Instance = Instance == null ?
           new PreloaderFactory() : Instance;
        private PreloaderFactory()
        {

        }
    }
}
