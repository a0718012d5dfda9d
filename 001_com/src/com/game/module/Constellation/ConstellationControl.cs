/*
 * Keeps the constellation slots in step with the server. NetListener registers four message
 * handlers. Goods update and delete messages are filtered to the constellation repository and
 * forwarded to ConstellationMode, and the extra-count message sets its ExtraCount. SetGoods sends
 * a 5_20 action request behind a waiting view. The 5_20 reply closes that view, then either shows
 * the error code or signals a refresh of the list and the extra count.
 */
using com.game.consts;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;
using System.IO;

namespace com.game.module.Constellation
{
  internal class ConstellationControl : BaseControl<ConstellationControl>
  {
    /// <summary>
    /// Each handler is bound to its command id here, so none of them runs until this registration
    /// has happened.
    /// </summary>
    protected override void NetListener()
    {
      AppNet.main.addCMD(1281U, new NetMsgCallback(this.Fun_5_1));
      AppNet.main.addCMD(1282U, new NetMsgCallback(this.Fun_5_2));
      AppNet.main.addCMD(1300U, new NetMsgCallback(this.Fun_5_20));
      AppNet.main.addCMD(1304U, new NetMsgCallback(this.Fun_5_24));
    }

    private void Fun_5_24(INetData receiveData)
    {
      GoodsConstellationExtraCountMsg_5_24 extraCountMsg524 = new GoodsConstellationExtraCountMsg_5_24();
      extraCountMsg524.read(receiveData.GetMemoryStream());
      Singleton<ConstellationMode>.Instance.UpdateExtraCount(extraCountMsg524.count);
    }

    private void Fun_5_2(INetData data)
    {
      GoodsDeleteMsg_5_2 goodsDeleteMsg52 = new GoodsDeleteMsg_5_2();
      goodsDeleteMsg52.read(data.GetMemoryStream());
      // Goods messages for other repositories are dropped, so only goods in the constellation
      // repository ever reach equipList.
      if (goodsDeleteMsg52.repos != GoodsConst.REPOS_CONSTELLATION)
        return;
      Singleton<ConstellationMode>.Instance.RemoveEquips(goodsDeleteMsg52.id);
    }

    private void Fun_5_1(INetData data)
    {
      GoodsInfoMsg_5_1 goodsInfoMsg51 = new GoodsInfoMsg_5_1();
      goodsInfoMsg51.read(data.GetMemoryStream());
      if (goodsInfoMsg51.repos != GoodsConst.REPOS_CONSTELLATION)
        return;
      Singleton<ConstellationMode>.Instance.UpdateEquipsInfo(goodsInfoMsg51.goodsInfo);
    }

    private void Fun_5_20(INetData data)
    {
      // The waiting view is closed before the code is checked, so it closes on both success and
      // error replies.
      Singleton<WaitingView>.Instance.CloseView();
      GoodsConstellationActionMsg_5_20 constellationActionMsg520 = new GoodsConstellationActionMsg_5_20();
      constellationActionMsg520.read(data.GetMemoryStream());
      if (constellationActionMsg520.code != 0)
      {
        ErrorCodeManager.ShowError(constellationActionMsg520.code);
      }
      else
      {
        // On success no data is applied here; listeners are only told to re-read the list and the
        // extra count from ConstellationMode.
        Singleton<ConstellationMode>.Instance.DataUpdate(ConstellationMode.UPDATE_LIST);
        Singleton<ConstellationMode>.Instance.DataUpdate(ConstellationMode.UPDATE_EXTRA_COUNT);
      }
    }

    public void SetGoods(byte actionType, uint id, byte pos)
    {
      // Opens the waiting view that stays up until the 5_20 reply reaches Fun_5_20.
      Singleton<WaitingView>.Instance.OpenView(true);
      MemoryStream memoryStream = Module_5.write_5_20(actionType, id, pos);
      AppNet.gameNet.send(memoryStream);
    }
  }
}
