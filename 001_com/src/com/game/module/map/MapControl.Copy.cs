using Assets.Scripts.com.game.utils.Tile;
using com.game.module.SystemData;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.effect;
using com.u3d.bases.display.vo;

namespace com.game.module.map
{
    public partial class MapControl
    {
        /// <summary>The copy ends left seconds from now (MapMode.EndTimestamp, which the copy views count down to).</summary>
        public void ChangeDungeonLeftTime(uint left)
        {
            MapMode.EndTimestamp = ServerTime.Instance.Timestamp + (int)left;
        }

        /// <summary>Picks up every drop still lying on the map (before a copy's settlement moves the player on).</summary>
        public void PickDropItems()
        {
            ClickEventHandler.PickDropthing();
        }

        /// <summary>Puts the current map's transfer points on it again (a maze floor that opens its way on).</summary>
        public void CreateMapPoint(uint mapId)
        {
            foreach (MapTransferVo transfer in MapParser.Instance.mapDataVo.transfers)
            {
                DisplayVo vo = new DisplayVo();
                vo.Id = (ulong)transfer.id;
                vo.X = transfer.x;
                vo.Y = transfer.z;
                MapPointDisplay display = DisplayCreater.CreateMapPoint(vo);
                display.mapId = mapId.ToString();
                display.jumpMapId = (uint)transfer.tar_Map;
            }
        }
    }
}
