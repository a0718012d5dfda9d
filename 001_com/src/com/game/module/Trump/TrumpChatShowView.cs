/*
 * Pop-up view for a trump shown from chat, with a lingbao panel, a rotatable 3D model, five
 * equipment slots, four skill slots and a property panel that can be toggled. Init caches child
 * widgets and wires the close, show and skill-tip controls. On open, HandleAfterOpenView shows the
 * lingbao half, hides the fabao half, starts the model load, and fills the equipment and skill
 * slots from trumpModelVo. The loaded model is kept in petDisplay, placed under modelContainer by
 * setModel, and disposed when the model is reloaded or the view is destroyed. trump and
 * trumpModelVo are read on open without null checks, so they need values before then.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.data;
using com.game.vo;
using UnityEngine;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Manager;
using com.game.manager;
using Proto;

namespace Com.Game.Module.Trump
{
    public class TrumpChatShowView : BaseView<TrumpChatShowView>
    {
        private UILabel trumpName;
        private UILabel trumpLvl;
        private UILabel trumpFighting;


        private UILabel lingbaoName;
        private UILabel lingbaoLvl;
        private UILabel lingbaoDesc;
        private UILabel lingbaoFighting;

        private UISprite trumpIcon;
        private UISprite lingbaoIcon;

        private UISprite itemIcon;
        private UISprite itemPzk;

        private GameObject property;
        private GameObject modelContainer;

        private GameObject zizhiTips;

        private GameObject lingbao;
        private GameObject fabao;

        #region  模型展示
        private SpinWithMouse spin;
        #endregion
        /// <summary>
        /// Source of the fight point shown in both panels.
        /// </summary>
        private PCustomDataType.PTrump trump;
        /// <summary>
        /// Model, skill and property data. It is passed to the model loader, the property panel and
        /// the skill tips.
        /// </summary>
        private TrumpVo trumpModelVo;
        /// <summary>
        /// Config row whose head_pic supplies the fabao head icon.
        /// </summary>
        private SysTrumpVo trumpVo;
        // 法宝属性界面显示状态 true:显示  false: 关闭
        private bool PisShow = false;

        private PetDisplay petDisplay;

        /// <summary>
        /// Asset bundle from which the view's prefab is loaded.
        /// </summary>
        public override string url
        {
            get
            {
                return "UI/Trump/TrumpChatTipsview.assetbundle";
            }
        }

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


        protected override void Init()
        {
            trumpLvl = FindInChild<UILabel>("fabao/centre/lvl/lvl_txt");
            trumpFighting = FindInChild<UILabel>("fabao/centre/fighting/fighting_txt");
            trumpIcon = FindInChild<UISprite>("fabao/top/icon");
            trumpName = FindInChild<UILabel>("fabao/top/name");
            itemIcon = FindInChild<UISprite>("fabao/head/icon");
            itemPzk = FindInChild<UISprite>("fabao/head/pzk");

            lingbaoIcon = FindInChild<UISprite>("lingbao/top/icon");
            lingbaoName = FindInChild<UILabel>("lingbao/top/name");
            lingbaoDesc = FindInChild<UILabel>("lingbao/top/desc");
            lingbaoLvl = FindInChild<UILabel>("lingbao/centre/lvl/lvl_txt");
            lingbaoFighting = FindInChild<UILabel>("lingbao/centre/fighting/fighting_txt");

            zizhiTips = FindChild("zizhiTips");
            property = FindChild("property");
            // The property panel starts hidden, matching PisShow's initial false.
            property.SetActive(false);

            spin = FindInChild<SpinWithMouse>("lingbao/show/modelbg");
            modelContainer = FindChild("lingbao/show/modelContianer");

            lingbao = FindChild("lingbao");

            fabao = FindChild("fabao");

            // The fabao and lingbao halves each have their own close button, and both close the
            // whole view.
            FindInChild<Button>("fabao/btn_close").onClick = (go) => { base.CloseView(); };
            FindInChild<Button>("lingbao/btn_close").onClick = (go) => { base.CloseView(); };

            FindInChild<Button>("bottom/btn_show").onClick = ShowProperty;

            #region 技能
            GameObject skillRoot = FindChild("tipstalent");
            // The shared skill tips use the tipstalent child as their root and are moved to the
            // layer named TopUI.
            TrumpSkillTips.Instance.init(skillRoot);
            NGUITools.SetLayer(skillRoot, LayerMask.NameToLayer("TopUI"));
            #endregion

        }

        protected override void HandleAfterOpenView()
        {
            ShowTrumpAndLingbao();
            showEquip();
            showPetSkill();
        }

        private void ShowTrumpAndLingbao()
        {
            // Only the lingbao half is shown on open; the fabao half stays hidden.
            lingbao.SetActive(true);
            fabao.SetActive(false);

            ShowLingbao();
            loadTrumpModel(trumpModelVo);
        }

        private void ShowTrumpMsg()
        {
            trumpFighting.text = trump.fightPoint.ToString();

            // Uses the first head_pic entry, falling back to a default sprite when it is missing.
            CheckItemIcon(itemIcon, trumpVo.head_pic[0].ToString());
            itemPzk.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");

            for (int i = 1; i <= 7; i++)
            {
                FindChild("fabao/top/stars/" + i).SetActive(i <= 0);
            }
        }

        /// <summary>
        /// 检测宠物头像可用性， 无头像则使用兜底头像
        /// </summary>
        private void CheckItemIcon(UISprite itemSprite, string urlName)
        {
            // The atlas is assigned even when it is null, and in that case the sprite name becomes
            // the default.
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            itemSprite.atlas = atlas;

            // 设置默认头像-个人形象头像
            if (atlas == null || atlas.GetSprite(urlName) == null)
            {
                urlName = "100000";
            }

            itemSprite.spriteName = urlName;
        }

        private void ShowLingbao()
        {
            lingbaoFighting.text = trump.fightPoint.ToString();

            for (int i = 1; i <= 7; i++)
            {
                FindChild("lingbao/top/stars/" + i).SetActive(i <= 0);
            }
        }

        private void ShowProperty(GameObject obj)
        {
            // Each time the panel is shown, a new TrumpPropertyView is created and re-initialised
            // on the same property and zizhiTips objects.
            if (PisShow == true)
            {
                property.SetActive(false);
                PisShow = false;
            }
            else
            {
                TrumpPropertyView tpv = new TrumpPropertyView();
                tpv.initView(property, zizhiTips);
                tpv.SetPetProperty(trumpModelVo);
                property.SetActive(true);
                PisShow = true;
            }
        }

        /// <summary>
        /// 转生装备
        /// </summary>
        private void showEquip()
        {
            // Slot i uses the child named i + 1. A nonzero id shows that item and hides its Label,
            // and a zero id clears the slot and shows the Label.
            uint[] ids = new uint[5];
            for (int i = 0; i < ids.Length; i++)
            {
                GameObject rootObj = FindChild("bottom/zhuanbei/" + (i + 1));
                // AddMissingComponent reuses a container left by an earlier open instead of
                // stacking a second one.
                ItemContainer li = NGUITools.AddMissingComponent<ItemContainer>(rootObj).initContainer();
                UILabel tiptxt = NGUITools.FindInChild<UILabel>(rootObj, "Label");

                if (ids[i] > 0)
                {
                    li.setGoods(ids[i], 0, true);
                    li.updateGoodsSprite();
                    NGUITools.SetActive(tiptxt, false);
                }
                else
                {
                    li.Clear();
                    NGUITools.SetActive(tiptxt, true);
                }
            }
        }

        /// <summary>
        /// 天赋和技能
        /// </summary>
        private void showPetSkill()
        {
            List<GameObject> skillRootList = new List<GameObject>();
            for (int i = 1; i <= 4; i++)
            {
                skillRootList.Add(FindChild("bottom/jineng/" + i));
                // The lambda reads the trumpModelVo field when pressed, not when wired, so it uses
                // whatever value the field holds at that time.
                FindInChild<Button>("bottom/jineng/" + i).onPress = (go, value) => { onPetSkillPress(go, value, trumpModelVo); };
            }

            // 普通技能
            List <TrumpNormalSkillVo> normalSkillList = trumpModelVo.normalSkillList;

            for (int i = 0; i < skillRootList.Count; i++)
            {
                UISprite skillicon = NGUITools.FindInChild<UISprite>(skillRootList[i], "icon");
                skillicon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                UILabel tipTxt = NGUITools.FindInChild<UILabel>(skillRootList[i], "Label");

                // Slot 0 (child "1") always shows the talent skill. Slots 1 to 3 map to
                // normalSkillList[i - 1] and show its icon only when that entry exists and isOpen;
                // otherwise the icon is cleared and the Label is shown.
                if (i == 0)
                {
                    // 天赋技能
                    SysSkillBaseVo sysSkillVo = BaseDataMgr.instance.GetSysSkillBaseVo(trumpModelVo.talentSkill);
                    skillicon.spriteName = sysSkillVo.icon.ToString();
                    NGUITools.SetActive(tipTxt, false);
                }
                else
                {
                    // 玩家已学会
                    if (i <= normalSkillList.Count && normalSkillList[i - 1].isOpen)
                    {
                        skillicon.spriteName = normalSkillList[i - 1].skillInfo.icon.ToString();
                        NGUITools.SetActive(tipTxt, false);
                    }
                    else
                    {
                        // 玩家没学会
                        skillicon.spriteName = string.Empty;
                        NGUITools.SetActive(tipTxt, true);
                    }
                }
            }
        }
        private void onPetSkillPress(GameObject go, bool value, TrumpVo trumpModelVo)
        {
            if (value)
            {
                // Button names are 1-based, so "1" gives index 0 (talent) and "3" gives index 2,
                // which uses normalSkillList[1] with x = -60 + 2*45 = 30.
                int skillBtnIndex = int.Parse(go.name) - 1;
                if (skillBtnIndex >= 1)
                {
                    if (skillBtnIndex <= trumpModelVo.normalSkillList.Count && trumpModelVo.normalSkillList[skillBtnIndex - 1].isOpen)
                        TrumpSkillTips.Instance.ShowNormalSkillTips(trumpModelVo.normalSkillList[skillBtnIndex - 1], skillBtnIndex,
                            -60 + (skillBtnIndex) * 45, -100);
                }
                else
                {
                    // Only index 0 reaches this branch, so the talent tip is placed at x = -60.
                    TrumpSkillTips.Instance.ShowTalentSkillTips(trumpModelVo, -60 + (skillBtnIndex) * 55, -100);
                }
            }
            else
            {
                // Releasing any skill button closes the tip opened on press.
                TrumpSkillTips.Instance.CloseView();
            }
        }

        private void loadTrumpModel(TrumpVo trumpModelVo)
        {
            // Disposes the previous model before creating a new one, so only one display exists at
            // a time.
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }

            // Assigns rather than adds, which replaces any callback already on this vo.
            trumpModelVo.ModelLoadCallBack = onTrumpModelLoadBack;
            PetDisplay.CreatePet(trumpModelVo);
        }

        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            // Only the first display is kept; later callbacks are ignored while one is held.
            if (petDisplay == null)
            {
                petDisplay = (PetDisplay)go;
                setModel();
            }
        }

        private void setModel()
        {
            // Mouse spinning rotates the first child of the model root, at speed 3.
            spin.target = petDisplay.GoBase.transform.GetChild(0);
            spin.speed = 3;

            TrumpVo trumpModelVo = (TrumpVo)petDisplay.GetVo();
            float zoom = TrumpView.ModelDisplayScale(trumpModelVo.trumpId);
            petDisplay.GoBase.transform.parent = modelContainer.transform;
            petDisplay.GoBase.transform.localPosition = Vector3.zero;
            petDisplay.GoBase.transform.localRotation = Quaternion.Euler(petDisplay.GoBase.transform.localRotation.x, trumpModelVo.SysTrump.show_angle, petDisplay.GoBase.transform.localRotation.z);
            // Each axis is model_ratio[grade] * zoom; for example, a ratio of 1.2 and a zoom of
            // 0.5 give a uniform scale of 0.6.
            petDisplay.GoBase.transform.localScale = new Vector3(trumpModelVo.SysTrump.model_ratio[trumpModelVo.pTrump.grade] * zoom, trumpModelVo.SysTrump.model_ratio[trumpModelVo.pTrump.grade] * zoom, trumpModelVo.SysTrump.model_ratio[trumpModelVo.pTrump.grade] * zoom);
            // Moves the whole model hierarchy to the layer named Mode.
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));

            petDisplay.BoxCollider.enabled = false;
        }

        public override void Destroy()
        {
            if (petDisplay != null)
            {
                // Releases the model when the view is destroyed.
                petDisplay.Dispose();
                petDisplay = null;
            }
        }
    }
}
