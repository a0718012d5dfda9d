/*
 * Component that publishes its own GameObject through the static go field when it wakes. The other
 * static camera and object fields are not set in this class.
 */
using UnityEngine;

namespace com.game.module
{
	[AddComponentMenu("NGUI/UI/ViewTree")]
	public class ViewTree : MonoBehaviour {
		
		public static GameObject go;
		
		public static GameObject battle;
		
		public static GameObject city;
		
		public static Camera uiCamera;
		
		public static Camera modelCamera;
		/// <summary>
		/// Awake this instance.
		/// </summary>
		void Awake(){
			go = this.gameObject;	
		}
	}	
}
