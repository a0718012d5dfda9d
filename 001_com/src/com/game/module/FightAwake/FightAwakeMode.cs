/*
 * Holds the client's fight-spirit state: the latest info message, anger, the cooldown deadline and
 * a summon flag. Each Update method replaces part of that state and broadcasts one of five event
 * codes through DataUpdateWithParam so that listeners can refresh. The class also turns config
 * rows into attribute lists and decides whether the advance tip should show. That decision is
 * cached until NeedReCheckTips is set again, which every info update does.
 */
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.vo;
using com.net.interfaces;
using Com.Game.Module.Role;
using com.u3d.bases.display.character;
using Proto;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.Guild;
using com.game.module.map;

namespace com.game.module.FightAwake
{
    class FightAwakeMode : BaseMode<FightAwakeMode>
    {
        public FightSpiritInfoMsg_108_1 m_CurFightSpiritInfo;

        /// <summary>
        /// These codes are the first argument of DataUpdateWithParam, and listeners use them to
        /// tell the updates apart.
        /// </summary>
        public const byte UPDATE_FIGHT_SPIRIT_INFO = 1;
        public const byte UPDATE_SPIRIT_ANGER = 2;
        public const byte UPDATE_WORK = 3;
        public const byte UPDATE_FIGHT_SPIRIT_STOPAUTO = 4;
        public const byte UPDATE_FIGHT_SPIRIT_ADVANCE = 5;
        /// <summary>
        /// This flag is true on construction and is set back to true by every work update.
        /// </summary>
        public bool canCreatFight;
        public int FightSpiritCd;
        public bool FightCD;

        public bool isZhaoHuan;
        public FightAwakeMode()
        {
            canCreatFight = true;
        }

        public void UpdateFightSpiritCd(ushort cd)
        {
            // The relative cooldown is stored as an absolute server time: cd 30 at timestamp 1000
            // gives 1030.
            FightSpiritCd = cd + ServerTime.Instance.Timestamp;
        }

        public void UpdateFightSpiritInfo(FightSpiritInfoMsg_108_1 info)
        { 
            // The tips are built from the old info before it is replaced. Going from level 3 to 4,
            // the tips therefore show level 4's name and model with level 3's rewards. A first
            // info message, or a level of 1 or less, opens no tips.
            if (m_CurFightSpiritInfo != null && m_CurFightSpiritInfo.lvl != info.lvl && info.lvl > 1)
            {
                Singleton<AdvancetipsView>.Instance.OpenView(new FightAwakeAdvancetipsMode(m_CurFightSpiritInfo));
                DataUpdateWithParam(UPDATE_FIGHT_SPIRIT_STOPAUTO, null);
            }
            m_CurFightSpiritInfo = info;
            NeedReCheckTips = true;
            DataUpdateWithParam(UPDATE_FIGHT_SPIRIT_INFO, info);
        }

        public void ChooseFightSpirit(byte lvl)
        {
            // This relies on an earlier info reply having set m_CurFightSpiritInfo.
            m_CurFightSpiritInfo.activeLvl = lvl;
            DataUpdateWithParam(UPDATE_FIGHT_SPIRIT_INFO, m_CurFightSpiritInfo);
        }

        public void UpdateWork(FightSpiritWorkMsg_108_3 msg)
        {
            canCreatFight = true;
            var player = AppMap.Instance.GetPlayer(msg.roleId.ToString());
            // The local player's data comes from MeVo and anyone else's from PlayerMgr. The map
            // display object is looked up separately and may be missing.
            PlayerVo playerVo = msg.roleId == MeVo.instance.Id ? MeVo.instance : PlayerMgr.instance.getPlayer(msg.roleId);
            if (playerVo != null)
            {
                // Only the first work entry is kept. An empty list clears the spirit and removes
                // the master's followers.
                playerVo.NeedCreateFightSpirit = msg.work.Count == 0 ? null : msg.work[0];
                playerVo.isHaveFightSpirit = playerVo.NeedCreateFightSpirit != null;
                if (playerVo.NeedCreateFightSpirit == null)
                {
                    PlayerMgr.instance.removeFollowsByMaster(playerVo.Id, true);
                }
                if (player != null)
                {
                    // The spirit is only created when the player is on the map. isZhaoHuan is set
                    // for the local player only and is never cleared here.
                    if (playerVo.NeedCreateFightSpirit != null)
                    {
                        player.CreateFightSpirit();
                        if (msg.roleId == MeVo.instance.Id)
                        {
                            isZhaoHuan = true;
                        }
                    }
                }
            }

            // The event is broadcast even when no player data was found.
            DataUpdateWithParam(UPDATE_WORK, msg.roleId);
        }

        private float _spiritAnger;
        public float SpiritAnger
        {
            get { return _spiritAnger; }
            set { _spiritAnger = value; }
        }
        public void UpdateSpiritAnger(uint spiritAnger)
        {
            SpiritAnger = (float)spiritAnger;
            DataUpdateWithParam(UPDATE_SPIRIT_ANGER, SpiritAnger);
        }

        public void UpdateSpellbookAdvance(bool isstop)
        {
            if (isstop)
            {
                DataUpdateWithParam(UPDATE_FIGHT_SPIRIT_STOPAUTO, null);
            }
            else
            {
                DataUpdateWithParam(UPDATE_FIGHT_SPIRIT_ADVANCE, null);
            }

        }

        public SysFightAwakeVo GetSysFightAwakeVo(uint lvl)
        {
            // Level 0 has no row and returns null, and GetSpellbookAttrList then returns an empty
            // list.
            if (lvl == 0) return null;
            return BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(lvl);
        }
        public List<PCustomDataType.PKeyValue[]> GetSpellbookAttrList(uint lvl = 0)
        {
            var vo = GetSysFightAwakeVo(lvl);
            var attrs = new List<PCustomDataType.PKeyValue[]>();
            if (vo == null) return attrs;
            // Each att group becomes one PKeyValue array. Each inner entry is read as a key at
            // index 0 and a value at index 1. AllAttr reads only element 0 of the result.
            for (int i = 0; i < vo.att.Length; i++)
            {
                var list = vo.att[i];
                var arr = new PCustomDataType.PKeyValue[list.Length];
                for (var j = 0; j < list.Length; j++)
                {
                    PCustomDataType.PKeyValue kv = new PCustomDataType.PKeyValue();
                    kv.key = list[j][0];
                    kv.val = list[j][1];
                    arr[j] = kv;
                }
                attrs.Add(arr);
            }

            return attrs;
        }

        private bool _needReCheckTips = false;
        public bool NeedReCheckTips
        {
            get { return _needReCheckTips; }
            set { _needReCheckTips = value; }
        }

        bool isShowTips;
        /// <summary>
        /// This only reflects the last time ShowQiPao recomputed, so it can be stale until
        /// ShowQiPao is read.
        /// </summary>
        public override bool ShowTips
        {
            get { return isShowTips; }
        }

        private bool _isShowQiPao = false;
        public bool ShowQiPao
        {
            get
            {
                // The tip check runs lazily, at most once after each info update, and sets both
                // cached flags.
                if (NeedReCheckTips)
                {
                    _isShowQiPao = isShowTips = checkAdvancedQiPqoTips();
                    NeedReCheckTips = false;
                }
                    return _isShowQiPao;
            }
        }

        /// <summary>
        /// The result is true only when rows exist for both the current and the next level and the
        /// bag holds enough of the current row's goods[0]. For example, goods [x, 5] with 6 in the
        /// bag gives true.
        /// </summary>
        public bool checkAdvancedQiPqoTips()
        {
            var info = m_CurFightSpiritInfo;
            if (info == null) return false;
            var dataVo = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(info.lvl);
            if (dataVo == null) return false;
            var advancedVo = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(info.lvl + 1);
            if (advancedVo == null) return false;
            var needItems = dataVo.goods;
            var itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)needItems[0]);
            return needItems[1] <= itemCount;
        }
    }
}
