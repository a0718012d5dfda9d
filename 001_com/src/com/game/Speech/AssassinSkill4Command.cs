/*
 * Sets up a speech command with cooldown 30, probability 50 and one sound key.
 */
using UnityEngine;
namespace Com.Game.Speech
{
    public class AssassinSkill4Command : AssassinCommand
    {
		protected override void InitData()
		{
            this.cd = 30f;
            this.probability = 50;
            this.soundList.Add("30029");
        }
	}
}
