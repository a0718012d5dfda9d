/*
 * Declares the soul eating view. All three public methods have empty bodies, so calls to them,
 * including OnEatCallBack from SoulControl's batch-eat reply, have no effect.
 */
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using com.game.manager;
using com.game.data;
using com.game.consts;
using com.game.Public.Message;

namespace Com.Game.Module.Soul
{
    public class SoulEatView : BaseView<SoulEatView>
    {
        public void OpenTheView(PCustomDataType.PSoul data = null)
        {
        }
        public void ClickOnMove(GameObject Mine, GameObject btn, byte types, PCustomDataType.PSoul _Soul)
        {
        }
        public void OnEatCallBack()
        {
          
        }
    }
}
