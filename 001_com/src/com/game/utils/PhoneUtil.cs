/*
 * Static device helpers: one makes the handheld vibrate, the other keeps the screen awake and the
 * app running in the background.
 */
using UnityEngine;
using com.game.module.test;

namespace com.game.utils
{
    public class PhoneUtil
    {
        public static void Vibrate()
        {
            Handheld.Vibrate();
        }
        public static void DonotSleep()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.runInBackground = true;
        }
    }
}
