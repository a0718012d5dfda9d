/*
 * Holds collect state and turns collect actions into view events or server requests. CollectIn
 * opens CollectView if needed and raises the trap or monster event that starts a collect there,
 * and CollectOut raises the out event. CollectStart, CollectEnd and CollectQuit each send one
 * request whose reply CollectControl handles.
 */
using com.game;
using com.game.module.test;
using com.net;
using System.IO;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class CollectMode : BaseMode<CollectMode>
{
	public const byte EVENT_COLLECTSTART = 38;
	public const byte EVENT_COLLECTSTOP = 39;
	public const byte EVENT_COLLECTIN_TRAP = 40;
	public const byte EVENT_COLLECTOUT = 41;
	public const byte EVENT_COLLECTIN_MONSTER = 42;
	public bool isCollect;
	public uint collectId;

	/// <summary>
	/// Reads CollectView's collectId, not this class's field, so it turns false as soon as the view
	/// clears its id.
	/// </summary>
	public bool IsCollecting()
	{
		return Singleton<CollectView>.Instance.collectId != 0u;
	}

	public void CollectIn(com.u3d.bases.display.vo.DisplayVo vo, CollectType type)
	{
		if (!Singleton<CollectView>.Instance.IsOpened)
		{
			Singleton<CollectView>.Instance.OpenView();
		}
		switch (type)
		{
			case CollectType.Trap:
				DataUpdateWithParam(40, vo);
				break;
			case CollectType.Monster:
				DataUpdateWithParam(42, vo);
				break;
		}
	}

	public void CollectOut(uint id)
	{
		DataUpdateWithParam(41, id);
	}

	public void CollectOut()
	{
		DataUpdateWithParam(41, Singleton<CollectView>.Instance.collectId);
	}

	public void CollectStart(uint id, CollectType type)
	{
		MemoryStream stream = Proto.Module_62.write_62_1((byte)type, id);
		Singleton<CollectMode>.Instance.collectId = id;
		AppNet.gameNet.send(stream);
	}

	public void CollectEnd()
	{
		// The waiting view stays open until CollectControl's end-reply handler closes it.
		Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
		MemoryStream stream = Proto.Module_62.write_62_2();
		AppNet.gameNet.send(stream);
	}

	public void CollectQuit()
	{
		MemoryStream stream = Proto.Module_62.write_62_3();
		AppNet.gameNet.send(stream);
	}
}
