/*
 * Holds the client's adventure state and exchanges it with the server through protocol module 40.
 * Each request method builds a packet with Proto.Module_40 and sends it on AppNet.gameNet. The
 * handlers SetMyAdventureInfo, UpdateMyAdventureInfo and GetReward take server data, store it in
 * the properties and push it to AdventureMainView. SetMyAdventureInfo must run before
 * UpdateMyAdventureInfo or GetReward, because those two iterate ActiveAdventures, and
 * SetMyAdventureInfo is what fills it. Opponent data for a fight is built by UpdateVserAttr from
 * the info currently held by AdventureInfoView.
 */
using Com.Game.Module.Trump;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using com.game;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Trump;
using XLua;


namespace Com.Game.Module.Adventure
{
    public class AdventureMode : BaseMode<AdventureMode>
    {
        /// <summary>
        /// Event code passed to DataUpdate at the end of SetMyAdventureInfo.
        /// </summary>
        public const int UPDATE_ADVENTUREINFO = 1;

        private uint _RemainTime;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _restTimes;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _adventureState;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ushort _price;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<PCustomDataType.PAdventureInfo> _activeAdventures;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<PCustomDataType.PAdventureInfo> _sortActiveAdventures;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ushort _oldLevel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint _curHp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _canMopUp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PlayerVo _vsPlayerAttr;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PlayerVo _baseVsPlayerAttr;

        /// <summary>
        /// Every assignment, including those in SetMyAdventureInfo and SendAdventureResult, also
        /// pushes the new value to AdventureMainView, so callers need no separate view refresh.
        /// </summary>
        public uint RemainTime
        {
            get
            {
                return _RemainTime;
            }
            set {_RemainTime = value;Singleton<AdventureMainView>.Instance.UpdateRemainTimeValue(_RemainTime);}
        }

        public byte RestTimes
        {
            get
            {
                return _restTimes;
            }
            set {_restTimes = value;}
        }

        public byte AdventureState
        {
            get
            {
                return _adventureState;
            }
            set {_adventureState = value;}
        }

        public ushort Price
        {
            get
            {
                return _price;
            }
            set {_price = value;}
        }

        /// <summary>
        /// Filled from the 40_1 message; UpdateMyAdventureInfo replaces entries by id and GetReward
        /// changes rewardState on the stored entries in place.
        /// </summary>
        public List<PCustomDataType.PAdventureInfo> ActiveAdventures
        {
            get
            {
                return _activeAdventures;
            }
            private set {_activeAdventures = value;}
        }

        /// <summary>
        /// Assigned from the message's list in SetMyAdventureInfo and then sorted by ascending
        /// adventureId.
        /// </summary>
        public List<PCustomDataType.PAdventureInfo> SortActiveAdventures
        {
            get
            {
                return _sortActiveAdventures;
            }
            private set {_sortActiveAdventures = value;}
        }

        public ushort OldLevel
        {
            get
            {
                return _oldLevel;
            }
            private set {_oldLevel = value;}
        }

        /// <summary>
        /// Absolute HP, derived from a rate in ten-thousandths of the hero's Hp by
        /// SetMyAdventureInfo and SendAdventureResult.
        /// </summary>
        public uint CurHp
        {
            get
            {
                return _curHp;
            }
            set {_curHp = value;}
        }

        public bool CanMopUp
        {
            get
            {
                return _canMopUp;
            }
            set {_canMopUp = value;}
        }

        /// <summary>
        /// vsPlayerAttr and baseVsPlayerAttr are both built from the same robot data in
        /// UpdateVserAttr.
        /// </summary>
        public PlayerVo vsPlayerAttr
        {
            get
            {
                return _vsPlayerAttr;
            }
            set {_vsPlayerAttr = value;}
        }

        public PlayerVo baseVsPlayerAttr
        {
            get
            {
                return _baseVsPlayerAttr;
            }
            set {_baseVsPlayerAttr = value;}
        }

        public void ApplyAdventureInfo()
        {
            MemoryStream packetDefine = Proto.Module_40.write_40_1();
            AppNet.gameNet.send(packetDefine);
        }

        public void ApplyAdventureDo(int adventureId)
        {
            // Sends the chosen adventure id together with the trump sets of the DOU_ZHAN_FA_CHANG
            // group, read at send time; a negative id wraps when cast to uint.
            List<PCustomDataType.PTrumpSet> groupPTrumpSetList = Singleton<LingBaoGroupMode>.Instance.GetGroupPTrumpSetList(TRUMP_GROUP_TYPE.DOU_ZHAN_FA_CHANG);
            MemoryStream packetDefine = Proto.Module_40.write_40_2((uint) adventureId, groupPTrumpSetList);
            AppNet.gameNet.send(packetDefine);
        }

        public void SendAdventureResult(byte result, ushort time, uint hpRate, List<PCustomDataType.PAdventurePet> petHpRate)
        {
            // hpRate is in ten-thousandths: hpRate 2500 with Hp 8000 gives 0.25 * 8000 = 2000, and
            // the cast truncates any fraction. CurHp and RemainTime are updated and shown locally
            // before the result packet is sent.
            CurHp = (uint) ((float) hpRate*0.0001f*(float) MeVo.instance.Hp);
            Singleton<AdventureMainView>.Instance.UpdateHp();
            RemainTime = time;
            MemoryStream packetDefine = Proto.Module_40.write_40_3(result, time, hpRate, petHpRate);
            AppNet.gameNet.send(packetDefine);
        }

        public void ApplyAdventureReset()
        {
            MemoryStream packetDefine = Proto.Module_40.write_40_4();
            AppNet.gameNet.send(packetDefine);
        }

        public void ApplyAdventureReward(uint adventureId)
        {
            MemoryStream packetDefine = Proto.Module_40.write_40_5(adventureId);
            AppNet.gameNet.send(packetDefine);
        }

        public void Sweep(byte type)
        {
            MemoryStream packetDefine = Proto.Module_40.write_40_6(type);
            AppNet.gameNet.send(packetDefine);
        }

        public void AdventureRecoverHp()
        {
            MemoryStream packetDefine = Proto.Module_40.write_40_7();
            AppNet.gameNet.send(packetDefine);
        }

        public void SetMyAdventureInfo(Proto.AdventureInfoMsg_40_1 msg)
        {
            RemainTime = msg.adventureTime;
            RestTimes = msg.restTimes;
            AdventureState = msg.adventureState;
            ActiveAdventures = msg.activeAdventures;
            Price = msg.price;
            OldLevel = msg.level;
            // Mop-up is offered only when the server flag is exactly 1 and adventureState is not
            // 2; any other flag value counts as false.
            CanMopUp = msg.canMopUp == 1 && msg.adventureState != 2;
            // Convert.ToUInt32 rounds to the nearest integer (ties to even), whereas
            // SendAdventureResult truncates, so a product of 1999.6 becomes 2000 here but 1999
            // there.
            CurHp = Convert.ToUInt32((float) msg.hpRate*0.0001f*(float) MeVo.instance.Hp);
            // The views are refreshed only when AdventureView's object exists, and this is what
            // makes the panel visible after AdventureView.Init hides it; DataUpdate below is
            // raised either way.
            if (Singleton<AdventureView>.Instance.gameObject != null)
            {
                Singleton<AdventureView>.Instance.gameObject.SetActive(true);
                Singleton<AdventureMainView>.Instance.UpdteRestTimes(RestTimes);
                Singleton<AdventureMainView>.Instance.UpdateAdventures(ActiveAdventures);
            }
            //进入副本时，显示层数需要暂时按大小排序
            SortActiveAdventures = msg.activeAdventures;
            // Orders by adventureId ascending, e.g. ids 3, 1, 2 become 1, 2, 3.
            SortActiveAdventures.Sort((PCustomDataType.PAdventureInfo al, PCustomDataType.PAdventureInfo ar) => { return al.adventureId.CompareTo(ar.adventureId); });

            DataUpdate(UPDATE_ADVENTUREINFO);
        }

        public void UpdateMyAdventureInfo(List<PCustomDataType.PAdventureInfo> aes)
        {
            // Each current entry is replaced by the update entry with the same adventureId.
            // Matched entries are removed from aes so later searches skip them, which leaves the
            // caller's list holding only ids that were not found. Update entries with unknown ids
            // are not added, and duplicate ids in ActiveAdventures match at most one update.
            for (var i = 0; i < ActiveAdventures.Count; i++)
            {
                for (var j = 0; j < aes.Count; j++)
                {
                    if (ActiveAdventures[i].adventureId == aes[j].adventureId)
                    {
                        ActiveAdventures[i] = aes[j];
                        aes.RemoveAt(j);
                        break;
                    }
                }
            }
            Singleton<AdventureMainView>.Instance.UpdateAdventures(ActiveAdventures);
        }

        public void GetReward(Proto.AdventureGetRewardMsg_40_5 msg)
        {
            // Marks the first entry with the message's id by setting rewardState to 1; if no id
            // matches, nothing changes, but the view is still refreshed.
            foreach (var pai in ActiveAdventures)
            {
                if (pai.adventureId == msg.adventureId)
                {
                    pai.rewardState = 1;
                    break;
                }
            }
            Singleton<AdventureMainView>.Instance.UpdateAdventures(ActiveAdventures);
        }

        public void UpdateVserAttr(PCustomDataType.PRobot vsInfo)
        {
            // The name comes from whichever adventure info AdventureInfoView currently holds, so
            // that view must have one set before this call.
            var adventureInfo = Singleton<AdventureInfoView>.Instance.PAdventureInfo;
            vsPlayerAttr = VoUtils.ToPlayerVo(vsInfo);
            baseVsPlayerAttr = VoUtils.ToPlayerVo(vsInfo);
            // Both objects get id uint.MaxValue and a fightCamp two above the hero's, e.g. camp 1
            // gives 3; the byte cast keeps only the low 8 bits of the sum.
            vsPlayerAttr.Id = baseVsPlayerAttr.Id = uint.MaxValue;
            vsPlayerAttr.Name = baseVsPlayerAttr.Name = adventureInfo.name;
            vsPlayerAttr.fightCamp = baseVsPlayerAttr.fightCamp = (byte) (MeVo.instance.fightCamp + 2);
        }

        /// <summary>The rival on the adventure's map fights the hero on his own (his AI), on a map the server does not sync.</summary>
        public void SetRobotAi(com.u3d.bases.display.character.PlayerDisplay enemyDisplay)
        {
            if (enemyDisplay != null)
            {
                // A null display leaves both the map sync flag and the AI untouched.
                com.game.MapParser.Instance.NeedSyn = false;
                enemyDisplay.Controller.AiController.SetAi(true);
            }
        }
    }
}
