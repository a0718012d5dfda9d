/*
 * Holds the client-side state of the partner system: zone messages and logs, love logs, claimed
 * intimacy rewards, partner skills, mounts, love dungeon data, pending love requests and visitor
 * prompts. Server handlers call the Update methods, which store the data and raise DataUpdate or
 * DataUpdateWithParam with one of the UPDATE_ codes so that views can refresh. Tip flags
 * (ShowSkillTip, ShowRewardTips, isLoveCopyTips) are recomputed when their data changes, and
 * ShowSkillTip is also recomputed on read after a goods update marks it dirty. Love requests, a
 * cached lover effect and a visitor notice are shown one at a time through ShowLoveReq, and
 * ResetConfirm puts back any prompt that is still open. The lover effect is deferred while the
 * player is not in a hot spring or house map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Baby;
using com.game.module.Community;
using com.game.module.fight.vo;
using com.game.module.Guide;
using com.game.module.Love;
using com.game.module.map;
using com.game.module.test;
using com.game.Module.Title;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Friend;
using Com.Game.Module.Lottery;
using Com.Game.Module.Role;
using Com.Game.Module.Story;
using Com.Game.Module.Waiting;
using Com.Game.Utils;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Love
{
    using ModelControl = Com.Game.Module.Role.ModelControl;

    class LoveMode : BaseMode<LoveMode>
    {
        /// <summary>
        /// Display modes kept apart from the UPDATE_ codes below, which share the same small
        /// numbers.
        /// </summary>
        public const int SHOW_TYPE_SHARE = 1;
        public const int SHOW_TYPE_PHOTO = 2;
        /// <summary>
        /// Event codes passed to DataUpdate and DataUpdateWithParam. Listeners switch on these
        /// values, so a code must not be reused for a different payload.
        /// </summary>
        public const int UPDATE_INFO = 0;
        public const int UPDATE_MESSAGE = 1;
        public const int UPDATE_POPULARITY = 2;
        public const int UPDATE_GIFT = 3;
        public const int UPDATE_SIGN = 4;
        public const int UPDATE_REQ_LOVE = 5;
        public const int UPDATE_LOVE_LOG = 6;
        public const byte UPDATE_DEL_MSG = 7;
        public const byte UPDATE_SET_FRILIMIT = 8;
        public const int UPDATE_INTIMATE_REWARD = 12;
        public const int UPDATE_INTIMATE_REWARD_SUCCED = 13;
        public const int UPDATE_CALLCOUNT = 17;
        public const int UPDATE_MOUNT_INFO = 18;
        public const int UPDATE_MOUNT = 19;
        public const byte UPDATE_ZONE_LOG = 20;

        public const byte UPDATE_CITY = 21;
        public const byte UPDATE_SEX = 22;

        public const int UPDATE_LoveFaith = 30;
        public const int UPDATE_LoveDonate = 31;
        public const int UPDATE_LoveEnterLoveDungeon = 32;
        public const int UPDATE_COPY_INFO = 33;
        public const int UPDATE_COPY_RANK = 34;
        public const int UPDATE_COPY_TIME = 35;
        public const int UPDATE_COPY_FIGHT = 36;

        /// <summary>
        /// Zone messages: the unpaged UpdateMsg puts new messages in front, the paged UpdateMsg
        /// appends them, and DelMsg removes one by id.
        /// </summary>
        public List<PZoneMessage> listMsg;
        public List<PLoveLog> listLog;
        /// <summary>
        /// Ids of intimacy rewards already claimed. Lookups cast SysLoveRewardVo ids to byte, so
        /// the ids are expected to fit in a byte.
        /// </summary>
        public List<byte> intimateRewardlist;
        /// <summary>
        /// City name last set through UpdateCity.
        /// </summary>
        public string constName;

        /// <summary>
        /// Stays null until UpdateCopyInfo runs, and SetLoveCopyTips reads it without a null check.
        /// </summary>
        public LoveLoveDungeonInfoMsg_77_33 copyInfo;

        public List<PLoveDungeonRank> rankList;

        /// <summary>
        /// Holds the ushort sent to UpdateCopyTime.
        /// </summary>
        public int copyTime;

        /// <summary>
        /// Counts toward ShowTips even when the player has no partner.
        /// </summary>
        public bool ZoneMsgTip;

        public bool isLoveCopyTips;

        public float SendTime;
        public LoveFaithInfoMsg_77_30 lfmsg;
        public LoveDonateMsg_77_31 ldmsg;

        /// <summary>
        /// Creates the collections up front so that the Update, Contains, Enqueue and AddRange
        /// calls need no null checks. copyInfo, lfmsg, ldmsg, listZoneLog and the skill cache stay
        /// null until their data arrives.
        /// </summary>
        public LoveMode()
        {
            listMsg = new List<PZoneMessage>();
            listLog = new List<PLoveLog>();
            intimateRewardlist = new List<byte>();
            constName = string.Empty;
            rankList = new List<PLoveDungeonRank>();
            reqLoveList = new Queue<LoveReqVO>();
            mountInfo = new List<uint>();
            mountTimeInfo = new Dictionary<uint, uint>();
        }

        public void SetLoveCopyTips()
        {
            // The tip is on when the dungeon state is 0, or when the state is 1 with time left,
            // and only if the player has a partner. For example, state 1 with time 0 gives false.
            isLoveCopyTips = (copyInfo.state == 0 || (copyInfo.state == 1 && copyInfo.time > 0)) &&!MeVo.instance.IsSingleDog;
        }

        #region LoveSkill

        public const int UPDATE_SKILL_LIST = 24;
        public const int UPDATE_SKILL_FEED_SUM = 25;
        public const int UPDATE_SKILL_ITEM = 26;
        public const int UPDATE_SKILL_SHOW = 27;

        /// <summary>
        /// Backing list for showSkills, replaced as a whole by updateShowSkill.
        /// </summary>
        List<uint> skillids;
        public List<uint> showSkills
        {
            get { return skillids; }
            private set { skillids = value; }
        } 

        /// <summary>
        /// Only marks the skill tip as dirty. The full check runs on the next ShowSkillTip read, so
        /// several goods updates cost a single check.
        /// </summary>
        private void OnGoodsUpdate(object sender,int code)
        {
            if(code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                needCheckShowSkillTip = true;
            }
        }

        public bool isOpenLoveSkill()
        {
            // The feature needs the level or open-state gate, the config switch and a partner; all
            // three must hold.
            return OpenLevelLimitManager.CheckOpenState((int)FuncOpenConst.PartnerSkill, false) && GameConfig.isFuncOpen((int)FuncOpenConst.PartnerSkill) && !(MeVo.instance.loveState == LoveState.SingleDog);
        }

        /// <summary>
        /// Builds the skill list once from config, sorted by qinmi and then by id, so qinmi 10 id 5
        /// comes before qinmi 10 id 7, which comes before qinmi 20 id 1. Later calls return the
        /// same cached objects, which the update methods change in place.
        /// </summary>
        public List<PartnerSkillVO> getPartnerSkills()
        {
            if(partnerSkills == null)
            {
                partnerSkills = new List<PartnerSkillVO>();
                var list = BaseDataMgr.instance.GetDataListByType<SysPartnerSkillVo>();
                list.Sort((l,r)=>{ 
                        var cmp = l.qinmi.CompareTo(r.qinmi);
                    if (cmp != 0)
                        return cmp;
                    return l.id.CompareTo(r.id);
                });
                foreach(var item in list)
                {
                    var skill = new PartnerSkillVO(item);
                    partnerSkills.Add(skill);
                }
            }
            return partnerSkills;
        }

        /// <summary>
        /// Applies a full skill list from the server. Ids not in the config list are ignored, and
        /// config skills missing from the message keep their current values. An empty list drops
        /// the cache, so the next getPartnerSkills call rebuilds fresh objects from config.
        /// </summary>
        public void updatePartnerSkills(List<PLoveSkill> list)
        {
            partnerSkills = getPartnerSkills();
            if(list.Count == 0)
            {
                partnerSkills = null;
            }
            else
            {
                foreach (var skill in list)
                {
                    var skillVo = partnerSkills.Find(o => o.id == skill.id);
                    if (skillVo != null)
                    {
                        skillVo.updatePSkill(skill);
                    }
                }
            }
            DataUpdateWithParam(UPDATE_SKILL_LIST, null);
            checkLoveSkillTip();
        }

        /// <summary>
        /// When the feature is closed this returns without touching ShowSkillTip, so the previous
        /// value stays. Otherwise the tip is set if any skill can upgrade or feed.
        /// </summary>
        private void checkLoveSkillTip()
        {
            if (!isOpenLoveSkill())
            {
                return;
            }
            partnerSkills = getPartnerSkills();
            foreach (var skillVO in partnerSkills)
            {
                if (skillVO.canUpgrade || skillVO.canFeed)
                {
                    ShowSkillTip = true;
                    return;
                }
            }
            ShowSkillTip = false;
        }

        /// <summary>
        /// Incremental version of updatePartnerSkills that raises UPDATE_SKILL_ITEM with each
        /// matched skill object instead of one list event.
        /// </summary>
        public void updatePartnerSkill(List<PLoveSkill> list)
        {
            partnerSkills = getPartnerSkills();
            foreach (var skill in list)
            {
                var skillVo = partnerSkills.Find(o => o.id == skill.id);
                if (skillVo != null)
                {
                    skillVo.updatePSkill(skill);
                    DataUpdateWithParam(UPDATE_SKILL_ITEM, skillVo);
                }
            }
            checkLoveSkillTip();
        }

        /// <summary>
        /// Looks up the skill by its byte id and stores the new feed total. The id must exist in
        /// the config list, because the result of Find is used without a check.
        /// </summary>
        public void updatePartnerSkillProgress(byte id, uint sum)
        {
            partnerSkills = getPartnerSkills();
            var skillVo = partnerSkills.Find(o => o.id == id);
            skillVo.updateProgress(sum);
            DataUpdateWithParam(UPDATE_SKILL_FEED_SUM, null);
            checkLoveSkillTip();
        }

        private List<PartnerSkillVO> partnerSkills;

        private bool _ShowSkillTip = false;
        private bool needCheckShowSkillTip = false;
        /// <summary>
        /// The getter may run checkLoveSkillTip first, so reading it can change its value. The flag
        /// is cleared before the check, so each dirty mark causes one recheck.
        /// </summary>
        public bool ShowSkillTip
        {
            get
            {
                if(needCheckShowSkillTip)
                {
                    needCheckShowSkillTip = false;
                    checkLoveSkillTip();
                }
                return _ShowSkillTip;
            }
            private set
            {
                _ShowSkillTip = value;
            }
        }

        /// <summary>
        /// Keeps the caller's list reference rather than a copy.
        /// </summary>
        public void updateShowSkill(List<uint> skillids)
        {
            showSkills = skillids;
            DataUpdate(UPDATE_SKILL_SHOW);
        }
        #endregion

        /// <summary>
        /// Replaced as a whole by UpdateZoneLog.
        /// </summary>
        public List<PZoneLog> listZoneLog { get; private set; }

        public byte CallCount { get; set; }

        /// <summary>
        /// Set only by the paged UpdateMsg.
        /// </summary>
        public byte page { get; private set; }

        public byte pageSum { get; private set; }

        public enum ZoneSex
        {
            Not = 0,        // 未设置

            Male = 1,       // 男

            Female = 2,     // 女

            /// <summary>
            /// None is an alias for Not, so both values compare equal.
            /// </summary>
            None = Not,
        }

        public enum ZoneLogType
        {
            Visit = 1,      // 有人来访问我的空间

            Like = 2,       // 空间有人点赞

            SayLove = 3 ,    // 表白
        }

        public enum GetStatus
        {
            geted,
            /// <summary>
            /// hasGet is an alias for geted, which is 0; canGet is 1 and cannotGet is 2.
            /// </summary>
            hasGet = geted,
            canGet,
            cannotGet
        }

        /// <summary>
        /// Price row cached on the first GetGiftPrice call.
        /// </summary>
        private SysPriceVo priceVo;

        public LoveState state;

        /// <summary>
        /// Scene id used both to enter the love scene and to test whether the player is already in
        /// it.
        /// </summary>
        public const int ID_MAP = 43000;

        public bool IsFriLimit;

        public string GetLoveState(LoveState state, string name)
        {
            if (state == LoveState.SingleDog)
            {
                return LanguageManager.GetWord("LoveMode_100");
            }
            // The name and language text are passed as Format arguments, so braces in a name are
            // kept as plain text.
            return string.Format("{0}{1}{2}", name, LanguageManager.GetWord("LoveMode_200"), GetLoveCallName(state));
        }

        public string GetLoveCallName(LoveState state)
        {
            switch (state)
            {
                case LoveState.Love:
                    return LanguageManager.GetWord("LoveMode_300");
                case LoveState.Married:
                    return LanguageManager.GetWord("LoveMode_400");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Love and Married return the same word.
        /// </summary>
        public string GetStateName(LoveState state)
        {
            switch (state)
            {
                case LoveState.Married:
                    return LanguageManager.GetWord("LoveMode_500");
                case LoveState.Love:
                    return LanguageManager.GetWord("LoveMode_500");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the relationship of the first target, in dictionary enumeration order, whose
        /// threshold is at or above the intimacy. With targets 100 and 300 in that order, an
        /// intimacy of 150 gives the text of target 300. An intimacy above every threshold gives an
        /// empty string.
        /// </summary>
        public string GetIntimateDesc(uint intimate)
        {
            var dic = BaseDataMgr.instance.GetDicByType<SysIntimateTargetVo>();
            foreach (SysIntimateTargetVo target in dic.Values)
            {
                if (intimate <= target.intimate)
                {
                    return target.relationship;
                }
            }
            return string.Empty;
        }

        public void EnterLoveScene()
        {
            // Shows a message instead of reloading the map the player is already on.
            if (MapParser.Instance.MapId == ID_MAP)
            {
                MessageManager.Show(LanguageManager.GetWord("LoveMode_700"), MessageManager.ShowType.NORMAL);
                return;
            }
            Singleton<MapMode>.Instance.changeScene(ID_MAP, false, 5, 1.8f, 0, null);
        }

        /// <summary>
        /// Returns the first diamond price of that price row. The row must exist and have at least
        /// one entry.
        /// </summary>
        public uint GetGiftPrice()
        {
            if (priceVo == null)
            {
                priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4706);
            }
            return priceVo.diam[0];
        }

        internal void UpdateGift(uint gift)
        {
            DataUpdateWithParam(UPDATE_GIFT, gift);
        }

        public void SayLove(ulong roleID, string name)
        {
            // The name is wrapped in an NGUI color tag. The waiting view opens before the request
            // is sent, to block input until the reply comes.
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("LoveMode_800") + "[dc36ff]" + name + LanguageManager.GetWord("LoveMode_900"), "OK_CANCEL", () =>
            {
                Singleton<WaitingView>.Instance.OpenView(true, null);
                Singleton<LoveControl>.Instance.SayLove(roleID);
            }, NGUIText.Alignment.Automatic);
        }

        public void SayGoodsBye()
        {
            // The dialog shows the normal parting cost and sends SayGoodBye(1, false).
            // IsForceParted sends the forced form with true.
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("LoveMode_1000"), "[dc36ff]", MeVo.instance.loveName, string.Format("[FED600]{0}[-]", PriceConst.NormalPartedCost)), "OK_CANCEL", () =>
            {
                Singleton<LoveControl>.Instance.SayGoodBye(1, false);
            }, NGUIText.Alignment.Automatic);
        }

        /// <summary>
        /// Requests are queued and then shown one per ShowLoveReq call, in arrival order.
        /// </summary>
        public void AddLoveReq(LovePushRequestMsg_77_4 msg)
        {
            LoveReqVO vo = new LoveReqVO(msg.roleId, msg.name);
            reqLoveList.Enqueue(vo);
            DataUpdate(UPDATE_REQ_LOVE);
        }

        private Queue<LoveReqVO> reqLoveList;
        public LoveReqVO visitor;

        public bool ShowRewardTips;

        /// <summary>
        /// A cached lover effect lights the icon only when no scene change is running and the
        /// current map is a hot spring or house map, which are the same maps PlayLoverEffect needs.
        /// </summary>
        public bool IsShowIcon
        {
            get
            {
                return reqLoveList.Count > 0 || visitor != null || (waitPlayEffectRoleVo != null
                    && (!Singleton<MapMode>.Instance.IsChangingScene && (MapParser.Instance.MapVo.type == (int)MapType.MAP_NEW_HOTSPRING || MapParser.Instance.MapVo.type == (int)MapType.MAP_HOUSE)));
            }
        }

        /// <summary>
        /// Home, reward and mission tips count only when a partner exists, while ZoneMsgTip counts
        /// on its own.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                return
                    ((this.ShowLoveHomeTips || this.ShowRewardTips || Singleton<LoveMissionMode>.Instance.ShowTips) && (MeVo.instance.loveId != 0uL)) || ZoneMsgTip;
            }
        }

        public bool ShowLoveHomeTips
        {
            get
            {
                return Singleton<BabyMode>.Instance.ShowTips && MeVo.instance.loveId != 0uL;
            }
        }

        private LoveReqVO loveReqVo;
        private LoveReqVO visitorReqVo;
        private ConfirmView loveConfirm;
        private ConfirmView visitorConfirm;
        /// <summary>
        /// Handles at most one item per call, in priority order: a queued love request, then a
        /// cached lover effect, then a visitor notice. The shown request and visitor are kept so
        /// that ResetConfirm can restore them.
        /// </summary>
        public void ShowLoveReq()
        {
            if (reqLoveList.Count > 0)
            {
                LoveReqVO vo = reqLoveList.Dequeue();
                loveReqVo = vo;
                // The format string is built by joining a role link prefix, the role id and the
                // language text. The language text is expected to supply the {0} color and {1}
                // name placeholders.
                loveConfirm = ConfirmMgr.Instance.ShowSelectOneAlert(string.Format("[url=LINK_EVENT_OPEN_ROLE_VIEW#" + vo.roleId +
                    LanguageManager.GetWord("LoveMode_1100"), "[dc36ff]", vo.name),
                "SELECT_ONE", () =>
                {
                    Singleton<LoveControl>.Instance.AnwserRequestLove(vo.roleId, true);
                }, LanguageManager.GetWord("LoveMode_1200"), () =>
                {
                    Singleton<LoveControl>.Instance.AnwserRequestLove(vo.roleId, false);
                },
                LanguageManager.GetWord("LoveMode_1300")
                );
            }
            else if (waitPlayEffectRoleVo != null)
            {
                PlayLoverEffect(waitPlayEffectRoleVo.item1, waitPlayEffectRoleVo.item2, waitPlayEffectRoleVo.item3);
            }
            else if (visitor != null)
            {
                // The id is captured before visitor is cleared below, so the OK callback still
                // opens the right community view.
                var id = visitor.roleId;
                visitorReqVo = visitor;
                visitorConfirm = ConfirmMgr.Instance.ShowOkAlertClose(
                          string.Format(LanguageManager.GetWord("LoveMode_1400"), "[dc36ff]", visitor.name),
                          "OK", () =>
                          {
                              Singleton<CommunityView>.Instance.OpenView(id, true);
                          }, string.Empty);
                visitor = null;
            }
        }

        /// <summary>
        /// Closes prompts that are still open and restores their data. A love request goes back to
        /// the end of the queue, behind any newer requests. A visitor notice overwrites any visitor
        /// that arrived after it.
        /// </summary>
        public void ResetConfirm()
        {
            if (loveConfirm != null)
            {
                if (loveReqVo != null && loveConfirm.isOpen)
                {
                    reqLoveList.Enqueue(loveReqVo);
                    loveConfirm.CloseView();
                }
                loveReqVo = null;
                loveConfirm = null;
            }
            if (visitorConfirm != null)
            {
                if (visitorReqVo != null && visitorConfirm.isOpen)
                {
                    visitor = visitorReqVo;
                    visitorConfirm.CloseView();
                }
                visitorReqVo = null;
                visitorConfirm = null;
            }
        }

        /// <summary>
        /// Accept and refuse both reply to the parting request of the sender in the message.
        /// </summary>
        public void ShowGoodByeReq(LovePushRequestMsg_77_4 msg)
        {
            ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("LoveMode_1500"), "[dc36ff]", msg.name),
                "SELECT_ONE", () =>
                {
                    Singleton<LoveControl>.Instance.AnwserRequestParted(msg.roleId, true);
                }, LanguageManager.GetWord("LoveMode_1600"), () =>
                {
                    Singleton<LoveControl>.Instance.AnwserRequestParted(msg.roleId, false);
                },
                LanguageManager.GetWord("LoveMode_1700"));
        }

        public void IsForceParted(LovePushAnwserMsg_77_5 msg)
        {
            // Confirming sends the forced parting request, whose cost is shown in the text.
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("LoveMode_1800"), "[dc36ff]", msg.role.name, string.Format("[FED600]{0}[-]", PriceConst.ForcePartedCost)), "SELECT_ONE", () =>
            {
                Singleton<LoveControl>.Instance.SayGoodBye(1, true);
            }, NGUIText.Alignment.Automatic);
        }

        /// <summary>
        /// Lover effect waiting to play until a suitable map is loaded. ShowLoveReq plays it, and
        /// it is cleared once the effect starts.
        /// </summary>
        private global::com.game.Public.core.Tuple<PMapRole, PMapRole, bool> waitPlayEffectRoleVo;
        /// <summary>
        /// Overwrites any effect already cached, whereas PlayLoverEffect keeps the first one it
        /// deferred.
        /// </summary>
        public void CacheLoveEffect(PMapRole roleVoA = null, PMapRole roleVoB = null, bool isMarry = false)
        {
            waitPlayEffectRoleVo = new global::com.game.Public.core.Tuple<PMapRole, PMapRole, bool>(roleVoA, roleVoB, isMarry);
        }
        public void PlayLoverEffect(PMapRole roleVoA = null, PMapRole roleVoB = null, bool isMarry = false)
        {
            // The effect plays only in a hot spring or house map when no scene change is running.
            // Otherwise the first deferred request is kept and later ones are dropped.
            if (Singleton<MapMode>.Instance.IsChangingScene || (MapParser.Instance.MapVo.type != (int)MapType.MAP_NEW_HOTSPRING && MapParser.Instance.MapVo.type != (int)MapType.MAP_HOUSE))
            {
                if (waitPlayEffectRoleVo == null)
                {
                    waitPlayEffectRoleVo = new global::com.game.Public.core.Tuple<PMapRole, PMapRole, bool>(roleVoA, roleVoB, isMarry);
                }
                return;
            }
            // Only one effect can run at a time. This return leaves the cache as it is, so
            // ShowLoveReq keeps retrying it.
            if (loverEffect != null)
            {
                return;
            }
            var go = new GameObject("LoverCamera");
            loverEffect = go.AddComponent<LoverSuccEffect>();
            var _me = MeVo.instance;

            RoleDisplay roleDisplayA = new RoleDisplay();
            // A missing role falls back to the player's own appearance.
            if (null == roleVoA)
                roleVoA = ConvertMeVoToMapRole(_me);
            // Model A is parented beside the player's base object and placed on its layer. Both
            // models are given the variant 2 for marriage and 1 otherwise.
            roleDisplayA.CreateRole(roleVoA.job, roleVoA.weapon, roleVoA.weaponStar, roleVoA.fashion, roleVoA.fashionStar, roleVoA.wing, roleVoA.wingAwakeLevel, new ModelControl(( GameObject goA) =>   {
                Transform t = goA.transform;
                t.parent = AppMap.Instance.me.GoBase.transform.parent;
                t.localPosition = Vector3.zero;
                t.localRotation = Quaternion.identity;
                t.localScale = Vector3.one;
                goA.layer = AppMap.Instance.me.GoBase.layer;

                loverEffect.SetTargetA(goA.transform);
            }), isMarry ? 2 : 1, true);

            RoleDisplay roleDisplayB = new RoleDisplay();
            if (null == roleVoB)
                roleVoB = ConvertMeVoToMapRole(_me);

            roleDisplayB.CreateRole(roleVoB.job, roleVoB.weapon, roleVoB.weaponStar, roleVoB.fashion, roleVoB.fashionStar, roleVoB.wing, roleVoB.wingAwakeLevel, new ModelControl((GameObject goB) =>
            {
                loverEffect.SetTargetB(goB.transform);
            }), isMarry ? 2 : 1, true);
            // Clearing loverEffect when the effect finishes lets the next effect play. The message
            // uses role A's name and the player's current love state. The guide script starts
            // after a short timer instead of inside this callback.
            loverEffect.EffectFinish = () =>
            {
                loverEffect = null;
                MessageManager.Show(string.Format(LanguageManager.GetWord("LoveMode_1900"), roleVoA.name, Singleton<LoveMode>.Instance.GetStateName(MeVo.instance.loveState)), MessageManager.ShowType.NORMAL);

                vp_Timer.In(0.01f, () =>
                {
                    GuideScriptManager.Instance.BeginScript(219);
                });

            };
            // Cleared only after the effect has started, so IsShowIcon and ShowLoveReq stop
            // reporting it.
            waitPlayEffectRoleVo = null;
        }

        /// <summary>
        /// Copies only the appearance fields and the name that the effect needs.
        /// </summary>
        public PMapRole ConvertMeVoToMapRole(MeVo meVo)
        {
            return new PMapRole()
            {
                job = meVo.job,
                weapon = meVo.WeaponId,
                weaponStar = meVo.WeaponStar,
                fashion = meVo.fashionId,
                fashionStar = meVo.FashionStar,
                wing = meVo.WingId,
                wingAwakeLevel = meVo.WingStar,
                name = meVo.Name
            };
        }



        /// <summary>
        /// Does the same as the model B callback in PlayLoverEffect and needs loverEffect to be
        /// set.
        /// </summary>
        private void OnModelLoadComplete(GameObject go)
        {
            loverEffect.SetTargetB(go.transform);
        }

        internal bool InLoveScene()
        {
            return MapParser.Instance.MapId == ID_MAP;
        }

        private LoverSuccEffect loverEffect;

        /// <summary>
        /// True only when the player has a partner and a claimed reward of type 3 exists. Each
        /// claimed id must have a config row, because data is used without a check.
        /// </summary>
        public bool CanUseCallLover()
        {
            if (MeVo.instance.IsSingleDog)
            {
                return false;
            }
            bool isGeted = false;
            foreach (var id in intimateRewardlist)
            {
                var data = BaseDataMgr.instance.GetDataById<SysLoveRewardVo>(id);
                if (data.type == 3)
                {
                    isGeted = true;
                    break;
                }
            }
            return isGeted;
        }

        /// <summary>
        /// Searches from the end and removes only the first match. The event is raised with the id
        /// even when nothing was removed.
        /// </summary>
        internal void DelMsg(uint msgId)
        {
            for (var i = listMsg.Count - 1; i >= 0; i--)
            {
                if (listMsg[i].id == msgId)
                {
                    listMsg.RemoveAt(i);
                    break;
                }
            }
            DataUpdateWithParam(UPDATE_DEL_MSG, msgId);
        }

        internal void SetFriLimit(bool isFriLimit)
        {
            IsFriLimit = isFriLimit;
            DataUpdate(UPDATE_SET_FRILIMIT);
        }

        internal void UpdateZoneInfo(ZoneInfoMsg_76_1 msg)
        {
            DataUpdateWithParam(UPDATE_INFO, msg);
        }

        internal void UpdateZoneLog(List<PZoneLog> list)
        {
            listZoneLog = list;
            DataUpdate(UPDATE_ZONE_LOG);
        }

        internal void UpdateCity(string city)
        {
            constName = city;
            DataUpdateWithParam(UPDATE_CITY, city);
        }

        internal void UpdateSex(byte sex)
        {
            DataUpdateWithParam(UPDATE_SEX, (ZoneSex)sex);
        }

        internal void UpdateSign(string sign)
        {
            DataUpdateWithParam(UPDATE_SIGN, sign);
        }

        internal void UpdateMountInfo()
        {
            DataUpdateWithParam(UPDATE_MOUNT_INFO, mountInfo);
        }

        /// <summary>
        /// Ignores a key that is already present, so mountTimeInfo.Add cannot throw on it. A new
        /// key raises both the full list event and the single-mount event.
        /// </summary>
        internal void UpdateMountInfo(PKeyValue id)
        {
            if (mountInfo == null || mountInfo.Contains(id.key))
            {
                return;
            }
            mountInfo.Add(id.key);
            mountTimeInfo.Add(id.key,id.val);
            DataUpdateWithParam(UPDATE_MOUNT_INFO, mountInfo);
            DataUpdateWithParam(UPDATE_MOUNT, id.key);
        }

        /// <summary>
        /// Rebuilds both collections from the list. For a duplicated key the first entry wins: keys
        /// 5,5 with values 10,20 keep 5→10.
        /// </summary>
        internal void UpdateMountInfo(List<PKeyValue> data)
        {
            mountInfo.Clear();
            mountTimeInfo.Clear();
            for (int i = 0; i < data.Count; i++)
            {
                if (!mountInfo.Contains(data[i].key))
                {
                    mountInfo.Add(data[i].key);
                    mountTimeInfo.Add(data[i].key, data[i].val);
                }
            }
            DataUpdateWithParam(UPDATE_MOUNT_INFO, mountInfo);
        }

        public List<uint> mountInfo;
        public Dictionary<uint, uint> mountTimeInfo;

        internal void UpdateLoveLog(List<PLoveLog> logList)
        {
            listLog = logList;
            DataUpdate(UPDATE_LOVE_LOG);
        }

        /// <summary>
        /// Stores the caller's list, then recomputes the reward tip before notifying.
        /// </summary>
        internal void UpdateIntimateReward(List<byte> list)
        {
            intimateRewardlist = list;
            checkRewardCanGet();
            DataUpdate(UPDATE_INTIMATE_REWARD);
        }

        /// <summary>
        /// Adding only unclaimed ids keeps the list free of duplicates.
        /// UPDATE_INTIMATE_REWARD_SUCCED is raised twice, once without and once with the id, for
        /// both kinds of listener.
        /// </summary>
        internal void IntimateRewardSucced(byte id)
        {
            if (intimateRewardlist.IndexOf(id) == -1)
            {
                intimateRewardlist.Add(id);
            }
            checkRewardCanGet();
            DataUpdate(UPDATE_INTIMATE_REWARD_SUCCED);
            DataUpdateWithParam(UPDATE_INTIMATE_REWARD_SUCCED, id);
        }

        internal void UpdateCallCount(byte leftCount)
        {
            CallCount = leftCount;
            DataUpdate(UPDATE_CALLCOUNT);
        }

        /// <summary>
        /// New messages go in front of the existing ones: incoming [c,d] and held [a,b] give
        /// [c,d,a,b]. The caller's list becomes the stored list.
        /// </summary>
        internal void UpdateMsg(List<PZoneMessage> list)
        {
            list.AddRange(listMsg);
            listMsg = list;
            DataUpdate(UPDATE_MESSAGE);
        }

        internal void UpdateLike(uint popularity)
        {
            DataUpdateWithParam(UPDATE_POPULARITY, popularity);
        }

        /// <summary>
        /// Older pages are appended after the held messages, and the page numbers are stored for
        /// the view.
        /// </summary>
        internal void UpdateMsg(byte page, byte pageSum, List<PZoneMessage> list)
        {
            this.page = page;
            this.pageSum = pageSum;
            listMsg.AddRange(list);
            DataUpdate(UPDATE_MESSAGE);
        }

        /// <summary>
        /// The tip is cleared first, so with no partner it stays off. It turns on when any
        /// configured reward can be claimed with the partner's current intimacy. The partner must
        /// be in the friend list.
        /// </summary>
        private void checkRewardCanGet()
        {
            ShowRewardTips = false;
            if (MeVo.instance.loveId == 0uL)
            {
                return;
            }
            var friend = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
            uint intimate = friend.intimate;
            foreach (var reward in BaseDataMgr.instance.GetDataListByType<SysLoveRewardVo>())
            {
                if (getRewardGetStatus(reward, intimate) == GetStatus.canGet)
                {
                    ShowRewardTips = true;
                    return;
                }
            }
        }

        /// <summary>
        /// The claimed check comes first, so a claimed reward never shows as claimable. An
        /// unclaimed reward with a threshold of 500 is canGet at intimacy 600 and cannotGet at 400.
        /// </summary>
        public GetStatus getRewardGetStatus(SysLoveRewardVo sysData, uint intimate)
        {
            if (Singleton<LoveMode>.Instance.intimateRewardlist.IndexOf((byte)sysData.id) != -1)
            {
                return GetStatus.geted;
            }
            if (intimate >= sysData.intimate)
            {
                return GetStatus.canGet;
            }
            return GetStatus.cannotGet;
        }

        public void UpdateLoveFaith(LoveFaithInfoMsg_77_30 lfmsg)
        {
            this.lfmsg = lfmsg;
            DataUpdate(UPDATE_LoveFaith);
        }

        public void UpdateLoveDonate(LoveDonateMsg_77_31 ldmsg)
        {
            this.ldmsg = ldmsg;
            DataUpdate(UPDATE_LoveDonate);
        }

        /// <summary>
        /// Tips are recomputed from the new message before listeners are told.
        /// </summary>
        public void UpdateCopyInfo(LoveLoveDungeonInfoMsg_77_33 msg)
        {
            copyInfo = msg;
            SetLoveCopyTips();
            DataUpdate(UPDATE_COPY_INFO);
        }

        /// <summary>
        /// The rank list is replaced by the message's list, not merged with it.
        /// </summary>
        public void UpdateCopyRank(LoveLoveDungeonRankMsg_77_34 msg)
        {
            rankList = msg.list;
            DataUpdate(UPDATE_COPY_RANK);
        }

        public void UpdateCopyTime(ushort time)
        {
            copyTime = time;
            DataUpdate(UPDATE_COPY_TIME);
        }

        /// <summary>
        /// Fight score is passed on to listeners without being stored.
        /// </summary>
        public void UpdateFightInfo(LoveLoveDungeonScoreMsg_77_36 msg)
        {
            DataUpdateWithParam(UPDATE_COPY_FIGHT, msg);
        }
    }
}
