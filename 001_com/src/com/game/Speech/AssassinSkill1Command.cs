/*
 * Sets up a speech command with cooldown 30, probability 60 and one sound key.
 */
using UnityEngine;
namespace Com.Game.Speech
{
    public class AssassinSkill1Command : AssassinCommand
    {
		protected override void InitData()
		{
            this.cd = 30f;
            this.probability = 60;
            this.soundList.Add("30026");
        }
	}
}
