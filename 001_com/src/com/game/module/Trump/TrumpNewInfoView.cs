/*
 * Shows the trump currently selected in TrumpNewListView: its quality-coloured name, an action
 * button, fragment progress, skill icons and a rotatable model. HandleAfterOpenView sets the list
 * view's OnSelectChange hook, so every selection change reruns UpdateInfo. UpdateInfo reads the
 * selection again, picks the button's text and click handler from ownership, active state and
 * fragment count, then refreshes the skills and starts loading the model. The model loads
 * asynchronously: LoadMode disposes the old display and LoadModeCallBack places the new one
 * through SetModel. LingBaoGroupMode notifications with code 1 relabel the button, and CloseView
 * clears the hook.
 */
using Com.Game.Module.Main;
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.Public.Rules;

namespace Com.Game.Module.Trump
{
    class TrumpNewInfoView : BaseView<TrumpNewInfoView>
    {
        public TrumpVo currentTrumpVo = null;
        private UILabel lab_name;

        private SpinWithMouse m_modelSpin;

        /// <summary>
        /// Selected config record, copied from TrumpNewListView on each UpdateInfo; m_CurTrumpVo is
        /// the matching player record from TrumpMode, which SetModel checks for null.
        /// </summary>
        private SysTrumpVo m_CurSelectTrump;
        private TrumpVo m_CurTrumpVo;

        private GameObject modelContainer;

        /// <summary>
        /// Index 0 is the talent skill button and indices 1 and 2 are the normal skill buttons;
        /// UpdateSkillInfo depends on this order.
        /// </summary>
        private List<Button> m_SkillObjs;

        private UISlider sli_suipian;
        private ItemContainer m_GoodsIc;

        private Button btn_get;

        /// <summary>
        /// Holds the display from LoadMode, which LoadModeCallBack replaces with the loaded one;
        /// DestoryModel disposes it and sets it to null.
        /// </summary>
        private PetDisplay PetModel;
        private TrumpVo m_TrumpModelVo;
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }


        public override int panelID
        {
            get { return 235; }
        }

        protected override void Init()
        {
            currentTrumpVo = null;
            lab_name = FindInChild<UILabel>("lab_name");
            m_modelSpin = FindInChild<SpinWithMouse>("bg");
            modelContainer = FindChild("modelContianer");
            sli_suipian = this.FindInChild<UISlider>("sli_suipian");
            // Goods icon for the selection's soul_id item, filled at the end of UpdateInfo.
            m_GoodsIc = FindChild("item").AddComponent<ItemContainer>().initContainer();
            btn_get = this.FindInChild<Button>("btn_get");
            m_SkillObjs = new List<Button>();
            m_SkillObjs.Add(this.FindInChild<Button>("skill/Grid/item"));
            m_SkillObjs.Add(this.FindInChild<Button>("skillnormal/Grid/item2"));
            m_SkillObjs.Add(this.FindInChild<Button>("skillnormal/Grid/item1"));
            // The rule button passes this view's panelID so RulesView can show the matching rules.
            FindInChild<Button>("rule").onClick = (o) =>
            {
                RulesView.instance.ShowWindow(panelID, null);
            };
        }

        private void UpdateInfo()
        {
            m_CurSelectTrump = Singleton<TrumpNewListView>.Instance.m_CurSelectTrump;
            // With no selection the method returns early, and the labels, button and model from
            // the last selection stay as they were.
            if (m_CurSelectTrump == null)
                return;
            m_CurTrumpVo = Singleton<TrumpMode>.Instance.GetTrumpById(m_CurSelectTrump.id);
            string qualityStr = GoodsConst.ConvertColorFormat(m_CurSelectTrump.qlty, true);
            lab_name.text = string.Format(qualityStr, m_CurSelectTrump.name);
            if (Singleton<TrumpMode>.Instance.IsOwnTrumpById(m_CurSelectTrump.id))
            {
                // An owned trump that is in the active list gets RequestActive(0, 0); otherwise
                // the button sends the selected id with 1.
                if (Singleton<TrumpMode>.Instance.IsGoOutTrump((int)m_CurSelectTrump.id))
                {
                    btn_get.label.text = LanguageManager.GetWord("TrumpNewInfoView_100");
                    btn_get.onClick = (GameObject o) =>
                    {
                        Singleton<LingBaoGroupControl>.Instance.RequestActive(0, 0);
                    };
                }
                else
                {
                    btn_get.label.text = LanguageManager.GetWord("TrumpNewInfoView_200");
                    btn_get.onClick = (GameObject o) =>
                    {
                        Singleton<LingBaoGroupControl>.Instance.RequestActive(m_CurSelectTrump.id, 1);
                    };
                }
                // Owned trumps hide the fragment slider and goods icon.
                sli_suipian.gameObject.SetActive(false);
                m_GoodsIc.gameObject.SetActive(false);
            }
            else
            {
                // Compares the bag count of the soul_id item with the amount
                // TrumpLogic.GetNeedStone gives for this trump, called with 0 and false.
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(m_CurSelectTrump.soul_id,-1);
                int needCount = TrumpLogic.GetNeedStone(m_CurSelectTrump, (uint)0 , false);
                if (count >= needCount)
                {
                    btn_get.label.text = LanguageManager.GetWord("TrumpNewInfoView_600");
                    btn_get.onClick = (GameObject o) =>
                    {
                        // The click sends Send_38_2 only when the list view is initialised and
                        // TrumpLogic.CanOwn agrees; otherwise the click does nothing.
                        if (Singleton<TrumpNewListView>.Instance.isInit == true && TrumpLogic.CanOwn(m_CurSelectTrump) == true)
                        {
                            Singleton<TrumpControl>.Instance.Send_38_2(m_CurSelectTrump.id);
                        }
                       
                    };
                }
                else
                {
                    btn_get.label.text = LanguageManager.GetWord("TrumpNewInfoView_300");
                    btn_get.onClick = (GameObject o) =>
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(m_CurSelectTrump.soul_id);
                    };
                }
                    
                sli_suipian.gameObject.SetActive(true);
                m_GoodsIc.gameObject.SetActive(true);
                // The float cast keeps the fraction, so 30 held out of 50 needed gives 0.6 and the
                // label reads "30/50".
                sli_suipian.value = (float) count/needCount;
                NGUITools.FindInChild<UILabel>(sli_suipian.gameObject, "txt")
                    .text = string.Format("{0}/{1}", count, needCount);
            }

            // Runs in both branches, so the icon is updated even while it is hidden.
            m_GoodsIc.setGoods(m_CurSelectTrump.soul_id, 0u, true, 0);
            m_GoodsIc.updateGoodsSprite(true);
            UpdateSkillInfo();
            LoadMode();
        }

        private void UpdateSkillInfo()
        {
            var sprite = m_SkillObjs[0].FindInChild<UISprite>("icon");
            sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
            sprite.spriteName = BaseDataMgr.instance.GetSysSkillBaseVo(m_CurSelectTrump.talent_skill).icon.ToString();
            m_SkillObjs[0].name = m_CurSelectTrump.talent_skill.ToString();
            m_SkillObjs[0].onClick = (f) => { OnSkillClick(m_CurSelectTrump.talent_skill, false); };
            // m_SkillObjs has three entries, so normal_skill must hold at most two skills; with
            // fewer, the buttons for unused slots keep their old icon and handler.
            for (int i = 0; i < m_CurSelectTrump.normal_skill.Length; i++)
            {

                // Copying into tempID gives each click handler its own skill id, while i is one
                // variable shared by all iterations.
                var tempID = m_CurSelectTrump.normal_skill[i];
                sprite = m_SkillObjs[i + 1].FindInChild<UISprite>("icon");
                sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
                sprite.spriteName =
                    BaseDataMgr.instance.GetSysSkillBaseVo(m_CurSelectTrump.normal_skill[i]).icon.ToString();
                // Normal skill buttons are named by slot index, whereas the talent button is named
                // by skill id.
                m_SkillObjs[i + 1].name = i.ToString();
                m_SkillObjs[i + 1].onClick = (f) => { OnSkillClick(tempID, true); };
            }
        }

        private void OnSkillClick(uint skillID, bool isNormal)
        {
            
            Singleton<TrumpSkillTipsView>.Instance.OpenView(skillID,isNormal, true);
        }


        private void LoadMode()
        {
            DestoryModel();
            // The load callback is attached to the new vo before CreatePet, so the display is
            // handed back through LoadModeCallBack.
            m_TrumpModelVo = TrumpLogic.CreateTrumpVo(m_CurSelectTrump.id, 1, 0, 0);
            m_TrumpModelVo.ModelLoadCallBack += LoadModeCallBack;
            PetModel = PetDisplay.CreatePet(m_TrumpModelVo);
        }

        public void DestoryModel()
        {
            if (PetModel != null)
            {
                PetModel.Dispose();
                PetModel = null;
            }
        }

        /// <summary>
        /// The callback returns at once if the view's gameObject is gone. Otherwise it adopts the
        /// loaded display and detaches itself so it runs once per load. If the view has closed, it
        /// disposes the model instead of placing it.
        /// </summary>
        private void LoadModeCallBack(BaseDisplay go)
        {
            if (gameObject == null)
            {
                return;
            }

            PetModel = (PetDisplay) go;

            go.GetVo().ModelLoadCallBack -= LoadModeCallBack;
            if (!IsOpened && go != null)
            {
                DestoryModel();
                return;
            }

            // This target is provisional; SetModel points it at the model's first child.
            m_modelSpin.target = PetModel.GoBase.transform;
            m_modelSpin.speed = 3;
            SetModel();
        }

       


        /// <summary>
        /// Parents the model under modelContainer and applies the config's angle and scale. For
        /// example, model_show 150 and model_ratio[resGrade] 2 give scale 1.5 and a local scale of
        /// 3 on each axis.
        /// </summary>
        private void SetModel()
        {
            if (PetModel != null && PetModel.GoBase != null)
            {
                if (m_CurTrumpVo != null && m_CurTrumpVo.pTrump != null)
                {
                    TrumpLogic.GetTrumpGroupByIDStar(m_CurTrumpVo.pTrump.trumpId, m_CurTrumpVo.pTrump.star);
                }
                m_modelSpin.target = PetModel.GoBase.transform.GetChild(0);
                m_modelSpin.speed = 3;
                float scale = (float) m_TrumpModelVo.SysTrump.model_show/100;
                PetModel.GoBase.transform.parent = modelContainer.transform;
                int i = 0;
                // i is always 0, so the model sits at the container's origin.
                PetModel.GoBase.transform.localPosition = new Vector3(0, i, 0);
                float x = m_TrumpModelVo.SysTrump.show_angle;
                // Only the Y angle comes from config, as show_angle.
                PetModel.GoBase.transform.localRotation = Quaternion.Euler(PetModel.GoBase.transform.localRotation.x, x,
                    PetModel.GoBase.transform.localRotation.z);
                float y = m_TrumpModelVo.SysTrump.model_ratio[m_TrumpModelVo.resGrade]*scale;
                PetModel.GoBase.transform.localScale = new Vector3(y, y, y);
                // NGUITools.SetLayer moves the model and all its children to the "Mode" layer.
                NGUITools.SetLayer(PetModel.GoBase, LayerMask.NameToLayer("Mode"));
                // The collider is turned off so the model does not catch UI clicks; rotation comes
                // from the SpinWithMouse on "bg".
                PetModel.BoxCollider.enabled = false;
                PetModel.PlayUIShow(null, true);
            }
        }

        public override void CloseView()
        {
            // Clearing the hook stops later list selections from refreshing this closed view.
            Singleton<TrumpNewListView>.Instance.OnSelectChange = null;
            base.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // The hook is set before the first refresh, so any later selection change triggers
            // UpdateInfo.
            Singleton<TrumpNewListView>.Instance.OnSelectChange = OnSelectChange;
            UpdateInfo();
        }

        public void OnSelectChange()
        {
            UpdateInfo();
        }

        #region observer

        public override void RegisterUpdateHandler()
        {
            Singleton<LingBaoGroupMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LingBaoGroupMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Reacts only to LingBaoGroupMode with code 1. It checks the selected id against
        /// LingBaoGroupMode's activeTrumpList and swaps the button between the deactivate handler
        /// (0, 0) and the activate handler (id, 1). It uses the 400/500 texts rather than
        /// UpdateInfo's 100/200, and it does not check ownership or fragment count.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<LingBaoGroupMode>.Instance )
            {
                if (code == 1)
                {
                    if (IsGoOutTrump(m_CurSelectTrump.id))
                    {
                        btn_get.label.text = LanguageManager.GetWord("TrumpNewInfoView_400");
                        btn_get.onClick = (GameObject o) =>
                        {
                            Singleton<LingBaoGroupControl>.Instance.RequestActive(0, 0);
                        };
                    }
                    else
                    {
                        btn_get.label.text = LanguageManager.GetWord("TrumpNewInfoView_500");
                        btn_get.onClick = (GameObject o) =>
                {
                    Singleton<LingBaoGroupControl>.Instance.RequestActive(m_CurSelectTrump.id, 1);
                };
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// A linear scan comparing each active entry's trumpId with the argument; callers pass the
        /// selected trump id, and an empty list gives false.
        /// </summary>
        public bool IsGoOutTrump(uint lvl)
        {
            if (Singleton<LingBaoGroupMode>.Instance.activeTrumpList.Count > 0)
            {
                foreach (var t in Singleton<LingBaoGroupMode>.Instance.activeTrumpList)
                {
                    if (t.trumpId == lvl)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override void Destroy()
        {
            // currentTrumpVo is reset after the base teardown because this view is kept (isDestroy
            // is false) and may be opened again.
            base.Destroy();
            currentTrumpVo = null;
        }
    }
}
