/*
 * Holds static connection settings and shared references to the main object and game socket.
 */
using com.net.interfaces;
using com.game.module.test;
using XLua;
namespace com.game
{
    [Hotfix]
    public class AppNet
    {
        public static string ip;
        public static int port;
        public static int bitLen;
        public static int uniq = 99;

        public static Main main;
        public static ISocket gameNet;
    }
}
