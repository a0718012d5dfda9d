/*
 * Keeps the client-side marriage state: room bookings, the current wedding ceremony, blessings,
 * guest and applicant lists, fireworks, candy prices, wedding heat and the wedding cruise. Server
 * message handlers call its Update/On methods, which store the payload and then call DataUpdate or
 * DataUpdateWithParam with one of the UPDATE_* codes; open views read the public properties back.
 * The cruise path runs from MarryCruiseStart, which hides the local player or removes other cruise
 * members from the map, to MarryCruiseEnd, which restores the local player and disposes the cruise
 * display. MarryStart needs MarryWeddingStateMsg set by MarryWeddingState first, because
 * SetAllPlayer reads its orderType to place the couple.
 */
using Assets.Scripts.com.game.module.Love;
using Com.Game.Module.Chat;
using Com.Game.Module.Closet;
using Com.Game.Module.Role;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.Story;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.Experience;
using com.game.module.fight.vo;
using com.game.module.main;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.u3d.bases.display.character;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

namespace com.game.module.marry
{

    /// <summary>
    /// Single shared instance reached through BaseMode or Singleton; all fields below live as long
    /// as the client session unless a handler replaces them.
    /// </summary>
    public class MarryMode : BaseMode<MarryMode>
    {
        #region update param
        /// <summary>
        /// Codes passed to DataUpdate so listeners can tell which part of the state changed; the
        /// values are not contiguous, so compare against the names rather than ranges.
        /// </summary>
        public const int UPDATE_ORDERROOM = 1;
        public const int UPDATE_MARRY_STATE = 2;
        public const int UPDATE_PRAYINFO = 3;
        public const int UPDATE_WEDDINGS = 4;
        public const int UPDATE_INVITEDATA = 5;
        public const int UPDATE_INVITENUM = 6;
        public const int UPDATE_FIREWORKSINFO = 7;
        public const int UPDATE_CANDYPRICEINFO = 8;
        public const int UPDATE_SPRINKLETIME = 9;
        public const int UPDATE_LOVE_ONLINE = 21;
        public const int UPDATE_LOVE_INFO = 22;//恋人信息修改
        public const int UPDATE_FIREWORKS = 32;
        public const int UPDATE_MARRY_GOLD = 39; //婚宴祝福金增加
        public const int UPDATE_MARRY_CRUISE_STATE = 40; 
        public const int UPDATE_MARRY_CRUISE_INFO = 48; 

        public const int UPDATE_MARRY_HOT = 50;

        /// <summary>
        /// Ceremony states compared with MarryWeddingStateMsg.state; states 1 to 3 count as an
        /// active wedding and 4 as finished.
        /// </summary>
        public const int WeddingState_Ready = 1;
        public const int WeddingState_Start = 2;
        public const int WeddingState_Starting = 3;
        public const int WeddingState_End = 4;
        #endregion

        /// <summary>
        /// 预约有房间信息
        /// </summary>
        public List<PMarryRoom> MarryRoomList { get; private set; }
        /// <summary>
        /// AID
        /// </summary>
        public ulong MarryIdA { get; private set; }
        /// <summary>
        /// BID
        /// </summary>
        public ulong MarryIdB { get; private set; }
        /// <summary>
        /// 婚宴仪式信息
        /// </summary>
        public MarryWeddingStateMsg_61_29 MarryWeddingStateMsg { get; private set; }

        /// <summary>
        /// 祝福状态
        /// </summary>
        public bool IsPray { get; private set; }

        /// <summary>
        /// 祝福列表
        /// </summary>
        public List<PMarryPray> MarryPrayList { get; private set; }

        /// <summary>
        /// 贵宾申请列表
        /// </summary>
        public List<PMarryPray> MarryApplyList { get; private set; }

        /// <summary>
        /// 贵宾列表
        /// </summary>
        public Dictionary<ulong, PMarryGuest> MarryGuests { get; private set; }
        /// <summary>
        /// 婚宴事件列表
        /// </summary>
        public MarryShowLogAndCurrentWeddingsMsg_61_11 MarryShowLogAndCurrentWeddingsMsg { get; private set; }
        /// <summary>
        /// 糖果价格
        /// </summary>
        public MarryCandyPriceInfoMsg_61_35 MarryCandyPriceInfoMsg { get; private set; }

        /// <summary>
        /// 烟花信息
        /// </summary>
        public MarryFireworksInfoMsg_61_37 MarryFireworksInfoMsg { get; private set; }

        /// <summary>
        /// 我的婚宴房间
        /// </summary>
        public ushort MyRoomId { get; private set; }

        /// <summary>
        /// 是否预约
        /// </summary>
        public bool IsOrder { get; private set; }

        /// <summary>
        /// 倒计时
        /// </summary>
        public bool IsOver { get; private set; }

        /// <summary>
        /// 是否显示请求提醒
        /// </summary>
        public bool IsShowRequestTips { get; private set; }

        /// <summary>
        /// 婚宴宾客上限
        /// </summary>
        public byte InviteLimit { get; private set; }

        /// <summary>
        /// 婚宴宾客数量
        /// </summary>
        public byte InviteNum { get; private set; }

        /// <summary>
        /// 婚宴进入数量
        /// </summary>
        public byte EnterNum { get; private set; }

        /// <summary>
        /// 私定终身宾客上限
        /// </summary>
        public byte LoveInviteNum { get; private set; }

        /// <summary>
        /// 私定终身宾客数量
        /// </summary>
        public byte LoveEnterNum { get; private set; }

        /// <summary>
        /// 是否显示婚宴提示按钮
        /// </summary>
        public bool ShowWeddingBtn
        {
            // True only for the Ready, Start and Starting states; false when no state message has
            // arrived, after OnReConnect clears it, or for End and any other value.
            get
            {
                if (MarryWeddingStateMsg == null)
                    return false;
                else
                    return MarryWeddingStateMsg.state == WeddingState_Ready ||
                        MarryWeddingStateMsg.state == WeddingState_Start ||
                            MarryWeddingStateMsg.state == WeddingState_Starting; 
            }
        }

        #region reply fields
        /// <summary>
        /// 回复请求 天仙配 私定终身 仙凡记
        /// </summary>
        private byte requestType;
        /// <summary>
        /// 请求着id
        /// </summary>
        private ulong roleId;
        /// <summary>
        /// 请求着名字
        /// </summary>
        private string name;

        /// <summary>
        /// RoleId and Name expose the last request stored by OnPushRequest; they keep their values
        /// after the reply view is opened.
        /// </summary>
        public ulong RoleId
        {
            get
            {
                return roleId;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
        }
        #endregion

        #region  婚宴巡游
        /// <summary>
        /// Members of the running cruise; null when no cruise is active, and IsMarryCruiseRole and
        /// MarryCruiseEnd rely on that.
        /// </summary>
        public List<PMapRole> m_MarryCruiseRoles;
        /// <summary>
        /// Display object built for the cruise couple; disposed before a new cruise starts and when
        /// the cruise ends.
        /// </summary>
        public MarryDisplay m_MarryCruiseMode;

        /// <summary>
        /// 婚宴巡游状态
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateCruiseState(MarryCruiseStateMsg_61_40 msg)
        {
            // State 2 ends the cruise; IsMarryCruise is cleared first, and MarryCruiseEnd still
            // sees m_MarryCruiseRoles here, so it can restore the local player before the list is
            // cleared.
            if (msg.state == 2)//巡游结束
            {
                MeVo.instance.IsMarryCruise = false;
                //清理巡游数据
                Singleton<MarryCruiseView>.Instance.CloseView();
                MarryCruiseEnd();

            }
            else//巡游左边数据
            {
                // Any other state keeps the cruise view open and passes it the state and remaining
                // time.
                Singleton<MarryCruiseView>.Instance.OpenView(msg.state, msg.remainTime);
            }
            // Listeners are notified for both branches, after the view has been opened or closed.
            DataUpdate(MarryMode.UPDATE_MARRY_CRUISE_STATE);
        }

        /// <summary>
        /// 婚宴巡游领取
        /// </summary>
        public void UpdateCruiseRecv()
        {
            Singleton<MarryCruiseView>.Instance.UpdateCruiseRecv();
        }


        /// <summary>
        /// 巡游
        /// </summary>
        /// <param name="msg"></param>
        public void MarryCruiseStart(MarryCruiseInfoMsg_61_48 msg)
        {
            // The previous cruise display is disposed so a repeated start message does not leave
            // two displays in the scene.
            if (m_MarryCruiseMode != null)
                m_MarryCruiseMode.Dispose();
            // Reset before the loop so the flag is true only if the local id appears in the new
            // role list.
            MeVo.instance.IsMarryCruise = false;
            if (msg.roles.Count > 0)
            {
                foreach (PMapRole item in msg.roles)
                {
                    // The local player stays on the map but its body, title, name label and mount
                    // are hidden, while the cruise display shows the couple instead.
                    if (item.id == MeVo.instance.Id)
                    {
                        MeVo.instance.IsMarryCruise = true;
                        MeVo.instance.Controller.Me.GoBase.SetActive(false);
                        (MeVo.instance.Controller.Me as PlayerDisplay).SetTitleVisible(false);
                        if (MeVo.instance.Controller.GoName != null)
                        {
                            MeVo.instance.Controller.GoName.SetActive(false);
                        }
                        if (MeVo.instance.Controller.Me.GoMount != null)
                        {
                            MeVo.instance.Controller.Me.GoMount.SetActive(false);
                        }
                    }
                    else
                    {
                        // Other cruise members are removed from the normal player list for the
                        // duration of the cruise.
                        PlayerMgr.instance.removePlayer(item.id, false, true);
                    }
                }

                // Stored after the loop so MarryCruiseEnd and IsMarryCruiseRole can later find who
                // took part.
                m_MarryCruiseRoles = msg.roles;

                m_MarryCruiseMode = new MarryDisplay();
                // The display is built from the first two roles in the message and its position,
                // with an empty load callback.
                m_MarryCruiseMode.CreateMarry(msg.roles[0], msg.roles[1], msg.pos, delegate (GameObject go) { });
            }
            else
            {
               // An empty role list ends the cruise; m_MarryCruiseRoles still holds the previous
               // list at this point, so the local player's visibility can be restored.
               Singleton<MarryMode>.Instance.MarryCruiseEnd();
            }
            DataUpdate(MarryMode.UPDATE_MARRY_CRUISE_INFO);
        }
        
        /// <summary>
        /// 更新糖果数量
        /// </summary>
        /// <param name="n"></param>
        public void UpdateCruiseCandyNum(byte n)
        {
            // Only stores the count; no listener is notified.
            CruseCandyNum = n;
        }
        #endregion

        /// <summary>
        /// Handler for the wedding button; it does nothing unless a wedding is in one of the three
        /// active states.
        /// </summary>
        public void OnMarryWeddingClick()
        {
            if (MarryWeddingStateMsg == null)
                return;
            if (MarryWeddingStateMsg.state != WeddingState_Ready && MarryWeddingStateMsg.state != WeddingState_Start && MarryWeddingStateMsg.state != WeddingState_Starting)
                return;
            //邀请
            if (MeVo.instance.Id == MarryIdA || MeVo.instance.Id == MarryIdB)
            {
                // Either member of the couple gets the invite view; every other player gets the
                // blessing view.
                MarryInviteView.Instance.OpenView();
            }
            else//祝福
            {
                MarryPrayView.Instance.OpenView();
            }
        }

        /// <summary>
        /// 婚宴仪式信息推送
        /// </summary>
        /// <param name="msg"></param>
        public void MarryWeddingState(MarryWeddingStateMsg_61_29 msg)
        {
            // The same message object is kept and changed in place, so later reads see the
            // adjusted countdown.
            MarryWeddingStateMsg = msg;
            // Converts the relative countdown into a deadline on the Unity realtime clock,
            // truncated to whole seconds; for example, 60 received at realtime 1000.7 becomes
            // 1060.
            MarryWeddingStateMsg.countdown += (uint)Time.realtimeSinceStartup;
            MarryIdA = msg.aId;
            MarryIdB = msg.bId;
            // Shows or hides the activity button for the active states and hides it otherwise.
            ExperienceMode.Instance.UpdateActBtn(115, msg.state == WeddingState_Ready || msg.state == WeddingState_Start || msg.state == WeddingState_Starting);

            // Outside the marriage map, a Start or Starting state prompts the couple or invited
            // guests to change scene; players already on that map get no prompt.
            if (msg.state == WeddingState_Start || msg.state == WeddingState_Starting)
            {
                if (!MapParser.Instance.IsMarryMap)
                {
                    // The couple's prompt names the partner, so aName or bName is chosen by which
                    // id belongs to the local player.
                    if (MeVo.instance.Id == msg.aId || MeVo.instance.Id == msg.bId)
                    {
                        ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("MarryMode_100"), string.Format("[009CED]{0}[-]", MeVo.instance.Id == msg.aId ? msg.bName : msg.aName)), "SELECT_ONE", delegate ()
                        {
                            MapMode.Instance.changeScene(41000);
                        }, LanguageManager.GetWord("MarryMode_200"), null, LanguageManager.GetWord("MarryMode_300"));
                    }
                    else if (msg.haveInvited)
                    {
                        ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("MarryMode_400"), "SELECT_ONE", delegate ()
                        {
                            MapMode.Instance.changeScene(41000);
                        }, LanguageManager.GetWord("MarryMode_500"), null, LanguageManager.GetWord("MarryMode_600"));
                    }
                }
            }
            else if (msg.state == WeddingState_End)
            {
                // Blessing gold collected through UpdateMarryGold is reset when the wedding ends.
                Gold = 0;
            }
            DataUpdate(UPDATE_MARRY_STATE);
        }

        /// <summary>
        /// 推送婚宴申请结果
        /// </summary>
        /// <param name="type"></param>
        /// <param name="role"></param>
        /// <param name="isAgree"></param>
        public void MarryPushAnwser(byte type, PMapRole role, bool isAgree, bool isActor)
        {
            // Type 1 handles the reply to a proposal; every other type value falls through to
            // default.
            switch (type)
            {
                // 1天仙配 2私定终身 3仙凡记
                case 1:
                    if (!isAgree)
                    {
                        MessageManager.Show(LanguageManager.GetWord("MarryMode_700"));
                    }
                    else
                    {
                        // Marks the local first-marriage flag in PlayerPrefs before the lover
                        // animation plays.
                        Firstmarry();
                        MeVo.instance.loveOnline = true;
                        //私定终身双人动画
                        PMapRole menLoveObj = new PMapRole();
                        // Two roles are built for the animation: one from the responder's job and
                        // name, one from the local player, each dressed in the marriage fashion
                        // for its job.
                        menLoveObj.job = role.job;
                        menLoveObj.fashion = ClosetMode.Instance.GetMarryFashionID(menLoveObj.job);
                        menLoveObj.name = role.name;

                        PMapRole womenLoveObj = new PMapRole();
                        womenLoveObj.job = MeVo.instance.job;
                        womenLoveObj.fashion = ClosetMode.Instance.GetMarryFashionID(womenLoveObj.job);
                        womenLoveObj.name = MeVo.instance.Name;
                        LoveMode.Instance.PlayLoverEffect(menLoveObj, womenLoveObj, true);
                    }
                    break;
                default:
                    if (isAgree)
                    {
                        MessageManager.Show(LanguageManager.GetWord("MarryMode_800"));
                    }
                    else
                    {
                        // When the request is refused, the alert shows the first gold price of
                        // price record 4508 and offers divorce; confirming calls CallDivorce.
                        SysPriceVo sysPriceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4508u);
                        uint[] gold = sysPriceVo.gold;
                        ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("MarryMode_900"), string.Format("[FED600]{0}[-]", gold[0] + LanguageManager.GetWord("MarryControl_500"))), "SELECT_ONE", delegate () {
                            Singleton<MarryControl>.Instance.CallDivorce(true, MarryControl.DivorceType.Normal);
                        }, LanguageManager.GetWord("MarryMode_1100"), null, LanguageManager.GetWord("MarryMode_1200"));
                    }
                    break;
            }
        }

        /// <summary>
        /// 是否是婚宴巡游中的角色
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool IsMarryCruiseRole(ulong id)
        {
            // Linear search by id; returns false when no cruise list is stored.
            if (m_MarryCruiseRoles != null)
            {
                foreach (PMapRole item in m_MarryCruiseRoles)
                {
                    if (item.id == id)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 巡游结束
        /// </summary>
        public void MarryCruiseEnd()
        {
            // Visibility is restored only if the local player was part of the cruise, reversing
            // what MarryCruiseStart hid.
            if (IsMarryCruiseRole(MeVo.instance.Id))
            {
                // 刷新显示
                MeVo.instance.Controller.Me.GoBase.SetActive(true);
                (MeVo.instance.Controller.Me as PlayerDisplay).SetTitleVisible(true);
                if (MeVo.instance.Controller.GoName != null)
                {
                    MeVo.instance.Controller.GoName.SetActive(true);
                }
                if (MeVo.instance.Controller.Me.GoMount != null)
                {
                    MeVo.instance.Controller.Me.GoMount.SetActive(true);
                }
            }
            // Cleared before the display is disposed, so IsMarryCruiseRole returns false from here
            // on.
            m_MarryCruiseRoles = null;
            if (m_MarryCruiseMode != null)
            {
                m_MarryCruiseMode.Dispose();
                m_MarryCruiseMode = null;
            }
        }

        /// <summary>
        /// 预约有房间信息更新
        /// </summary>
        public void UpdateMarryRoomList(List<PMarryRoom> list)
        {
            // Keeps a reference to the caller's list and sorts it in place by ascending roomId.
            MarryRoomList = list;
            MarryRoomList.Sort(delegate (PMarryRoom l, PMarryRoom r) { return l.roomId.CompareTo(r.roomId); });
            DataUpdate(UPDATE_ORDERROOM);
        }

        /// <summary>
        /// 预约有信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="countDown"></param>
        /// <param name="isOrder"></param>
        public void UpdateMyRoom(ushort id, uint countDown, byte isOrder)
        {
            MyRoomId = id;
            // A zero countdown sets IsOver; any positive value clears it.
            IsOver = countDown == 0;
            // Only the value 1 counts as booked; 0, 2 or any other byte gives false.
            IsOrder = isOrder == 1;

            DataUpdate(UPDATE_ORDERROOM);
        }

        /// <summary>
        /// 祝福信息
        /// </summary>
        /// <param name="isPray"></param>
        /// <param name="list"></param>
        public void UpdatePrayInfo(bool isPray, List<PMarryPray> list)
        {
            IsPray = isPray;
            MarryPrayList = list;
            // Sorted in place with newest first, so a blessing with time 500 comes before one with
            // time 300.
            list.Sort(delegate (PMarryPray l, PMarryPray r) { return r.time.CompareTo(l.time); });
            DataUpdate(UPDATE_PRAYINFO);
        }

        /// <summary>
        /// 婚宴事件信息
        /// </summary>
        /// <param name="msg"></param>
        public void OnMarryShowLogAndCurrentWeddingsMsg(MarryShowLogAndCurrentWeddingsMsg_61_11 msg)
        {
            MarryShowLogAndCurrentWeddingsMsg = msg;
            DataUpdate(UPDATE_WEDDINGS);
        }

        /// <summary>
        /// 收到被请求
        /// </summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <param name="id"></param>
        public void OnPushRequest(byte type, string name, ulong id)
        {
            // Only the most recent request is kept; a new push overwrites name, id and type of an
            // unanswered one.
            requestType = type;
            this.name = name;
            roleId = id;
            IsShowRequestTips = true;
        }

        /// <summary>
        /// 打开回复面板
        /// </summary>
        public void ShowReplyRequestView()
        {
            // The flag makes the reply view open once per pushed request.
            if (IsShowRequestTips)
            {
                // Cleared before opening so a second call does nothing until OnPushRequest runs
                // again.
                IsShowRequestTips = false;
                MarryProposeView.Instance.OpenView(2, name, roleId, requestType);
            }
        }

        /// <summary>
        /// 清理房间信息
        /// </summary>
        public void ClearRoom()
        {
            // Does not notify listeners; views see the change the next time they read the
            // properties.
            MyRoomId = 0;
            MarryRoomList = null;
        }

        /// <summary>
        /// 获取祝福类型字符串
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetMarryPrayString(byte type)
        {
            // Types 1, 2 and 3 map to blue, purple and orange text; any other value returns null.
            if (type == 1)
                return ColorConst.BlueText(LanguageManager.GetWord("MarryMode_1300"));
            else if (type == 2)
                return ColorConst.PurpleText(LanguageManager.GetWord("MarryMode_1400"));
            else if (type == 3)
                return ColorConst.OrangeText(LanguageManager.GetWord("MarryMode_1500"));
            return null;
        }

        /// <summary>
        /// 获取邀请列表
        /// </summary>
        public void GetMarryInviteData()
        {
            // Requests only the lists not yet loaded; OnMarryInviteData and OnApplyList fill them
            // when the replies arrive, and nothing else in this class sets them back to null.
            if (MarryGuests == null)
                MarryControl.Instance.GetGuestList();
            if (MarryApplyList == null)
                MarryControl.Instance.GetApplyList();
        }

        /// <summary>
        /// 上线通知的
        /// </summary>
        /// <param name="inviteNum"></param>
        public void OnInviteNum(byte inviteNum, byte enterNum, byte loveInviteNum, byte loveEnterNum)
        {
            // Sets both wedding and love counts; InviteLimit is left unchanged here.
            InviteNum = inviteNum;
            EnterNum = enterNum;
            LoveInviteNum = loveInviteNum;
            LoveEnterNum = loveEnterNum;
            DataUpdate(UPDATE_INVITENUM);
        }

        /// <summary>
        /// Overloads: this one sets the guest count and limit together, the one-argument form sets
        /// only the limit.
        /// </summary>
        public void UpdateInviteLimit(byte inviteNum, byte inviteLimit)
        {
            InviteNum = inviteNum;
            InviteLimit = inviteLimit;
            DataUpdate(UPDATE_INVITENUM);
        }

        /// <summary>
        /// 婚宴宾客列表
        /// </summary>
        /// <param name="list"></param>
        public void OnMarryInviteData(List<PMarryGuest> list)
        {
            // A new dictionary replaces the old one, so guests missing from this list are dropped.
            MarryGuests = new Dictionary<ulong, PMarryGuest>();
            foreach (PMarryGuest item in list)
            {
                // Keyed by roleId; when the same id appears twice, the later entry wins.
                MarryGuests[item.roleId] = item;
            }
            DataUpdate(UPDATE_INVITEDATA);
        }

        /// <summary>
        /// 婚宴申请列表
        /// </summary>
        /// <param name="list"></param>
        public void OnApplyList(List<PMarryPray> list)
        {
            MarryApplyList = list;
            DataUpdate(UPDATE_INVITEDATA);
        }

        /// <summary>
        /// 数据改变
        /// </summary>
        /// <param name="list"></param>
        public void UpdateInviteData(List<PMarryGuest> list)
        {
            // Partial updates are ignored until the full list has loaded, so the dictionary never
            // holds only the changed guests.
            if (MarryGuests == null)
                return;
            foreach (PMarryGuest item in list)
            {
                // Upsert: existing guests are replaced and new ones are added; no guest is removed
                // here.
                MarryGuests[item.roleId] = item;
            }
            DataUpdate(UPDATE_INVITEDATA);
        }

        public void UpdateInviteLimit(byte inviteLimit)
        {
            InviteLimit = inviteLimit;
            DataUpdate(UPDATE_INVITENUM);
        }

        /// <summary>
        /// Unlike guests, applicants are only appended: an entry whose roleId already exists is
        /// kept unchanged and the incoming copy is skipped.
        /// </summary>
        public void UpdateApplyList(List<PMarryPray> list)
        {
            if (MarryApplyList == null)
                return;
            foreach (PMarryPray item in list)
            {
                bool has = false;
                // Linear scan per incoming item; because new items are added to the same list, a
                // roleId repeated within one update is added only once.
                foreach (PMarryPray old in MarryApplyList)
                {
                    if (old.roleId == item.roleId)
                    {
                        has = true;
                        break;
                    }
                }
                if (!has)
                    MarryApplyList.Add(item);
            }
            DataUpdate(UPDATE_INVITEDATA);
        }

        /// <summary>
        /// 更新撒红花
        /// </summary>
        public void UpdateSprinkleTime()
        {
            DataUpdate(UPDATE_SPRINKLETIME);
        }
        #region Tool

        public uint Gold { get; private set; }

        public void UpdateMarryGold(MarryAddGoldMsg_61_39 msg)
        {
            // Accumulates across messages, for example 0 + 100 + 50 gives 150, until the End state
            // resets it.
            Gold += msg.gold;
            DataUpdateWithParam(UPDATE_MARRY_GOLD, Gold);
        }   

        /// <summary>
        /// 进行筹备
        /// </summary>
        public void RitualReady()
        {
            // The ritual request is sent only if the player confirms the alert.
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("MarryMode_1600"), "OK_CANCEL", delegate ()
            {
                MarryControl.Instance.StartWeddingRitual();
            });
        }

        /// <summary>
        /// 烟花信息返回
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateFireworksInfo(MarryFireworksInfoMsg_61_37 msg)
        {
            MarryFireworksInfoMsg = msg;
            DataUpdate(UPDATE_FIREWORKSINFO);
        }

        /// <summary>
        /// 使用烟花
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateFireworks(MarryUseFireworksMsg_61_32 msg)
        {
            // Any non-zero result code is dropped without notifying listeners.
            if (msg.code != 0)
                return;
            DataUpdateWithParam(UPDATE_FIREWORKS, msg);
        }

        /// <summary>
        /// 热度
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateMarryHot(MarryHotUpdateMsg_61_50 msg)
        {
            // Listeners receive the message before hot is stored.
            DataUpdateWithParam(UPDATE_MARRY_HOT, msg);
            hot = msg.hot;
            for (int i = 0; i < MarryHotVO.Count; i++)
            {
                // A tier is added once, in index order; with thresholds 100, 200 and 300 and
                // nothing shown yet, hot 250 adds tiers 0 and 1, and a later hot of 320 adds only
                // tier 2.
                if (hot >= MarryHotVO[i].hot && i >= ShowHotReward.Count)
                {
                    // Each newly reached tier moves HotTime to 30 seconds after the current server
                    // timestamp.
                    HotTime = ServerTime.Instance.Timestamp + 30;
                    ShowHotReward.Add(i);
                }
            }
        }

        /// <summary>
        /// 糖果价格
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateMarryCandyPriceInfo(MarryCandyPriceInfoMsg_61_35 msg)
        {
            MarryCandyPriceInfoMsg = msg;
            DataUpdate(UPDATE_CANDYPRICEINFO);
        }

        /// <summary>
        /// 开始播放剧情
        /// </summary>
        public void MarryStart()
        {
            // Set before players are positioned so IsMarryPlayer and IsOnMarryStroy already report
            // the story while it plays.
            onMarryStory = true;
            SetAllPlayer(false);
            // The couple's ids are bound to story roles "A" and "B".
            Singleton<StoryMode>.Instance.SetSpecialRole("A", MarryIdA);
            Singleton<StoryMode>.Instance.SetSpecialRole("B", MarryIdB);
            // All views and chat are closed for the story; the completion callback clears the flag
            // and reopens only the main view.
            ViewManager.CloseAllView();
            Singleton<ChatView>.Instance.CloseView();

            Singleton<StoryControl>.Instance.MarryStart(delegate ()
            {
                onMarryStory = false;
                Singleton<MainView>.Instance.OpenView();
            });
        }

        private void SetAllPlayer(bool bVisible)
        {
            // Counts players who are neither member of the couple, so each takes the next row of
            // playerPoint.
            int i = 0;
            foreach (PlayerDisplay player in AppMap.Instance.playerList)
            {
                if (player != null && player.GetMeVoByType<PlayerVo>().Controller != null)
                {
                    player.GetMeVoByType<PlayerVo>().Controller.StopWalk(true);
                    // orderType 1 to 3 selects row 0 to 2 of the couple's point tables; this needs
                    // MarryWeddingStateMsg to be set.
                    int order = Singleton<MarryMode>.Instance.MarryWeddingStateMsg.orderType - 1;
                    if (player.GetVo().Id == Singleton<MarryMode>.Instance.MarryIdA)
                    {
                        // Table values get half a unit added and are then scaled; orderType 2 puts
                        // A at (64.5 × 0.62225395, 45.5 × 0.62225395), about (40.14, 28.31).
                        player.Pos((playerAPoint[order, 0] + 0.5f) * 0.62225395f, (playerAPoint[order, 1] + 0.5f) * 0.62225395f);
                    }
                    else if (player.GetVo().Id == Singleton<MarryMode>.Instance.MarryIdB)
                    {
                        player.Pos((playerBPoint[order, 0] + 0.5f) * 0.62225395f, (playerBPoint[order, 1] + 0.5f) * 0.62225395f);
                    }
                    else
                    {
                        // Guests follow the order of AppMap.Instance.playerList and are turned to
                        // a yaw of -45 degrees.
                        player.Pos((playerPoint[i, 0] + 0.5f) * 0.62225395f, (playerPoint[i, 1] + 0.5f) * 0.62225395f);
                        if (player.Controller != null)
                        {
                            var temp = Vector3.zero;
                            temp.y = -45;
                            player.Controller.transform.eulerAngles = temp;
                        }
                        i++;
                    }
                }
            }
        }
        /// <summary>
        /// True only while the wedding story is running on the marriage map and the id belongs to
        /// one of the couple.
        /// </summary>
        public bool IsMarryPlayer(ulong id)
        {
            if (IsOnMarryStroy)
            {
                if (id == MarryIdA || id == MarryIdB)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsOnMarryStroy
        {
            get
            {
                // All three conditions are needed: the parser exists, the current map is the
                // marriage map and MarryStart has not finished.
                return MapParser.Instance != null && MapParser.Instance.IsMarryMap && onMarryStory;
            }
        }

        /// <summary>
        /// CruseCandyNum is set by UpdateCruiseCandyNum; HotTime by UpdateMarryHot.
        /// </summary>
        public byte CruseCandyNum;
        public int HotTime;
        private List<int> ShowHotReward;
        
        /// <summary>
        /// The hot reward tiers are loaded once from config data when the instance is created.
        /// </summary>
        public MarryMode()
        {
            ShowHotReward = new List<int>();
            MarryHotVO = BaseDataMgr.instance.GetDataListByType<SysLoveWedding>();

        }

        /// <summary>
        /// Last heat value received; compared against each tier's hot threshold.
        /// </summary>
        uint hot;

        public List<SysLoveWedding> MarryHotVO;

        /// <summary>
        /// 使用烟花
        /// </summary>
        public void UseFireworks()
        {
            // Each row gives x, z and a delay in seconds; for example {53, 40, 0.2} fires after
            // 0.2 s at about (33.29, 0, 25.20).
            for (int i = 0; i < firePoints.GetLength(0); i++)
            {
                float posX = (firePoints[i, 0] + 0.5f) * 0.62225395f;
                float posZ = (firePoints[i, 1] + 0.5f) * 0.62225395f;
                float delayTime = firePoints[i, 2];
                // posX and posZ are declared inside the loop, so each timer callback keeps its own
                // row's position.
                vp_Timer.In(delayTime, delegate () {
                    EffectMgr.Instance.CreateMainEffect("20078", new Vector3(posX, 0, posZ));
                });
            }
        }

        private bool onMarryStory;

        /// <summary>
        /// Standing points for guests, in table units converted by SetAllPlayer; 21 rows, taken in
        /// order.
        /// </summary>
        private int[,] playerPoint = new int[,]
        {
        {45,41},
        {47,41},
        {49,41},
        {51,41},
        {53,41},
        {48,37},

        {50,37},
        {46,37},
        {52,37},
        {54,37},
        {45,52},
        {47,52},

        {46,52},
        {55,41},
        {56,37},
        {23,17},
        {22,11},
        {26,15},

        {24,11},
        {26,14},
        {23,14},
        };

        /// <summary>
        /// Point for role A per orderType, three rows; playerBPoint below is indexed the same way
        /// for role B.
        /// </summary>
        private int[,] playerAPoint = new int[,]
{
        {32,45},
        {64, 45},
        {64, 45},
};

        private int[,] playerBPoint = new int[,]
{
        {32,49},
        {64, 49},
        {64, 49},
};

        /// <summary>
        /// Ten firework points, each with its own delay; delays rise from 0 to 1 second, so the
        /// effects go off one after another.
        /// </summary>
        private float[,] firePoints = new float[,]
        {

        // 话题
        {56, 43, 0f },
        // 星云舞台
        {53, 40, 0.2f }, {53, 46, 0.2f },
        {48, 43, 0.4f },
        //星夜宫殿
        {45, 43,0.4f },
        {42, 40,0.6f }, {42, 46,0.6f },
        // 璀璨帷幕
        {39, 40, 0.8f }, {39, 46, 0.8f },
        // 孤寂钟塔
        {35, 43, 1f },
        };
        #endregion

        #region client


        /// <summary>
        /// 私定终生信息推送
        /// </summary>
        /// <param name="msg"></param>
        internal void UpdateLoveInfo(MarryUpdateLoveInfoMsg_61_12 msg)
        {
            // The local player's faith level and love time are updated only when loveTime is
            // positive, whichever role the message names.
            if (msg.loveTime > 0)
            {
                MeVo.instance.loveFaithLvl = msg.loveFaithLvl;
                MeVo.instance.loveTime = msg.loveTime;
            }
            // When the named player is not on the current map, the method returns without
            // refreshing the love tips or notifying listeners.
            PlayerDisplay target =  AppMap.Instance.GetPlayer(msg.roleId.ToString());
            if (target == null)
            {
                return;
            }
            PlayerVo vo = target.GetMeVoByType<PlayerVo>();
            if (vo != null)
            {
                vo.loveState = (LoveState)msg.loveState;
                vo.loveId = msg.loveId;
                vo.loveName = msg.loveName;
            }
            // Tips refresh and the UPDATE_LOVE_INFO notification happen only after a visible
            // player's fields were updated.
            Singleton<LoveMode>.Instance.SetLoveCopyTips();
            DataUpdate(UPDATE_LOVE_INFO);
        }
        #endregion


        #region 重连重置
        public void OnReConnect()
        {
            // Clears the wedding state, so ShowWeddingBtn and OnMarryWeddingClick stay inactive
            // until a new state message arrives.
            MarryWeddingStateMsg = null;
        }
        #endregion

        public bool FirstMarry
        {
            get
            {
                // The key is the player id followed by "marry", for example "12345marry"; a
                // missing key reads as 0, so this is true until Firstmarry runs.
                return PlayerPrefs.GetInt(MeVo.instance.Id + "marry", 0) == 0;
            }
        }
        /// <summary>
        /// Writes 1 and saves only when the stored value is still 0, so repeated calls do not write
        /// again.
        /// </summary>
        public void Firstmarry()
        {
            //首次进入更新红点
            if (PlayerPrefs.GetInt(MeVo.instance.Id + "marry", 0) == 0)
            {
                PlayerPrefs.SetInt(MeVo.instance.Id + "marry", 1);
                PlayerPrefs.Save();
            }
        }
    }
}
