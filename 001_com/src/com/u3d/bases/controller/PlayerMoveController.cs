using com.game;
using com.game.vo;
using com.game.vo.vector;
using com.game.manager;
using com.game.module.map;
using com.game.module.core;
using com.u3d.bases.astar;
using com.u3d.bases.loader;
using com.u3d.bases.display.character;
using com.u3d.bases.collider;
using com.u3d.bases.display;
using com.u3d.bases.loader.resLoader;
using com.u3d.bases.pathfinding;
using com.game.module.test;
using com.u3d.bases.controller;
using LuaFramework;

namespace com.u3d.bases.controller
{
    public class PlayerMoveController : MoveControllerBase
    {
         /// <summary>
         /// Only forwards to MoveControllerBase.Update, so this class adds no per-frame behaviour
         /// of its own.
         /// </summary>
         private void Update()
        {
            base.Update();
        }



    }
}
