/*
 * Sends dragon spirit dress or demount requests to the game server and handles the reply.
 * NetListener registers Fun_5_34 for command 1314, and requestDemountOrDress writes and sends the
 * request. The handler passes a successful reply to the DragonSpiritMode singleton; otherwise it
 * shows a message.
 */
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class DragonSpiritViewControl : BaseControl<DragonSpiritViewControl>
{
	public DragonSpiritViewControl()
	{
	}

    protected override void NetListener()
	{
        AppNet.main.addCMD(1314u, new NetMsgCallback(Fun_5_34));
	}

    public void requestDemountOrDress(byte actionType, uint id, byte pos)
	{
		MemoryStream stream = Proto.Module_5.write_5_34(actionType, id, pos);
		AppNet.gameNet.send(stream);
    }

	private void Fun_5_34(INetData data)
	{
		GoodsDragonSpiritActionMsg_5_34 response = new GoodsDragonSpiritActionMsg_5_34();
		response.read(data.GetMemoryStream());
		// Code 0 means success. Code 0x20d gets its own localized text, and any other nonzero code
		// goes to the shared error display.
		if (response.code == 0)
		{
			Singleton<DragonSpiritMode>.Instance.UpdateDemountOrDress(response);
		}
		else if (response.code == 0x20d)
		{
			MessageManager.Show(LanguageManager.GetWord("DragonSpiritView_100"), MessageManager.ShowType.NORMAL);
		}
		else
		{
			ErrorCodeManager.ShowError(response.code);
		}
	}
}
