/*
 * Builds and refreshes one daily-activity row of the experience list from a SysDailyActivityVo and
 * a row GameObject. The constructor hides the row, finds and hides its child widgets, wires the
 * join button and icon, fills the labels, then shows the row again. UpdateLiveness writes the
 * title and progress texts from ExperienceMode.Infos. For daily exp and gold dungeons it uses
 * SetRemain with DailyDungeonMode's remaining counts, and it calls ShowTips to pick the ongoing or
 * complete badge. Update sets the button and time label by level gate, the gou check mark and
 * activity type. For activity 189 it also drives the showTime countdown. The constructor finds
 * over, btnUc, m_ongoing, m_complete and timeLab before it calls UpdateLiveness, because
 * SetRemain, ShowTips and Update all use them.
 */
using System.Linq;
using com.game.data;
using com.game.module.DungeonEnter;
using com.game.module.fight.vo;
using com.game.module.fight;
using com.game.module.test;
using com.game.module.Experience;
using com.game.vo;
using com.game.Public.UICommon;
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.module.DungeonEnter;
using UnityEngine;
using XLua;

[Hotfix]
public class ExperienceItem
{
    public int id;
    public UISprite hhhd;
    UILabel timeLab;

    /// <summary>
    /// Static config of the activity this row shows; every method reads its id, type, limits and
    /// texts from it.
    /// </summary>
    SysDailyActivityVo vo;
    /// <summary>
    /// Set once in the constructor by comparing MeVo's level with the activity's open level; while
    /// true, Update returns at once and the time label stays empty.
    /// </summary>
    bool isNoLvl;
    public GameObject item;
    public GameObject gou;
    public Button btnUc;
    public GameObject m_ongoing;
    public GameObject m_complete;
    public UILabel lvl;
    UISprite over;
    UIWidgetContainer bg;
    public UILabel countdowntime;
    UISprite sp;
    /// <summary>
    /// Seconds left for the countdown; showTime lowers it by one on each call before formatting it.
    /// </summary>
    public int time_end = 0;

    /// <summary>
    /// Both texts are fetched once per item when it is created; showTime prefixes str2 when
    /// curState is 0 and startStr otherwise.
    /// </summary>
    string startStr = LanguageManager.GetWord("ExperienceItem_1000");
    string str2 = LanguageManager.GetWord("ExperienceItem_1100");
    public byte curState = 0; //0正在举行的活动，1正在结束的活动，2下一个活动

    public ExperienceItem(SysDailyActivityVo vo, GameObject titem)
    {
        // For activity 319 the leveling-place data is requested up front, because UpdateLiveness
        // reads LevelingPlaceMode.Levelmsg for its countdown and shows 00:00:00 while that is
        // still null.
        if (vo.id == 319)
        {
            Singleton<Com.Game.Module.LevelingPlace.LevelingPlaceControl>.Instance.requestLevelingPlace();
        }

        countdowntime = NGUITools.FindInChild<UILabel>(titem, "countdowntime");
        NGUITools.SetActive(countdowntime, false);
        hhhd = NGUITools.FindInChild<UISprite>(titem, "hhhd");
        NGUITools.SetActive(hhhd, false);
        // The row stays hidden while its parts are set up and is shown again as the constructor's
        // last step.
        titem.gameObject.SetActive(false);
        this.vo = vo;
        id = vo.id;
        item = titem;
        bg = NGUITools.FindInChild<UIWidgetContainer>(titem, "bg");
        lvl = NGUITools.FindInChild<UILabel>(titem, "lvl");
        NGUITools.SetActive(lvl, false);
        m_ongoing = NGUITools.FindChild(titem, "m_ongoing");
        m_ongoing.SetActive(false);

        m_complete = NGUITools.FindChild(titem, "m_complete");
        m_complete.SetActive(false);

        btnUc = NGUITools.FindInChild<Button>(titem, "join");
        // The click clears this activity's OnlyClicks flag when it is true, then hands the row to
        // ExperienceView. The break ends the key loop right after the write, so the enumeration
        // does not go on over the changed dictionary.
        btnUc.onClick = delegate (GameObject obj)
        {
            foreach (var it in Singleton<ExperienceMode>.Instance.OnlyClicks.Keys)
            {
                if (vo.id == it)
                {
                    if (Singleton<ExperienceMode>.Instance.OnlyClicks[it] == true)
                    {
                        Singleton<ExperienceMode>.Instance.OnlyClicks[vo.id] = false;
                        break;
                    }
                }
            }

            Singleton<ExperienceView>.Instance.ItemOnClick(this);
        };

        over = NGUITools.FindInChild<UISprite>(titem, "over");
        NGUITools.SetActive(over, false);

        // The "item/0" child gets an ItemContainer, added only if missing, with activity tips
        // registered but hidden. Its collider is enabled so the icon can be tapped.
        GameObject iii = NGUITools.FindChild(titem, "item/0");
        ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(iii).initContainer();
        Singleton<TipsManager>.Instance.regiestActivityTips(vo, ic);
        ic.setTipsActive(false);
        InitIcon(ic, vo);
        ic.GetComponent<BoxCollider>().enabled = true;
        iii.SetActive(true);

        gou = NGUITools.FindChild(titem, "gou");
        timeLab = NGUITools.FindInChild<UILabel>(titem, "time");
        if (gou != null)
        {
            gou.SetActive(false);
        }
        UpdateLiveness();

        int openLevel = OpenLevelLimitManager.GetOpenLevel(id);
        isNoLvl = (MeVo.instance.Level < openLevel);

        // The label is shown here, then emptied for a locked activity, hidden for type 1, or given
        // vo.info for the other types.
        NGUITools.SetActive(timeLab, true);
        //未开启 时间提示为空
        if (isNoLvl)
        {
            timeLab.text = string.Empty;
        }
        else
        {
            if (vo.type == 1)
            {
                NGUITools.SetActive(timeLab, false);
            }
            else
            {
                timeLab.text = vo.info;
            }
        }
        btnUc.gameObject.SetActive(true);

        titem.gameObject.SetActive(true);
    }

    void InitIcon(ItemContainer ic, SysDailyActivityVo vo)
    {
        // Sets the icon from vo.icon. Both frames come from the "common" atlas and are chosen by
        // vo.color; the effect background uses the same frame name with "1" appended. The sp field
        // ends up pointing at the effect background.
        NGUITools.FindInChild<UISprite>(ic.gameObject, ItemContainer.IC_ICON).SetItemIcon(vo.icon);
        sp = NGUITools.FindInChild<UISprite>(ic.gameObject, ItemContainer.IC_COLOR_BORDER);
        sp.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("common");
        sp.spriteName = UIUtils.getItemFrameNameByColor(vo.color);
        sp = NGUITools.FindInChild<UISprite>(ic.gameObject, ItemContainer.IC_EFFECT_BACKGROUND);
        sp.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("common");
        sp.spriteName = UIUtils.getItemFrameNameByColor(vo.color) + "1";
    }

    public void UpdateLiveness()
    {
        // Both stay 0 when ExperienceMode has no entry for this id, so an activity with no
        // progress shows 0/max.
        int count = 0;
        int value = 0;

        if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
        {
            PCustomDataType.PLiveness s = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id];
            count = s.count;
            value = s.value;
        }
        // Badges are refreshed on every call, so each refresh of the progress texts also updates
        // the ongoing or complete state.
        ShowTips();
        // Activity 319 hides v0 and shows a leveling-place countdown instead of a times-used
        // counter.
        if (vo.id == 319)
        {
            NGUITools.FindInChild<UILabel>(item, "title").text = vo.name;
            NGUITools.SetActive(NGUITools.FindInChild<UILabel>(item, "v0"), false);
            var v1Label = NGUITools.FindInChild<UILabel>(item, "v1");
            // With max above 0 the progress shows in NGUI colour markup; for example value 3 and
            // max 10 give "[9d7354]3/10[-]". Otherwise it shows a fixed word.
            v1Label.text = LanguageManager.GetWord("ExperienceItem_400") + ((vo.max > 0) ? string.Format("[9d7354]{0}[-]", value + "/" + vo.max) : LanguageManager.GetWord("ExperienceItem_500"));
            var time = Com.Game.Module.LevelingPlace.LevelingPlaceMode.Instance.Levelmsg != null ? com.game.utils.TimeUtil.GetTimeHhmmss(Com.Game.Module.LevelingPlace.LevelingPlaceMode.Instance.Levelmsg.time) : "00:00:00";
            countdowntime.text = string.Format(LanguageManager.GetWord("LevelingPlace_100"), string.Empty, time);
            NGUITools.SetActive(countdowntime, true);
        }
        else
        {
            NGUITools.FindInChild<UILabel>(item, "title").text = vo.name;
            var v1Label = NGUITools.FindInChild<UILabel>(item, "v1");
            v1Label.text = LanguageManager.GetWord("ExperienceItem_400") + ((vo.max > 0) ? string.Format("[9d7354]{0}[-]", value + "/" + vo.max) : LanguageManager.GetWord("ExperienceItem_500"));
            // Exp and gold daily dungeons count from the server's remaining attempts through
            // SetRemain; every other activity shows count/limit, for example count 2 and limit 5
            // give "2/5".
            if (Singleton<DailyDungeonMode>.Instance.IsExpDungeon(vo.id))
            {
                SetRemain(Singleton<DailyDungeonMode>.Instance.remainExp);
            }
            else if (Singleton<DailyDungeonMode>.Instance.IsGoldDungeon(vo.id))
            {
                SetRemain(Singleton<DailyDungeonMode>.Instance.remainGold);
            }
            else
            {
                var v0Label = NGUITools.FindInChild<UILabel>(item, "v0");
                v0Label.text = vo.times + ": " + ((vo.limit > 0) ? string.Format("[9d7354]{0}[-]", count + "/" + vo.limit) : LanguageManager.GetWord("ExperienceItem_300"));
            }
        }
    }

    private void ShowTips()
    {
        // Limited activities show "ongoing" only while their id is in MainTopRightView's open
        // activity list and never show "complete". The others show only "complete", when
        // ExperienceMode.CheckIsEnd says so.
        if (vo.is_limit == 1)
        {
            var actLimitList = Singleton<com.game.module.main.MainTopRightView>.Instance.openActivityIdList;
            bool isOpen = actLimitList.Contains(vo.id);      // 是否显示 center 的活动On

            m_ongoing.SetActive(isOpen);
            m_complete.SetActive(false);
        }
        else
        {
            m_complete.SetActive(Singleton<ExperienceMode>.Instance.CheckIsEnd(vo));
            m_ongoing.SetActive(false);
        }
    }


    public void Update()
    {
        if(isNoLvl)
        {
            return;
        }
        // Only daily dungeons keep the "over" mark, which SetRemain sets or clears; the mark is
        // hidden for every other row here.
        if (!Singleton<DailyDungeonMode>.Instance.IsDailyDungeon(vo.id))
        {
            NGUITools.SetActive(over, false);
        }
        // With gou hidden and type 2, the button gets text 600 and the time label is shown.
        // Activity 74 takes its text from ExperienceMode, 189 runs the countdown, and other ids
        // keep whatever the label already holds. All other cases get text 700 and a hidden label.
        if (!gou.activeSelf && vo.type == 2)
        {
            btnUc.label.text = LanguageManager.GetWord("ExperienceItem_600");
            NGUITools.SetActive(timeLab, true);

            if (vo.id == 74)
            {
                timeLab.text = Singleton<ExperienceMode>.Instance.NextOpenTime_Random_BOSS;
            }
            else if (vo.id == 189)
            {
                showTime();
            }
        }
        else
        {
            btnUc.label.text = LanguageManager.GetWord("ExperienceItem_700");
            NGUITools.SetActive(timeLab, false);
        }
    }

    internal void SetRemain(uint remain)
    {
        var  v0Label = NGUITools.FindInChild<UILabel>(item, "v0");
        // Shows attempts used as limit minus remain; for example limit 3 and remain 1 give "2/3".
        // With a limit set and nothing remaining, "over" is shown and the button gets text 600.
        v0Label.text = vo.times + ": " + ((vo.limit > 0) ? string.Format("[FED600]{0}[-]", (vo.limit - remain) + "/" + vo.limit) : LanguageManager.GetWord("ExperienceItem_300"));
        if (vo.limit > 0 && remain == 0)
        {
            NGUITools.SetActive(over, true);
            btnUc.label.text = LanguageManager.GetWord("ExperienceItem_600");
        }
        else
        {
            NGUITools.SetActive(over, false);
        }
    }

    void showTime()
    {
        // The decrement comes first, so a time_end of 1 already shows 00:00:00. For 61 it drops to
        // 60 and shows "01" minutes and "00" seconds. Minutes are not wrapped into hours: 3700
        // becomes 3699, which is 61 minutes 39 seconds, and D2 only pads, so 5 becomes "05".
        time_end--;
        if (time_end <= 0)
        {
            timeLab.text = "00:00:00";
            return;
        }

        int fen = time_end / 60;
        int miao = time_end % 60;

        string s = (curState == 0) ? str2 : startStr;

        timeLab.text = s + string.Format("{0:D2}", fen) + LanguageManager.GetWord("ExperienceItem_1200")+ string.Format("{0:D2}", miao) + LanguageManager.GetWord("ExperienceItem_1300");
    }
}
