/*
 * Sets up a speech command with zero cooldown, probability 100 and one sound key.
 */
using UnityEngine;
namespace Com.Game.Speech
{
    public class AssassinNormalAttack3Command : AssassinCommand
    {
		protected override void InitData()
		{
            this.cd = 0f;
            this.probability = 100;
            this.soundList.Add("30023");
        }
	}
}
