/*
 * Holds game-wide static settings that the server and the SDK setup fill in. setKeyStringDic
 * applies server key/value entries by numeric key, parsing them into ints, enums or flags, and
 * pushes some values into the LoginMode singleton and Main. initMoneyMode picks Money_Pay_MODE
 * from the SDK type and language checks, and key 411 can also set it, so whichever runs last wins.
 * SetCloseFunctions and SetDisplayClose store lists that isFuncOpen and IsDisplayClose later
 * search; until they are set, nothing counts as closed.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.game.module.login;
using com.game.consts;
using System;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class GameConfig
{
    public static string AliYun_Key = string.Empty;
    public static string AliYun_Psw = string.Empty;

    /// <summary> 支付类型是 </summary>
    public static int Money_Pay_MODE { get; private set; }

    /// <summary> google支付模式 </summary>
    public static GOOGLE_PAY_MODE G_PAY_MODE { get; private set; }

    /// <summary> 功能模式 </summary>
    public static FUNCTION_MODE FuncMode { get; private set; }


    /// <summary>
    /// Set from key 102, and true only when the value is exactly 1.
    /// </summary>
    public static bool IS_BANSHU;

    /// <summary> QQ邀请好友开关 0：关闭 1：打开 </summary>
    public static bool QQInviteFriend { get; private set; }

    /// <summary> 是否开启快速账号创建 </summary>
    public static bool IsOpenQuickTimeCheck { get; private set; }

    /// <summary> 检查过程显示字符串 </summary>
    public static string CheckProgressStrings { get; private set; }

    /// <summary> 是否显示检查过程 </summary>
    public static bool CheckProgress { get; private set; }

    /// <summary> 沙盒支付模式 US_IOS EU_IOS EU_ADR US_WEB </summary>
    public static string SandboxPayMode { get; private set; }

    /// <summary> 头像iconSt </summary>
    public static string HeadIconSt;

    /// <summary> 是否不上传报错信息 </summary>
    public static bool NoUploadError { get; private set; }

    /// <summary> 阿里云上传名 </summary>
    public static string AliYun_Bucket;

    /// <summary> 阿里云上传点 </summary>
    public static string AliYun_endpoint;

    /// <summary>
    /// Entries are applied in list order, so a repeated key keeps its last value, and unlisted keys
    /// are ignored. int.Parse throws on non-numeric text, which stops the loop and leaves later
    /// entries unapplied.
    /// </summary>
    public static void setKeyStringDic(List<PCustomDataType.PKeyString> item)
    {
        foreach (PCustomDataType.PKeyString keyStr in item)
        {
            switch (keyStr.key)
            {
                case 100: FuncMode = (FUNCTION_MODE)int.Parse(keyStr.val); break;
                case 102: IS_BANSHU = int.Parse(keyStr.val) == 1; break;
                case 101: G_PAY_MODE = (GOOGLE_PAY_MODE)int.Parse(keyStr.val); break;
                // Any nonzero number counts as on, so "2" gives true here, while key 102 would
                // give false for it.
                case 200: IsOpenQuickTimeCheck = int.Parse(keyStr.val) == 0 ? false : true; break;
                case 300:
                    {
                        // A null or empty value turns the check display off and stores that empty
                        // value as the strings.
                        CheckProgress = !string.IsNullOrEmpty(keyStr.val);
                        CheckProgressStrings = keyStr.val;
                        Main.CheckProgressNextFrame = CheckProgress;
                    }
                    break;
                // Only a non-empty value replaces commonAuthKey, so an empty entry keeps whatever
                // key was there before.
                case 400: { if (!string.IsNullOrEmpty(keyStr.val)) { Singleton<LoginMode>.Instance.commonAuthKey = keyStr.val; } } break;
                case 401: QQInviteFriend = int.Parse(keyStr.val) == 0 ? false : true; break;
                case 402: SandboxPayMode = keyStr.val; break;
                case 403: NoUploadError = int.Parse(keyStr.val) == 0 ? false : true; break;
                case 404: AliYun_Key = keyStr.val; break;
                case 405: AliYun_Psw = keyStr.val; break;
                case 408: AliYun_Bucket = keyStr.val; break;
                case 409: AliYun_endpoint = keyStr.val; break;
                // ushort.Parse throws on negative values or values above 65535.
                case 410: Singleton<LoginMode>.Instance.ServerUpdateVersion = ushort.Parse(keyStr.val); break;
                case 411: Money_Pay_MODE = int.Parse(keyStr.val); break;
                case 413: HeadIconSt = keyStr.val; break;

            }
        }
    }

    /// <summary>
    /// A function counts as open unless it is in the close list, and a null list leaves everything
    /// open. The cast keeps only the low 16 bits, so 65537 is checked as 1.
    /// </summary>
    public static bool isFuncOpen(int func_id)
    {
        if (closeFuncList != null && closeFuncList.Contains((UInt16)func_id))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Branches are tested in order and the first match wins, so an SDK type from the first branch
    /// gives 1000 even when the English check would also pass. If nothing matches, the mode is 0.
    /// </summary>
    public static void initMoneyMode()
    {
        if (Main.MySDKManager.SDKType == "000401" || Main.MySDKManager.SDKType == "000403" || Main.MySDKManager.SDKType == "000402" || Main.MySDKManager.SDKType == "290401" || GameConst.IsFantiVer_2())
        {
            Money_Pay_MODE = 1000;
        }
        else if (Main.MySDKManager.SDKType == "290003")
        {
            Money_Pay_MODE = 1100;
        }
        else if (GameConst.IsEnglishVer())
        {
            Money_Pay_MODE = 2100;
        }
        else if (GameConst.IsXinmaZh()) {
            Money_Pay_MODE = 6000;
        }
        else if (Main.MySDKManager.SDKType == "200001" || Main.MySDKManager.SDKType == "200002" || Main.MySDKManager.SDKType == "200003" || GameConst.IsYueyu())
        {
            Money_Pay_MODE = 7000;
        }
        else if (GameConst.IsThai())
        {
            Money_Pay_MODE = 8000;
        }
        else if (GameConst.IsXinmaEn())
        {
            Money_Pay_MODE = 9400;
        }
        else
        {
            Money_Pay_MODE = 0;
        }

    }
    static List<PCustomDataType.PDisplayClose> listDisplayClose;
    internal static void SetDisplayClose(List<PCustomDataType.PDisplayClose> list)
    {
        listDisplayClose = list;
    }

    /// <summary>
    /// Only entries whose type byte equals the requested type are searched, and any listed match
    /// gives true. A null list gives false.
    /// </summary>
    public static bool IsDisplayClose(uint id, DisplayCloseType type)
    {
        if (listDisplayClose == null)
        {
            return false;
        }
        foreach (var closeData in listDisplayClose)
        {
            if (closeData.type == (byte)type)
            {
                foreach (var backKey in closeData.list)
                {
                    if (backKey == id)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    static List<UInt16> closeFuncList;

    /// <summary>
    /// The list is kept by reference, so later changes the caller makes to it change what
    /// isFuncOpen reports.
    /// </summary>
    public static void SetCloseFunctions(List<UInt16> list)
    {
        closeFuncList = list;
    }
}
