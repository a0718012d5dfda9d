/*
 * A story step that changes the player's body according to the node's targetType: into the model
 * with the given id, back to the player's own, into a pet model, or into an awake level whose
 * skill is read from the data table. Run sets up MeVo and a load callback, then asks the player
 * display to change or reload. When the model load reports back, ChangeBodyCallback plays an
 * effect on it and sets modelLoaded, which is what CanInterrupt reports.
 */
using System;
using UnityEngine;
using PCustomDataType;
using com.game;
using com.game.data;
using com.game.vo;
using com.u3d.bases.debug;
using com.game.utils;
using com.game.module.effect;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.manager;
using MeVo = com.game.vo.MeVo;

namespace Com.Game.Module.Story
{
	public class ChangeAction : BaseAction
	{
		protected string Id;

		protected string resourceType;

		protected uint attRadio = 1;
		/// <summary>
		/// Set only by ChangeBodyCallback or by a failure in Run, so it stays false while the model
		/// is still loading.
		/// </summary>
		protected bool modelLoaded;

		protected string targetType = TARGET_NPC;

		protected const string TARGET_ME = "me";

		protected const string TARGET_NPC = "npc";
		
		protected const string TARGET_PET = "pet";
		
		protected const string TARGET_AWAKE = "awake";

		public override bool CanInterrupt
		{
			get
			{
				return this.modelLoaded;
			}
		}

		public override void Update()
		{
		}

		public override void ParseNode(XMLNode node)
		{
			this.Id = node.GetValue("@id");
			this.targetType = node.GetValue("@targetType");
			// uint.Parse throws on a missing or non-numeric att value, and ParseNode has no catch
			// of its own.
			this.attRadio=uint.Parse(node.GetValue("@att"));
		}

		public override void Run()
		{
			try
			{
				// A targetType that matches none of the four constants does nothing here, so
				// modelLoaded stays false.
				if (this.targetType == TARGET_NPC)
				{
					DisplayCreater.SetMeVoChange(MeVo.instance, uint.Parse(this.Id), this.ChangeBodyCallback);
					AppMap.Instance.me.ChangeBody(MeVo.instance, true, 2, attRadio);
				}
				else if (this.targetType == TARGET_ME)
				{
					DisplayCreater.SetMeVoNoChange(MeVo.instance, this.ChangeBodyCallback);
					AppMap.Instance.me.ChangeBody(MeVo.instance, false, -1, 1);
				}
				else if (this.targetType == TARGET_PET)
				{
					DisplayCreater.SetPetChangeVo(MeVo.instance, uint.Parse(this.Id));
					MeVo.instance.ModelLoadCallBack = ChangeBodyCallback;
					AppMap.Instance.me.ChangeBody(MeVo.instance, true, 2, attRadio);
				}
				else if (this.targetType == TARGET_AWAKE)
				{
					// Id is read as the awake level here, so byte.Parse throws for values above
					// 255.
					PWorkFightSpirit pWorkFightSpirit = new PWorkFightSpirit();
					pWorkFightSpirit.lvl = byte.Parse(this.Id);
					SysFightAwakeVo dataById = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(pWorkFightSpirit.lvl);
					pWorkFightSpirit.skills.Add(dataById.skill);
					MeVo.instance.FightSpirit = pWorkFightSpirit;
					MeVo.instance.ModelLoadCallBack = ChangeBodyCallback;
					AppMap.Instance.me.ReLoad();
				}
			}
			catch (Exception e)
			{
				// Marking the step as loaded after a failure lets CanInterrupt return true even
				// though no model changed.
				this.modelLoaded = true;
				Log.error(this, "ChangeAction error, exception is: " + e.StackTrace);
			}
		}

		/// <summary>
		/// Receives the display whose model finished loading and attaches effect "999" to its
		/// GoBase.
		/// </summary>
		private void ChangeBodyCallback(BaseDisplay display)
		{
			EffectMgr.Instance.CreateMainFollowEffect("999", display.GoBase, Vector3.zero, true, null, null, true, false, false);
			this.modelLoaded = true;
		}

		public override void Clear()
		{
		}
	}
}
