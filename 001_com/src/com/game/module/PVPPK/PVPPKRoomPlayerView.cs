/*
 * Renders one player slot of the PK room: labels for level, name, fight power and wins, a
 * rotatable 3D model and an expel button. SetInfo fills the slot and keeps the loaded model when
 * the same player id comes back; it creates a new RoleDisplay only when the id changes. SetNone
 * clears the slot and releases the model, and the owning view calls Dispose on close to free it.
 */
namespace com.game.module.PVPPK
{
    using com.game.consts;
    using com.game.module.RoleReborn;
    using com.game.module.test;
    using com.game.vo;
    using Com.Game.Module.Role;
    using PCustomDataType;
    using UnityEngine;

    public class PVPPKRoomPlayerView : MonoBehaviour
    {
        private UILabel lab_winNum;
        private UILabel lab_title;
        private UILabel lab_none;
        private GameObject bg_bottom;
        private Button btn_expel;
        private UILabel lab_fight;
        private GameObject modelContianer;
        private SpinWithMouse spin;
        private RoleDisplay role;
        /// <summary>
        /// Id of the player whose model is held in role. SetInfo compares it to decide whether the
        /// model can be reused.
        /// </summary>
        private ulong roleID;
        private PPkPlayer info;

        private void Awake()
        {
            this.lab_title = NGUITools.FindInChild<UILabel>(base.gameObject, "lab_title");
            this.bg_bottom = NGUITools.FindChild(base.gameObject, "bg_bottom");
            this.lab_winNum = NGUITools.FindInChild<UILabel>(base.gameObject, "lab_winNum");
            this.lab_fight = NGUITools.FindInChild<UILabel>(base.gameObject, "lab_fight");
            this.btn_expel = NGUITools.FindInChild<Button>(base.gameObject, "btn_expel");
            this.btn_expel.onClick = new UIWidgetContainer.VoidDelegate(this.OnExpelClick);
            this.lab_none = NGUITools.FindInChild<UILabel>(base.gameObject, "lab_none");
            NGUITools.SetActive(this.lab_none, false);
            this.modelContianer = NGUITools.FindChild(base.gameObject, "modelContianer");
            this.spin = this.modelContianer.GetComponent<SpinWithMouse>();
        }

        public void Dispose()
        {
            if (this.role != null)
            {
                this.role.Dispose();
                this.role = null;
                this.roleID = 0L;
            }
        }

        private void OnExpelClick(GameObject go)
        {
            // Sends the kick request with the id of the player last passed to SetInfo.
            Singleton<PVPPKControl>.Instance.ReqKickPlayer(this.info.id);
        }

        private void OnModelLoadComplete(GameObject go)
        {
            // Runs once the model has loaded. The model is parented under the container, centred
            // and turned 180 degrees around the vertical axis, then handed to the spin component
            // so mouse drags rotate it.
            go.transform.parent = this.modelContianer.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
            this.role.GoCloth.GetComponent<BoxCollider>().enabled = false;
            this.spin.target = go.transform;
        }

        public void SetInfo(PPkPlayer info)
        {
            this.info = info;
            NGUITools.SetActive(this.lab_none, false);
            // The level is cast to int before being converted to the reborn-and-level text shown
            // before the name.
            this.lab_title.text = string.Format("{0} {1}", Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int) info.lvl), info.name);
            NGUITools.SetActive(this.lab_title, true);
            this.lab_fight.text = string.Format(ColorConst.Attr_Format, LanguageManager.GetWord("PVPPKRoomPlayerView_100"), info.fightPoint);
            this.lab_winNum.text = string.Format(ColorConst.Attr_Format, LanguageManager.GetWord("PVPPKRoomPlayerView_200"), info.win);
            // A different player in this slot makes the loaded model stale, so it is disposed and
            // rebuilt below. The same id keeps the model and avoids reloading it.
            if ((this.role != null) && (this.roleID != info.id))
            {
                this.role.Dispose();
                this.role = null;
            }
            if (this.role == null)
            {
                this.roleID = info.id;
                this.role = new RoleDisplay();
                this.role.CreateRole(info.job, info.weapon, 0, info.fashion, 0, info.wing, 0, new ModelControl(this.OnModelLoadComplete), 1, true, 0, false);
            }
            // Expel is hidden first and shown only to the room owner, never on the owner's own
            // slot.
            this.btn_expel.SetActive(false);
            if ((Singleton<PVPPKMode>.Instance.RoomOwnerID == MeVo.instance.Id) && (info.id != MeVo.instance.Id))
            {
                this.btn_expel.SetActive(true);
            }
        }

        public void SetNone()
        {
            this.lab_title.text = string.Empty;
            NGUITools.SetActive(this.lab_title, false);
            this.btn_expel.SetActive(false);
            this.lab_fight.text = string.Empty;
            this.lab_winNum.text = string.Empty;
            NGUITools.SetActive(this.lab_none, true);
            // The model is released so an empty slot shows no character.
            if (this.role != null)
            {
                this.role.Dispose();
                this.role = null;
            }
        }
    }
}
