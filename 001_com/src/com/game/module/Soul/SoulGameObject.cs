/*
 * Wraps the UI GameObject of one soul slot. Assigning gameobject attaches a SoulItem component to
 * it, or reuses one already there. Init and SetSoul then pass the repository and soul data on to
 * that component, so gameobject must be assigned before either is called, or m_SoulItem is still
 * null.
 */
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using com.game.manager;
using com.game.Public.Message;
using com.u3d.bases.display.character;
using com.game.utils;
using com.u3d.bases.display.controler;
using PCustomDataType;

namespace Com.Game.Module.Soul
{
	internal class SoulGameObject
	{
		public GameObject gameobject
		{
			get
			{
				return m_gameobject;
			}
			set
			{
				m_gameobject = value;
				var sp = NGUITools.FindInChild<UISprite>(m_gameobject, "background");
				var btn = NGUITools.FindInChild<Button>(m_gameobject, "icon");
				m_SoulItem = NGUITools.AddMissingComponent<SoulItem>(m_gameobject);
			}
		}
		public void Init(SoulRepos t)
		{
			m_SoulItem.Init(m_gameobject, null, t);
		}
		public void SetSoul(PSoul soul)
		{
			m_SoulItem.SetSoul(soul);
		}


		public GameObject m_gameobject;

		public SoulItem m_SoulItem = null;
	}
}
