/*
 * Sends the ZhuanZhi request for one equipment piece and handles the reply. Change writes the
 * storage position and equipment id into a 14_36 message and sends it. The reply, registered under
 * command 3620, closes the waiting view. On code 0 it plays UI effect 30002 with a callback that
 * passes the message to EquipZhuanZhiMode; any other code is shown as an error.
 */
namespace Com.Game.Module.Equip
{
	using Com.Game.Module.Waiting;
	using com.game.module.Alchemy.SimpleBag;
	using com.game.Public.Message;
	using com.game.Public.Rules;
	using com.game.module.test;
	using com.game.module.effect;
	using com.game;
	using com.net.interfaces;
	using com.net;
	using System.IO;
	using Proto;

	internal class EquipZhuanZhiControl : BaseControl<EquipZhuanZhiControl>
	{
		protected override void NetListener ()
		{
			AppNet.main.addCMD (3620u, Func_14_36);
		}

		private void Func_14_36 (INetData data)
		{
			WaitingView.Instance.CloseView ();
			SmeltChangeJobMsg_14_36 msg = new SmeltChangeJobMsg_14_36 ();
			msg.read (data.GetMemoryStream ());
			if (msg.code == 0) {
                EffectMgr.Instance.CreateUIEffect("30002", UnityEngine.Vector3.zero, () =>{
                    EquipZhuanZhiMode.Instance.onZhuanZhiSucc(msg);
                }, true);
			} else {
				ErrorCodeManager.ShowError (msg.code);
			}
		}

		public void Change (byte repos, uint equipId)
		{
			MemoryStream stream = Module_14.write_14_36 (repos, equipId);
			AppNet.gameNet.send (stream);
		}
	}
}

internal static class EquipZhuanZhiPGoods
{
	public const byte POTENTIAL = 22;
	public const byte POTENTIAL_2 = 26;
	public const byte POTENTIAL_3 = 30;
	/// <summary>
	/// True only for a non-null equipment whose goods_price is 22, 26 or 30, one value more than
	/// CanZhuanXi accepts. EquipZhuanZhiMode picks a different cost item for each of these values.
	/// </summary>
	public static bool CanZhuanZhi (this PCustomDataType.PGoods pGoods)
	{
		if (pGoods == null || !com.game.consts.GoodsConst.IsEquip (pGoods.goodsId)) {
			return false;
		}
		var equipData = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysEquipVo> (pGoods.goodsId);
		return equipData.goods_price == POTENTIAL || equipData.goods_price == POTENTIAL_2 || equipData.goods_price == POTENTIAL_3;
	}
}
