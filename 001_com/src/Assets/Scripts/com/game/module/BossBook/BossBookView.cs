/*
 * Builds one list entry per boss card type from static config and asks BossBookMode for the
 * player's book data once the view opens. Whenever the mode raises dataUpdated with code 1, 2 or
 * 3, it refreshes the entries, the summed attribute rows and the overall progress bar together.
 * Entries are matched to config records by child index, so the grid children must stay in the same
 * order as the config list built in Init. The submit button sends one upgrade request per card
 * that is not at max level and has fragments in the bag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using UnityEngine.UI;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Role;
using com.game;

namespace Assets.Scripts.com.game.module.BossBook
{
    public class BossBookView : BaseView<BossBookView>
    {
        private GameObject itemObj;
        private Button btn_submit;
        private bool isInited = false;
        private UILabel attr;
        private UILabel progress;
        private UISlider slider;
        private UISprite btnhhhd;

        private UIScrollView scrollView;
        /// <summary>
        /// Pool of cloned attribute rows that grows to the largest entry count seen and is reused
        /// on later refreshes.
        /// </summary>
        private List<GameObject> attrlabels;
        private UIGrid labelGrid;
        private GameObject attritem;
        private string separator = "：";

        override public string url
        {
            get { return "UI/BossBook/BossBookView.assetbundle"; }
        }

        override public int panelID
        {
            get { return 185; }
        }

        override public ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        override public ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        override public bool isDestroy
        {
            get { return true; }
        }

        override public bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            scrollView = FindInChild<UIScrollView>("ScrollView");
            labelGrid = FindInChild<UIGrid>("ScrollView/Grid");
            // Every Reposition of the grid also snaps the scroll view back to its start, so a
            // refreshed list is shown from the top.
            labelGrid.onReposition = scrollView.ResetPosition;
            attrlabels = new List<GameObject>();
            // This row is only a template: it stays hidden, and UpdateTotalAttr clones it under
            // the grid.
            attritem = FindChild("ScrollView/Grid/0");
            attritem.SetActive(false);
            FindInChild<Button>("btn_close").onClick = (go) =>
            {
                this.CloseView();
            };
            attr = FindInChild<UILabel>("attr");
            progress = FindInChild<UILabel>("exp_progress/value");
            slider = FindInChild<UISlider>("exp_progress");
            itemObj = FindChild("list/grid/item");
            itemObj.SetActive(false);
            btn_submit = FindInChild<Button>("btn_submit");
            btnhhhd = NGUITools.FindInChild<UISprite>(btn_submit.gameObject, "hhhd");
            btn_submit.onClick = onBtnUpClick;
            var list = BaseDataMgr.instance.GetDataListByType<SysBossCardTypeVo>();
            GameObject itemGo = itemObj.transform.parent.gameObject;
            // The template itself becomes entry 0 and gets BossBookItem before any clone is made,
            // so each clone copies that component and the template's inactive state. For example,
            // three card types give the template plus two clones, which is three children for
            // UpdateView to index.
            for (int i = 0; i < list.Count; i++)
            {
                if (i == 0)
                {
                    NGUITools.AddMissingComponent<BossBookItem>(itemObj);
                }
                else
                {
                    NGUITools.AddChild(itemGo, itemObj);
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The view fills in only after the mode answers and fires dataUpdated; until then the
            // entries stay inactive.
            Singleton<BossBookMode>.Instance.request87_1();
        }

        private void UpdateTotalAttr()
        {
            // Hides every pooled row first. If five rows exist and the dictionary has three
            // entries, rows 3 and 4 stay hidden.
            for (int i = 0; i < attrlabels.Count; i++)
            {
                attrlabels[i].SetActive(false);
            }
            Dictionary<uint, uint> dic = Singleton<BossBookMode>.Instance.GetHaveProSumD();
            // With no summed attributes, the single attr label shows a fixed text instead of any
            // rows.
            if (dic.Count <= 0)
                this.attr.text = LanguageManager.GetWord("BossBookView_700");
            else
            {
                attr.text = string.Empty;
                int index = 0;
                foreach (var kv in dic)
                {
                    GameObject go = null;
                    // Reuses the row at this index if the pool has one; otherwise it clones the
                    // template and adds the clone to the pool.
                    if (attrlabels.Count > index)
                    {
                        go = attrlabels[index];
                    }
                    else
                    {
                        go = NGUITools.AddChild(labelGrid.gameObject, attritem);
                        attrlabels.Add(go);
                    }
                    go.FindInChild<UILabel>("left").text = VoUtils.GetRoleAttr((int)kv.Key) + separator;
                    uint value = kv.Value;
                    var txt = value.ToString();
                    // The key is cast to PropertyConst only to decide whether the value is shown
                    // as a percent string or as the raw integer.
                    if (VoUtils.IsPercent((global::Assets.Scripts.com.game.consts.PropertyConst)(int)kv.Key))
                    {
                        txt = VoUtils.GetAttrPercent(kv.Value);
                    }
                    go.FindInChild<UILabel>("right").text = txt;
                    go.SetActive(true);
                    index++;
                }
            }
            // Rows were shown or hidden above, so the grid is laid out again and its onReposition
            // resets the scroll position.
            labelGrid.Reposition();
        }

        public override void CloseView()
        {
            // Only empties the pool list; the row objects stay under the grid.
            if (attrlabels!=null)
            {
                attrlabels.Clear();
            }
            // The detail view is closed together with this one so it is not left open on its own.
            Singleton<BossBookDetailView>.Instance.CloseView();
            base.CloseView();
        }

        private void UpdateTotalProgress()
        {
            uint[] progress = Singleton<BossBookMode>.Instance.GetTotalProgress();
            this.progress.text = string.Format("{0}/{1}", progress[0], progress[1]);
            // Multiplying by 1.0f makes this float division, so 3 of 12 gives 0.25 rather than 0.
            this.slider.value = progress[0] * 1.0f / progress[1];
        }

        private void UpdateView()
        {

            var list = BaseDataMgr.instance.GetDataListByType<SysBossCardTypeVo>();
            Transform itemParent = FindChild("list/grid").transform;
            for (int i = 0; i < list.Count; i++)
            {
                BossBookVO vo = Singleton<BossBookMode>.Instance.GetBossBookVOById(list[i].id);
                // Depends on the children created in Init being in the same order as the config
                // list.
                Transform itemTf = itemParent.GetChild(i);
                itemTf.GetComponent<BossBookItem>().SetVo(vo, i);
                itemTf.gameObject.SetActive(true);
            }
            // The entry count does not change after Init, so the list grid is laid out only on the
            // first refresh.
            if (!isInited)
            {
                isInited = true;
                var scrollView = this.FindInChild<UIScrollView>("list");
                var grid = this.FindInChild<UIGrid>("list/grid");
                grid.onReposition = scrollView.ResetPosition;
                grid.Reposition();
            }
            NGUITools.SetActive(btnhhhd, Singleton<BossBookMode>.Instance.ShowTips);
        }

        public override void RegisterUpdateHandler()
        {
            // Must be paired with CancelUpdateHandler, or the mode keeps calling back into this
            // view.
            Singleton<BossBookMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossBookMode>.Instance.dataUpdated -= DataUpdated;
        }

        private void UpdateAll()
        {
            UpdateView();
            UpdateTotalAttr();
            UpdateTotalProgress();
        }

        public void DataUpdated(object sender, int code)
        {
            if (code == 1)
            {
                UpdateAll();
            }
            else if (code == 2)
            {
                UpdateAll();
            }
            else if (code == 3)
            {
                UpdateAll();
            }
        }

        /// <summary>
        /// One click can send several request87_2 calls, one for each card across all types. Cards
        /// at max level, or with no fragments in the bag, are skipped.
        /// </summary>
        private void onBtnUpClick(GameObject go)
        {
            //激活、升级
            var list = BaseDataMgr.instance.GetDataListByType<SysBossCardTypeVo>();
            foreach (var vo in list)
            {
                foreach (var item in vo.boss_card)
                {
                    SysBossCard cardvo = BaseDataMgr.instance.GetDataById<SysBossCard>(item);
                    if (Singleton<BossBookMode>.Instance.IsMaxLevel(cardvo))
                    {
                        continue;
                    }
                    int num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(cardvo.fragment);
                    if (num > 0)
                    {
                        Singleton<BossBookMode>.Instance.request87_2(cardvo.id);
                    }
                }
            }
        }

        private void onBtnCloseClick(GameObject go)
        {
            this.CloseView();
        }
    }
}
