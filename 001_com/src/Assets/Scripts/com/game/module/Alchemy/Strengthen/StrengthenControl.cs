/*
 * Sends strengthen and free-upgrade requests for an equipment slot to the game server, and handles
 * the two matching replies. Each reply handler decodes its message and closes the waiting view. A
 * zero code then gives feedback, and any other code is shown through ErrorCodeManager. The
 * strengthen reply also reports its outcome to StrengthenMode and copies the returned rate onto
 * the slot cached in RoleMode.
 */
using System.IO;
using com.game;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Message;
using com.game.sound;
using com.net.interfaces;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy.Strengthen
{
internal class StrengthenControl : BaseControl<StrengthenControl>
{
    public StrengthenControl()
    {
    }



	/// <summary>
	/// 设置网络监听
	/// </summary>
	protected override void NetListener()
	{
		AppNet.main.addCMD (3585u, Fun_14_1);
		AppNet.main.addCMD (3590u, Fun_14_6);
	}

	/// <summary>
	/// 免费升级
	/// </summary>
	/// <param name="data"></param>
	private void Fun_14_6(INetData data)
	{
		SmeltStrenUpgradeMsg_14_6 msg = new SmeltStrenUpgradeMsg_14_6 ();
		msg.read (data.GetMemoryStream ());
		Singleton<WaitingView>.Instance.CloseView ();
		if (msg.code == 0)
		{
			MessageManager.Show (LanguageManager.GetWord ("AlchemyControl_100"));
			SoundMgr.Instance.PlayUIAudio ("3001");
		}
		else
		{
			ErrorCodeManager.ShowError (msg.code);
		}
	}

	/// <summary>
	/// 强化响应
	/// </summary>
	/// <param name="data"></param>
	private void Fun_14_1 (INetData data)
	{
		SmeltStrenMsg_14_1 msg = new SmeltStrenMsg_14_1 ();
		msg.read (data.GetMemoryStream ());
		Singleton<WaitingView>.Instance.CloseView ();

		// This runs before the code check, so StrengthenMode raises UPDATE_STREN with false when
		// the request fails as well.
		Singleton<StrengthenMode>.Instance.OnStren (msg.code == 0);

		if (msg.code == 0)
		{
			// msg.result picks which of the two UI effects is shown; both are only reached on a
			// zero code.
			if(msg.result)
			{
				EffectMgr.Instance.CreateUIEffect ("30002",Vector3.zero);
			}
			else
			{
				EffectMgr.Instance.CreateUIEffect ("30010",Vector3.zero);
			}

			PEquipPos equipPos = Singleton<RoleMode>.Instance.GetEquipPos (msg.pos);
			// If RoleMode has no slot for msg.pos, its rate is not updated, but the sound still
			// plays.
			if (equipPos != null)
			{
				equipPos.strenRate = msg.strenRate;
			}

			SoundMgr.Instance.PlayUIAudio ("3001");

		}
		else
		{
			ErrorCodeManager.ShowError (msg.code);
		}
	}

	/// <summary>
	/// 开始强化
	/// </summary>
	public void startStren(byte pos, byte n, bool isAutoBuy)
	{
		MemoryStream stream = Module_14.write_14_1(pos,n,isAutoBuy);
		AppNet.gameNet.send (stream);
    }

    /// <summary>
    /// 请求免费升级
    /// </summary>
    /// <param name="isAutoBuy"></param>
    public void requestUpgrade(byte pos, byte isAutoBuy)
    {
		MemoryStream stream = Module_14.write_14_6 (pos, isAutoBuy);
		AppNet.gameNet.send (stream);
    }
}
}
