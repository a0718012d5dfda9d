/*
 * Two void delegates, each taking one Unity GameObject: an equip view or a model.
 */
using UnityEngine;

namespace Com.Game.Module.Role
{
	public delegate void EquipViewHandle(GameObject equipView);
	public delegate void ModelControl(GameObject go);
}
