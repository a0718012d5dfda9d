/*
 * When the label is clicked, reads the URL under the last UI camera hit point and passes it to the
 * community reply view's SetReply.
 */
using com.game.module.test;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
class CommunityURLOnClick : MonoBehaviour
{
	private void OnClick()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null)
		{
			string url = label.GetUrlAtPosition(UICamera.lastHit.point);
			Singleton<com.game.module.Community.CommunityReplyView>.Instance.SetReply(url);
		}
	}
}
