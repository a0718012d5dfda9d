/*
 * A tip view whose constructor and openViewByPPower hold no C# logic of their own: each only
 * checks its static XLua bridge and, when one is set, passes the call and all its arguments to it.
 */
using System.Reflection;
using UnityEngine;
using com.game.module.Role;
using com.game.vo;
using com.game.manager;
using com.game.data;
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.game.consts;
using com.game.Public.Confirm;
using com.game.utils;
using Proto;
using Com.Game.Utils;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Tips
{
	internal class PowerTipsView : global::com.game.module.test.BaseView<PowerTipsView>
	{
        public PowerTipsView()
        {
			XLua.DelegateBridge bridge = _c__Hotfix0_ctor;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp16(this);
			}
        }

		/// <summary>
		/// With no bridge set this call returns without opening anything; the click position
		/// defaults to 0,0 and the type to Simple.
		/// </summary>
		public void openViewByPPower(PCustomDataType.PPower power, global::Com.Game.Module.Tips.PopupRule rule, float clickX = 0, float clickY = 0, PowerTipsType type = PowerTipsType.Simple)
		{
			XLua.DelegateBridge bridge = __Hotfix0_openViewByPPower;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp1241(this, power, rule, clickX, clickY, type);
			}
		}

		private static XLua.DelegateBridge _c__Hotfix0_ctor;
        
		private static XLua.DelegateBridge __Hotfix0_openViewByPPower;
	}
}
