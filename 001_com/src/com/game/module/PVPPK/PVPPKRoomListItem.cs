/*
 * Shows one entry of the PK room list. An empty entry offers a create-room button, and a filled
 * entry shows the owner name, fight power and a challenge button. Clicks are forwarded to
 * PVPPKControl as create or join requests.
 */
namespace com.game.module.PVPPK
{
    using com.game.consts;
    using com.game.module.test;
    using PCustomDataType;
    using UnityEngine;

    public class PVPPKRoomListItem : MonoBehaviour
    {
        private GameObject state_pk;
        private Button btn_createRoom;
        private Button btn_challenge;
        private UILabel lab_owner;
        private UILabel lab_fight;
        private RoomState state;
        private PPkRoom info;

        private void Awake()
        {
            // Child lookups use paths relative to this object, so the challenge button and both
            // labels must sit under state_pk.
            this.state_pk = NGUITools.FindChild(base.gameObject, "state_pk");
            this.btn_createRoom = NGUITools.FindInChild<Button>(base.gameObject, "btn_createRoom");
            this.btn_challenge = NGUITools.FindInChild<Button>(base.gameObject, "state_pk/btn_challenge");
            this.lab_owner = NGUITools.FindInChild<UILabel>(base.gameObject, "state_pk/lab_owner");
            this.lab_fight = NGUITools.FindInChild<UILabel>(base.gameObject, "state_pk/lab_fight");
            this.btn_createRoom.onClick = new UIWidgetContainer.VoidDelegate(this.OnCreateRoom);
            this.btn_challenge.onClick = new UIWidgetContainer.VoidDelegate(this.OnChallenge);
        }

        private void OnChallenge(GameObject go)
        {
            // Without room data there is no id to join, so the click does nothing.
            if (this.info != null)
            {
                Singleton<PVPPKControl>.Instance.ReqJoinRoom(this.info.id);
            }
        }

        private void OnCreateRoom(GameObject go)
        {
            Singleton<PVPPKControl>.Instance.ReqCreateRoom();
        }

        public void SetInfo(PPkRoom info)
        {
            this.info = info;
            // Supplying room data always switches the entry to the PK state.
            this.SetState(RoomState.PK);
            this.lab_owner.text = string.Format(ColorConst.Attr_Format, LanguageManager.GetWord("PVPPKRoomListItem_100"), info.name);
            this.lab_fight.text = string.Format(ColorConst.Attr_Format, LanguageManager.GetWord("PVPPKRoomListItem_200"), info.fightPoint);
        }

        public void SetState(RoomState state)
        {
            this.state = state;
            // The Null state shows only the create button. Any other state hides that button and
            // shows the room details block.
            if (state == RoomState.Null)
            {
                this.btn_createRoom.SetActive(true);
                this.state_pk.SetActive(false);
            }
            else
            {
                this.btn_createRoom.SetActive(false);
                this.state_pk.SetActive(true);
            }
        }

        public enum RoomState
        {
            Null,
            PK
        }
    }
}
