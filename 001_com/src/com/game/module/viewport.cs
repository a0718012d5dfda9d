/*
 * Exposes one static GameObject field, reachable without creating an instance.
 */
using UnityEngine;

namespace com.game.module
{
	public class Viewport
	{
		public static GameObject go;
	}

}
