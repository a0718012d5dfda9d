using UnityEngine;
using Com.Game.Utils;
using Com.Game.Data;
using Proto;
using com.game.module.test;
using Com.Game.Message;
using ProtoBuf;

namespace com.game.module.Trump
{
	/// <summary>
	/// Empty view; adds nothing to its base.
	/// </summary>
	public class FetterShowView : BaseView<FetterShowView>
	{

	} 
}
