/*
 * A star tip view whose constructor and two open methods only hand their arguments to static XLua
 * bridges; without a bridge set, neither open method does anything.
 */
using System.Reflection;
using UnityEngine;
using com.game.module.Role;
using com.game.vo;
using com.game.manager;
using com.game.data;
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.game.module.VIP;
using Assets.Scripts.com.game.consts;
using com.game.Public.Confirm;
using com.game.utils;
using Proto;
using Com.Game.Utils;

namespace com.game.module.PowerStar
{
	public class PowerStarTips : com.game.module.test.BaseView<com.game.module.PowerStar.PowerStarTips>
	{
        public PowerStarTips()
        {
			XLua.DelegateBridge bridge = _c__Hotfix0_ctor;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp16(this);
			}
        }

		/// <summary>
		/// Takes a star id; it goes to the same bridge delegate shape as openViewByOrderID, along
		/// with the popup rule and a click position that defaults to 0,0.
		/// </summary>
		public void openViewByStarID(uint starId, Com.Game.Module.Tips.PopupRule rule, float clickX = 0, float clickY = 0)
		{
			XLua.DelegateBridge bridge = __Hotfix0_openViewByStarID;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp1240(this, starId, rule, clickX, clickY);
			}
		}
		
		/// <summary>
		/// Uses a separate bridge field from openViewByStarID, so each can be patched on its own
		/// even though both share one delegate signature.
		/// </summary>
		public void openViewByOrderID(uint orderId, Com.Game.Module.Tips.PopupRule rule, float clickX = 0, float clickY = 0)
		{
			XLua.DelegateBridge bridge = __Hotfix0_openViewByOrderID;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp1240(this, orderId, rule, clickX, clickY);
			}
		}

		private static XLua.DelegateBridge _c__Hotfix0_ctor;
        
		private static XLua.DelegateBridge __Hotfix0_openViewByStarID;
		private static XLua.DelegateBridge __Hotfix0_openViewByOrderID;
	}
}
