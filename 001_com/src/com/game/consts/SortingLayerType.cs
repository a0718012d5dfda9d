using UnityEngine;
using com.game.module.map;

namespace com.game.consts
{
	/// <summary>
	/// Values must equal the sorting layer names in the Unity project settings, case included;
	/// renaming a layer there means changing its string here.
	/// </summary>
	public class SortingLayerType
	{
		/// <summary>
		/// 背景图层 对应的sortingLayer的名字
		/// </summary>
		public const string BACKGROUND_LAYER = "Background";
		/// <summary>
		/// 马路的背景图层 仅仅用于马路
		/// </summary>
		public const string ROAD_BACKGROUND_LAYER = "RoadBackground";
		/// <summary>
		/// 路面的图层，仅仅用于马路
		/// </summary>
		public const string ROAD_GROUND = "Roadground";
		/// <summary>
		/// 路面的上一层的图层，仅仅用于马路
		/// </summary>
		public const string ROAD_FOR_ROUND_LAYER = "RoadgroundUp";
		/// <summary>
		/// 前景图层
		/// </summary>
		public const string FOREGROUND = "Foreground";
		/// <summary>
		/// 默认的图层
		/// </summary>
		public const string Default = "Default";
	}
}
