namespace Com.Game.Module.SummonBoss
{
    using Assets.Scripts.com.game.module.SummonBoss;
    using com.game;
    using com.game.data;
    using com.game.manager;
    using com.game.module.Experience;
    using com.game.module.SystemData;
    using com.game.module.test;
    using Com.Game.Module.CommonNewItemsAlert;
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public class BossRandomMode : BaseMode<BossRandomMode>
    {
        /// <summary>
        /// Event codes passed to base.DataUpdate; each handler below raises exactly one of them
        /// after its state is updated, so listeners can read the fields for that code.
        /// </summary>
        public const int UPDATE_FIRSTREQUEST = 1;
        public const int UPDATE_LEFTDATA = 2;
        public const int UPDATE_BET = 3;
        public const int UPDATE_RIGHTBOSS = 4;
        public const int UPDATE_REWARD = 5;
        public const int UPDATE_DAMAGE = 6;
        public byte[] nums = new byte[] { 1, 2, 5, 10 };
        /// <summary>
        /// Bet multiplier sent by RequestBet; GetRandomBossData sets it back to 1 each time a boss
        /// is selected.
        /// </summary>
        public byte guessNum = 1;
        public byte selectBossNum;
        /// <summary>
        /// Boss ids chosen for the pending bet, sent as-is by RequestBet and cleared by
        /// GetRandomBossData.
        /// </summary>
        public List<uint> list_betBoss = new List<uint>();
        /// <summary>
        /// Boss id used by RequestBet, RequestReward and ShowBossHistory, and the fallback result
        /// of SelectedBossId.
        /// </summary>
        public ushort id = 1;
        public byte rewardType;
        public string bossName;
        public string bossTime;
        public RightInfo rightInfo;
        /// <summary>
        /// Keeps the first RightInfo stored for each id; later replies for the same id only replace
        /// rightInfo.
        /// </summary>
        public Dictionary<uint, RightInfo> dictRightInfo = new Dictionary<uint, RightInfo>();
        public PCustomDataType.PRandomBoss leftRandombossinfo;
        /// <summary>
        /// History per boss id, filled from both server update messages and patched by
        /// SetBossbetData; entries are shared objects, so edits through the indexer change the
        /// stored entry.
        /// </summary>
        public Dictionary<ushort, BOSSHistoryVo> dictHistory = new Dictionary<ushort, BOSSHistoryVo>();
        private BOSSHistoryVo bossHistoryVo;
        private bool _showTips;

        public PCustomDataType.PRandomBoss CureentRandomBossInfo { get; set; }

        public List<PCustomDataType.PRandomBoss> List_RandomBossInfo { get; set; }

        /// <summary>
        /// Both the internal flag and the open-level check for id 0x4a must pass.
        /// </summary>
        public override bool ShowTips =>
            (this._showTips && OpenLevelLimitManager.CheckOpenState(0x4a, false));

        private void UpdateTips()
        {
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(0x4a, this._showTips));
        }

        /// <summary>
        /// Full list reply: replaces the list, records history for bosses with bornBoss set,
        /// recomputes the tip flag, then hands a copy sorted by hour to ExperienceMode before
        /// notifying listeners.
        /// </summary>
        public void UpdatePrandomBossInfo(SummonBossInfoMsg_47_1 message)
        {
            this.List_RandomBossInfo = message.bossList;
            using (List<PCustomDataType.PRandomBoss>.Enumerator enumerator = this.List_RandomBossInfo.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    PCustomDataType.PRandomBoss current = enumerator.Current;
                    if (current.bornBoss > 0)
                    {
                        this.bossHistoryVo = new BOSSHistoryVo();
                        this.bossHistoryVo.id = current.id;
                        this.bossHistoryVo.boren_boss = current.bornBoss;
                        this.bossHistoryVo.bet_rateNum = current.betRate;
                        this.bossHistoryVo.list_betBoss = current.betBoss;
                        // A boss already in history keeps its old entry; the new values are not
                        // copied over.
                        if (!this.dictHistory.ContainsKey(current.id))
                        {
                            this.dictHistory.Add(current.id, this.bossHistoryVo);
                        }
                    }
                }
            }
            // Ends true as soon as one boss has state 2 and a non-zero betRate, else false; an
            // empty list leaves the flag unchanged and opens no hint.
            for (int i = 0; i < this.List_RandomBossInfo.Count; i++)
            {
                if ((this.List_RandomBossInfo[i].bossState == 2) && (this.List_RandomBossInfo[i].betRate != 0))
                {
                    this._showTips = true;
                    Singleton<ExperienceMode>.Instance.OpenActivityOpenHintView(0x4a);
                    break;
                }
                this._showTips = false;
            }
            this.UpdateTips();
            Singleton<ExperienceMode>.Instance.BossRandomNextTime(this.getListTimeShort(this.List_RandomBossInfo));
            base.DataUpdate(UPDATE_FIRSTREQUEST);
        }

        /// <summary>
        /// Single boss update; bossList must hold at least one entry. leftRandombossinfo is set
        /// even if no full list has arrived yet, but then nothing else changes and no event fires.
        /// </summary>
        public void UpdatePrandomBossInfo(SummonBossUpdateMsg_47_4 message)
        {
            this.leftRandombossinfo = message.bossList[0];
            if (this.List_RandomBossInfo == null)
            {
                return;
            }
            // Swaps the matching entry in place; an id not in the list is not added to it.
            for (int i = 0; i < this.List_RandomBossInfo.Count; i++)
            {
                if (message.bossList[0].id == this.List_RandomBossInfo[i].id)
                {
                    this.List_RandomBossInfo[i] = message.bossList[0];
                    break;
                }
            }
            // Same tip rule as the full reply, but this path never opens the activity hint view.
            using (List<PCustomDataType.PRandomBoss>.Enumerator enumerator2 = this.List_RandomBossInfo.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    PCustomDataType.PRandomBoss current = enumerator2.Current;
                    if ((current.bossState == 2) && (current.betRate != 0))
                    {
                        this._showTips = true;
                        break;
                    }
                    this._showTips = false;
                }
            }
            // An existing history entry only gets its bornBoss refreshed; its bet rate and bet
            // list stay as first recorded.
            if (this.dictHistory.ContainsKey(message.bossList[0].id))
            {
                this.dictHistory[message.bossList[0].id].boren_boss = message.bossList[0].bornBoss;
            }
            else
            {
                this.bossHistoryVo = new BOSSHistoryVo();
                this.bossHistoryVo.id = message.bossList[0].id;
                this.bossHistoryVo.boren_boss = message.bossList[0].bornBoss;
                this.bossHistoryVo.bet_rateNum = message.bossList[0].betRate;
                this.bossHistoryVo.list_betBoss = message.bossList[0].betBoss;
                this.dictHistory.Add(message.bossList[0].id, this.bossHistoryVo);
            }
            this.UpdateTips();
            base.DataUpdate(UPDATE_LEFTDATA);
        }

        /// <summary>
        /// Selects the boss for the detail view; if several share the id the last wins, and with no
        /// match the previous selection stays.
        /// </summary>
        public void GetRandomBossData(ushort id)
        {
            foreach (PCustomDataType.PRandomBoss boss in this.List_RandomBossInfo)
            {
                if (boss.id == id)
                {
                    this.CureentRandomBossInfo = boss;
                }
            }
            this.guessNum = 1;
            this.selectBossNum = 0;
            this.list_betBoss.Clear();
            // With bornBoss 0 the name is left from the last boss that had one.
            if (this.CureentRandomBossInfo.bornBoss > 0)
            {
                SysMonsterVo dataById = BaseDataMgr.instance.GetDataById<SysMonsterVo>(this.CureentRandomBossInfo.bornBoss);
                this.bossName = dataById.name;
            }
            // D2 pads both parts, so hour 9 and minute 5 give "09:05".
            this.bossTime = $"{this.CureentRandomBossInfo.bornHour:D2}:{this.CureentRandomBossInfo.bornMin:D2}";
        }

        /// <summary>
        /// A bet reply updates the selected boss only when the ids match, and only then fires
        /// UPDATE_BET; history is patched for any id found.
        /// </summary>
        public void SetBossbetData(SummonBossBetMsg_47_2 message)
        {
            if (message.id == this.CureentRandomBossInfo.id)
            {
                // CureentRandomBossInfo is the same object as the list entry, so the list sees
                // this change too.
                this.CureentRandomBossInfo.betRate = message.betRate;
                this.CureentRandomBossInfo.betBoss = message.betBoss;
                base.DataUpdate(UPDATE_BET);
            }
            if ((this.dictHistory != null) && (this.dictHistory.Count > 0))
            {
                foreach (BOSSHistoryVo vo in this.dictHistory.Values)
                {
                    if (message.id == vo.id)
                    {
                        this.dictHistory[vo.id].bet_rateNum = message.betRate;
                        this.dictHistory[vo.id].list_betBoss = message.betBoss;
                    }
                }
            }
        }

        /// <summary>
        /// Always rebuilds rightInfo from the reply and fires UPDATE_RIGHTBOSS, even when the
        /// dictionary already holds this id.
        /// </summary>
        public void SetRightInfo(SummonBossMoreInfoMsg_47_6 message)
        {
            this.rightInfo = new RightInfo();
            this.rightInfo.id = message.id;
            this.rightInfo.boss_time = message.countdown;
            this.rightInfo.boss_hp = message.bossHpRate;
            this.rightInfo.mapId = message.map;
            this.rightInfo.fail_reward = message.comfortReward;
            this.rightInfo.win_reward = message.reward;
            this.rightInfo.list_boss = message.bossList;
            this.rightInfo.list_betMoney = message.betPrice;
            if (!this.dictRightInfo.ContainsKey((uint) message.id))
            {
                this.dictRightInfo.Add((uint) message.id, this.rightInfo);
            }
            base.DataUpdate(UPDATE_RIGHTBOSS);
        }

        /// <summary>
        /// Adds the reply type to the boss's rewardState; Convert.ToByte throws OverflowException
        /// if the sum exceeds 255. The matched boss also becomes the current selection.
        /// </summary>
        public void GetRewardChangeState(SummonBossGetRewardMsg_47_5 message)
        {
            foreach (PCustomDataType.PRandomBoss boss in this.List_RandomBossInfo)
            {
                if (boss.id == message.id)
                {
                    boss.rewardState = Convert.ToByte(boss.rewardState + message.type);
                    this.CureentRandomBossInfo = boss;
                    break;
                }
            }
            this.rewardType = message.type;
            base.DataUpdate(UPDATE_REWARD);
        }

        /// <summary>
        /// Requires SetRightInfo to have run for this id first, since the dictionary indexer throws
        /// KeyNotFoundException for a missing key.
        /// </summary>
        public void OpenCommonNewItemsAlertView(ushort id, ushort rewardType)
        {
            RightInfo info = this.dictRightInfo[id];
            PCustomDataType.PRandomBoss boss = null;
            foreach (PCustomDataType.PRandomBoss boss2 in this.List_RandomBossInfo)
            {
                if (boss2.id == id)
                {
                    boss = boss2;
                    break;
                }
            }
            if ((info != null) && (boss != null))
            {
                // Type 1 gives win_reward times betRate. Otherwise fail_reward times betRate times
                // the bet count, less one bet when IsGuessOK holds: betRate 5 with 3 bets gives 10
                // after a correct guess and 15 otherwise.
                if (rewardType == 1)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(info.win_reward, (uint) boss.betRate, 0, 0);
                }
                else if (this.IsGuessOK())
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(info.fail_reward, boss.betRate * (Convert.ToUInt32(boss.betBoss.Count) - 1), 0, 0);
                }
                else
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(info.fail_reward, boss.betRate * Convert.ToUInt32(boss.betBoss.Count), 0, 0);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
            }
        }

        /// <summary>
        /// True when any bet id on the current selection equals its bornBoss; an empty bet list
        /// gives false.
        /// </summary>
        public bool IsGuessOK()
        {
            for (int i = 0; i < this.CureentRandomBossInfo.betBoss.Count; i++)
            {
                if (this.CureentRandomBossInfo.betBoss[i] == this.CureentRandomBossInfo.bornBoss)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Picks the first boss in state 2, else the first in state 1 with no bet placed, else the
        /// stored id.
        /// </summary>
        public ushort SelectedBossId()
        {
            int num;
            for (num = 0; num < this.List_RandomBossInfo.Count; num++)
            {
                PCustomDataType.PRandomBoss boss = this.List_RandomBossInfo[num];
                if (boss.bossState == 2)
                {
                    return boss.id;
                }
            }
            for (num = 0; num < this.List_RandomBossInfo.Count; num++)
            {
                PCustomDataType.PRandomBoss boss2 = this.List_RandomBossInfo[num];
                if ((boss2.bossState == 1) && (boss2.betRate == 0))
                {
                    return boss2.id;
                }
            }
            return this.id;
        }

        /// <summary>
        /// Shows the icon when a boss in state 1 is due within a fixed window before its born time,
        /// and the open-level check passes.
        /// </summary>
        public bool isShowBossIcon()
        {
            if (this.List_RandomBossInfo != null)
            {
                int timestamp = ServerTime.Instance.Timestamp;
                // The timestamp is shifted by a fixed offset and wrapped to the range 0 to 0x15180
                // - 1.
                int num2 = (timestamp + 0x7080) % 0x15180;
                for (int i = 0; i < this.List_RandomBossInfo.Count; i++)
                {
                    // Born value is bornHour*0xe10 + bornMin*60; the test passes when num2 lies in
                    // [born - 0x708, born). For born 50000 that is 48200 up to 49999.
                    if ((((num2 + 0x708) >= ((this.List_RandomBossInfo[i].bornHour * 0xe10) + (this.List_RandomBossInfo[i].bornMin * 60))) && (num2 < ((this.List_RandomBossInfo[i].bornHour * 0xe10) + (this.List_RandomBossInfo[i].bornMin * 60)))) && (this.List_RandomBossInfo[i].bossState == 1))
                    {
                        return OpenLevelLimitManager.CheckOpenState(0x4a, false);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sorts on bornHour only; OrderBy is stable, so bosses in the same hour keep their list
        /// order. A new list is returned and the source list is not reordered.
        /// </summary>
        private List<PCustomDataType.PRandomBoss> getListTimeShort(List<PCustomDataType.PRandomBoss> list)
        {
            return list.OrderBy<PCustomDataType.PRandomBoss, byte>(p => p.bornHour).ToList<PCustomDataType.PRandomBoss>();
        }

        /// <summary>
        /// True only when the history entry for the stored id has a positive bet rate.
        /// </summary>
        public bool ShowBossHistory()
        {
            if (this.dictHistory.Count > 0)
            {
                foreach (BOSSHistoryVo vo in this.dictHistory.Values)
                {
                    if ((vo.bet_rateNum > 0) && (vo.id == this.id))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Asks for the full boss list; the reply is expected to reach the first
        /// UpdatePrandomBossInfo overload.
        /// </summary>
        public void RequestOpenView()
        {
            MemoryStream stream = Module_47.write_47_1();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Sends the bet built from id, guessNum and list_betBoss as they stand, so these must be
        /// set first.
        /// </summary>
        public void RequestBet()
        {
            MemoryStream stream = Module_47.write_47_2(this.id, this.guessNum, this.list_betBoss);
            AppNet.gameNet.send(stream);
        }

        public void RequestReward(byte rewardType)
        {
            MemoryStream stream = Module_47.write_47_5(this.id, rewardType);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Asks for detail on one boss; the reply feeds SetRightInfo.
        /// </summary>
        public void RequestRightInfo(ushort id)
        {
            MemoryStream stream = Module_47.write_47_6(id);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// True only in a fight-status map whose subtype is 3.
        /// </summary>
        public bool IsSummonBossMap() => 
            ((MapParser.Instance.MapVo.type == MapType.MAP_FIGHT_STATUS) && (MapParser.Instance.MapVo.subtype == 3));
    }
}
