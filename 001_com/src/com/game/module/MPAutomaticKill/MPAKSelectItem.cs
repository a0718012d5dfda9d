/*
 * Binds one relation record to an NGUI list row so it can be picked for the automatic-kill invite
 * list. Init caches the row's child widgets by path and wires their events: the row's toggle
 * reports to MPAutomaticKillView.OnItemSelect, and the head icon opens that player's info view.
 * SetItemInfo fills the widgets from a record, or hides the row when given null. IsSelect reads
 * the toggle back, counting missing or hidden rows as unselected. Init must run before
 * SetItemInfo, which uses the cached widgets without checks.
 */
using UnityEngine;

namespace Com.Game.Module.MPAutomaticKill
{
    class MPAKSelectItem
    {
        public GameObject itemObejct;

        public PCustomDataType.PRelationInfo itemInfo;

        private UILabel labName;
        private UILabel labFight;
        private UISprite headIcon;
        private Button headButton;
        private UISprite yesSprite;
        private UISprite graySprite;
        private UISprite vipSprite;
        private UILabel summonedLabel;
        private UILabel summoningLabel;

        UIToggle taggle;

        public void Init(GameObject obj)
        {
            itemObejct = obj;
            initView();
        }

        private void initView()
        {
            labName = NGUITools.FindInChild<UILabel>(itemObejct, "juese/name");
            labFight = NGUITools.FindInChild<UILabel>(itemObejct, "juese/zhanli");
            headIcon = NGUITools.FindInChild<UISprite>(itemObejct, "juese/touxiang");
            headButton = NGUITools.FindInChild<Button>(itemObejct, "juese/touxiang");
            vipSprite = NGUITools.FindInChild<UISprite>(itemObejct, "juese/vip");
            // The atlas is set once here, so the head sprite names assigned in SetItemInfo must
            // exist in the "CommonIcon" atlas.
            headIcon.atlas = com.game.module.test.Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            yesSprite = NGUITools.FindInChild<UISprite>(itemObejct, "yes2");
            graySprite = NGUITools.FindInChild<UISprite>(itemObejct, "gray");
            summonedLabel = NGUITools.FindInChild<UILabel>(itemObejct, "summoned");
            summoningLabel = NGUITools.FindInChild<UILabel>(itemObejct, "summoning");
            taggle = itemObejct.GetComponent<UIToggle>();
            // Toggle state changes go straight to the view singleton, so this row does not track
            // selection itself.
            taggle.onStateChange = com.game.module.test.Singleton<MPAutomaticKillView>.Instance.OnItemSelect;
            headButton.onClick = HeadOnClick;
        }

        public void SetItemInfo(PCustomDataType.PRelationInfo info)
        {
            itemInfo = info;

            // A null record hides the row and leaves its old widget text in place. Because
            // itemInfo is still set to null, HeadOnClick then does nothing.
            if (itemInfo == null)
            {
                itemObejct.SetActive(false);
                return;
            }

            itemObejct.SetActive(true);

            // The sprite name is built from the VIP level, e.g. vip 3 gives "Vip_ch_3".
            vipSprite.spriteName = "Vip_ch_" + itemInfo.vip;
            com.game.module.test.Singleton<com.game.module.RoleReborn.RoleRebornControl>.Instance.setLvView((int)itemInfo.lvl, NGUITools.FindChild(itemObejct, "juese"), "[FFFFFF]");

            labName.text = itemInfo.name;
            labFight.text = itemInfo.fightpoint.ToString();
            headIcon.spriteName = com.game.module.test.Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetPlayerHeadSpriteName(itemInfo.job);
        }


        private void HeadOnClick(GameObject go)
        {
            if (itemInfo != null)
            {
                com.game.module.test.Singleton<Com.Game.Module.Role.OtherInfoView>.Instance.OpenView(itemInfo.roleId);
            }
        }

        public bool IsSelect
        {
            get
            {
                // This uses Unity's bool conversion, which is false for a destroyed object as well
                // as for null.
                if (!itemObejct)
                {
                    return false;
                }

                // Hidden rows count as unselected even if their toggle was left on.
                if (!itemObejct.activeInHierarchy)
                {
                    return false;
                }
                if (!taggle)
                {
                    return false;
                }

                return taggle.value;
            }
        }
    }
}
