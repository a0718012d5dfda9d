using Assets.Scripts.com.game.utils.Tile;
using com.game.autoroad;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.Copy;
using UnityEngine;

namespace com.game.module.map
{
    public partial class MapControl
    {
        /// <summary>
        /// The HUD opens on every scene; the first scene also starts what AppFacde runs once the
        /// player is in the world. The map's own parts come first: the scene's map object, the
        /// last map's figures gone, the path finder on the new tiles, the NPCs of the map data,
        /// its traps, and the rest of a walk that crosses maps.
        /// </summary>
        partial void IntoScene(bool first)
        {
            CanChangeBody = true;
            MapParser.Instance.MapGameObject = GameObject.Find("Map");
            AppMap.Instance.dispose();
            AutoRoad.intance.InitAStar();
            foreach (MapElementVo npc in MapParser.Instance.npcs)
            {
                Singleton<NpcMgr>.Instance.CreateNpc((uint)npc.id, npc.x, npc.z);
            }
            TrapSpawnMgr.instance.start();
            Singleton<MainView>.Instance.OpenView();
            if (first)
            {
                AppFacde.instance.InitAfterIntoScene();
            }
            AutoRoad.intance.CheckCrossMove();
        }
    }
}
