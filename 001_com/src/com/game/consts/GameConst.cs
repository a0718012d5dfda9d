using System.Collections.Generic;
using Assets.Plugins.SDKManager;

namespace com.game.consts
{
    /// <summary>
    /// The channel (SDK type) checks that pick a version's language and services, and the
    /// statistics addresses: those go to the update server's host, which info.txt points at this
    /// machine.
    /// </summary>
    public class GameConst
    {
        public const string SDK_OFFICIAL_ENGLISH_AD = SDKChannelConstants.SDK_OFFICIAL_ENGLISH_AD;
        public const string SDK_OFFICIAL_ENGLISH = SDKChannelConstants.SDK_OFFICIAL_ENGLISH;
        public const string SDK_OFFICIAL_ENGLISH2 = SDKChannelConstants.SDK_OFFICIAL_ENGLISH2;
        public const string SDK_OFFICIAL_ENGLISH3 = SDKChannelConstants.SDK_OFFICIAL_ENGLISH3;
        public const string SDK_OFFICIAL_ENGLISH4 = SDKChannelConstants.SDK_OFFICIAL_ENGLISH4;
        public const string SDK_OFFICIAL_ENGLISH5 = SDKChannelConstants.SDK_OFFICIAL_ENGLISH5;
        public const string SDK_CHANGYOU_ENG = SDKChannelConstants.SDK_CHANGYOU_ENG;
        public const string SDK_TCL_ENG = SDKChannelConstants.SDK_TCL_ENG;
        public const string SDK_APUS_ENG = SDKChannelConstants.SDK_APUS_ENG;

        public static string LOAD_STEP_URL
        {
            get { return ClientUpdate.domain + "/load_step"; }
        }

        public static string TEST_MODE_CHECK_URL
        {
            get { return ClientUpdate.domain + "/test_mode"; }
        }

        public static string GET_PUSH_SETTING_URL
        {
            get { return ClientUpdate.domain + "/get_push_setting"; }
        }

        public static string SET_PUSH_SETTING_URL
        {
            get { return ClientUpdate.domain + "/set_push_setting"; }
        }

        private static string Channel
        {
            get { return SDKType.GetValue(); }
        }

        private static bool ChannelIs(params string[] channels)
        {
            return System.Array.IndexOf(channels, Channel) >= 0;
        }

        public static bool IsYingYongBao()
        {
            return ChannelIs(SDKChannelConstants.SDK_YINGYONGBAO);
        }

        public static bool IsFantiVer()
        {
            return SDKType.IsFantiSDKManager() || ChannelIs(SDKChannelConstants.SDK_NOSDK_FANTI, SDKChannelConstants.SDK_OFFICIAL_IOS_TW);
        }

        public static bool IsFantiVer_2()
        {
            return SDKType.IsFantiSDKManager();
        }

        public static bool IsEnglishVer()
        {
            return SDKType.IsAndroidEnSDKManager() || IsEngMob() || ChannelIs(SDKChannelConstants.SDK_IOS_ENGLISH, SDKChannelConstants.SDK_NOSDK_ENGLISH, SDKChannelConstants.SDK_BAIDU_ENG);
        }

        public static bool IsEngMob()
        {
            return ChannelIs(SDKChannelConstants.SDK_ENGLISH_MOB, SDKChannelConstants.SDK_ENGLISH_MOB_SPLIT, SDKChannelConstants.SDK_ENGLISH_MOB_OBB);
        }

        public static bool IsXinmaZh()
        {
            return ChannelIs(SDKChannelConstants.SDK_XINMA_ZQB, SDKChannelConstants.SDK_XINMA_ZQB_SPLIT);
        }

        public static bool IsXinmaEn()
        {
            return ChannelIs(SDKChannelConstants.SDK_XINMA_EN_GP, SDKChannelConstants.SDK_XINMA_EN_TOTAL, SDKChannelConstants.SDK_XINMA_EN_IOS);
        }

        public static bool IsYueyu()
        {
            return ChannelIs(SDKChannelConstants.SDK_BAIDUYUEYU);
        }

        /// <summary>No channel code of these versions is in the code: no channel is one.</summary>
        public static bool IsIdPlayTw()
        {
            return false;
        }

        public static bool IsBrateZoTw()
        {
            return false;
        }

        public static bool IsThai()
        {
            return false;
        }

        /// <summary>The highest level of the list that level reaches, or the first one.</summary>
        // The object kind a display's entity type is sent as: 1 a monster, 3 a trump, 2 a role.
        public static int GetObjType(int entityType)
        {
            if (entityType == 400)
            {
                return 1;
            }
            return entityType == 402 ? 3 : 2;
        }

        public static int GetLevelFromList(int level, List<int> levels)
        {
            int found = levels[0];
            foreach (int one in levels)
            {
                if (level >= one)
                {
                    found = one;
                }
            }
            return found;
        }

        /// <summary>The object kind the server names in buff and state messages: 1 a monster (display 400), 2 a player (100), 0 anything else.</summary>
        public static int GetObjType(int displayType)
        {
            return displayType == 400 ? 1 : displayType == 100 ? 2 : 0;
        }
    }
}
