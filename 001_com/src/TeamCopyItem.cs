/*
 * Shows one team dungeon as a list entry. It finds its child widgets once, then fills them from a
 * server dungeon record and the static map and dungeon config. Level and previous-map checks
 * decide whether the entry is open. Clicking an open entry hands it to the team copy view, and
 * clicking a closed one shows the stored failure text. The first-kill button asks the mode for
 * that dungeon's first-kill info. Set must run before any click, since TeamCopyVo and tip are
 * filled there.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.Public.Message;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.Manager;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.game.utils;
using com.game.manager;
using com.game.data;
using com.u3d.bases.consts;
using PCustomDataType;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class TeamCopyItem : MonoBehaviour
{
    /// <summary>
    /// Starts at 100 but is replaced in Set by the map's fight_capacity, which is also shown on the
    /// fight label.
    /// </summary>
    public int NeedFight = 100;
    private Camera uiCamera;
    private SysTeamDungeonVo hdr;
    private Button btnFirstKill;
    private UILabel labMapName;
    private UILabel labCondition;
    private UILabel labFight;
    private UILabel labTime;
    private List<ItemContainer> rewards;
    private List<MonsterContainer> monsters;
    private UISprite sprSelect;
    private Button btnCopy;
    public SysTeamDungeonVo TeamCopyVo
    {
        get { return hdr; }
        set
        {
            hdr = value;
        }
    }
    /// <summary>
    /// Backing field for IsOpen. Set clears it and raises it only when both unlock checks pass.
    /// </summary>
    private bool hds;
    public bool IsOpen
    {
        get { return hds; }
        set
        {
            hds = value;
        }
    }
    private bool isInit = false;
    /// <summary>
    /// Holds the message from the unlock check that failed. It is shown on the condition label and
    /// again as an error when a closed entry is clicked.
    /// </summary>
    private string tip = string.Empty;
    public void Init()
    {
        // The lookups and listener wiring run only once, so repeated Set calls reuse the same
        // widgets, while IsOpen is still cleared on every call.
        if (!isInit)
        {
            uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;
            btnFirstKill = NGUITools.FindInChild<Button>(this.gameObject, "firstkill");
            btnFirstKill.onClick = FirstKillOnClick;
            btnCopy = this.gameObject.GetComponent<Button>();
            btnCopy.onClick = CopyItemOnClick;
            labMapName = NGUITools.FindInChild<UILabel>(this.gameObject, "mapname");
            labCondition = NGUITools.FindInChild<UILabel>(this.gameObject, "condition");
            labFight = NGUITools.FindInChild<UILabel>(this.gameObject, "fight");
            labTime = NGUITools.FindInChild<UILabel>(this.gameObject, "time");
            sprSelect = NGUITools.FindInChild<UISprite>(this.gameObject, "selected");
            NGUITools.SetActive(sprSelect, false);
            rewards = new List<ItemContainer>();
            monsters = new List<MonsterContainer>();
            // Expects children named monster1 to monster3 and item1 to item3, so at most three
            // rewards and three monsters are ever shown.
            for (int i = 1; i <= 3; i++)
            {
                MonsterContainer monsterContainer = NGUITools.AddMissingComponent<MonsterContainer>(NGUITools.FindChild(this.gameObject, "monster" + i));
                monsterContainer.Init(true);
                monsterContainer.gameObject.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
                monsterContainer.gameObject.GetComponent<BoxCollider>().size = new Vector3(70, 70, 0);
                monsters.Add(monsterContainer);
                GameObject gameObjectItem = NGUITools.FindChild(this.gameObject, "item" + i);
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(gameObjectItem);
                itemContainer.initContainer();
                itemContainer.gameObject.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                itemContainer.gameObject.GetComponent<BoxCollider>().size = new Vector3(70, 70, 0);
                rewards.Add(itemContainer);

                // Monster slots get their collider resized and then disabled, so only the reward
                // slots keep an active collider.
                monsterContainer.GetComponent<BoxCollider>().enabled = false;
            }
        }
        isInit = true;
        IsOpen = false;
    }
    public void Set(PTeamDungeon info)
    {
        Init();
        this.gameObject.SetActive(true);
        SysMapVo mapData = BaseDataMgr.instance.GetDataById<SysMapVo>((int)info.id);
        TeamCopyVo = BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>((int)info.id);
        NeedFight = mapData.fight_capacity;
        tip = string.Empty;
        IsOpen = false;
        // The && short-circuits. If the level check fails, preMapFinished is not called and tip
        // keeps the level message; otherwise tip ends up with the previous-map result.
        if (Singleton<TeamCopyMode>.Instance.lvEnough(info.id, out tip) &&
            Singleton<TeamCopyMode>.Instance.preMapFinished(info.id, out tip))
        {
            IsOpen = true;
        }
        labMapName.text = mapData.name;
        // reward_show is parsed into rows, one per job, and the row is picked by job - 1, so job 2
        // reads the second row. A job outside the rows throws.
        int[] reward = StringUtils.GetArrayStringToInt2(TeamCopyVo.reward_show)[MeVo.instance.job - 1];
        // Slots past the end of the job's reward list show the empty icon. For example, two
        // rewards leave the third slot empty.
        for (int i = 0; i < rewards.Count; i++)
        {
            if (reward.Length > i)
            {
                Singleton<ItemManager>.Instance.InitItem(rewards[i], (uint)reward[i]);
                rewards[i].setGoods((uint)reward[i], 0, true);
            }
            else
            {
                Singleton<ItemManager>.Instance.InitItem(rewards[i], Singleton<ItemManager>.Instance.EMPTY_ICON);
            }
        }
        int[] mon = StringUtils.GetArrayStringToInt(TeamCopyVo.mon);
        // Monster slots beyond the configured list are hidden rather than cleared.
        for (int i = 0; i < monsters.Count; i++)
        {
            if (mon.Length > i)
            {
                monsters[i].SetActive(true);
                monsters[i].setMonster((uint)mon[i], ViewLayer.TopUILabyer, true, true);
            }
            else
            {
                monsters[i].SetActive(false);
            }
        }
        labFight.text = LanguageManager.GetWord("TeamCopyItem_100") + NeedFight;
        if (IsOpen)
        {
            ShowSpriteGray(false);
            NGUITools.SetActive(labCondition, false);
            NGUITools.SetActive(labFight, true);
            NGUITools.SetActive(labTime, true);
            // Shows the remaining tries. For example, totalTimes 3 and useTimes 1 give "2/3" after
            // the label word.
            labTime.text = LanguageManager.GetWord("TeamCopyItem_200") + (info.totalTimes - info.useTimes) + "/" + info.totalTimes;
        }
        else
        {
            ShowSpriteGray(true);
            NGUITools.SetActive(labCondition, true);
            labCondition.text = tip;
            NGUITools.SetActive(labFight, true);
            NGUITools.SetActive(labTime, false);
        }
    }
    /// <summary>
    /// Greys or restores the icons of every reward and monster slot. A slot without an "icon" child
    /// is skipped.
    /// </summary>
    private void ShowSpriteGray(bool value)
    {
        for (int i = 0; i < rewards.Count; i++)
        {
            UISprite sp = NGUITools.FindInChild<UISprite>(rewards[i].gameObject, "icon");
            if (sp != null)
                NGUITools.SetSpriteGray(sp, value);
        }
        for (int i = 0; i < monsters.Count; i++)
        {
            UISprite sp = NGUITools.FindInChild<UISprite>(monsters[i].gameObject, "icon");
            if (sp != null)
                NGUITools.SetSpriteGray(sp, value);
        }
    }
    public void Selected(bool value)
    {
        NGUITools.SetActive(sprSelect, value);
    }
    private void FirstKillOnClick(GameObject go)
    {
        Singleton<TeamCopyMode>.Instance.FirstKillerInfo((uint)TeamCopyVo.id);
    }
    private void CopyItemOnClick(GameObject go)
    {
        // Relies on IsOpen and tip from the last Set call.
        if (IsOpen)
            Singleton<TeamCopyView>.Instance.ClickSelectItem(this);
        else
            MessageManager.ShowError(tip);
    }
    
    void Update()
    {
    }
}
