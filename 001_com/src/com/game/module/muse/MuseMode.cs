using System;
using System.Collections.Generic;
using System.Linq;
using static com.game.AppNet;
using com.game.module.test;
using Proto;
using PCustomDataType;
using com.game.Public.Message;
using com.game.data;
using System.IO;
using com.game.manager;
using com.game.sound;
using com.game.Public.AssetManage;
using com.game.vo;

namespace com.game.module.muse
{
    /// <summary>
    /// Client-side state for the patron feature. Update* methods store a server reply and refresh
    /// the matching view. Refresh*, Apply* and the other senders write a module 117 request and
    /// send it.
    /// </summary>
    public class MuseMode : BaseMode<MuseMode>
    {
        public bool isApply;
        public byte museState;
        public ulong museID;
        public ulong checkMuseID;
        public PMuseInfo checkMuse;
        public List<PMuseInfo> museList = new List<PMuseInfo>();
        public string museName=string.Empty;
        public byte museJob;
        public string customIcon=string.Empty;
        public byte hotLvl=1;
        public uint hot;
        public uint hotSum;
        public uint hotWeek;
        public List<PMuseFan> knightList = new List<PMuseFan>(); 
        public List<PMuseFan> fansList=new List<PMuseFan>();
        public ushort fansPage=1;
        public ushort fansPageSum=1;
        public List<PMuseKnightApply> knightApplyList = new List<PMuseKnightApply>();
        public ulong inviteMuseID;
        public string inviteMuseName=string.Empty;
        public List<PMuseGiftLog> giftList = new List<PMuseGiftLog>();
        public List<PKeyValue> musePassReward= new List<PKeyValue>();
        public List<PKeyValue> knightPassReward= new List<PKeyValue>();
        public bool havTips;
        public List<PMuseRank> lastWeekList = new List<PMuseRank>();
        public List<PMuseRank> museRankList = new List<PMuseRank>();
        public List<PMuseRank> knightRankList = new List<PMuseRank>();
        public byte rankPage=1;
        public byte rankSumPage=1;
        public uint returnGiftCount;
        public List<ulong> sendRole = new List<ulong>();
        private List<SysMuse> _sysMuseList;

        /// <summary>
        /// This is loaded from config on first access and then cached.
        /// </summary>
        public List<SysMuse> SysMuseList
        {
            get
            {
                if ( _sysMuseList == null)
                {
                    _sysMuseList = BaseDataMgr.instance.GetDataListByType<SysMuse>();
                }
                return _sysMuseList;
            }
        }

        /// <summary>
        /// The values start at 1, and museState holds them as a byte.
        /// </summary>
        public enum MuseState : int
        {
            None = 1,
            Knight = 2,
            Muse = 3
        }

        /// <summary>
        /// Muse state takes priority. A nonzero museID without muse state means the player is a
        /// knight.
        /// </summary>
        public MuseState GetMeState()
        {
            if (museState == (byte) MuseState.Muse)
            {
                return MuseState.Muse;
            }
            if (museID != 0)
            {
                return MuseState.Knight;
            }
            return MuseState.None;
        }

        public const int UPDATE_GIFT_INFO = 1;
        public const int UPDATE_APPLY_KNIGHT = 2;
        public const int UPDATE_MUSE_INFO = 3;
        public const int UPDATE_GIFTLIST_INFO = 4;

        /// <summary>
        /// The result is cached until NeedReCheckTips is set, so any change that affects tips must
        /// set it, as UpdateMuseState and UpdateKnightApplyList do.
        /// </summary>
        public override bool ShowTips 
        {
            get
            {
                if (NeedReCheckTips)
                {
                    _isShowTips = CheckTips();
                    NeedReCheckTips = false;
                }
                return _isShowTips;
            }
        }
        private bool _isShowTips;
        public bool NeedReCheckTips
        {
            get
            {
                return _needReCheckTips;
            }
            set
            {
                _needReCheckTips = value;
            }
        }
        private bool _needReCheckTips=true;

        private bool CheckTips()
        {
            return CheckApplyTips() || CheckGiftLogTips();
        }

        public bool isOpenGiftLogView=false;
        public bool CheckGiftLogTips()
        {
            // The gift log tip needs giftList to have grown past oldList while the log view is
            // closed. Setting the recheck flag here makes ShowTips evaluate again on its next read
            // rather than caching true.
            if (checkMuseID == 0 && museState == (int) MuseState.Muse && !isOpenGiftLogView && oldList.Count < giftList.Count)
            {
                _needReCheckTips = true;
                return true;
            }
            return false;
        }

        public void UpdateGiftLog(MuseGiftLogMsg_117_14 msg)
        {
            giftList = msg.list;
            DataUpdate(UPDATE_GIFTLIST_INFO);
        }

        public List<PMuseGiftLog> oldList=new List<PMuseGiftLog>(); 

        public bool CheckApplyTips()
        {
            // A tip is shown only when viewing one's own page (checkMuseID is 0) as a muse with
            // pending applications. The last clause uses ">" while InviteKnight blocks at ">=", so
            // the tip stays on while knightList.Count equals the level's nub. Find returns null if
            // no SysMuse row matches hotLvl, and then .nub throws.
            return checkMuseID == 0&&museState==(int)MuseState.Muse&&knightApplyList.Count>0
                &&
                !(knightList.Count>SysMuseList.Find(i=>i.lvl==hotLvl).nub);
        }

        private bool isFirst = true;
        public void UpdateMuseState(MuseStateMsg_117_0 msg)
        {
            museState = msg.state;
            museID = msg.id;
            NeedReCheckTips = true;
            // The muse's own info is requested only on the first state message after start. Later
            // state messages update the fields without another request.
            if (isFirst)
            {
                isFirst = false;
                if ((MuseState) museState == MuseState.Muse)
                {
                    RefreshMuseInfo(MeVo.instance.Id);
                }
            }
        }

        public void UpdateMuseList(List<PMuseInfo> list)
        {
            museList = list;
            // A null list skips the choose view, but it is still passed to the stars league view.
            if (list != null) Singleton<MuseChooseView>.Instance.UpdateRank(list);
            Singleton<MuseStarsLeageView>.Instance.UpdateMore(list);
        }

        public void UpdateMuseInfo(MuseInfoMsg_117_2 msg)
        {
            museName = msg.name;
            museJob = msg.job;
            customIcon = msg.customIcon;
            hotLvl = msg.hotLvl;
            hot = msg.hot;
            hotSum = msg.hotSum;
            hotWeek = msg.hotWeek;
            knightList = msg.knightList;
            DataUpdate(UPDATE_MUSE_INFO);
        }

        public void UpdateKnightApplyList(MuseKnightApplyListMsg_117_5 msg)
        {
            knightApplyList = msg.list;
            DataUpdate(UPDATE_APPLY_KNIGHT);
            NeedReCheckTips = true;
        }

        public void UpdateKnightInvite(MuseKnightInviteTipsMsg_117_10 msg)
        {
            inviteMuseID = msg.id;
            inviteMuseName = msg.name;
            // The flag is set here, and no code in this class clears it.
            havTips = true;
        }

        public void UpdateFansList(MuseFansMsg_117_15 msg)
        {
            // Page 1 replaces the list and later pages are appended, so pages must arrive in order
            // starting at 1. After page 1, fansList is the message's own list object, so appends
            // also change msg.list.
            if (msg.page == 1)
            {
                fansList.Clear();
                fansList = msg.list;
            }
            else
            {
                fansList.AddRange(msg.list);
            }
            fansPage = msg.page;
            fansPageSum = msg.pageSum;
            // While the stars league view is open, the gift log view is not refreshed. The paging
            // fields are still updated.
            if (Singleton<MuseStarsLeageView>.Instance.IsOpened)
            {
                return;
            }
            Singleton<MuseGiftLogView>.Instance.UpdateFansList();
        }

        public void UpdateReturnGift(MuseGiftCountMsg_117_23 msg)
        {
            returnGiftCount = msg.count;
            // Both the fans list and the send info are redrawn, since which roles were rewarded
            // affects the fans entries.
            sendRole = msg.rewardRole;
            Singleton<MuseGiftLogView>.Instance.UpdateFansList();
            Singleton<MuseGiftLogView>.Instance.UpdateSendInfo();
        }

        public void UpdatePassReward(MusePassRewardMsg_117_16 msg)
        {
            musePassReward = msg.muse;
            knightPassReward = msg.knight;
            // The start view is opened before its items are filled from the two reward lists.
            Singleton<MuseStartView>.Instance.OpenView();
            Singleton<MuseStartView>.Instance.UpdateItem();
        }

        public void UpdateLastRank(MuseLastRankMsg_117_20 msg)
        {
            // The stars league view is opened first if it is closed, so the update always has a
            // view to draw on.
            lastWeekList = msg.list;
            if (!Singleton<MuseStarsLeageView>.Instance.IsOpened)
            {
                Singleton<MuseStarsLeageView>.Instance.OpenView();
            }
            Singleton<MuseStarsLeageView>.Instance.UpdateLastWeekRank(msg.list);
        }

        public void UudataMuseRank(MuseRankMsg_117_21 msg)
        {
            // This uses the same page rule as the fans list. Page 1 resets the ranking and later
            // pages extend it before the rank view is opened and redrawn.
            if (msg.page == 1)
            {
                museRankList.Clear();
                museRankList = msg.list;
            }
            else
            {
                museRankList.AddRange(msg.list);
            }
            rankPage = msg.page;
            rankSumPage = msg.pageSum;
            Singleton<MuseRankView>.Instance.OpenView();
            Singleton<MuseRankView>.Instance.UpdateRank(museRankList,msg.type);
        }

        public void RefreshState()
        {

            MemoryStream msg = Module_117.write_117_0();
            gameNet.send(msg);
        }

        public void RefreshMuseList()
        {
            MemoryStream msg = Module_117.write_117_1();
            gameNet.send(msg);
        }

        public void RefreshMuseInfo(ulong id)
        {
            MemoryStream msg = Module_117.write_117_2(id);
            gameNet.send(msg);
        }

        public void RefreshGiftLog(ulong id)
        {
            MemoryStream msg = Module_117.write_117_14(id);
            gameNet.send(msg);
        }

        public void RefreshKnightList()
        {
            MemoryStream msg = Module_117.write_117_5();
            gameNet.send(msg);
        }

        public void RefreshFansList(ulong id, ushort page)
        {
            MemoryStream msg = Module_117.write_117_15(id,page);
            gameNet.send(msg);
        }

        public void RefreshPassReward()
        {
            MemoryStream msg = Module_117.write_117_16();
            gameNet.send(msg);
        }

        public void RefreshLastWeekRank(byte type)
        {
            MemoryStream msg = Module_117.write_117_20(type);
            gameNet.send(msg);
        }

        public void RefreshRank(byte type,byte page)
        {
            MemoryStream msg = Module_117.write_117_21(type,page);
            gameNet.send(msg);
        }

        public void ApplyMuse()
        {
            MemoryStream msg = Module_117.write_117_3();
            gameNet.send(msg);
        }

        public void ApplyKnight(ulong id)
        {
            MemoryStream msg = Module_117.write_117_4(id);
            gameNet.send(msg);
        }

        public void KnightApplyDispose(ulong id,byte type)
        {
            MemoryStream msg = Module_117.write_117_6(id,type);
            gameNet.send(msg);
        }

        public void RemoveKnight(ulong id)
        {
            MemoryStream msg = Module_117.write_117_7(id);
            gameNet.send(msg);
        }

        public void UpKnight(ulong id)
        {
            MemoryStream msg = Module_117.write_117_8(id);
            gameNet.send(msg);
        }

        public void InviteKnight(ulong id)
        {
            // Blocks an invite once the knight list has reached the nub cap of the current hotLvl
            // row. For example, with nub 5 and five knights, the warning shows and nothing is
            // sent.
            if (knightList.Count >= SysMuseList.Find(i=>i.lvl==hotLvl).nub)
            {
                MessageManager.Show(LanguageManager.GetWord("MuseMode_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            MemoryStream msg = Module_117.write_117_9(id);
            gameNet.send(msg);
        }

        public void InviteKnightReply(ulong id)
        {
            MemoryStream msg = Module_117.write_117_11(id);
            gameNet.send(msg);
        }

        public void RemoveMuse()
        {
            MemoryStream msg = Module_117.write_117_12();
            gameNet.send(msg);
        }

        public void SendGift(ulong id,List<PKeyValue> list)
        {
            MemoryStream msg = Module_117.write_117_13(id,list);
            gameNet.send(msg);
        }

        public void DessolveKnight()
        {
            MemoryStream msg = Module_117.write_117_17();
            gameNet.send(msg);
        }

        public void CreatKnight()
        {
            MemoryStream msg = Module_117.write_117_18();
            gameNet.send(msg);
        }

        public void FindMuse(string name)
        {
            MemoryStream msg = Module_117.write_117_19(name);
            gameNet.send(msg);
        }

        public void BuySendGift()
        {
            MemoryStream msg = Module_117.write_117_24();
            gameNet.send(msg);
        }

        public void ReturnGift()
        {
            MemoryStream msg = Module_117.write_117_25();
            gameNet.send(msg);
        }

        /// <summary>
        /// Despite the name, this only sends the request. The reply is handled by
        /// UpdateReturnGift(MuseGiftCountMsg_117_23).
        /// </summary>
        public void UpdateReturnGift()
        {
            MemoryStream msg = Module_117.write_117_23();
            gameNet.send(msg);
        }

        public void WorldInvite()
        {
            MemoryStream msg = Module_117.write_117_26();
            gameNet.send(msg);
        }
    }
}
