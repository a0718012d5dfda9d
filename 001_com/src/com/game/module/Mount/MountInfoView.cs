/*
 * Shows the mount selected in MountSingleListView: its grade-prefixed name in quality colour, a
 * rotatable preview of the player's character riding it, and one action button. The button's label
 * and click handler depend on whether the mount is owned and how many fragments are in the bag.
 * Opening the view subscribes to the list's selection change and refreshes everything. Closing
 * removes that subscription. A MountMode update with code 2 redraws only the button. The preview
 * RoleDisplay is created once and loads asynchronously; later selections swap the mount on it, and
 * Clear disposes it.
 */
namespace Com.Game.Module.Mount
{
    using com.game;
    using com.game.consts;
    using com.game.module;
    using com.game.module.test;
    using com.game.Public.Rules;
    using com.game.vo;
    using System;
    using UnityEngine;

    internal class MountInfoView : BaseView<MountInfoView>
    {
        private UILabel lab_name;
        private SpinWithMouse m_modelSpin;
        /// <summary>
        /// Copied from MountSingleListView on each UpdateInfo. The button delegates read this field
        /// when clicked, so they act on whatever is selected at click time, not when the handler
        /// was assigned.
        /// </summary>
        private MountData m_CurSelectTrump;
        private GameObject modelContainer;
        private System.Collections.Generic.List<Button> m_SkillObjs;
        private UISlider sli_suipian;
        private ItemContainer m_GoodsIc;
        private Button btn_get;
        private Com.Game.Module.Role.RoleDisplay PetModel;
        private TrumpVo m_TrumpModelVo;

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.NoneLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// The rule button passes this same id to RulesView.ShowWindow, so the rules text shown is
        /// keyed on it.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 0x7d;
            }
        }

        /// <summary>
        /// Nulling the field after Dispose makes the next LoadMode build a fresh RoleDisplay. A
        /// second call does nothing because of the null check.
        /// </summary>
        public void DestoryModel()
        {
            if (this.PetModel != null)
            {
                this.PetModel.Dispose();
                this.PetModel = null;
            }
        }

        protected override void Init()
        {
            this.lab_name = base.FindInChild<UILabel>("lab_name");
            this.m_modelSpin = base.FindInChild<SpinWithMouse>("bg");
            this.modelContainer = base.FindChild("modelContianer");
            this.sli_suipian = base.FindInChild<UISlider>("sli_suipian");
            // Adds a new ItemContainer component to the "item" child and keeps the result of
            // initContainer as the goods slot.
            this.m_GoodsIc = base.FindChild("item").AddComponent<ItemContainer>().initContainer();
            this.btn_get = base.FindInChild<Button>("btn_get");
            this.m_SkillObjs = new System.Collections.Generic.List<Button>();
            this.m_SkillObjs.Add(base.FindInChild<Button>("skill/Grid/item"));
            this.m_SkillObjs.Add(base.FindInChild<Button>("skillnormal/Grid/item2"));
            this.m_SkillObjs.Add(base.FindInChild<Button>("skillnormal/Grid/item1"));
            base.FindInChild<Button>("rule").onClick = delegate (GameObject o) {
                RulesView.instance.ShowWindow(this.panelID, null);
            };
        }

        protected override void HandleAfterOpenView()
        {
            // A new delegate is added on every open and removed in CloseView. Without that
            // pairing, repeated opens would refresh several times per selection change.
            com.game.module.test.Singleton<MountSingleListView>.Instance.OnSelectChange += new Action(this.OnSelectChange);
            this.UpdateInfo();
        }

        private void LoadMode()
        {
            // A display is built when none exists or its root object is gone. CreateRole uses the
            // player's job and reports through LoadModeCallBack, which parents and poses the
            // model.
            if ((this.PetModel == null) || (this.PetModel.GoBase == null))
            {
                this.PetModel = new Com.Game.Module.Role.RoleDisplay();
                this.PetModel.IsCheckShowMount = false;
                this.PetModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, new Com.Game.Module.Role.ModelControl(this.LoadModeCallBack), 1, true, 0, false);
            }
            // The mount is swapped only when the selected id differs from the one on the display's
            // vo. DoMountRadio is given that vo before ChangeMount reads its MountRatio. The grade
            // comes from the mount's star.
            if (this.m_CurSelectTrump.mountId != this.PetModel.GetVo().MountId)
            {
                com.game.module.test.Singleton<MountMode>.Instance.DoMountRadio(this.m_CurSelectTrump.mountId, this.PetModel.GetVo());
                this.PetModel.ChangeMount(this.m_CurSelectTrump.mountId, MountMode.GetGradeFromStar(this.m_CurSelectTrump.mountId, this.m_CurSelectTrump.star), 0, this.PetModel.GetVo().MountRatio, false);
                float model_show = this.m_CurSelectTrump.sysMount.model_show;
                // GoBase is null while the model is still loading. In that case the scale is
                // applied later in LoadModeCallBack instead.
                if (this.PetModel.GoBase != null)
                {
                    this.PetModel.GoBase.transform.localScale = new Vector3(model_show, model_show, model_show);
                }
            }
        }

        private void LoadModeCallBack(GameObject go)
        {
            // If the view closed before loading finished, the loaded model is disposed rather than
            // attached to a hidden container.
            if (!base.IsOpened && (go != null))
            {
                this.DestoryModel();
            }
            else if ((this.PetModel != null) && (this.PetModel.GoBase != null))
            {
                this.PetModel.GoBase.transform.parent = this.modelContainer.transform;
                NGUITools.SetActive(this.PetModel.GoBase, true);
                this.PetModel.GoBase.transform.localPosition = Vector3.zero;
                // Centres the model in the container and turns it 225 degrees about the vertical
                // axis; scale comes from the mount's model_show.
                this.PetModel.GoBase.transform.localRotation = Quaternion.AngleAxis(225f, Vector3.up);
                float model_show = this.m_CurSelectTrump.sysMount.model_show;
                this.PetModel.GoBase.transform.localScale = new Vector3(model_show, model_show, model_show);
                // Disables the clothing collider and hides every child of GoCloth, so only the
                // body and mount remain visible.
                this.PetModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                for (int i = 0; i < this.PetModel.GoCloth.transform.childCount; i++)
                {
                    this.PetModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                }
                // Drag input on the background rotates the model root at speed 3. The spinner is
                // moved to the "Viewport" layer.
                this.m_modelSpin.target = this.PetModel.GoBase.transform;
                this.m_modelSpin.speed = 3f;
                NGUITools.SetLayer(this.m_modelSpin.gameObject, LayerMask.NameToLayer("Viewport"));
                this.PetModel.PlayUIShow(null, true);
            }
        }

        /// <summary>
        /// Opens TrumpSkillTipsView for the given skill; isNormal is passed through unchanged.
        /// </summary>
        private void OnSkillClick(uint skillID, bool isNormal)
        {
            com.game.module.test.Singleton<TrumpSkillTipsView>.Instance.OpenView(skillID, isNormal, true);
        }

        public void OnSelectChange()
        {
            this.UpdateInfo();
        }

        public override void RegisterUpdateHandler()
        {
            com.game.module.test.Singleton<MountMode>.Instance.dataUpdatedWithParam += new com.game.module.test.DataUpateHandlerWithParam(this.UpdatedDataWithParam);
        }

        public void UpdatedDataWithParam(object sender, int code, object param)
        {
            // Only code 2 from MountMode is handled, and it refreshes just the button and fragment
            // display, not the name or model.
            if ((sender == com.game.module.test.Singleton<MountMode>.Instance) && (code == 2))
            {
                this.UpdateRideButton();
            }
        }

        public override void CancelUpdateHandler()
        {
            com.game.module.test.Singleton<MountMode>.Instance.dataUpdatedWithParam -= new com.game.module.test.DataUpateHandlerWithParam(this.UpdatedDataWithParam);
        }

        public override void CloseView()
        {
            com.game.module.test.Singleton<MountSingleListView>.Instance.OnSelectChange -= new Action(this.OnSelectChange);
            base.CloseView();
        }

        public override void Clear()
        {
            this.DestoryModel();
            base.Clear();
        }

        private void UpdateInfo()
        {
            this.m_CurSelectTrump = com.game.module.test.Singleton<MountSingleListView>.Instance.m_CurSelectTrump;
            // With no selection, the previously shown mount stays on screen unchanged.
            if (this.m_CurSelectTrump != null)
            {
                // Name is the grade name for imageIndex followed by the configured mount name.
                this.lab_name.text = MountMode.GetMountGradeName(this.m_CurSelectTrump.imageIndex) + this.m_CurSelectTrump.sysMount.name;
                this.lab_name.color = GoodsConst.ConvertColor(this.m_CurSelectTrump.sysMount.qlty, true);
                this.UpdateRideButton();
                this.m_GoodsIc.setGoods(this.m_CurSelectTrump.sysMount.soul_id, 0, true, 0);
                this.m_GoodsIc.updateGoodsSprite(true);
                this.LoadMode();
            }
        }

        private void UpdateRideButton()
        {
            // Owned mounts hide the fragment slider and goods slot. Unowned mounts show fragment
            // progress instead.
            if (com.game.module.test.Singleton<MountMode>.Instance.IsOwn(this.m_CurSelectTrump.mountId))
            {
                // When this mount is already being ridden, the button calls MountRide with 0.
                // Otherwise it passes imageIndex + 1 as a byte; for example, imageIndex 2 sends 3.
                if (MeVo.instance.MountId == this.m_CurSelectTrump.mountId)
                {
                    this.btn_get.label.text = LanguageManager.GetWord("MountInfoView_100");
                    this.btn_get.onClick = delegate (GameObject o) {
                        com.game.module.test.Singleton<MountControl>.Instance.MountRide(this.m_CurSelectTrump.mountId, 0);
                    };
                }
                else
                {
                    this.btn_get.label.text = LanguageManager.GetWord("MountInfoView_200");
                    this.btn_get.onClick = delegate (GameObject o) {
                        com.game.module.test.Singleton<MountControl>.Instance.MountRide(this.m_CurSelectTrump.mountId, (byte) (this.m_CurSelectTrump.imageIndex + 1));
                    };
                }
                this.sli_suipian.gameObject.SetActive(false);
                this.m_GoodsIc.gameObject.SetActive(false);
            }
            else
            {
                this.sli_suipian.gameObject.SetActive(true);
                this.m_GoodsIc.gameObject.SetActive(true);
                // Counts the mount's soul item in the bag against compound_soul. For example, 30
                // of 50 gives a slider value of 0.6 and the text "30/50".
                int goodsCountInBag = com.game.module.test.Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(this.m_CurSelectTrump.sysMount.soul_id, -1);
                int compound_soul = this.m_CurSelectTrump.sysMount.compound_soul;
                this.sli_suipian.value = ((float) goodsCountInBag) / ((float) compound_soul);
                NGUITools.FindInChild<UILabel>(this.sli_suipian.gameObject, "txt").text = string.Format("{0}/{1}", goodsCountInBag, compound_soul);
                // With enough fragments, the button requests the mount from MountControl.
                // Otherwise it opens the guide showing where to obtain the soul item.
                if (goodsCountInBag >= compound_soul)
                {
                    this.btn_get.label.text = LanguageManager.GetWord("MountInfoView_300");
                    this.btn_get.onClick = delegate (GameObject o) {
                        com.game.module.test.Singleton<MountControl>.Instance.GetMount(this.m_CurSelectTrump.mountId);
                    };
                }
                else
                {
                    this.btn_get.label.text = LanguageManager.GetWord("MountInfoView_400");
                    this.btn_get.onClick = delegate (GameObject o) {
                        com.game.module.test.Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(this.m_CurSelectTrump.sysMount.soul_id);
                    };
                }
            }
        }
    }
}
