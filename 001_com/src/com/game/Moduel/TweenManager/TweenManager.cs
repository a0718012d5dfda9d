/*
 * Declares an empty class that has no members or behavior.
 */
using UnityEngine;

namespace Com.Game.Moduel.TweenManager{
	public class TweenManager {
	}
}
