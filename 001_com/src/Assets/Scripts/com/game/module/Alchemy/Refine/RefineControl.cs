/*
 * Sends refine requests for an equipment slot and handles the three server replies bound in
 * NetListener, pushing results into the RefineMode singleton. The rate-list reply replaces
 * RefineMode's per-slot list. Each refine reply then finds or adds that slot's entry in the same
 * list before raising RefineMode.RefineUpdate. So the list must be fetched through GetAddRateList
 * first for per-slot values to be tracked. Refine error codes also stop the view's auto-refine.
 */
using com.game;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;

namespace Assets.Scripts.com.game.module.Alchemy.Refine
{
   internal class RefineControl : BaseControl<RefineControl>
   {
      /// <summary>
      /// Screen offset passed to the success effect, built once in the constructor as 0.3 up on the
      /// y axis.
      /// </summary>
      private UnityEngine.Vector3 vec;

      public RefineControl()
      {
         vec = new UnityEngine.Vector3(0, 0.3f, 0);
      }

      protected override void NetListener()
      {
         // Each command id is mapped to exactly one handler below.
         AppNet.main.addCMD(3587u, FUN_14_3);
         AppNet.main.addCMD(3619u, FUN_14_35);
         AppNet.main.addCMD(3630u, FUN_14_46);
      }

      /// <summary>
      /// 處理 14-46 开启自动洗炼消息
      /// </summary>
      /// <param name="data"></param>
      private void FUN_14_46(INetData data)
      {
         var recvdata = new SmeltUpgradeRefineMsg_14_46();
         recvdata.read(data.GetMemoryStream());

         // A nonzero code shows the error text; a zero code needs no further handling here.
         if (recvdata.code!=0)
         {
            ErrorCodeManager.ShowError(recvdata.code);
            return;
         }

      }

      public void GetAddRateList()
      {
         var send = Module_14.write_14_35();
         AppNet.gameNet.send(send);
      }

      private void FUN_14_35(INetData receiveData)
      {
         var msg = new SmeltRefineAddRateMsg_14_35();
         msg.read(receiveData.GetMemoryStream());
         Singleton<RefineMode>.Instance.UpdateAddRateList(msg.list);
      }

      /// <summary>
      /// 洗炼 回应
      /// </summary>
      /// <param name="data"></param>
      private void FUN_14_3(INetData data)
      {
         // Closed before the code check, so the waiting view is dismissed for errors as well as
         // for results.
         Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
         var msg = new SmeltRefineMsg_14_3();
         msg.read(data.GetMemoryStream());
         if (msg.code != 0)
         {
            // Auto-refine is stopped on any error code before the error is shown.
            Singleton<RefineView>.Instance.StopAutoRefine();
            ErrorCodeManager.ShowError(msg.code);
            return;
         }

         var state = msg.state;

         switch (state)
         {
            // Only state 1 plays the success effect; every other state shows the failure message.
            case 1:
               //成功

               EffectMgr.Instance.CreateUIEffect("30002", vec,null,true);
               break;
            default:
               //失败
               MessageManager.Show(LanguageManager.GetWord("RefineControl_100"), MessageManager.ShowType.FAST);
               break;
         }

         // The list stays null until a rate-list reply arrives, and until then per-slot rates are
         // not recorded. A slot missing from the list gets a new entry: if pos 4 is absent, an
         // entry with key 4 is added, and it is then given val = addRate.
         if (Singleton<RefineMode>.Instance.ListAddRate != null)
         {
            var epKeyValue = Singleton<RefineMode>.Instance.ListAddRate.Find(o => o.key == msg.pos);
            if (epKeyValue == null)
            {
               epKeyValue = new PCustomDataType.PKeyValue
               {
                  key = msg.pos
               };
               Singleton<RefineMode>.Instance.ListAddRate.Add(epKeyValue);
            }
            epKeyValue.val = msg.addRate;
         }

         // Raised for both success and failure states, after the rate list is current.
         Singleton<RefineMode>.Instance.DataUpdate(RefineMode.RefineUpdate);
      }

      public void Request14_3(byte pos, bool autoBuy,bool isUseMyjz)
      {
         var send = Module_14.write_14_3(pos, autoBuy,isUseMyjz);
         AppNet.gameNet.send(send);
      }

      /// <summary>
      /// 自动洗练 请求 消息 
      /// </summary>
      /// <param name="pos"></param>
      public void Request14_46(byte pos)
      {
         var send = Module_14.write_14_46(pos);
         AppNet.gameNet.send(send);
      }
   }
}
