/*
 * Builds one sub-category toggle in the mall's left list and ties it to the shared MallMode and
 * MallView singletons. SetInfo must run first, because it stores the item, toggle and sub-type
 * data that Init and OnStateChange read. Switching a toggle on writes its sub-type into MallMode
 * and refreshes MallView with that sub-type's goods.
 */
using UnityEngine;
using com.game.module.test;
using com.game.module.Mall;
using Assets.Scripts.com.game.module.Mall;

namespace Assets.Scripts.com.game.module.Mall
{
public class LeftSubType : MonoBehaviour {

	public GameObject leftItem;

	public PCustomDataType.PSubTypeInfo subTypeInfo;

	private byte openType;

	public UIToggle btn_toggle;

	public bool isCurrToggle = false;
	public LeftSubType() {}
	/// <summary>
	/// isCurrToggle is reset before Init, so a reused item starts out unselected.
	/// </summary>
	public void SetInfo(GameObject leftItem, byte openType, PCustomDataType.PSubTypeInfo subTypeInfo) {
		isCurrToggle = false;
		this.leftItem = leftItem;
		btn_toggle = leftItem.GetComponent<UIToggle>();
		this.subTypeInfo = subTypeInfo;
		this.openType = openType;
		Init();
	}
	
	private void Init() {
		leftItem.name = subTypeInfo.subType.ToString();
		leftItem.FindInChild<UILabel>("label").text = subTypeInfo.name;
		leftItem.FindInChild<UILabel>("hightlight/label").text = subTypeInfo.name;
		btn_toggle.startsActive = false;
		// An item that is not active in the hierarchy is never preselected, even when its sub-type
		// matches MallMode's current one.
		if( subTypeInfo.subType == Singleton<MallMode>.Instance.subType 
		
		   && leftItem.activeInHierarchy )
		{
			btn_toggle.value = true;
			isCurrToggle = true;
		} 
		else {
			btn_toggle.value = false;
			isCurrToggle = false;
		}
		btn_toggle.onStateChange = OnStateChange;
	}
	
	public void OnStateChange(bool state) {
		
		if (state) {
			Singleton<MallMode>.Instance.subType = subTypeInfo.subType;
			// The list is fetched before the branch but is only used by the sub-type refresh
			// below.
			var list = Singleton<MallMode>.Instance.getListPlimitgoods(openType, subTypeInfo.subType);
			
			Singleton<MallView>.Instance.scrollView.ResetPosition();
			
			// A guide id other than -1 or 0 forces one full updateView. It is then set to 0, so
			// later clicks take the sub-type path.
			if( Singleton<MallView>.Instance.guideGoodsIdLeftSubType != -1 && 
			   Singleton<MallView>.Instance.guideGoodsIdLeftSubType != 0 )
			{
				Singleton<MallView>.Instance.updateView(true);
				Singleton<MallView>.Instance.guideGoodsIdLeftSubType = 0;
			}
			else
			{
				Singleton<MallView>.Instance.guideGoodsId = 0;
				Singleton<MallView>.Instance.updateViewBySubType(list);
			}
		}
		
		// Recorded for both on and off, so the flag follows the toggle even when no refresh ran.
		isCurrToggle = state;
	}
}
}
