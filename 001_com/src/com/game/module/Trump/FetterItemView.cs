/*
 * Declares an empty MonoBehaviour with no members of its own.
 */
using UnityEngine;

namespace com.game.module.Trump
{
	public class FetterItemView : MonoBehaviour
	{
	}
}
