using UnityEngine;
using com.game.data;
using com.game.manager;
using com.u3d.bases.display;
using com.u3d.bases.display.vo;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// A role's model for the panels (previews, compare views, mount, wing and weapon shows): the
    /// job's body with its weapon, fashion and wing, built from a DisplayVo as MarryDisplay builds
    /// one; a mount, wing or mask is hung under it on request. modelControl is told once the body
    /// is loaded.
    /// </summary>
    public class RoleDisplay : BaseDisplay
    {
        /// <summary>DisplayVo.Type of a panel role model (as MarryDisplay).</summary>
        public const int ROLE_MODEL_TYPE = 101;

        protected ModelControl modelControl;
        public GameObject GoMount;
        public GameObject GoWing;
        public GameObject GoMask;
        /// <summary>The mount is shown only when the caller asked to check for one.</summary>
        public bool IsCheckShowMount;

        public void CreateRole(int job, uint weaponId, int weaponStar, uint fashionId, int fashionStar, uint wingId, int wingStar,
            ModelControl callBack, int layer = 1, bool showWing = true, uint maskId = 0, bool checkShowMount = false)
        {
            SysRoleBaseInfoVo roleBox = BaseDataMgr.instance.GetSysRoleBaseInfo(job);
            DisplayVo vo = new DisplayVo();
            vo.Type = ROLE_MODEL_TYPE;
            vo.job = (byte)job;
            vo.ModelID = roleBox == null ? job.ToString() : roleBox.Model;
            vo.ClothUrl = "Model/Role/" + vo.ModelID + "/Model/" + vo.ModelID + ".assetbundle";
            vo.WeaponId = weaponId;
            vo.WeaponStar = (byte)weaponStar;
            vo.fashionId = fashionId;
            vo.FashionStar = (byte)fashionStar;
            vo.WingId = wingId;
            vo.WingStar = (byte)wingStar;
            vo.MaskId = maskId;
            IsCheckShowMount = checkShowMount;
            modelControl = callBack;
            vo.ModelLoadCallBack = delegate (BaseDisplay display)
            {
                if (showWing && wingId > 0) ChangeWing(wingId, wingStar);
                if (maskId > 0) ChangeMask(maskId);
                if (modelControl != null) modelControl(GoBase);
            };
            SetVo(vo, true);
        }

        /// <summary>The panels turn the body and play its actions through ActionMgr.</summary>
        protected override void AddScript(GameObject go)
        {
            if (GoCloth == null) return;
            if (GoCloth.GetComponent<ActionMgr>() == null) GoCloth.AddComponent<ActionMgr>();
            if (GoCloth.GetComponent<BoxCollider>() == null) GoCloth.AddComponent<BoxCollider>();
        }

        public void ChangeWeapon(uint weaponId, int star, bool show = true)
        {
            Vo.WeaponId = weaponId;
            Vo.WeaponStar = (byte)star;
            CreateWeapon(Vo.weaponUrl, Vo.weaponEffectUrl);
            ShowHideWeapon(show);
        }

        public void ShowHideWeapon(bool show)
        {
            if (GoWeapon != null) GoWeapon.SetActive(show);
        }

        public void ChangeWing(uint wingId, int star, bool show = true)
        {
            Vo.WingId = wingId;
            Vo.WingStar = (byte)star;
            Hang(Vo.wingModelUrl, ref GoWing, show);
        }

        public void ChangeMask(uint maskId)
        {
            Vo.MaskId = maskId;
            Hang(Vo.maskModelUrl, ref GoMask, true);
        }

        /// <summary>Mount grade picks the mount's model (DisplayVo.MountId); show false keeps it hidden.</summary>
        public void ChangeMount(uint mountId, int grade = 1, uint star = 0, uint ratio = 0, bool show = true)
        {
            Vo.MountGrade = (byte)grade;
            Vo.MountStar = (byte)star;
            Vo.MountId = mountId;
            Hang(mountId > 0 ? Vo.mountUrl : null, ref GoMount, show || IsCheckShowMount);
        }

        public void MountShowRun()
        {
            Play(GoMount, "run");
        }

        private static void Play(GameObject go, string action)
        {
            ActionMgr mgr = go == null ? null : go.GetComponent<ActionMgr>();
            if (mgr != null) mgr.SetImmediately(action);
        }

        /// <summary>Replaces the model hung under the body by the one at url (none when url is empty).</summary>
        private void Hang(string url, ref GameObject slot, bool show)
        {
            if (slot != null)
            {
                Object.Destroy(slot);
                slot = null;
            }
            if (string.IsNullOrEmpty(url) || GoBase == null) return;
            GameObject holder = new GameObject(url);
            holder.transform.SetParent(GoBase.transform, false);
            holder.SetActive(show);
            slot = holder;
            AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject model)
            {
                if (model == null || holder == null) return;
                GameObject copy = (GameObject)Object.Instantiate(model);
                copy.transform.SetParent(holder.transform, false);
            });
        }

        public override void Dispose()
        {
            if (GoMount != null) Object.Destroy(GoMount);
            if (GoWing != null) Object.Destroy(GoWing);
            if (GoMask != null) Object.Destroy(GoMask);
            GoMount = GoWing = GoMask = null;
            modelControl = null;
            base.Dispose();
        }
    }
}
