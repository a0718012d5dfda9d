/*
 * Empty Unity component: Start and Update do nothing.
 */
using UnityEngine;
using XLua;

namespace com.u3d.bases.controller
{
	[Hotfix]
	public class DamageController : MonoBehaviour
	{
		private void Start()
		{
		}

		private void Update()
		{
		}
	}
}
