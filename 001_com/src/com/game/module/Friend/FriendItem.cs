/*
 * Binds one friend-list row to a chat record. The first SetInfo call caches the row's child
 * widgets, and every call fills in the name, level, VIP mark, unread marker, lover marker and head
 * icon. When the contact is offline, the text is greyed and the head uses a grey shader. The
 * description text depends on dataType and on whether the row came from a search. SetTalkVo
 * re-renders with new chat data but does nothing until SetInfo has stored an item.
 */
using com.game.consts;
using com.game.module.main;
using com.game.Public.UICommon;
using com.game.vo;
using Com.Game.Module.Chat;
using UnityEngine;

namespace Com.Game.Module.Friend
{
    public class FriendItem : MonoBehaviour
    {
        /// <summary>
        /// Last bound item, null until SetInfo runs, which is why SetTalkVo checks it before
        /// re-rendering.
        /// </summary>
        private ItemInfo info;
        private bool isSearching = false;
        /// <summary>
        /// Keeps InitGameObject to a single run per row, so repeated renders reuse the cached
        /// widgets instead of searching the children again.
        /// </summary>
        private bool isInit = false;
        private GameObject hhhd;
        private UILabel txtName;
        private UILabel txtDesc;
        private UISprite spHeadIcon;
        private UITexture texture;
        private UILabel txtlvl;
        private GameObject isLover;
		private UISprite vip;

        public void SetTalkVo(TalkVo data)
        {
            if (info != null)
            {
                // Writes into the stored ItemInfo object itself rather than a new one, so any
                // other holder of that object sees the new chat data too.
                info.taskVo = data;
                SetInfo(info);
            }
        }

        public void SetInfo(ItemInfo info)
        {
            this.info = info;
            TalkVo databean = info.taskVo;
            isSearching = info.isSearching;
            // The row's name becomes the role id, which the check at the end of SetInfo compares
            // with the view's open chat.
            gameObject.name = databean.roleId.ToString();

            if (!isInit)
            {
                InitGameObject();
                isInit = true;
            }

            hhhd.SetActive(PrivateChatMode.Instance.checkMsgUnRead(databean.roleId));
            isLover.SetActive(databean.roleId == MeVo.instance.loveId);

            txtlvl.text = VoUtils.GetLevelString(databean.lvl, false)[0];

            bool isOnLine = databean.isOnline;
            txtlvl.color = isOnLine ? ColorConst.Color4_color : ColorConst.GRAY_COLOR;

            UIUtils.SetVipSprite(vip, databean.vip);
            txtName.text = string.Format(isOnLine ? "[5b3818]{0}[-]" : "[7c7c7c]{0}[-]", databean.name);
            spHeadIcon.IsGray = !isOnLine;
            // The offline look is applied to head/icon twice: through the sprite's grey flag and
            // through a grey circle shader on its texture.
            if (!isOnLine)
            {
                texture.shader = Shader.Find("Unlit/Sprite-CircleGray");
            }
            else
            {
                texture.shader = Shader.Find("Unlit/Sprite-Circle");
            }

			HeadSpriteIcon icon = NGUITools.FindChild (gameObject, "head/icon").AddMissingComponent<HeadSpriteIcon> ();
			icon.SetInfo (databean.roleId,databean.job,databean.customIcon,false,false);

            // For types 1 and 3, search rows show a fixed word and other rows show a fight-point
            // line coloured by online state; type 2 always shows a white word; any other type
            // clears the label.
            switch (databean.dataType)
            {
                case 1:
                    if (isSearching)
                    {
                        txtDesc.text = LanguageManager.GetWord("PrivateChatView_600");
                    }
                    else
                    {
                        string tempstr = string.Format(LanguageManager.GetWord("PrivateChatView_700"), VoUtils.GetStringValue(databean.fightpoint));
                        txtDesc.text = string.Format(isOnLine ? string.Format("[9d7354]{0}[-]", tempstr) : string.Format("[7c7c7c]{0}[-]", tempstr));
                    }
                    break;
                case 2:
                    txtDesc.text = string.Format("[ffffff]{0}[-]", LanguageManager.GetWord("PrivateChatView_800"));
                    break;
                case 3:
                    if (isSearching)
                    {
                        txtDesc.text = string.Format("[ffffff]{0}[-]", LanguageManager.GetWord("PrivateChatView_900"));
                    }
                    else
                    {
                        string tempstr = string.Format(LanguageManager.GetWord("PrivateChatView_1000"), VoUtils.GetStringValue(databean.fightpoint));
                        txtDesc.text = string.Format(isOnLine ? string.Format("[9d7354]{0}[-]", tempstr) : string.Format("[7c7c7c]{0}[-]", tempstr));
                    }
                    break;
                default:
                    txtDesc.text = string.Empty;
                    break;
            }
            // Assigned, not added, on every render, so the row keeps a single click handler.
            gameObject.GetComponent<UIWidgetContainer>().onClick = FriendView.Instance.onFriendItemClick;

            // If this contact is the one the view marks as open in private chat, the click is
            // fired here so the view handles this row as clicked.
            if (FriendView.Instance.issiliaoopen != null && gameObject.name == FriendView.Instance.issiliaoopen.roleId.ToString())
            {
                FriendView.Instance.onFriendItemClick(gameObject);
            }
        }

        private void InitGameObject()
        {
            // Children are found by path under the row; the sprite and the texture both come from
            // the same head/icon child.
            hhhd = NGUITools.FindChild(gameObject, "hhhd");
            txtName = NGUITools.FindInChild<UILabel>(gameObject, "name");
            txtDesc = NGUITools.FindInChild<UILabel>(gameObject, "desc");
            spHeadIcon = NGUITools.FindInChild<UISprite>(gameObject, "head/icon");
            texture = NGUITools.FindInChild<UITexture>(gameObject, "head/icon");
            txtlvl = NGUITools.FindInChild<UILabel>(gameObject, "lvl");
            isLover = NGUITools.FindChild(gameObject, "isLover");
            vip = NGUITools.FindInChild<UISprite>(gameObject, "vip");
        }

    }
}
