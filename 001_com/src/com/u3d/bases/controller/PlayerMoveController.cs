/*
 * Player movement controller whose per-frame Update only hands off to the movement logic in
 * MoveControllerBase.
 */
using com.game;
using com.game.vo;
using com.game.manager;
using com.game.module.map;
using com.u3d.bases.display.character;
using com.u3d.bases.display;
using com.game.module.test;
using com.u3d.bases.controller;

namespace com.u3d.bases.controller
{
    public class PlayerMoveController : MoveControllerBase
    {
         private void Update()
        {
            base.Update();
        }



    }
}
