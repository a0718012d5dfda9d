/*
 * Shows the in-battle panel for this mode on the current map. On open, it fills in the floor name
 * and reward icons from the SysHolyWarVo entry whose map matches the current map. It listens to
 * TwelveHolyWarMode for code 6 scene messages, which set the score and pass labels, force an
 * immediate refresh in Update, and start a five-second countdown when the score reaches 100.
 * Update counts the held message's time down once per second and drives the revive countdown
 * started by Revive. HandleBeforeCloseView resets this state, and TryOpen lets the battle view
 * hand control to this panel.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.module.test;
using com.game.module.battle;
using com.game.module.TwelveHolyWar;
using Proto;
using XLua;
using Com.Game.Module.Role;
using com.game.module.SystemData;

/// <summary>
/// 十二圣战 战场
/// </summary>
[Hotfix]
public class TwelveHolyWarBattleView : BaseView<TwelveHolyWarBattleView>, BattleViewNode
{
    Button btnLeft;
    GameObject container;
    /// <summary>
    /// FunctionMenuSwitch flips this through ref on every btnLeft click; it starts as true, so the
    /// container begins in the open state.
    /// </summary>
    bool isOpen = true;
    UILabel lab_time;
    UILabel lab_layer;
    UILabel lab_wish;
    UILabel lab_num;
    UILabel lab_daojishi;
    GameObject grid;
    /// <summary>
    /// Both countdown timers share this one handle, so cancelling it on open, on close or on a new
    /// full score stops whichever countdown is still running.
    /// </summary>
    vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();
    List<SysHolyWarVo> HolyWarVoList;

    UILabel lab_reviveTime;

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.NoneLayer;
        }
    }

    protected override void Init()
    {
        // The table is loaded once here, and its last entry is treated as the final map when the
        // countdown text is chosen in DataUpdatedWithParam.
        HolyWarVoList = BaseDataMgr.instance.GetDataListByType<SysHolyWarVo>();

        lab_daojishi = this.FindInChild<UILabel>("daojishi");
        container = FindChild("container");
        btnLeft = this.FindInChild<Button>("btnLeft");
        btnLeft.onClick = (GameObject o) =>
        {
            FunctionMenuSwitch(container, ref isOpen, btnLeft);
        };

        lab_time = this.FindInChild<UILabel>("container/time");
        lab_layer = this.FindInChild<UILabel>("container/layer");
        lab_wish = this.FindInChild<UILabel>("container/wish");
        lab_num = this.FindInChild<UILabel>("container/num");

        grid = FindChild("container/cardsnum/Grid");

        // The revive label belongs to MainView rather than to this panel, so closing this view
        // does not hide it unless HandleBeforeCloseView does so explicitly.
        lab_reviveTime = Singleton<com.game.module.main.MainView>.Instance.FindInChild<UILabel>("revive");
    }

    protected override void HandleAfterOpenView()
    {
        autoStepHandler.Cancel();
        lab_daojishi.text = string.Empty;
        lab_daojishi.gameObject.SetActive(false);
        // Find returns null when no table entry has the current map, and then the floor name and
        // reward icons keep whatever they showed before.
        SysHolyWarVo holyWarVo = HolyWarVoList.Find(o => o.map == MapParser.Instance.MapId);
        if (holyWarVo != null)
        {
            SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>(holyWarVo.map);
            lab_layer.text = map.name;

            // Each grid child i shows reward i if it exists and is hidden otherwise; for example,
            // with 2 rewards and 4 children, children 0 and 1 are filled and children 2 and 3 are
            // hidden. Each reward entry is read as a pair, with the goods id at index 0 and the
            // count at index 1.
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                Transform trans = grid.transform.GetChild(i);
                if (holyWarVo.reward.Length > i)
                {
                    ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(trans.gameObject).initContainer();
                    itemContainer.setGoods(holyWarVo.reward[i][0], 0, true);
                    itemContainer.setItemCount(holyWarVo.reward[i][1], true);
                    itemContainer.updateGoodsSprite(true);
                    trans.gameObject.SetActive(true);
                }
                else
                {
                    trans.gameObject.SetActive(false);
                }
            }
        }
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<TwelveHolyWarMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<TwelveHolyWarMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
    }

    void DataUpdatedWithParam(object sender, int code, object param)
    {
        if (code == Singleton<TwelveHolyWarMode>.Instance.UPDATE_CODE_6)
        {
            // The message is kept so Update can keep counting its time down between server
            // messages, and resetting timeDis to 0 makes the next Update refresh the time label at
            // once.
            msg = (HolyWarSceneInfoMsg_129_6)param;
            lab_wish.text = msg.score.ToString();
            lab_num.text = msg.passNum.ToString();
            timeDis = 0;
            if (msg.score == 100)
            {
                autoStepHandler.Cancel();

                // Any map other than the last table entry uses text key _100, and the last map
                // uses _200; both branches otherwise run the same countdown.
                if (HolyWarVoList[HolyWarVoList.Count - 1].map != MapParser.Instance.MapId)
                {
                    // Trace: the label first shows 5, then the timer fires 5 times at one-second
                    // intervals, showing 4, 3, 2, 1 and 0. After the fifth call, iterator drops to
                    // -1, so the label is cleared and hidden in that same call.
                    int iterator = 4;
                    lab_daojishi.text = string.Format(LanguageManager.GetWord("TwelveHolyWarBattleView_100"), iterator + 1);
                    lab_daojishi.gameObject.SetActive(true);
                    vp_Timer.In(1, () =>
                    {
                        lab_daojishi.text = string.Format(LanguageManager.GetWord("TwelveHolyWarBattleView_100"), iterator);
                        iterator--;
                        if (iterator < 0)
                        {
                            lab_daojishi.text = string.Empty;
                            lab_daojishi.gameObject.SetActive(false);
                        }
                    }, iterator + 1, autoStepHandler);
                }
                else
                {
                    int iterator = 4;
                    lab_daojishi.text = string.Format(LanguageManager.GetWord("TwelveHolyWarBattleView_200"), iterator + 1);
                    lab_daojishi.gameObject.SetActive(true);
                    vp_Timer.In(1, () =>
                    {
                        lab_daojishi.text = string.Format(LanguageManager.GetWord("TwelveHolyWarBattleView_200"), iterator);
                        iterator--;
                        if (iterator < 0)
                        {
                            lab_daojishi.text = string.Empty;
                            lab_daojishi.gameObject.SetActive(false);
                        }
                    }, iterator + 1, autoStepHandler);
                }
            }
        }
    }

    /// <summary>
    /// This holds the seconds left before ReLife is sent, and 0 means no revive is pending; it only
    /// advances while Update holds a scene message.
    /// </summary>
    int reviveTime = 0;
    public void Revive()
    {
        reviveTime = 6;
    }

    float timeDis;
    HolyWarSceneInfoMsg_129_6 msg;
    public override void Update()
    {
        // timeDis holds the time the next tick is due, so the body runs at most once per second of
        // Time.time, and only after a code 6 message has arrived.
        if (Time.time > timeDis && msg != null)
        {
            timeDis = Time.time + 1;
            lab_time.text = TimeUtil.GetTimeMmss(msg.time);
            if (msg.time > 0)
            {
                msg.time--;
            }

            // Trace: Revive sets the value to 6, and the next five ticks show 5, 4, 3, 2 and 1.
            // The sixth tick reaches 0, hides the label and asks RoleMode to revive the player.
            if (reviveTime > 0)
            {
                NGUITools.SetActive(lab_reviveTime, true);
                reviveTime--;
                lab_reviveTime.text = reviveTime + LanguageManager.GetWord("BossTipsView_700");
                if (reviveTime == 0)
                {
                    NGUITools.SetActive(lab_reviveTime, false);
                    Singleton<RoleMode>.Instance.ReLife((int)ReliveType.Zero);
                }
            }
        }
    }

    protected override void HandleBeforeCloseView()
    {
        // Clearing msg stops Update from ticking until the next code 6 message, and setting
        // reviveTime to 0 drops any pending revive, so ReLife is not sent after the view closes.
        timeDis = 0;
        lab_time.text = string.Empty;
        msg = null;
        autoStepHandler.Cancel();
        lab_daojishi.text = string.Empty;
        lab_daojishi.gameObject.SetActive(false);
        reviveTime = 0;
        NGUITools.SetActive(lab_reviveTime, false);
    }

    public bool TryOpen(BattleView battle)
    {
        // It returns true only on maps of this mode, after closing the battle view's top view and
        // opening this panel; on any other map it returns false without changing anything.
        if (MapParser.Instance.IsTwelveHolyWar)
        {
            battle.CloseTopView();
            OpenView();
            return true;
        }
        return false;
    }
}
