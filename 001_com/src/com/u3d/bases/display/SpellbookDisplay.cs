/*
 * Sets up a spellbook's game object once by adding an ActionControler and a SpellbookAiController.
 * The AI controller gets this display's SpellbookVo, the shared controller and the ActionMgr found
 * on GoCloth. The cloth's BoxCollider is kept in BoxCollider but switched off.
 */
using UnityEngine;
using com.game.Public.Message;
using com.game.vo;
using com.game.data;
using com.game.module.fight.vo;
using com.game.module.effect;
using com.game.utils;
using XLua;
using com.game.module.map;
using com.game.manager;
using com.u3d.bases.display.controler;
using com.u3d.bases.debug;
using com.u3d.bases.controller;

namespace com.u3d.bases.display
{	
	[Hotfix]
	public class SpellbookDisplay : ActionDisplay
	{
		#region 添加数据
        protected override void AddScript(GameObject go)
        {
			// An existing ActionControler means setup already ran, so returning here avoids adding
			// a second pair of controllers.
			if (go.GetComponent<ActionControler>() != null)
			{
				return;
			}
			Controller = go.AddComponent<ActionControler>();
			Controller.Me = this;
			SpellbookAiController control =
				go.AddComponent<SpellbookAiController>();
            control.m_SpellbookVo = GetMeVoByType<SpellbookVo>();
			control.baseControler = Controller;
			control.m_actionMgr = GoCloth.GetComponent<ActionMgr>();
			BoxCollider = GoCloth.GetComponent<BoxCollider>();
			BoxCollider.enabled = false;
        }


        #endregion
    }
}
