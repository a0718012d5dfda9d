/*
 * Declares a view on BaseView that adds no members of its own.
 */
using UnityEngine;
using Com.Game.Utils;
using com.game.data;
using Proto;
using com.game.module.test;
using com.game.manager;

namespace com.game.module.Trump
{
	public class FetterShowView : BaseView<FetterShowView>
	{

	} 
}
