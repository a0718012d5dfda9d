/*
 * Keeps the client's achievement state: the server snapshot in Info, the player's point total and
 * the title level on MeVo. Each change raises DataUpdate with UPDATE_ACHIEVE, UPDATE_POINT or
 * UPDATE_LVL. Claiming a reward moves an id from an entry's doList to its doneList. CheckViewTips
 * and CheckTitleTips recompute the two flags behind ShowTips. OpenMessageView builds popups for
 * completed ids not already recorded in the private doList, which UpdateMessageAchieve seeds from
 * a snapshot. UpdateInfo has to run before the reward methods, because they read Info.list without
 * a null check.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Proto;
using System;
using System.Collections.Generic;

namespace com.game.module.Achievement
{
    class AchievementMode : BaseMode<AchievementMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate so listeners can tell whether achievements, points or the
        /// title level changed.
        /// </summary>
        public const byte UPDATE_ACHIEVE = 1;
        public const byte UPDATE_POINT = 2;
        public const byte UPDATE_LVL = 3;
        public bool isTitleTips;

        bool _isViewTips;
        public bool isViewTips
        {
            get
            {
                return _isViewTips;
            }
            private set
            {
                _isViewTips = value;
            }
        }

        /// <summary>
        /// True when some achievement has a claimable entry, or when the points already reach the
        /// next title.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                return isViewTips || isTitleTips;
            }
        }
        AchieveAchieveMsg_37_1 _info;
        public AchieveAchieveMsg_37_1 Info
        {
            get
            {
                return _info;
            }
            private set
            {
                _info = value;
            }
        }

        uint _myPoint;
        public uint MyPoint
        {
            get
            {
                return _myPoint;
            }

            set
            {
                _myPoint = value;
            }
        }

        public void UpdateInfo(AchieveAchieveMsg_37_1 msg)
        {
            Info = msg;
            CheckViewTips();
        }

        /// <summary>
        /// Ids with no SysAchievementVo row are skipped. Each remaining id moves from doList to
        /// doneList in the entry matching its type and subtype. DataUpdate fires once, after the
        /// whole list is processed.
        /// </summary>
        public void OnGetRewardAll(List<ushort> list)
        {
            foreach (ushort id in list)
            {
                SysAchievementVo vo = BaseDataMgr.instance.GetDataById<SysAchievementVo>(id);
                if (vo != null)
                {
                    PCustomDataType.PAchieve pAchieve = Info.list.Find((PCustomDataType.PAchieve ac) => { return (ac.type == vo.type) && (ac.subtype == vo.subtype); });
                    pAchieve.doList.Remove(id);
                    pAchieve.doneList.Add(id);
                    CheckViewTips();
                }
            }
            DataUpdate(UPDATE_ACHIEVE);
        }

        public void OnGetReward(ushort id)
        {
            SysAchievementVo vo = BaseDataMgr.instance.GetDataById<SysAchievementVo>(id);
            if (vo != null)
            {
                PCustomDataType.PAchieve pAchieve = Info.list.Find((PCustomDataType.PAchieve ac) => { return (ac.type == vo.type) && (ac.subtype == vo.subtype); });
                pAchieve.doList.Remove(id);
                pAchieve.doneList.Add(id);
                CheckViewTips();
            }
            DataUpdate(UPDATE_ACHIEVE);
        }

        /// <summary>
        /// Overwrites the progress count and the pending list of the matching entry without raising
        /// DataUpdate, so callers that need a refresh must trigger it themselves.
        /// </summary>
        public void UpdateAchieve(AchieveUpdateMsg_37_3 msg)
        {
            if (Info == null)
                return;
            PCustomDataType.PAchieve pAchieve = Info.list.Find((PCustomDataType.PAchieve ac) => { return (ac.type == msg.type) && (ac.subtype == msg.subtype); });
            pAchieve.n = msg.n;
            pAchieve.doList = msg.doList;
            CheckViewTips();
        }

        void CheckViewTips()
        {
            // The view tip is on while at least one entry still has an id in doList.
            int index = Info.list.FindIndex((PCustomDataType.PAchieve ac) => { return ac.doList.Count > 0; });
            isViewTips = (index >= 0);
        }
        /// <summary>
        /// The number of title rows counts as the highest title level. It is read once, when the
        /// instance is created.
        /// </summary>
        public readonly int AchieveLvlMax = BaseDataMgr.instance.GetDataListByType<SysAchievementTitleVo>().Count;
        /// <summary>
        /// Example: at AchieveLvl 2 this looks up title row 3 and turns the tip on if MyPoint is at
        /// least that row's achievement value. At the top level it turns the tip off without any
        /// lookup.
        /// </summary>
        void CheckTitleTips()
        {
            if (MeVo.instance.AchieveLvl >= AchieveLvlMax)
            {
                isTitleTips = false;
                return;
            }

            SysAchievementTitleVo vo = BaseDataMgr.instance.GetDataById<SysAchievementTitleVo>((byte)(MeVo.instance.AchieveLvl + 1));
            if (MyPoint >= vo.achievement)
                isTitleTips = true;
            else
                isTitleTips = false;
        }

        public void UpdatePoint(uint point)
        {
            MyPoint = point;
            CheckTitleTips();
            DataUpdate(UPDATE_POINT);
        }

        /// <summary>
        /// Re-checks the title tip against the stored MyPoint without changing it.
        /// </summary>
        public void UpdatePoint()
        {
            CheckTitleTips();
            DataUpdate(UPDATE_POINT);
        }

        public void UpdateLvl(byte lvl)
        {
            // The level is stored first, so that CheckTitleTips compares against the threshold of
            // the new next title.
            MeVo.instance.AchieveLvl = lvl;
            MeVo.instance.UpdateTitleInfo();
            CheckTitleTips();
            DataUpdate(UPDATE_LVL);
        }

        /// <summary>
        /// Ids already counted as completed, so the same achievement does not get a second popup.
        /// </summary>
        List<uint> doList = new List<uint>();
        public void UpdateMessageAchieve(AchieveAchieveMsg_37_1 msg)
        {
            List<PCustomDataType.PAchieve> list = msg.list;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].doList.Count != 0)
                    doList.AddRange(list[i].doList);
            }
        }

        public List<AchievementMessageView> messageList = new List<AchievementMessageView>();
        bool canOpenMessageView = true;
        public void OpenMessageView(AchieveUpdateMsg_37_3 msg)
        {
            SysGuideLimitVo titleVo2 = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(226);
            // Below the level set in SysGuideLimitVo row 226, no popups are built.
            if (MeVo.instance.Level < titleVo2.lvl) return;
            List<SysAchievementTypeVo> list = BaseDataMgr.instance.GetDataListByType<SysAchievementTypeVo>();
            // For each unrecorded id, the Contains check inside the loop adds at most one view,
            // even when several type rows share the achievement's type.
            for (int i = msg.doList.Count - 1; i >= 0; i--)
            {
                if (!doList.Contains(msg.doList[i]))
                {
                    SysAchievementVo vo = BaseDataMgr.instance.GetDataById<SysAchievementVo>(msg.doList[i]);
                    for (int k = 0; k < list.Count; k++)
                    {
                        if (list[k].type == vo.type && !doList.Contains(msg.doList[i]))
                        {
                            doList.Add(msg.doList[i]);
                            AchievementMessageView view = new AchievementMessageView();
                            view.Show(vo.name, vo.dec, list[k].icon);
                            messageList.Add(view);
                        }
                    }
                }
            }
            // New views pile up in messageList, and only messageList[0] is opened here.
            if (messageList.Count > 0)
            {
                // During a scene change, opening is handed to the map's changeMapFunc callback
                // instead.
                if (Singleton<com.game.module.map.MapMode>.Instance.IsChangingScene)
                {
                    Singleton<com.game.module.map.MapMode>.Instance.changeMapFunc = new EventDelegate.Callback(messageList[0].OpenView);
                    return;
                }
                if (canOpenMessageView)
                {
                    // Later calls cannot open a view until the vp_Timer callback resets this flag.
                    canOpenMessageView = false;
                    messageList[0].OpenView();
                    vp_Timer.In(1, () =>
                    {
                        canOpenMessageView = true;
                    });
                }
            }
        }
    }
}
