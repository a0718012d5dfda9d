/*
 * Shows a preview of one trump at three grades, one slot per grade ("guard0" to "guard2"), each
 * with a 3D model and an activate button. One of the OpenView overloads must run first, because
 * Init and UpdateInfo read the trump, grade and star it stores. UpdateInfo checks LingBaoGroupMode
 * to find the grade currently active for this trump, works out from the star count which grades
 * can be activated and whether the trump is owned, then sets the three buttons and starts the
 * model loads. Each finished load comes back through LoadModeCallBack, which puts the model under
 * its slot, or disposes it if the view has closed. Clear disposes the three models.
 */
using XLua;
using System;
using System.Reflection;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Trump
{
    public class TrumpPreviewView : BaseView<TrumpPreviewView>
    {
        /// <summary>
        /// Anchor objects, one per slot, filled by UpdateInfo from each slot's "model" child.
        /// LoadModeCallBack picks the parent here using the same index as RoleModels.
        /// </summary>
        private GameObject[] modelPoints = new GameObject[3];

        /// <summary>
        /// One display per slot. loadRoleModel recreates an entry that is null or whose GoBase is
        /// null.
        /// </summary>
        private PetDisplay[] RoleModels = new PetDisplay[3];

        /// <summary>
        /// One data object per slot, built in loadRoleModel. SetModel reads angle and scale
        /// settings from entry 0 for every slot.
        /// </summary>
        private TrumpVo[] m_TrumpVo = new TrumpVo[3];

        private TrumpVo m_CurViewTrump;

        private byte m_CurGrade;

        private int m_CurStar;

        bool isCurTrump;

        /// <summary>
        /// UpdateInfo resets this to 100. Slot grades run from 1 to 3, so 100 leaves no slot marked
        /// as current.
        /// </summary>
        byte isCurGrade = 100;//当前人物穿戴的法宝星级

        // －－－－－－－－－－－构造、预加载－－－－－－－－－

        #region 构造
              
        // －－－－－－－－－－－重写父类方法－－－－－－－－－
        #region 固有属性
        public override string url { get { return "UI/Trump/TrumpPreviewView.assetbundle"; } }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        #endregion


        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = obj =>
            {
                CloseView();
            };
            UpdateInfo();
        }

        private void UpdateInfo()
        {
            isCurTrump = false;
            isCurGrade = 100;
            foreach (var item in Singleton<LingBaoGroupMode>.Instance.activeTrumpList)
            {
                if (item.trumpId == m_CurViewTrump.trumpId)
                {
                    isCurGrade = item.grade;
                    isCurTrump = true;
                    break;
                }
            }

            // Star count sets the highest slot that can be activated: under 6 gives 1, under 12
            // gives 2, and anything else gives 3. For example, star 7 gives 2, so only slots 1 and
            // 2 can be enabled.
            int gvalue = 0;
            if (m_CurGrade < 0)
                gvalue = 0;
            else if (m_CurStar < 6)
                gvalue = 1;
            else if (m_CurStar < 12)
                gvalue = 2;
            else
                gvalue = 3;
            bool isHave = Singleton<TrumpMode>.Instance.IsOwnTrumpById(m_CurViewTrump.trumpId);
            for (int i = 1; i <= 3; i++)
            {
                // This copy is made inside the loop body, so each click handler captures its own
                // slot grade instead of the shared loop variable.
                byte temGrid = Convert.ToByte(i);
                GameObject skillobj = FindChild("guard" + (i - 1));
                modelPoints[i - 1] = NGUITools.FindChild(skillobj, "model");

                Button btn = NGUITools.FindInChild<Button>(skillobj, "btn_on");
                bool isCurent = isCurTrump && isCurGrade == i;
                // A button is enabled only if its slot is not the grade already active, the star
                // count unlocks it, and the player owns the trump.
                btn.isEnabled = !isCurent && gvalue >= i && isHave;
                btn.label.text = isCurent ? LanguageManager.GetWord("TrumpPreviewView_100") : LanguageManager.GetWord("TrumpPreviewView_200");
                btn.onClick = o =>
                {
                    Singleton<LingBaoGroupControl>.Instance.RequestActive(m_CurViewTrump.trumpId, temGrid);
                };
                // The star description shows on slots whose number is at or above the view's
                // grade.
                NGUITools.FindChild(skillobj, "lab_starDesc").SetActive(m_CurGrade <= i);
            }

            // Slots that already have a loaded display keep it, so a data refresh does not reload
            // their models.
            loadRoleModel();
        }

        /// <summary>
        /// Returns true when any entry in LingBaoGroupMode's active list has a trumpId equal to the
        /// argument.
        /// </summary>
        public bool IsGoOutTrump(uint lvl)
        {
            if (Singleton<LingBaoGroupMode>.Instance.activeTrumpList.Count > 0)
            {
                foreach (var item in Singleton<LingBaoGroupMode>.Instance.activeTrumpList)
                {
                    if (item.trumpId == lvl)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each slot is set to null after Dispose so that loadRoleModel builds it again on the next
        /// open.
        /// </summary>
        public override void Clear()
        {
            for (int i = 0; i < RoleModels.Length; i++)
            {
                if (RoleModels[i] != null)
                {
                    RoleModels[i].Dispose();
                    RoleModels[i] = null;
                }
            }
        }

        private void loadRoleModel()
        {
            for (int i = 0; i < RoleModels.Length; i++)
            {
                if (RoleModels[i] == null || RoleModels[i].GoBase == null)
                {
                    // Every slot's data object is built from the same base id, with the slot index
                    // 0 to 2 as the second argument.
                    m_TrumpVo[i] = TrumpLogic.CreateTrumpVo(m_CurViewTrump.SysTrump.id, Convert.ToByte(i), 0, 0);
                    m_TrumpVo[i].ModelLoadCallBack += LoadModeCallBack;
                    RoleModels[i] = PetDisplay.CreatePet(m_TrumpVo[i]);
                }
            }
        }

        /// <summary>
        /// Puts a role display under the given point on the TopUI layer at unit scale, turned 225
        /// degrees about the vertical axis. It then disables the cloth BoxCollider and hides every
        /// child of GoCloth.
        /// </summary>
        public void LoadRoleCallBack(Com.Game.Module.Role.RoleDisplay RoleModel, GameObject modelPoint)
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = modelPoint.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("TopUI"));
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(225, Vector3.up);
                RoleModel.GoBase.transform.localScale = Vector3.one;
                (RoleModel.GoCloth.GetComponent<BoxCollider>()).enabled = false;
                for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                {
                    RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        private void LoadModeCallBack(BaseDisplay go)
        {
            // The view object may already be gone when an async load finishes; in that case
            // nothing is done.
            if (gameObject == null)
            {
                return;
            }

            GameObject parentObj = null;
            // The slot is found by reference equality. If the display is not in RoleModels,
            // parentObj stays null.
            for (int i = 0; i < RoleModels.Length; i++)
            {
                if (RoleModels[i] == go)
                {
                    parentObj = modelPoints[i];
                }
            }
            go.GetVo().ModelLoadCallBack -= LoadModeCallBack;

            // A load that finishes after the view has closed is disposed instead of attached.
            if (!IsOpened && go != null)
            {
                DestoryModel(go);
                return;
            }
            SetModel(go, parentObj);
        }

        private void SetModel(BaseDisplay go, GameObject parentObj)
        {
            int i = 0;
            for (int j = 0; j < RoleModels.Length; j++)
            {
                if (RoleModels[j] == go)
                {
                    i = j;
                }
            }
            if (go != null && go.GoBase != null)
            {
                // model_show is a percentage, so a value of 150 gives a factor of 1.5.
                float s = (float)m_TrumpVo[0].SysTrump.model_show / 100;
                go.GoBase.transform.parent = parentObj.transform;
                var y = 0;
                go.GoBase.transform.localPosition = new Vector3(0, y, 0);

                // For both angle and scale, advance settings win over base settings, and both are
                // read from slot 0's data.
                float angle = m_TrumpVo[0].SysAdvance != null ? m_TrumpVo[0].SysAdvance.show_angle : m_TrumpVo[0].SysTrump.show_angle;
                go.GoBase.transform.localRotation = Quaternion.Euler(go.GoBase.transform.localRotation.x, angle, go.GoBase.transform.localRotation.z);
                // Without advance settings, the scale is this slot's model_ratio entry times the
                // percentage factor. For example, model_ratio[1] = 2 with model_show 150 gives 3
                // for slot 1. With advance settings, model_radio is used without the factor.
                float ratio = m_TrumpVo[0].SysAdvance != null ? (float)m_TrumpVo[0].SysAdvance.model_radio : m_TrumpVo[0].SysTrump.model_ratio[i] * s;
                go.GoBase.transform.localScale = new Vector3(ratio, ratio, ratio);

                NGUITools.SetLayer(go.GoBase, LayerMask.NameToLayer("Mode"));
            }

        }

        public void DestoryModel(BaseDisplay go)
        {
            if (go != null)
            {
                go.Dispose();
            }
        }

        public void OpenView(TrumpVo ViewTrump, byte grade, int star)
        {
            m_CurViewTrump = ViewTrump;
            m_CurGrade = grade;
            m_CurStar = star;
            OpenView();
        }

        public void OpenView(uint TrumpID, byte grade, int star)
        {
            // Builds a data object from the id alone, passing 1 as the second argument.
            m_CurViewTrump = TrumpLogic.CreateTrumpVo(TrumpID, 1, 0, 0);
            m_CurGrade = grade;
            m_CurStar = star;
            OpenView();
        }

        #endregion
        #region 界面刷新
        public override void RegisterUpdateHandler()
        {
            Singleton<LingBaoGroupMode>.Instance.dataUpdated += UpdatedDataWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LingBaoGroupMode>.Instance.dataUpdated -= UpdatedDataWithParam;
        }

        /// <summary>
        /// Only code 1 from LingBaoGroupMode refreshes the buttons and models.
        /// </summary>
        private void UpdatedDataWithParam(object sender, int code)
        {
            if (code == 1) { UpdateInfo(); }
        }
        #endregion
    }
}
