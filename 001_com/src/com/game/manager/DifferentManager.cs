/*
 * Gives region- and SDK-dependent game settings: the currency icon and cost for creating a guild,
 * share posts gated by player level, unlock thresholds, a roulette delay and role-name part
 * patterns. Each method branches on GameConst region checks and returns its value straight away.
 * The exception is the share flow: FacebookShare stores the share type in currType, and
 * FacebookShareCallBack later reads it to ask for the reward. Two plain data holders with public
 * int fields sit at the end.
 */
using com.game;
using com.game.manager;
using UnityEngine;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.data;
using com.game.vo;
using com.game.module.test;
using com.game.module.InvestPlan;
using static com.game.Main;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class DifferentManager
{
    /// <summary>
    /// Single shared instance created at type load; callers go through it.
    /// </summary>
    public static DifferentManager instance = new DifferentManager();

    /// <summary>
    /// Starts at LEVEL_UP and is overwritten only when a share request actually reaches
    /// MySDKManager.
    /// </summary>
    FacebookShareType currType = FacebookShareType.LEVEL_UP;

    public string GetBuyTiLiVal()
    {
        return "40";
    }

    /// <summary>
    /// Returns {icon name, price text} from price row 3100, so that row must exist. When money is 2
    /// it uses gold[0], otherwise diam[0]. The "500" default is therefore always replaced; for
    /// example, money 2 with gold[0] = 300 gives {"icon_yb_1", "300"}.
    /// </summary>
    public string[] GetCreateGuildLingShi()
    {
        SysPriceVo price = BaseDataMgr.instance.GetDataById<SysPriceVo>(3100u);
        string[] temp = new string[] {"icon_bz_1", "500"};
        if (price.money == 2)
        {
            temp[0] = "icon_yb_1";
            temp[1] = price.gold[0].ToString();
        }
        else
        {
            temp[0] = "icon_bz_1";
            temp[1] = price.diam[0].ToString();
        }
        return temp;
    }

    public void FacebookShare(FacebookShareType type)
    {
        // Players below level 20 get no share at all; level 20 itself passes.
        if (MeVo.instance.Level < 20)
        {
            return;
        }

        string shareName = string.Empty;
        string shareLink = string.Empty;
        string shareContent = string.Empty;

        if (GameConst.IsFantiVer())
        {
            shareName = LanguageManager.GetWord("DifferentManager_800");
            shareLink = "https://fbcdn-photos-f-a.akamaihd.net/hphotos-ak-xap1/t39.2081-0/p128x128/11057204_1571313436461935_656297006_n.png";
            if (type == FacebookShareType.LEVEL_UP)
            {
                shareContent = LanguageManager.GetWord("DifferentManager_900");
            }
            else
            {
                shareContent = LanguageManager.GetWord("DifferentManager_1000");
            }
            // The reward callback is registered with the share SDK only in this branch.
            OBNELIXShareSdk.ShareCallback = FacebookShareCallBack;
        }
        else
        {
            if (GameConst.IsEnglishVer())
            {
                shareLink = "https://social.example/official-page";
                // The SDK type picks the title and appends a second image link after a "|"
                // separator. Any SDK type not listed returns without sharing.
                if (Assets.Plugins.SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH_AD
                       || Assets.Plugins.SDKManager.SDKType.GetValue() == GameConst.SDK_CHANGYOU_ENG
                    || Assets.Plugins.SDKManager.SDKType.GetValue() == GameConst.SDK_TCL_ENG
                    || Assets.Plugins.SDKManager.SDKType.GetValue() == GameConst.SDK_APUS_ENG)
                {
                    shareName = "Create Myth";
                    shareLink += "|http://images.example/uploads/allimg/150730/1_1354181671.png";
                }
                else if (Assets.Plugins.SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH2)
                {
                    shareName = "Original Myth";
                    shareLink += "|http://images.example/uploads/allimg/150730/1_1354186642.png";
                }
                else if (Assets.Plugins.SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH)
                {
                    shareName = "Scuffle Myth";
                    shareLink += "|http://images.example/uploads/allimg/150730/1_1354189333.png";
                }
                else if (Assets.Plugins.SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH3)
                {
                    shareName = "Sky Blade";
                    shareLink += "|http://images.example/uploads/allimg/150907/2_1517227791.png";
                }
                else
                {
                    return;
                }
                if (type == FacebookShareType.LEVEL_UP)
                {
                    shareContent = "Level up again, wow! My combat power is outrageous, seems play low is impossible! Come and play with me right now.";
                }
                else
                {
                    shareContent = "Fantastic! Another talisman, Lady luck is with me, come and try our luck together!";
                }
            }
            else
            {
                // Regions that are neither IsFantiVer nor English send nothing.
                return;
            }
        }

        MySDKManager.FacebookShare(shareName, shareLink, shareContent);
        // The type is stored only after the share call, so a callback that fires later reports
        // this type.
        currType = type;
    }

    public void FacebookShareCallBack()
    {
        // The stored share type is sent to the reward request cast to a byte.
        Singleton<InvestPlanControl>.Instance.GetFacebookReward((byte)currType);
    }

    public int WingGetLevel()
    {
        if (GameConst.IsFantiVer())
        {
            return 2;
        }
        // The level is 2 under IsFantiVer and 5 elsewhere.
        return 5;
    }

    public bool ShowHunxiaView()
    {
        if (GameConst.IsFantiVer())
        {
            return true;
        }
        // Outside IsFantiVer, VIP 4 or higher is needed.
        return MeVo.instance.vip >= 4;
    }

    //台服大转盘随机时间：
    public int GiftLuckyRouletteRandomTime()
    {
        if (GameConst.IsFantiVer())
        {
            return 600;
        }
        // Unity's integer Random.Range excludes the upper bound, so the result is 5 to 14.
        // IsFantiVer instead gets a fixed 600.
        return Random.Range(5, 15);
    }

    public string GetTeamCopyDoubleText()
    {
        if (GameConst.IsFantiVer())
        {
            return LanguageManager.GetWord("DifferentManager_700");
        }
        // Both branches return the same language key.
        return LanguageManager.GetWord("DifferentManager_700");
    }

    public string GetTeamCopyDoubleText2()
    {
        if (GameConst.IsFantiVer())
        {
            return LanguageManager.GetWord("DifferentManager_700");
        }
        // Same as GetTeamCopyDoubleText; the region check does not change the result.
        return LanguageManager.GetWord("DifferentManager_700");
    }

    /// <summary>
    /// Each inner array is an ordered sequence of part codes. English gets four patterns and other
    /// regions get nine; a new array is built on each call.
    /// </summary>
    public string[][] GetRandomRoleNameLayout()
    {
        if (GameConst.IsEnglishVer())
        {
            string[][] layout1 = { new string[] { "s" }, new string[] { "t", "s" }, new string[] { "s", "t" }, new string[] { "t", "s", "t" }};
            return layout1;
        }
        string[][] layout = { new string[] { "s", "t", "d" }, new string[] { "t", "s", "s", "d" }, new string[] { "s", "s", "t", "d" }, new string[] { "t", "s", "d", "t" },
            new string[] { "d", "t", "s" },  new string[] { "d", "s", "s" }, new string[] { "x", "s", "t" }, new string[] { "x", "t", "d" }, new string[] { "x", "s", "t", "s" }};
        return layout;
    }
}

namespace com.game.manager
{
    /// <summary>
    /// Plain data holder with an id and two int values; it has no logic.
    /// </summary>
    public class SysSkillBaseVo_Mix
    {
        public int id;

        public int data_per;

        public int data_fixed;

        public SysSkillBaseVo_Mix()
        {
        }
    }

    /// <summary>
    /// Plain data holder pairing a map id with an int fight_capacity.
    /// </summary>
    public class SysMapVo_Mix
    {
        public int id;

        public int fight_capacity;

        public SysMapVo_Mix()
        {
        }
    }
}
