/*
 * Holds one int speed constant, 4; the constructor is empty.
 */
using UnityEngine;
namespace com.game.consts
{
	public class SpeedConst
	{
		/// <summary>
		/// moveSpeedDir为(0.0)时 玩家的击退移动速度
		/// </summary>
        public const int PlayerHurtBackMoveSpeed = 4;

		public SpeedConst()
		{
		}
	}
}
