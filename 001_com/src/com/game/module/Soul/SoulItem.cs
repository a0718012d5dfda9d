/*
 * Adds a storage location and drop handling to the shared soul slot display. SetSoul applies lock,
 * collider and position state from repos, and GetRepos turns repos into the byte that is sent to
 * SoulControl. onDragEndFunc compares the dragged slot with the drop target. It then sends a move
 * request, shows a refusal message, or opens a confirm dialog whose OK sends a combine or an eat
 * request.
 */
namespace Com.Game.Module.Soul
{
    using com.game.data;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.utils;
    using com.game.vo;
    using com.game.module.test;
    using com.game.module.effect;
    using com.game.manager;
    using PCustomDataType;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class SoulItem : SoulItemBase
    {
        public SoulRepos repos;
        private SoulDragDropSurface surface;
        private SoulDragDropItem drag;
        /// <summary>
        /// Set from data.pos or through SetPos; a move request sends the target slot's pos as the
        /// destination.
        /// </summary>
        public byte pos;

        public void Init(GameObject go, PSoul _data, SoulRepos _repos)
        {
            base.Init(go, _data);
            this.repos = _repos;
            // base.Init can run SetSoul before repos is assigned, so this second call is what
            // applies the repos-dependent lock and collider state.
            if ((this.surface == null) && (this.drag == null))
            {
                this.SetSoul(_data);
            }
        }

        private void onDragEndFunc(GameObject container)
        {
            // A drop on something without a SoulItem, on a locked slot, or from an empty dragged
            // slot ends here with no request.
            SoulItem component = container.GetComponent<SoulItem>();
            if ((component == null) || ((component.repos == SoulRepos.locked) || (base.data == null)))
            {
                return;
            }
            // The confirm callbacks below capture these locals, so what is sent reflects both
            // slots as they were at drop time.
            byte curRepos = this.GetRepos();
            uint id = base.data.id;
            byte toRepos = component.GetRepos();
            byte since = component.pos;
            uint toId = (component.data != null) ? component.data.id : 0;
            if (component.data == null)
            {
                // An empty target takes a move unless both slots are role slots.
                if ((this.repos != SoulRepos.role) || (component.repos != SoulRepos.role))
                {
                    SoulControl.Instance.request3(curRepos, id, toRepos, since);
                }
            }
            else if ((this.repos == SoulRepos.role) && (component.repos == SoulRepos.role))
            {
                MessageManager.Show(LanguageManager.GetWord("SoulItem_500") , MessageManager.ShowType.NORMAL);
            }
            else if (base.data.lvl >= 10)
            {
                if ((base.data.lvl == component.data.lvl) && (base.data.soulId == component.data.soulId))
                {
                    string str = string.Format(LanguageManager.GetWord("SoulItem_700") , ColorUtils.GetEquipColor((int) component.sysSoul.color, (SoulMode.GetSoulName(component.data, component.sysSoul) + "Lv.") + component.data.lvl), ColorUtils.GetEquipColor((int) this.sysSoul.color, (SoulMode.GetSoulName(base.data, this.sysSoul) + "Lv.") + base.data.lvl));
                    ConfirmView2.defultCkbValue = false;
                    ConfirmMgr.Instance.ShowOkCancelAlert2(str, "SoulCombine", () => SoulControl.Instance.request14(toRepos, toId, curRepos, id));
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("SoulItem_800") , MessageManager.ShowType.NORMAL);
                }
            }
            else
            {
                // Any change calcExpAdd makes lands on this copy, so the target's data stays
                // untouched while the gained experience is worked out for the message.
                PSoul data = component.data.DeepCopy();
                uint num3 = SoulMode.Instance.calcExpAdd(data, base.data);
                string str2 = string.Format(LanguageManager.GetWord("SoulItem_600") , ColorUtils.GetEquipColor((int) component.sysSoul.color, (SoulMode.GetSoulName(component.data, component.sysSoul) + "Lv.") + component.data.lvl), ColorUtils.GetEquipColor((int) this.sysSoul.color, (SoulMode.GetSoulName(base.data, this.sysSoul) + "Lv.") + base.data.lvl), num3);
                ConfirmView2.defultCkbValue = false;
                ConfirmMgr.Instance.ShowOkCancelAlert2(str2, "SoulEat", () => SoulControl.Instance.request4(toRepos, toId, curRepos, id));
            }
        }

        public override void SetSoul(PSoul _data)
        {
            base.SetSoul(_data);
            if (this.drag != null)
            {
                this.drag.enabled = this.repos != SoulRepos.locked;
            }
            if (base.data != null)
            {
                this.pos = (byte) base.data.pos;
            }
            if (this.repos == SoulRepos.role)
            {
                bool flag = true;
                NGUITools.FindInChild<BoxCollider>(this._go, "icon").enabled = flag;
            }
            GameObject obj2 = NGUITools.FindChild(this._go, "suo");
            if (obj2 != null)
            {
                obj2.SetActive(this.repos == SoulRepos.locked);
            }
            UILabel label = NGUITools.FindInChild<UILabel>(this._go, "suo");
            // The label is shown only in locked slots, and there only while the slot is empty.
            if ((label != null) && (this.repos == SoulRepos.locked))
            {
                NGUITools.SetActive(label, base.data == null);
            }
        }

        public void SetPos(int v)
        {
            this.pos = (byte) v;
        }

        public override byte GetRepos()
        {
            // Role slots report the position of the equipment currently chosen in SoulView, so
            // requests address that equipment instead of a fixed storage code.
            if (this.repos == SoulRepos.role)
            {
                return SoulView.Instance.m_curEquipPos.pos;
            }
            return (byte) this.repos;
        }
    }
}
