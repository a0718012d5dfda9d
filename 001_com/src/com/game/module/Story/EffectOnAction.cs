/*
 * Plays an effect at a story actor's position. ParseNode reads the effect key, target id, timing
 * and offsets. Run turns the target into a fixed start and target point, then hands over to the
 * inherited effect playback.
 */
using System;
using UnityEngine;
using com.game;
using com.game.module.test;
using com.u3d.bases.display;

namespace Com.Game.Module.Story
{
    public class EffectOnAction : EffectAction
    {
		private string targetId;

        private float offsetx;

        private float offsety;

        private float offsetz;

		public override void ParseNode(XMLNode node)
		{
            effectId = node.GetValue("@key");
            targetId = node.GetValue("@targetId");
            // Time is divided by 30, so a value of 60 becomes 2.
            time = Convert.ToSingle(node.GetValue("@time")) / 30f;
            delay = Convert.ToSingle(node.GetValue("@delay"));
            offsetx = Convert.ToSingle(node.GetValue("@offsetx"));
            offsety = Convert.ToSingle(node.GetValue("@offsety"));
            offsetz = Convert.ToSingle(node.GetValue("@offsetz"));
		}

        public override void Run()
        {	
			if (targetId != null)
			{
				Transform role = null;
				// "-1" is the player's own character, "-2" its story pet, and any other id is
				// looked up among created story units.
				if ("-1" == targetId)
				{
					role = AppMap.Instance.me.Controller.transform;
				}
				else if ("-2" == targetId)
				{
					if (AppMap.Instance.me.StroyPetDisplay == null)
					{
						this.Finish();
						return;
					}
					role = AppMap.Instance.me.StroyPetDisplay.Controller.transform;
				}
				else 
				{
					CreateAction createAction = Singleton<StoryMode>.Instance.GetCreateAction(targetId);
					role = AppMap.Instance.GetMonster(createAction.MonsterId).Controller.transform;
				}
				if (role != null)
				{
					// X and Z follow the actor plus the offset, but Y is the raw offset. An actor
					// at (5, 3, 2) with offsets (1, 0.5, 0) gives (6, 0.5, 2).
					this.startX = (this.targetX = role.position.x + this.offsetx);
					this.startY = (this.targetY = this.offsety);
					this.startZ = (this.targetZ = role.position.z + this.offsetz);
				}
				// Clearing the id makes later Run calls skip the lookup and reuse the point found
				// now.
				this.targetId = null;
			}
			base.Run();
        }

    }

}
