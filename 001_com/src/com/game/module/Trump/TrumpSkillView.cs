/*
 * Runs the skill-learning screen for one trump. `OpenView` looks the trump up in `TrumpMode`, and
 * the open hook resets the selection and draws the head, base skills and learned skills through
 * `TrumpInfoView`. The add button opens a choice panel listing the skill-book goods from the bag,
 * filtered by the trump's level and attack type. Picking a book stores its goods instance id and
 * shows it in the slot; the learn button then sends that id with the trump id. Each `TrumpMode`
 * update reloads the trump, and `UpdatedTrump` reruns the open hook, which clears any picked book.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    class TrumpSkillView : BaseView<TrumpSkillView>
    {
        public TrumpVo currentTrumpVo;
        private Button btnAdd;
        private Button btnLearn;
        private UISprite spAdd;
        private ItemContainer addSkillItem;
        private UILabel txtDesc;
        private UIPanel skillChoicePanel;
        private GameObject skillBookItemGo;
        private UIScrollView scrollView;
        private UIGrid grid;

        /// <summary>
        /// Instance id of the picked book goods, parsed from the clicked entry's name; 0 means
        /// nothing is picked.
        /// </summary>
        private uint curSelctbookId;

        public TrumpSkillView()
        {
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override int panelID
        {
            get { return 128; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject obj) =>
            {
                CloseView();
            };

            FindInChild<Button>("right/btn_rules").onClick = (GameObject obj) =>
            {
                // The rules window is keyed by this view's `panelID`.
                RulesView.instance.ShowWindow(this.panelID);
            };
            //选技能面板
            skillChoicePanel = this.FindInChild<UIPanel>("ChoicePanel");
            scrollView = FindInChild<UIScrollView>("ChoicePanel/window/ScrollView");
            grid = FindInChild<UIGrid>("ChoicePanel/window/ScrollView/Grid");
            // The grid's first child serves both as slot 0 and as the template that
            // `NGUITools.AddChild` clones when more slots are needed.
            skillBookItemGo = FindChild("ChoicePanel/window/ScrollView/Grid/1");

            btnAdd = FindInChild<Button>("right/add");
            btnLearn = FindInChild<Button>("right/btn_learn");
            this.spAdd = FindInChild<UISprite>("right/add/add");

            this.addSkillItem = FindChild("right/add/skillicn").AddMissingComponent<ItemContainer>().initContainer();
            this.addSkillItem.setTipsActive(false);
            // With the collider disabled, the slot icon shows no tips and takes no clicks; the
            // surrounding add button handles the tap.
            this.addSkillItem.GetComponent<BoxCollider>().enabled = false;
            this.txtDesc = FindInChild<UILabel>("right/desc2");

            // Clicking the mask only hides the list; any book already picked stays selected.
            FindChild("ChoicePanel").FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject go)
            {
                skillChoicePanel.gameObject.SetActive(false);
            };

            btnAdd.onClick = delegate (GameObject obj)
            {
                this.showSkillChoice();
            };

            btnLearn.onClick = this.OnBtnLearnClick;
        }

        public void OpenView(uint trumpId)
        {
            this.currentTrumpVo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trumpId);
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Reset to the empty state: list hidden, no book picked, plus icon shown and the
            // default hint text.
            skillChoicePanel.gameObject.SetActive(false);
            curSelctbookId = 0;
            spAdd.SetActive(true);
            this.addSkillItem.SetActive(false);
            this.txtDesc.text = string.Format("[ffffff]{0}[-]", LanguageManager.GetWord("TrumpSkillView_1200"));

            Singleton<TrumpInfoView>.Instance.setTrumpHeadInfo(this.FindChild("left/topleft"), this.currentTrumpVo);
            Singleton<TrumpInfoView>.Instance.setBaseSkill(this.FindChild("left/baseSkill"), this.currentTrumpVo);
            Singleton<TrumpInfoView>.Instance.setLearnedSkill(this.FindChild("right/learnSkill"), this.currentTrumpVo);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<TrumpMode>.Instance)
            {
                // The trump is looked up again by its `Id` on every `TrumpMode` update, including
                // codes that do not trigger a redraw.
                this.currentTrumpVo = Singleton<TrumpMode>.Instance.GetTrumpById((uint)this.currentTrumpVo.Id);
                if (code == TrumpMode.UpdatedTrump)
                {
                    this.HandleAfterOpenView();
                }
            }
        }

        private void OnBtnPropertyClick(GameObject go)
        {

        }

        private void OnBtnLearnClick(GameObject go)
        {
            // curSelctbookId stays 0 until a book is picked, and goes back to 0 when the panel
            // returns to its empty state.
            if (curSelctbookId == 0)
            {
                return;
            }
            Singleton<TrumpControl>.Instance.SendLearnSkill(TrumpVo.long2int(currentTrumpVo.Id), curSelctbookId);
        }

        private void showSkillChoice()
        {
            this.skillChoicePanel.gameObject.SetActive(true);

            // All slots are hidden first, so slots left over from a longer earlier list stay
            // hidden.
            for (int i = 0; i < this.grid.transform.childCount; i++)
            {
                this.grid.transform.GetChild(i).gameObject.SetActive(false);
            }


            List<PCustomDataType.PGoods> bookList
                = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Fabao, 3);

            // The counter starts at -1 and is raised before use, so the first book that passes the
            // filters takes child 0. If three books come back and the second is filtered out,
            // children 0 and 1 are used.
            int avariableSlot = -1;
            for (int i = 0; i < bookList.Count; i++)
            {
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(bookList[i].goodsId);

                SysSkillBaseVo skillbaseVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(
                    uint.Parse(itemVo.other)
                );

                // Books whose required level is above the trump's level are not listed.
                if (currentTrumpVo.Level < itemVo.lvl)
                {
                    continue;
                }
                // Physical trumps skip books whose skill key is 19, and magic trumps skip key 18.
                if (currentTrumpVo.AttType == AttType.phy && skillbaseVo.key == 19)
                {
                    continue;
                }
                if (currentTrumpVo.AttType == AttType.mag && skillbaseVo.key == 18)
                {
                    continue;
                }

                avariableSlot++;
                GameObject bookItemGo = null;
                if (this.grid.transform.childCount > avariableSlot)
                {
                    bookItemGo = this.grid.transform.GetChild(avariableSlot).gameObject;
                }
                else
                {
                    bookItemGo = NGUITools.AddChild(this.grid.gameObject, this.skillBookItemGo);
                }

                // The goods instance id is stored in the object's name; `onSkillBookClick` parses
                // it back, so the name must stay numeric.
                bookItemGo.name = bookList[i].id.ToString();
                bookItemGo.SetActive(true);
                bookItemGo.GetComponent<Button>().onClick = this.onSkillBookClick;

                ItemContainer itemContainer = bookItemGo.FindChild("ic").AddMissingComponent<ItemContainer>().initContainer();
                itemContainer.setGoods(bookList[i].goodsId, bookList[i].id);
                itemContainer.updateGoodsSprite();

                bookItemGo.FindInChild<UILabel>("name").text = ColorUtils.GetGoodsColorName(itemVo);
            }

            // The grid is repositioned after slots are shown or added, and the scroll view is
            // reset to the start.
            this.grid.Reposition();
            this.scrollView.ResetPosition();
        }

        private void onSkillBookClick(GameObject go)
        {
            skillChoicePanel.gameObject.SetActive(false);

            // The instance id comes back from the name set in `showSkillChoice`, then the goods
            // are looked up in `GoodsMode`.
            curSelctbookId = uint.Parse(go.name);
            PCustomDataType.PGoods _pGoods = Singleton<GoodsMode>.Instance.GetPGoodsById(curSelctbookId);
            _pGoods.count = 1;
            SysItemVo _sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(_pGoods.goodsId);

            // The picked book replaces the plus icon in the slot, and its coloured name replaces
            // the hint text.
            this.addSkillItem.SetActive(true);
            this.addSkillItem.setGoods(_pGoods.goodsId, curSelctbookId);
            this.addSkillItem.updateGoodsSprite();
            this.spAdd.SetActive(false);
            this.txtDesc.text = ColorUtils.GetGoodsColorName(_sysItemVo);
        }
    }
}
