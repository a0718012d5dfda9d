/*
 * Tab component that finds a controller in its parents if none is set, hides its target, registers
 * itself and, when marked first, asks the controller to select it. Pressing it makes the
 * controller switch to it.
 */
using UnityEngine;

namespace com.game.module
{
	[AddComponentMenu("NGUI/UI/Tab")]
	[ExecuteInEditMode]
	public class UITab : MonoBehaviour
	{
		public UITabController	controller;
		public GameObject		target;  
		public bool				first;

		UILabel					label;

		void Awake()
		{
			if (controller == null) controller = NGUITools.FindInParents<UITabController>(gameObject);
			label = GetComponentInChildren<UILabel>();
			setActive(false);
			if (controller != null) 
			{ 
				controller.addTab(this);
				if (first)
				{
					controller.switchTab(this);
				}
			}
		}
         
		/// <summary>
		/// The pressed flag isn't checked, so switchTab is called on both press and release.
		/// </summary>
		void OnPress(bool pressed)
		{
            controller.switchTab(this);
        }
		
		public void setActive(bool flag)
        {
			NGUITools.SetActive(target, flag);
            if (label != null)
            {
                label.color = flag ? Color.white : NGUITools.ParseColor("EAAE8F", 0);
            }
        }
	}
}
