/*
 * Handles the three server replies of the collect protocol and turns them into CollectMode events
 * and player messages. NetListener binds each command id to one handler, and each handler reads
 * its proto message from the data stream before acting. The start reply raises EVENT_COLLECTSTART
 * on success or EVENT_COLLECTSTOP on failure. The end reply always raises EVENT_COLLECTSTOP and
 * then shows an error, a no-reward message or the rewards. The quit reply raises
 * EVENT_COLLECTSTOP, and CollectView listens for these events to show or hide its progress bar.
 */
using Com.Game.Module.CommonNewItemsAlert;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.debug;
using com.net.interfaces;
using System.Text;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class CollectControl : BaseControl<CollectControl>
{
	protected override void NetListener()
	{
		AppNet.main.addCMD(0x3e01, new NetMsgCallback(Fun_62_1));
		AppNet.main.addCMD(0x3e02, new NetMsgCallback(Fun_62_2));
		AppNet.main.addCMD(0x3e03, new NetMsgCallback(Fun_62_3));
	}


	private void Fun_62_1(INetData data)
	{
		Proto.CollectStartMsg_62_1 collectStartMsg_62_ = new Proto.CollectStartMsg_62_1();
		collectStartMsg_62_.read(data.GetMemoryStream());
		// A nonzero code is a refusal: the stop event clears the view's collectId and hides the
		// bar before the error text shows, and isCollect is then set to true.
		if (collectStartMsg_62_.code != 0)
		{
			Singleton<CollectMode>.Instance.DataUpdateWithParam(39, collectStartMsg_62_.id);
			ErrorCodeManager.ShowError(collectStartMsg_62_.code);
			Singleton<CollectMode>.Instance.isCollect = true;
		}
		else
		{
			// For type 2 the target is looked up as a monster by id, and when it has an
			// ActionControler its walking is stopped so it stays in place during the collect.
			if (collectStartMsg_62_.type == 2)
			{
				com.u3d.bases.display.character.MonsterDisplay monster = AppMap.Instance.GetMonster(collectStartMsg_62_.id.ToString());
				if (monster != null)
				{
					com.u3d.bases.display.controler.ActionControler actionControler = monster.Controller as com.u3d.bases.display.controler.ActionControler;
					if (actionControler != null)
					{
						actionControler.StopWalk(true);
					}
				}
			}
			// The start event makes CollectView reset its start time, so the progress bar is timed
			// from this reply rather than from the request.
			Singleton<CollectMode>.Instance.DataUpdateWithParam(38, collectStartMsg_62_.id);
		}
	}

	private void Fun_62_2(INetData data)
	{
		// Closes the waiting view that CollectMode.CollectEnd opened when the end request was
		// sent.
		Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
		Proto.CollectEndMsg_62_2 collectEndMsg_62_ = new Proto.CollectEndMsg_62_2();
		collectEndMsg_62_.read(data.GetMemoryStream());
		// The stop event is raised before the code check, so the view's collect state is cleared
		// even when the server reports an error.
		Singleton<CollectMode>.Instance.DataUpdateWithParam(39, collectEndMsg_62_.id);
		if (collectEndMsg_62_.code != 0)
		{
			ErrorCodeManager.ShowError(collectEndMsg_62_.code);
			return;
		}
		// With no goods, the message comes from the trap config for elemId. With type 1, trap type
		// 11 gives a fixed message and trap type 13 gives none. Otherwise the trap's text is shown
		// with a suffix, or, for type 2 without text, its own message, or a default one.
		if (collectEndMsg_62_.goods.Count == 0)
		{
			SysTrapVo dataById = BaseDataMgr.instance.GetDataById<SysTrapVo>(collectEndMsg_62_.elemId);
			if (collectEndMsg_62_.type == 1)
			{
				if (dataById != null && dataById.type == 11)
				{
					MessageManager.Show(LanguageManager.GetWord("CollectControl_300"), MessageManager.ShowType.NORMAL);
					return;
				}
				if (dataById != null && dataById.type == 13)
				{
					return;
				}
			}
			if (dataById != null && !string.IsNullOrEmpty(dataById.text))
			{
				MessageManager.Show(dataById.text + LanguageManager.GetWord("CollectControl_400"), MessageManager.ShowType.NORMAL);
			}
			else if (collectEndMsg_62_.type == 2)
			{
				MessageManager.Show(LanguageManager.GetWord("CollectControl_500"), MessageManager.ShowType.NORMAL);
			}
			else
			{
				MessageManager.Show(LanguageManager.GetWord("CollectControl_100"), MessageManager.ShowType.NORMAL);
			}
			return;
		}
		com.u3d.bases.display.character.TrapDisplay trapDisplay = AppMap.Instance.GetTrapDisplay(collectEndMsg_62_.id);
		// This runs only when the trap is still on the map, other is nonempty and the trap config
		// type is 10. The first entry of other is named and counted in a formatted message, and
		// the new-items alert is set to close itself after 3.
		if (trapDisplay != null && collectEndMsg_62_.other.Count > 0 && trapDisplay.GetMeVoByType<com.game.vo.TrapVo>().SysTrapVo.type == 10)
		{
			MessageManager.Show(string.Format(LanguageManager.GetWord("CollectControl_200"), LanguageManager.GetWord("GuildMTaskCollection_" + collectEndMsg_62_.other[0].id), collectEndMsg_62_.other[0].count), MessageManager.ShowType.NORMAL);
			Singleton<CommonNewItemsAlertView>.Instance.SetCountDownClose(3u);
		}
		StringBuilder stringBuilder = new StringBuilder();
		// Inside the survive dungeon the rewards become one message line: a prefix, then each
		// colored "name×count" separated by "，" with none after the last, so two goods give
		// "prefix A×2，B×1". Goods id 900000 has its count passed through GetWorldExpAdd first.
		if (Singleton<com.game.module.SurviveDungeon.SurviveDungeonMode>.Instance.IsInDungeon())
		{
			stringBuilder.Append(LanguageManager.GetWord("CollectControl_600"));
			for (int i = 0; i < collectEndMsg_62_.goods.Count; i++)
			{
				string content;
				string color;
				com.game.consts.GoodsConst.GetNameColor(collectEndMsg_62_.goods[i].id, out content, out color);
				uint num = collectEndMsg_62_.goods[i].count;
				if (collectEndMsg_62_.goods[i].id == 900000u)
				{
					num = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetWorldExpAdd(num);
				}
				stringBuilder.Append(com.game.utils.ColorUtils.GetColorText(color, content + "×" + num));
				stringBuilder.Append((i == collectEndMsg_62_.goods.Count - 1) ? string.Empty : "，");
			}
			MessageManager.Show(stringBuilder.ToString(), MessageManager.ShowType.NORMAL);
		}
		else
		{
			// Outside the dungeon each good is added to the new-items alert with its bind flag,
			// and addComplete(3) runs once after the loop.
			for (int j = 0; j < collectEndMsg_62_.goods.Count; j++)
			{
				Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(collectEndMsg_62_.goods[j].id, collectEndMsg_62_.goods[j].count, collectEndMsg_62_.goods[j].bind, 0);
			}
			Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
		}
		StatisLog.SendNewbieStep(10310);
	}


	private void Fun_62_3(INetData data)
	{
		Proto.CollectQuitMsg_62_3 collectQuitMsg_62_ = new Proto.CollectQuitMsg_62_3();
		collectQuitMsg_62_.read(data.GetMemoryStream());
		// The stop event carries 0 here rather than a target id.
		Singleton<CollectMode>.Instance.DataUpdateWithParam(39, 0u);
	}
}
