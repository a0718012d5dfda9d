/*
 * Declares a view on BaseView that adds no members of its own.
 */
using UnityEngine;
using com.game.module.test;

namespace com.game.module.Trump
{
	public class FetterView : BaseView<FetterView>
	{

	}
}
