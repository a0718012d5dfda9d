/*
 * Keeps the client's chest state: four slots keyed by position, the chest log, and a flag for
 * whether any chest needs action. The request methods build Module_119 packets and send them on
 * the game connection. SurpriseChestControl feeds the replies back into the Update methods. Each
 * of these replaces data and raises one DataUpdate code: UPDATE_BOX for one slot, UPDATE_ALLBOX
 * for all slots, UPDATE_LOG for the log and UPDATE_HHHD for the flag. CanOpen combines that flag
 * with an open-level check.
 */
namespace com.game.module.surpriseChest
{
    using com.game.manager;
    using com.game.module.test;
    using Com.Game.Module.Role;
    using PCustomDataType;
    using Proto;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public class SurpriseChestMode : BaseMode<SurpriseChestMode>
    {
        public Dictionary<int, PSurpriseChest> chestDic = new Dictionary<int, PSurpriseChest>();
        public List<PSurpriseChestLog> logList = new List<PSurpriseChestLog>();
        public bool canOpen;
        public const int UPDATE_BOX = 1;
        public const int UPDATE_ALLBOX = 2;
        public const int UPDATE_LOG = 3;
        public const int UPDATE_HHHD = 4;

        public void GetInfo()
        {
            MemoryStream stream = Module_119.write_119_1();
            AppNet.gameNet.send(stream);
        }

        public void GetReward(byte pos, byte isForce)
        {
            MemoryStream stream = Module_119.write_119_3(pos, isForce);
            AppNet.gameNet.send(stream);
        }

        public void Help(ulong roleId, byte pos)
        {
            MemoryStream stream = Module_119.write_119_5(roleId, pos);
            AppNet.gameNet.send(stream);
        }

        public void OpenBox(byte pos)
        {
            MemoryStream stream = Module_119.write_119_2(pos);
            AppNet.gameNet.send(stream);
        }

        public void UpdateChestInfo(List<PSurpriseChest> list)
        {
            this.chestDic.Clear();
            // Cleared here but recalculated by UpdateHhhd once all slots are filled.
            this.canOpen = false;
            // Exactly four slots are read, so the list must hold at least four entries. Clear runs
            // first because Add throws on a key that already exists.
            for (int i = 0; i < 4; i++)
            {
                this.chestDic.Add(i, list[i]);
            }
            base.DataUpdate(UPDATE_ALLBOX);
            this.UpdateHhhd();
        }

        public void UpdateChestLog(List<PSurpriseChestLog> list)
        {
            // The received list is stored as is, not copied.
            this.logList = list;
            base.DataUpdate(UPDATE_LOG);
        }

        public void UpdateGetReward(PSurpriseChest info)
        {
            // Cleared without recalculation, so the flag stays false until the next UpdateHhhd.
            this.canOpen = false;
            // Indexing by info.pos replaces that slot, or adds it if the key is new.
            this.chestDic[info.pos] = info;
            base.DataUpdate(UPDATE_BOX);
        }

        public void UpdateHhhd()
        {
            this.canOpen = false;
            List<PSurpriseChest> list = Enumerable.ToList<PSurpriseChest>(this.chestDic.Values);
            for (int i = 0; i < list.Count; i++)
            {
                // A slot counts as actionable in two cases. It holds goods with time 0 (for
                // example goodsId 5 and time 0). Or it is open and empty (goodsId 0, isOpen 1)
                // while the bag holds at least one chest item.
                if (((list[i].time == 0) && (list[i].goodsId != 0)) || (((list[i].goodsId == 0) && (list[i].isOpen == 1)) && (this.chestBagDic.Count > 0)))
                {
                    this.canOpen = true;
                }
            }
            base.DataUpdate(UPDATE_HHHD);
        }

        public void UpdateOpen(PSurpriseChest info)
        {
            this.chestDic[info.pos] = info;
            base.DataUpdate(UPDATE_BOX);
        }

        public void UpdateUse(PSurpriseChest info)
        {
            this.chestDic[info.pos] = info;
            base.DataUpdate(UPDATE_BOX);
        }

        public void UseChest(byte pos, uint goodsId)
        {
            MemoryStream stream = Module_119.write_119_4(pos, goodsId);
            AppNet.gameNet.send(stream);
        }

        public List<PGoods> chestBagDic
        {
            get
            {
                // Rebuilt from GoodsMode on every read and filtered to goods of type 1 and subtype
                // 12. Each check in UpdateHhhd therefore rescans the bag.
                return Enumerable.ToList<PGoods>(from i in Singleton<GoodsMode>.Instance.GoodsDic.Values
                    where (BaseDataMgr.instance.getGoodsVo(i.goodsId).type == 1) && (BaseDataMgr.instance.getGoodsVo(i.goodsId).subtype == 12)
                    select i);
            }
        }

        public bool CanOpen
        {
            get
            {
                // The cached flag only shows when the level check passes too, so the flag alone
                // can be true while CanOpen is false.
                return (this.canOpen && OpenLevelLimitManager.CheckOpenState(0x13d, false));
            }
        }

    }
}
