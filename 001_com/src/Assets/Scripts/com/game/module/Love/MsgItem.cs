/*
 * Drives one message row of a zone message list around a widget object supplied from outside.
 * Assigning GameObject looks up the row's child widgets and wires the delete button and head
 * click. SetInfo then fills the labels from a PZoneMessage and stores the message id and sender id
 * that those handlers read. SetMode switches between a plain row and a row with a delete button.
 * GameObject must be assigned before SetInfo or SetMode, since both use the widgets found during
 * that assignment.
 */
using UnityEngine;
using com.game.Public.Message;
using PCustomDataType;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.core;

namespace Assets.Scripts.com.game.module.Love
{
    class MsgItem
    {
        public enum Mode
        {
            Normal,
            Del,
        }
        private GameObject gameObject;
        private UISprite spHead;
        private UISprite spVip;
        private UILabel labelName;
        private UILabel labelTime;
        private UILabel labelContent;
        private Button btnDel;
        private ulong roleId;

        /// <summary>
        /// Each assignment repeats the child lookup and rewires both click handlers on the new
        /// object.
        /// </summary>
        public GameObject GameObject
        {
            get { return gameObject; }
            set
            {
                gameObject = value;
                initGo();
            }
        }

        /// <summary>
        /// The id is set only by SetInfo. It stays 0 until then, and it is the value the delete
        /// handler sends.
        /// </summary>
        public uint id { get; private set; }

        public UILabel LabelContent
        {
            get { return labelContent; }

        }

        private void initGo()
        {
            spHead = NGUITools.FindInChild<UISprite>(GameObject, "head");
            spVip = NGUITools.FindInChild<UISprite>(GameObject, "vip");
            labelName = NGUITools.FindInChild<UILabel>(GameObject, "name");
            labelTime = NGUITools.FindInChild<UILabel>(GameObject, "time");
            labelContent = NGUITools.FindInChild<UILabel>(GameObject, "content");

            btnDel = NGUITools.FindInChild<Button>(GameObject, "btnDel");
            // The handler reads id when the button is clicked, not when it is wired, so it always
            // deletes the message set by the latest SetInfo.
            btnDel.onClick = delegate(GameObject o)
            {
                Singleton<LoveControl>.Instance.DelMsg(id);
            };

            NGUITools.FindInChild<UIWidgetContainer>(GameObject, "head").onClick = onHeadClick;
        }

        /// <summary>
        /// All views are closed first. Then the player's own role panel opens if the sender is the
        /// local player, otherwise the other player's info view opens for the stored roleId.
        /// </summary>
        private void onHeadClick(GameObject go)
        {
            ViewManager.CloseAllView();

            if (MeVo.instance.Id == roleId)
            {
                Singleton<RoleView>.Instance.OpenProView();
            }
            else
            {
                Singleton<OtherInfoView>.Instance.OpenView(roleId);
            }
        }

        internal void SetActive(bool value)
        {
            if (GameObject != null)
            {
                GameObject.SetActive(value);
            }
        }
        /// <summary>
        /// This returns false when no object is attached or when the object or any parent is
        /// inactive.
        /// </summary>
        public bool GetActive()
        {
            return GameObject != null && GameObject.activeInHierarchy;
        }

        /// <summary>
        /// This needs GameObject to be set first, or the label fields are still null. The time
        /// label is filled as a formatted date from msg.time.
        /// </summary>
        internal void SetInfo(PZoneMessage msg)
        {
            id = msg.id;
            roleId = msg.roleId;
            labelName.text = msg.name;
            labelTime.text = global::com.game.utils.TimeUtil.GetTimeYyyymmdd(msg.time);
            labelContent.text = msg.message;
        }

        /// <summary>
        /// Vector3 is a struct, so the changed copy must be written back to localPosition. Normal
        /// puts the time label at x=233 and hides delete. Del shifts the label left to x=203 to
        /// make room for the shown button. Any other value leaves the row unchanged.
        /// </summary>
        public void SetMode(Mode mode)
        {
            Vector3 pos = labelTime.transform.localPosition;
            switch (mode)
            {
                case Mode.Normal:
                    pos.x = 233;
                    labelTime.transform.localPosition = pos;
                    btnDel.SetActive(false);
                    break;
                case Mode.Del:
                    pos.x = 203;
                    labelTime.transform.localPosition = pos;
                    btnDel.SetActive(true);
                    break;
                default:
                    break;
            }
        }

    }
}
