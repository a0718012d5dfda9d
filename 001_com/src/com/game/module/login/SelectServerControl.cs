/*
 * Empty control class that pairs with the server selection view.
 */
using System;
using Object = UnityEngine.Object;

namespace com.game.module.login
{
	public class SelectServerControl : com.game.module.test.BaseControl<SelectServerControl>
	{
		public SelectServerControl()
		{
		}
	}
}
