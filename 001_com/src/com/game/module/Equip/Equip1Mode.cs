using com.game.module.test;

namespace Com.Game.Module.Equip
{
    /// <summary>Tells the equipment views that a piece was put on (14_5) or equipment was destroyed.</summary>
    public class Equip1Mode : BaseMode<Equip1Mode>
    {
        public readonly int UPDATE_EQUIP_SUCC = 1;
        public readonly int UPDATE_EQUIP_DESTORY = 2;

        public void UpdateEquipSucc()
        {
            DataUpdate(UPDATE_EQUIP_SUCC);
        }

        public void UpdateEquipDestroy()
        {
            DataUpdate(UPDATE_EQUIP_DESTORY);
        }
    }
}
