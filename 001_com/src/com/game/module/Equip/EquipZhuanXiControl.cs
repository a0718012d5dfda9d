/*
 * Sends the ZhuanXi request for one equipment piece and handles the server's reply. Change writes
 * the storage position and equipment id into a 14_32 message and sends it. The reply, registered
 * under command 3616, closes the waiting view. On code 0 it plays UI effect 30002 with a callback
 * that passes the message to EquipZhuanXiMode; any other code is shown as an error.
 */
namespace Com.Game.Module.Equip
{
	using Com.Game.Module.Waiting;
	using com.game.Public.Message;
	using com.game.module.test;
	using com.game.module.effect;
	using com.game;
	using com.net.interfaces;
	using com.net;
	using System.IO;
	using Proto;

	internal class EquipZhuanXiControl : BaseControl<EquipZhuanXiControl>
	{
		protected override void NetListener ()
		{
			AppNet.main.addCMD (3616u, Func_14_32);
		}

		private void Func_14_32 (INetData data)
		{
			WaitingView.Instance.CloseView ();
			SmeltChangeGroupMsg_14_32 msg = new SmeltChangeGroupMsg_14_32 ();
			msg.read (data.GetMemoryStream ());
			if (msg.code == 0) {
				EffectMgr.Instance.CreateUIEffect ("30002", UnityEngine.Vector3.zero, delegate {
					EquipZhuanXiMode.Instance.onZhuanXiSucc (msg);
				}, true);
			} else {
				ErrorCodeManager.ShowError (msg.code);
			}
		}

		public void Change (byte repos, uint equipId)
		{
			MemoryStream stream = Module_14.write_14_32 (repos, equipId);
			AppNet.gameNet.send (stream);
		}
	}
}

internal static class EquipZhuanXiPGoods
{
	public const byte POTENTIAL = 22;
	public const byte POTENTIAL_2 = 26;
	/// <summary>
	/// True only for a non-null equipment whose SysEquipVo goods_price is 22 or 26. The view uses
	/// this to decide which bag entries can be picked.
	/// </summary>
	public static bool CanZhuanXi (this PCustomDataType.PGoods pGoods)
	{
		if (pGoods == null || !com.game.consts.GoodsConst.IsEquip (pGoods.goodsId)) {
			return false;
		}
		var equipData = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysEquipVo> (pGoods.goodsId);
		return equipData.goods_price == POTENTIAL || equipData.goods_price == POTENTIAL_2;
	}
}
