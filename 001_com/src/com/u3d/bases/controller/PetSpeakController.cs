using com.game;
using com.game.Command;
using com.game.Command.Request;
using com.game.module.test;
using com.game.vo;
using com.game.module.effect;
using com.game.utils;
using LuaFramework;


namespace com.u3d.bases.controller
{
    /// <summary>
    /// Adds nothing to AiControllerBase, as its Update is empty.
    /// </summary>
    public class PetSpeakController : AiControllerBase
    {
       
       
       
        private void Update()
        {
           
            
        }



    }
}
