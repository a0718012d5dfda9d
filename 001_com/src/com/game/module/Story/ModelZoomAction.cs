/*
 * Scales a story character's model linearly to a uniform target size over a duration, then calls
 * Finish by timer. Run picks the target from the id attribute: -1 is the player, -2 the player's
 * story pet, and any other id is either a special role registered with the story mode or the
 * monster made by an earlier create step with that id. If the pet, player or create step is
 * missing, it finishes at once without scaling.
 */
using UnityEngine;
using System;
using com.game;
using com.game.module.test;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// 模型缩放动作
	/// </summary>
	public class ModelZoomAction : BaseAction
	{
		private float value;
		private float duration;
		private string id;
		
		private GameObject role;
		
		/// <summary>
		/// 是否可中断当前剧情，NOTE：视角变化是强制打断，只保留最后的结果
		/// </summary>
		public override bool CanInterrupt
		{
			get
			{
				return block || finished;
			}
		}

		public override void ParseNode(XMLNode node)
		{
			value = Convert.ToSingle(node.GetValue("@value"));
			duration = Convert.ToSingle(node.GetValue("@duration"));
			block = Convert.ToBoolean(node.GetValue("@block"));
			id = node.GetValue("@id");
		}

		public override void Run()
		{
			if ("-1" == id)
			{
				role = AppMap.Instance.me.Controller.gameObject;
			}
			else if ("-2" == id)
			{
				if (AppMap.Instance.me.StroyPetDisplay == null)
				{
					Finish();
					return;
				}
				
				role = AppMap.Instance.me.StroyPetDisplay.Controller.gameObject;
			}
			else
			{
				// A nonzero entity id means a special role found as a player display; zero falls
				// through to the create-step lookup.
				ulong monsterEntityId = Singleton<StoryMode>.Instance.GetSpecialRole(id);
				
				if (monsterEntityId > 0)
				{
					PlayerDisplay player = AppMap.Instance.GetPlayer(monsterEntityId.ToString());
					
					if (player == null)
					{
						Finish();
						return;
					}
					
					role = player.Controller.transform.gameObject;
				}
				else
				{
					CreateAction createAction = Singleton<StoryMode>.Instance.GetCreateAction(id);
					if (createAction == null)
					{
						Finish();
						return;
					}
					role = AppMap.Instance.GetMonster(createAction.MonsterId).Controller.gameObject;
				}
			}
			
			iTween.ScaleTo(role, iTween.Hash("scale", new Vector3(value, value, value),
			                                                   "time", duration,
			                                                   "easetype", "linear"));
			
			vp_Timer.In(duration, Finish);
		}
	}
}
