/*
 * Checks whether the player has reached the minimum level set in the SysGuideLimitVo record for a
 * guide-limit id. Each static method fetches that record from BaseDataMgr. A record counts only if
 * it exists and its ID equals the requested id. A missing or mismatched record means no limit
 * applies.
 */
using com.game.data;
using com.game.module.RoleReborn;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using System.Runtime.CompilerServices;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class OpenLevelLimitManager : MonoBehaviour
{
    /// <summary>Guide-limit ids of the functions that check their open level here (UIGuideConst ids).</summary>
    public enum OpenLevelEnum : uint
    {
        BraveDuelLevelEnum = 276,
    }

    /// <summary>
    /// Returns true when the given level is below the record's lvl, meaning the function is locked,
    /// and then always shows an error. For example, lvl 30 with playerLevel 25 returns true, while
    /// an unknown id returns false.
    /// </summary>
    public static bool checkLeveByGuideLimitID(int id, int playerLevel)
    {
        bool flag = false;
        SysGuideLimitVo dataById = com.game.manager.BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint) id);
        if ((dataById != null) && (dataById.ID == id))
        {
            int lvl = dataById.lvl;
            if (playerLevel < lvl)
            {
                flag = true;
                string word = LanguageManager.GetWord("OpenLevelLimitManager.levelLimit", string.Empty + lvl);
                MessageManager.ShowError(word);
            }
        }
        return flag;
    }

    /// <summary>
    /// Returns true when the function is open, which is the opposite sense of
    /// checkLeveByGuideLimitID. It reads MeVo.instance.Level, and the optional tip formats the
    /// required level through GetRebornAndLv.
    /// </summary>
    public static bool CheckOpenState(int id, bool isShowTips = false)
    {
        bool flag = false;
        SysGuideLimitVo dataById = com.game.manager.BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint) id);
        if ((dataById != null) && ((dataById.ID == id) && (MeVo.instance.Level < dataById.lvl)))
        {
            flag = true;
            if (isShowTips)
            {
                string word = LanguageManager.GetWord("OpenLevelLimitManager.levelLimit", Singleton<RoleRebornMode>.Instance.GetRebornAndLv(dataById.lvl));
                MessageManager.Show(word, MessageManager.ShowType.NORMAL);
            }
        }
        return !flag;
    }

    public static int GetOpenLevel(int id)
    {
        SysGuideLimitVo dataById = com.game.manager.BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint) id);
        if ((dataById != null) && (dataById.ID == id))
        {
            // Returns 0 when no matching record exists.
            return dataById.lvl;
        }
        return 0;
    }
}
