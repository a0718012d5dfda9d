/*
 * Routes clicks on scene objects to game actions and watches the local player's position for
 * transfer points and area events. A clicked display is stored with SaveClicker, and Call later
 * passes it to hitCallback, which picks a response from the display's Type: a player or monster
 * info panel, digging requests, an NPC dialog, a guide, or a map transfer. Call holds the click
 * back for a short timer when a view was open at the last attempt, using VpTime as a small state
 * machine. Update checks the player against transfer points and latches hitMapPoint so that each
 * point fires once until the player leaves it. Update also starts or ends the goddess-light prayer
 * as the player enters or leaves its area.
 */
namespace com.u3d.bases.display.controler
{
    using Assets.Scripts.com.game.consts;
    using Assets.Scripts.com.game.module.GodnessLight;
    using Assets.Scripts.com.game.module.WaBao;
    using Assets.Scripts.com.game.utils.Tile;
    using com.game;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.main;
    using com.game.module.map;
    using com.game.module.NpcDialog;
    using com.game.module.StarMaze;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.utils;
    using com.game.vo;
    using Com.Game.Module.Copy;
    using Com.Game.Module.Guild;
    using Com.Game.Module.Role;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class ClickEventHandler
    {
        /// <summary>
        /// Last clicked display saved by SaveClicker; Call reads it, and GetClicker and IsHit
        /// inspect it until it is cleared.
        /// </summary>
        private static BaseDisplay _display = null;
        /// <summary>
        /// Deferral state for Call: 0 dispatches at once, 0.1 arms a delayed dispatch, and -1 means
        /// a delayed dispatch is pending, so further calls do nothing.
        /// </summary>
        private static float VpTime;
        private static SysTransPosVo currHitTransferPosVO;
        /// <summary>
        /// Latch set once a transfer point has fired; it is reset only when the player stands on no
        /// point or on a point that is not handled.
        /// </summary>
        private static bool hitMapPoint = false;
        private static MapPointHitCallback mapPointHitCallBack;

        public static void Call()
        {
            if (!ViewManager.hasOpen)
            {
                BaseDisplay display = _display;
                // The float comparison is exact because 0.1f is only ever assigned from this same
                // literal. The branch runs after a view had been open, so the click is held back.
                if (VpTime == 0.1f)
                {
                    // The delayed callback captures the display as it was when the timer started,
                    // and it clears _display only if no newer clicker has been saved since. It
                    // then dispatches only if no view has opened during the wait.
                    vp_Timer.In(VpTime, delegate {
                        VpTime = 0f;
                        if (_display == display)
                        {
                            _display = null;
                        }
                        if (!ViewManager.hasOpen)
                        {
                            hitCallback(display);
                        }
                    }, null);
                    // Setting -1 makes later Call invocations fall through both branches until the
                    // timer fires and sets 0 again.
                    VpTime = -1f;
                }
                else if (VpTime == 0f)
                {
                    _display = null;
                    hitCallback(display);
                }
            }
            else if (Singleton<NpcDialogView>.Instance.IsOpened)
            {
                // With the NPC dialog open, the pending click is dropped instead of deferred.
                _display = null;
            }
            else
            {
                // Any other open view arms the delay, so the next Call after the views close waits
                // 0.1 seconds before dispatching.
                VpTime = 0.1f;
            }
        }

        /// <summary>
        /// Dispatches the given display at once, bypassing the deferral and any open-view check,
        /// and drops any saved clicker.
        /// </summary>
        public static void Call(BaseDisplay bd)
        {
            _display = null;
            hitCallback(bd);
        }

        public static BaseDisplay GetClicker()
        {
            return _display;
        }

        /// <summary>
        /// Overwrites any earlier callback, changes scene through the transfer point and then runs
        /// the callback. The return value is always true, which Update stores in the hitMapPoint
        /// latch.
        /// </summary>
        public static bool HitCopyMapPoint(MapTransferVo transferVo, MapPointHitCallback callBack = null)
        {
            mapPointHitCallBack = callBack;
            openCopyPoint(transferVo);
            return true;
        }

        public static bool HitMapPoint
        {
            get
            {
                return hitMapPoint;
            }
            set
            {
                hitMapPoint = value;
            }
        }

        public static bool HitStarMazePoint(int subType)
        {
            Singleton<StarMazeControl>.Instance.ReqStarMazeEnterPortal(subType);
            return true;
        }

        /// <summary>
        /// The branch is chosen by display.Type, and each branch casts GetVo to the value type it
        /// expects. Types that match no case do nothing.
        /// </summary>
        public static void hitCallback(BaseDisplay display)
        {
            switch (display.Type)
            {
                case 100:
                {
                    PlayerVo player = display.GetVo() as PlayerVo;
                    // The head panel for another player is skipped during a siege. The detail
                    // alert opens only for someone other than the local player, and only on maps
                    // whose MapVo.type is 1.
                    if (!MapParser.Instance.IsSiege)
                    {
                        Singleton<MainTopLeftView>.Instance.GetPlayerInfo(player);
                        Singleton<MainTopLeftView>.Instance.btn_othershead.SetActive(true);
                    }
                    if ((player.Id != MeVo.instance.Id) && (MapParser.Instance.MapVo.type == 1))
                    {
                        Singleton<SeeOtherInfoAlert>.Instance.OpenView(player);
                    }
                    if (player.Id == MeVo.instance.Id)
                    {
                        Debug.LogWarning("click me");
                    }
                    break;
                }
                case 0x190:
                {
                    MonsterVo vo2 = display.GetVo() as MonsterVo;
                    // The id is captured by the confirm callback below, so the request sends the
                    // box id of the clicked monster.
                    uint id = Convert.ToUInt32(display.GetVo().Id);
                    // The head panel is shown unless the player is on that specific map id, the
                    // map is a siege, or the monster quality is 1 or 2.
                    if (!(((MeVo.instance.mapId == 0x9c41) || MapParser.Instance.IsSiege) || ((vo2.MonsterVO.quality == 1) || (vo2.MonsterVO.quality == 2))))
                    {
                        Singleton<MainTopLeftView>.Instance.GetMonsterInfo(vo2);
                        Singleton<MainTopLeftView>.Instance.btn_othershead.SetActive(true);
                    }
                    switch (vo2.monsterId)
                    {
                        case 980001:
                            Singleton<DiggerModle>.Instance.Request67_3(id);
                            break;

                        case 980002:
                            // Opening the player's own box needs no confirmation. For any other
                            // box, a price confirm dialog is shown first.
                            if (id == Singleton<DiggerModle>.Instance.myBoxId)
                            {
                                Singleton<DiggerModle>.Instance.Request67_6(id);
                            }
                            else
                            {
                                SysMonsterVo monsterData = BaseDataMgr.instance.GetDataById<SysMonsterVo>(980002u);
                                SysPriceVo priceData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4900u);
                                // goods_normal is parsed into ints. Element 0 is used as the goods
                                // id for name and colour, and element 1 as the amount shown in the
                                // text.
                                int[] goods = StringUtils.GetArrayStringToInt(monsterData.goods_normal);
                                string str;
                                string str2;
                                GoodsConst.GetNameColor((uint) goods[0], out str, out str2);
                                // The remaining count is clamped at zero; for example, a limit of
                                // 3 with 5 boxes used gives -2, and 0 is shown.
                                int leftTimes = Singleton<DiggerModle>.Instance.doubleLimitTimes - Singleton<DiggerModle>.Instance.boxTimes;
                                if (leftTimes < 0)
                                {
                                    leftTimes = 0;
                                }
                                ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("ClickEventHandler_100"), new object[] { priceData.gold[0], goods[1], str, Singleton<DiggerModle>.Instance.doubleLimitTimes, leftTimes }), "DIGGER_BOX", () => Singleton<DiggerModle>.Instance.Request67_6(id));
                            }
                            break;
                    }
                    break;
                }
                case 900:
                    UIGuideConst.openByUIGuideID(215, null);
                    break;

                case 200:
                {
                    ulong id = display.GetVo().Id;
                    ActionControler controler = display.Controller as ActionControler;
                    // The NPC turns to face the local player only when both its controller and the
                    // player's base object exist.
                    if ((controler != null) && ((AppMap.Instance.me != null) && (AppMap.Instance.me.GoBase != null)))
                    {
                        controler.SmoothAngleChange(AppMap.Instance.me.GoBase.transform.position);
                    }
                    // The NPC with this id only turns; it opens no dialog.
                    if (id != 0x4e20L)
                    {
                        Singleton<NpcDialogModel>.Instance.CurrentNpcId = (uint) display.GetVo().Id;
                        Singleton<NpcDialogView>.Instance.OpenView();
                    }
                    break;
                }
                case 0xc9:
                {
                    // For this type the dialog uses NpcId from the NpcVo as the template id, while
                    // the display's vo Id is kept as the server-side id for the robber map query.
                    uint npcId = display.GetMeVoByType<NpcVo>().NpcId;
                    ActionControler controler = display.Controller as ActionControler;
                    if ((controler != null) && ((AppMap.Instance.me != null) && (AppMap.Instance.me.GoBase != null)))
                    {
                        controler.SmoothAngleChange(AppMap.Instance.me.GoBase.transform.position);
                    }
                    // NPCs listed by DiggerModle open the mystical view instead, and the break
                    // skips the dialog.
                    if (DiggerModle.list_NpcId.Contains((int) npcId))
                    {
                        Singleton<MysticalFBView>.Instance.OpenView(display);
                        break;
                    }
                    Singleton<NpcDialogModel>.Instance.CurrentNpcId = npcId;
                    Singleton<NpcDialogView>.Instance.ServerNpcId = (uint) display.GetVo().Id;
                    Singleton<GuildMode>.Instance.GetRobberMapInfo(Singleton<NpcDialogView>.Instance.ServerNpcId);
                    Singleton<NpcDialogView>.Instance.OpenView();
                    break;
                }
                case 500:
                {
                    // The transfer is looked up by the display's id and then its config by the
                    // transfer id. Either lookup may return null, and then only the head panel is
                    // hidden.
                    MapTransferVo transferVoById = MapParser.Instance.mapDataVo.getTransferVoById((int) display.GetVo().Id);
                    SysTransPosVo dataById = (transferVoById != null) ? BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint) transferVoById.id) : null;
                    Singleton<MainTopLeftView>.Instance.btn_othershead.SetActive(false);
                    com.game.module.fight.arpg.DamageCheck.Instance.ShowOtherHead = false;
                    if ((transferVoById != null) && (dataById != null) && (dataById.type == 2))
                    {
                        HitCopyMapPoint(transferVoById, null);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Returns true when the saved clicker is within reach of the player. The mount object is
        /// used when the player is mounted, otherwise the clothing object.
        /// </summary>
        public static bool IsHit()
        {
            if (_display == null)
            {
                return false;
            }
            GameObject goCloth = (AppMap.Instance.me.GoMount == null) ? AppMap.Instance.me.GoCloth : AppMap.Instance.me.GoMount;
            GameObject obj3 = _display.GoCloth;
            if ((goCloth == null) || (obj3 == null))
            {
                return false;
            }
            // Squared distance avoids a square root, so the threshold is a squared radius of
            // roughly 1.24 units.
            return ((goCloth.transform.position - obj3.transform.position).sqrMagnitude <= 1.548800048828125);
        }

        public static bool monseClickEnable()
        {
            // UnityEngine.Object converts to bool, so this is true only while the UI camera
            // reports a live hovered object.
            return UICamera.hoveredObject;
        }

        private static void openCopyPoint(MapTransferVo transferVo)
        {
            Singleton<MapControl>.Instance.changeSceneByTransPoint(transferVo);
            if (mapPointHitCallBack != null)
            {
                mapPointHitCallBack();
            }
        }

        /// <summary>
        /// Triggers pickup on every drop-style display in the scene object list that has a
        /// DropGoodsController.
        /// </summary>
        public static void PickDropthing()
        {
            IList<BaseDisplay> objectList = AppMap.Instance.ObjectList;
            // Walking backwards keeps the indices not yet visited valid if the list shrinks during
            // the loop.
            for (int i = objectList.Count - 1; i >= 0; i--)
            {
                DropGoodsController component;
                BaseDisplay display = objectList[i];
                if (((display.Type == 1) || (display.Type == 2)) || ((display.Type == 0x2ba) || (display.Type == 0x2bb)))
                {
                    if (((display.GoBase != null) && (display.Controller != null)) && ((component = display.Controller.gameObject.GetComponent<DropGoodsController>()) != null))
                    {
                        component.BePicked();
                    }
                }
            }
        }

        public static void RemoveClicker()
        {
            _display = null;
        }

        /// <summary>
        /// Null is ignored, so a saved clicker can be cleared only through RemoveClicker, Call or
        /// the deferred dispatch.
        /// </summary>
        public static void SaveClicker(BaseDisplay clicker)
        {
            if (clicker != null)
            {
                _display = clicker;
            }
        }

        public static void Update()
        {
            // Nothing is checked while a scene change is in progress, so the transfer that started
            // the change cannot fire again.
            if (!Singleton<MapMode>.Instance.IsChangingScene && (AppMap.Instance.me != null))
            {
                if (null != AppMap.Instance.me.Controller)
                {
                    SysTransPosVo dataById;
                    // A found transfer whose config is missing leaves the latch and the current
                    // point unchanged.
                    MapTransferVo vo = AppMap.Instance.CheckTransformPos(AppMap.Instance.me.Controller.transform.position);
                    if (vo != null)
                    {
                        dataById = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint) vo.id);
                        if (dataById != null)
                        {
                            currHitTransferPosVO = dataById;
                            if (dataById.type == 2)
                            {
                                if (!hitMapPoint)
                                {
                                    // The first contact enters the copy; the latch then blocks
                                    // repeats while the player stays on the point.
                                    hitMapPoint = HitCopyMapPoint(vo, null);
                                }
                            }
                            else if (dataById.type == 4)
                            {
                                // A star-maze portal fires when no maze position is set (Pos 0) or
                                // when its sub_type matches the current position.
                                if (!hitMapPoint && ((Singleton<StarMazeMode>.Instance.Pos == 0) || (dataById.sub_type == Singleton<StarMazeMode>.Instance.Pos)))
                                {
                                    hitMapPoint = HitStarMazePoint(dataById.sub_type);
                                }
                            }
                            else if (!Singleton<CopyMode>.Instance.IsRunOpenCopy || (dataById.type != 1))
                            {
                                hitMapPoint = false;
                                currHitTransferPosVO = null;
                            }
                        }
                    }
                    else
                    {
                        // Leaving every transfer point clears the latch, so the next point the
                        // player reaches can fire.
                        currHitTransferPosVO = null;
                        hitMapPoint = false;
                    }
                    // Prayer starts only after the event has begun, the level is high enough, the
                    // player is inside the area and blessing has not begun. Normal type also needs
                    // blessing time left, while Special and MainCity start without that check.
                    if (Singleton<GoddessLightMode>.Instance.IsBegin() && Singleton<GoddessLightMode>.Instance.IsEnoughLv())
                    {
                        if (Singleton<GoddessLightMode>.Instance.IsInArea())
                        {
                            if (!Singleton<GoddessLightMode>.Instance.IsBlessBegin())
                            {
                                if (Singleton<GoddessLightMode>.Instance.type == GoddessLightMode.Type.Normal)
                                {
                                    if (Singleton<GoddessLightMode>.Instance.HasLeftBlessTime())
                                    {
                                        Singleton<GoddessLightControl>.Instance.BeginPray();
                                    }
                                }
                                else if (Singleton<GoddessLightMode>.Instance.type == GoddessLightMode.Type.Special)
                                {
                                    Singleton<GoddessLightControl>.Instance.BeginPray();
                                }
                                else if (Singleton<GoddessLightMode>.Instance.type == GoddessLightMode.Type.MainCity)
                                {
                                    Singleton<GoddessLightControl>.Instance.BeginPray();
                                }
                            }
                        }
                        else if (Singleton<GoddessLightMode>.Instance.IsBlessBegin())
                        {
                            Singleton<GoddessLightControl>.Instance.EndPray();
                        }
                    }
                }
            }
        }

        public delegate void MapPointHitCallback();
    }
}
