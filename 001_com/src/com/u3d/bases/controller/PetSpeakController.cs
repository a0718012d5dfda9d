/*
 * Speaking AI controller for pets whose per-frame Update hook is empty, so it does no work each
 * frame.
 */
using com.game;
using com.game.module.test;
using com.game.vo;
using com.game.module.effect;
using com.game.utils;


namespace com.u3d.bases.controller
{
    public class PetSpeakController : AiControllerBase
    {
       
       
       
        private void Update()
        {
           
            
        }



    }
}
