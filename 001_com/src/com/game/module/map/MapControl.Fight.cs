using System.Collections;
using com.game.module.battle;
using com.game.module.test;
using com.game.vo;
using com.net.interfaces;
using PCustomDataType;
using Proto;

namespace com.game.module.map
{
    public partial class MapControl
    {
        // After the master's trump died in a duel: one frame for it to leave the map, then a trump
        // may change the master's body again.
        public IEnumerator CheckAuthChangeTrump(PlayerVo master)
        {
            yield return null;
            if (master != null && master.CurHp > 0)
            {
                CanChangeBody = true;
            }
        }

        // 4_51: the monsters' shields (the fight's target shows its own); a monster not on the map changes nothing.
        private void ReceiveMonShield(INetData data)
        {
            MapMonShieldMsg_4_51 msg = new MapMonShieldMsg_4_51();
            msg.read(data.GetMemoryStream());
            foreach (PMonShield shield in msg.list)
            {
                MonsterVo vo = Singleton<MonsterMgr>.Instance.GetMonster(shield.id.ToString());
                if (vo != null)
                {
                    vo.CurSheldDef = (int) shield.shield;
                    vo.MaxShielDef = (int) shield.shieldFull;
                    Singleton<BattleMode>.Instance.UpdateShield(vo);
                }
            }
        }

        // The guided map's next wave comes out: the monsters of the server's 4_7 that the guide
        // held back (MapControl.Live) leave the waiting list and enter the map.
        public void RefreshMonster()
        {
            MapMode mode = Singleton<MapMode>.Instance;
            foreach (uint id in mode.waitMonList)
            {
                CreateMonster(waitMons[id]);
            }
            mode.waitMonList.Clear();
            waitMons.Clear();
        }
    }
}
