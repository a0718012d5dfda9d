/*
 * Shows the ZiFu battle logs in two tabs, defense and attack, with a pooled list of rows, a detail
 * panel for the chosen row and a summary of the matching pet group. Turning a tab on asks
 * ZiFuControl for page 1 and draws at once from the log cached in ZiFuMode. When the reply
 * arrives, the mode raises code 4 or 5, and DataUpdated redraws the list; a first page also
 * selects the top row. Dragging the defense list near its end asks for the next page, which
 * ZiFuMode appends. The defense toggle, read through isDefense, decides which cached log, labels
 * and pet group each method uses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.utils;
using Proto;
using com.game.vo;
using Com.Game.Module.Trump;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.ZiFu
{
    class ZiFuLogView : BaseView<ZiFuLogView>
    {

        #region [UI参数]
        private UIToggle togDefense;
        private UIToggle togAttack;
        private UIScrollView scrollView;
        private UIGrid grid;
        /// <summary>
        /// First row under the grid, named "0"; it is both pool slot 0 and the object cloned when
        /// more rows are needed.
        /// </summary>
        private GameObject gridItemTemplate;
        private GameObject noneGo;
        private GameObject rightGo;
        private Button btnSetPet;

        private UILabel txtPetFightValue;
        private UILabel txtPetCount;
        private UILabel txtTitle;

        /** 战报列表 */
        private List<GameObject> gridItemList = new List<GameObject>();

        /** 当前选中的战报 将它定位到选中的那个对象上 */
        private Transform selectGo;

        /** 角色信息 */
        private ZiFuRoleItemView roleItemView;

        /** 滑动的位置 */
        private int INIT_CLIP_OFFSET_Y = -132;
        #endregion

        public override string url
        {
            get
            {
                return "UI/ZiFu/ZiFuLogView.assetbundle";
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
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
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("window/btn_close").onClick = (_goBtnClose) =>
            {
                CloseView();
            };
            togDefense = FindInChild<UIToggle>("window/menu/ckb_defense");
            togAttack = FindInChild<UIToggle>("window/menu/ckb_attack");
            txtTitle = FindInChild<UILabel>("window/bg/title_bg/title");
            noneGo = FindChild("window/none");
            noneGo.SetActive(false);
            rightGo = FindChild("window/right");
            rightGo.SetActive(false);

            txtPetFightValue = FindInChild<UILabel>("window/petfightvalue");
            txtPetCount = FindInChild<UILabel>("window/petcount");
            btnSetPet = FindInChild<Button>("window/btn_set_pet");

            scrollView = FindInChild<UIScrollView>("window/right/ScrollView");
            grid = FindInChild<UIGrid>("window/right/ScrollView/Grid");
            // Only the defense log loads more pages on drag. A request goes out when pages remain
            // and the clip offset has moved past the point given by five rows from the end,
            // shifted by 23. Example: 20 rows, cellHeight 100, page 1 of 3: page 2 is requested
            // once clipOffset.y - 23 <= -1500, that is clipOffset.y <= -1477.
            scrollView.onDragFinished = delegate()
            {
                //如果是防守日志
                if (isDefense)
                {
                    if (Singleton<ZiFuMode>.Instance.zifuDefenseLog.page < Singleton<ZiFuMode>.Instance.zifuDefenseLog.pageSum)
                    {
                        //如果滑动，就再次请求新的日志
                        if (scrollView.panel.clipOffset.y - 23 <= -(Singleton<ZiFuMode>.Instance.zifuDefenseLog.info.Count - 5) * grid.cellHeight)
                        {
                            // ZiFuMode.updateZifuLog appends a reply only when its page is one
                            // more than the stored page, so a second reply for the same page after
                            // repeated drags is dropped there.
                            Singleton<ZiFuControl>.Instance.requestLog(ZiFuLogType.defense, (byte)(Singleton<ZiFuMode>.Instance.zifuDefenseLog.page + 1));
                        }
                    }
                }

            };
            gridItemTemplate = FindChild("window/right/ScrollView/Grid/0");
            selectGo = FindChild("window/right/select").GetComponent<Transform>();
            selectGo.gameObject.SetActive(false);
            roleItemView = new ZiFuRoleItemView(FindChild("window/role"), ZifuRoleItemType.attackLog);
            roleItemView.gameObject.SetActive(false);
            // The template becomes pool slot 0, so updateGrid reuses it for the first log entry
            // instead of cloning it.
            gridItemList.Add(gridItemTemplate);

            btnSetPet.onClick = onBtnSetPetClick;
            // Both toggles share one handler, which ignores the toggle going off, so each switch
            // runs the work once, for the tab turned on.
            togDefense.onStateChange = onTogChange;
            togAttack.onStateChange = onTogChange;
            // Makes the defense tab the active one at start.
            togDefense.startsActive = true;
        }

        protected override void HandleAfterOpenView()
        {
            // Each time the view opens, the detail panel starts hidden until a row is selected.
            roleItemView.gameObject.SetActive(false);
        }

        protected override void HandleBeforeCloseView()
        {
        }


        public override void RegisterUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        /// <summary>
        /// Redraws only for the tab on screen: code 4 carries defense log pages and code 5 attack
        /// log pages. The list goes back to the top and reselects its first row only when the
        /// stored page is 1, so appended later pages keep the scroll position.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ZiFuMode>.Instance)
            {
                if (code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_4)
                {
                    if (togDefense.value)
                    {
                        updateGrid(Singleton<ZiFuMode>.Instance.zifuDefenseLog.page == 1);
                    }
                }
                else if (code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_5)
                {
                    if (togAttack.value)
                    {
                        updateGrid(Singleton<ZiFuMode>.Instance.zifuAttackLog.page == 1);
                    }
                }
            }
        }

        private void onTogChange(bool state)
        {
            if (!state)
            {
                return;
            }
            if (isDefense)
            {
                Singleton<ZiFuControl>.Instance.requestLog(ZiFuLogType.defense, 1);
                Singleton<ZiFuControl>.Instance.sendDefenseTips();
            }
            else
            {
                Singleton<ZiFuControl>.Instance.requestLog(ZiFuLogType.attack, 1);
            }

            roleItemView.gameObject.SetActive(false);

            btnSetPet.label.text = isDefense ? LanguageManager.GetWord("ZiFuLogView_100") : LanguageManager.GetWord("ZiFuLogView_200");

            txtTitle.text = isDefense ? LanguageManager.GetWord("ZiFuLogView_300") : LanguageManager.GetWord("ZiFuLogView_400");

            // Draws the cached log right away, before the page 1 reply comes back; DataUpdated
            // redraws it when the reply arrives.
            updateGrid(true);

            updatePetInfo();
        }

        private void updatePetInfo()
        {
            // The defense tab reads the ZiFuDefense pet group and the attack tab reads the
            // ZiFuAttack group.
            LingBaoGroupVO vo = Singleton<LingBaoGroupMode>.Instance.groupDic[isDefense ? TRUMP_GROUP_TYPE.ZiFuDefense : TRUMP_GROUP_TYPE.ZiFuAttack];

            List<LingBaoGroupItemVO> list = vo.GetLingBaoVOList();
            uint mCount = 0;
            ulong fight = 0;
            foreach (LingBaoGroupItemVO item in list)
            {
                fight += item.getFight();
                // fight adds getFight of every slot, while mCount counts only slots whose
                // lingbaoID is above 0; three such slots show as 3/4.
                if (item.lingbaoID > 0)
                {
                    mCount++;
                }
            }
            txtPetFightValue.text = (isDefense ? LanguageManager.GetWord("ZiFuDefenseView_100") : LanguageManager.GetWord("ZiFuLogView_500")) + string.Format("[FED600]{0}[-]", fight);
            txtPetCount.text = (isDefense ? LanguageManager.GetWord("ZiFuDefenseView_200") : LanguageManager.GetWord("ZiFuLogView_600")) + string.Format("[FED600]{0}[-]", string.Format("{0}/4", mCount));
        }

        private void updateGrid(bool resetPosition = false)
        {
            List<PZifuLog> logList = isDefense ? Singleton<ZiFuMode>.Instance.zifuDefenseLog.info : Singleton<ZiFuMode>.Instance.zifuAttackLog.info;

            // With an empty log only the none panel shows, and the method returns before touching
            // the pooled rows.
            rightGo.SetActive(logList.Count > 0);
            noneGo.SetActive(logList.Count <= 0);

            if (logList.Count <= 0)
            {
                return;
            }

            // Every pooled row is hidden first, so rows past the new log count stay hidden.
            foreach (GameObject go in gridItemList)
            {
                go.SetActive(false);
            }

            PZifuLog log = null;
            for (int i = 0; i < logList.Count; i++)
            {
                log = logList[i];

                GameObject newGo;

                if (i < gridItemList.Count)
                {
                    newGo = gridItemList[i];
                }
                else
                {
                    // The pool grows by cloning the template under the grid, and the clone's
                    // select child is hidden.
                    newGo = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
                    gridItemList.Add(newGo);

                    GameObject goSelect = NGUITools.FindChild(newGo, "select");
                    if (goSelect != null)
                    {
                        goSelect.SetActive(false);
                    }
                }
                // The row name holds its index in the log list; onGridItemClick parses it back to
                // find the entry.
                newGo.name = i + "";
                newGo.SetActive(true);

                UILabel nameLabel = NGUITools.FindInChild<UILabel>(newGo, "name");
                UILabel guildLabel = NGUITools.FindInChild<UILabel>(newGo, "guild");
                UILabel timeLabel = NGUITools.FindInChild<UILabel>(newGo, "time");
                UILabel resultLabel = NGUITools.FindInChild<UILabel>(newGo, "result");
                UILabel lostLabel = NGUITools.FindInChild<UILabel>(newGo, "lost");

                lostLabel.text = LanguageManager.GetWord("ZiFuDefenseView_300");

                // Types 1 and 2 count as a win for the result text, drawn red; the other types are
                // drawn green.
                bool isWin = (log.type == 1 || log.type == 2);

                nameLabel.text = log.attackInfo.name;
                if (string.IsNullOrEmpty(log.attackInfo.guildName))
                {
                    guildLabel.text = string.Empty;
                }
                else
                {
                    guildLabel.text = string.Format("[FED600]{0}[-]", string.Format(LanguageManager.GetWord("ZiFuDefenseView_400"), log.attackInfo.guildName));
                }
                string label = (isDefense ? LanguageManager.GetWord("ZiFuLogView_700") : LanguageManager.GetWord("ZiFuLogView_800")) + (isWin ? LanguageManager.GetWord("ZiFuLogView_900") : LanguageManager.GetWord("ZiFuLogView_1000"));
                resultLabel.text = string.Format(isWin ? "[FF0001]{0}[-]" : "[09C600]{0}[-]", label);
                timeLabel.text = TimeUtil.GetElapesdTimeDesc(log.time);

                // Items show when isReward is true, otherwise the lost label shows. Traced: type 0
                // gives no win and no reward; type 1 gives win and reward; type 2 gives win but no
                // reward; type 3 gives no win but a reward.
                bool isReward = log.type < 2 ? isWin : !isWin;
                NGUITools.SetActive(lostLabel, !isReward);
                NGUITools.FindChild(newGo, "items").SetActive(isReward);

                ItemContainer itemContainer;
                // Each row has three item slots, items/1 to items/3, and ItemContainer is added to
                // a slot on first use. Slots past robbedReward's count are cleared, so a reused
                // row keeps no goods from its earlier entry.
                for (int s = 0; s < 3; s++)
                {
                    itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(newGo, "items/" + (s + 1))).initContainer();
                    if (s < log.robbedReward.Count)
                    {
                        itemContainer.setGoods(log.robbedReward[s].id, 0, true);
                        itemContainer.SetBind(log.robbedReward[s].bind);
                        itemContainer.updateGoodsSprite();
                        itemContainer.setItemCount(log.robbedReward[s].count);
                    }
                    else
                    {
                        itemContainer.Clear();
                    }

                }

                UIWidgetContainer bgContainer = NGUITools.FindInChild<UIWidgetContainer>(newGo, "bg");
                // The handler is assigned, not added, so reusing a row does not stack handlers.
                bgContainer.onClick = this.onGridItemClick;
            }

            // Clicking child 0 in code opens the detail panel for the first row; this is skipped
            // if that row is inactive.
            if (resetPosition)
            {
                scrollView.ResetPosition();

                if (grid.transform.childCount > 0)
                {
                    Transform childTransform = grid.transform.GetChild(0);
                    if (childTransform.gameObject.activeSelf)
                    {
                        onGridItemClick(grid.transform.GetChild(0).Find("bg").gameObject);
                    }
                }
            }
            // Lays the grid out again after rows were shown, hidden or added.
            grid.Reposition();

        }

        /// <summary>
        /// go is the row's bg widget, so its parent is the row whose name is the index.
        /// </summary>
        private void onGridItemClick(GameObject go)
        {
            if (Singleton<ZiFuMode>.Instance.zifuDefenseLog.info == null)
            {
                return;
            }

            Transform parent = go.transform.parent;
            setSelect(parent);

            int id = int.Parse(parent.gameObject.name);

            // Both tabs show the attackInfo of the entry; only the role item type passed to
            // roleItemView differs.
            showRoleInfo(isDefense ? Singleton<ZiFuMode>.Instance.zifuDefenseLog.info[id].attackInfo : Singleton<ZiFuMode>.Instance.zifuAttackLog.info[id].attackInfo);

        }

        /// <summary>
        /// Moves the single select marker under the chosen row and resets its local scale and
        /// position, so it sits on that row wherever the row is in the grid.
        /// </summary>
        private void setSelect(Transform parent)
        {
            selectGo.gameObject.SetActive(true);
            selectGo.parent = parent;
            selectGo.localScale = Vector3.one;
            selectGo.localPosition = Vector3.zero;
        }

        private void showRoleInfo(PZifuAttack data)
        {
            roleItemView.updateView(data, isDefense ? ZifuRoleItemType.defenseLog : ZifuRoleItemType.attackLog);
        }

        /// <summary>
        /// Opens the pet picker for the tab's group; both callbacks refresh the summary after a
        /// pick.
        /// </summary>
        private void onBtnSetPetClick(GameObject go)
        {
            if (isDefense)
            {
                Singleton<TrumpListView>.Instance.OpenToSelectPet(TRUMP_GROUP_TYPE.ZiFuDefense, choiceTrumpBack);
            }
            else
            {
                Singleton<TrumpListView>.Instance.OpenToSelectPet(TRUMP_GROUP_TYPE.ZiFuAttack, choiceTrumpBack2);
            }
        }

        private void choiceTrumpBack()
        {
            updatePetInfo();
        }

        private void choiceTrumpBack2()
        {
            updatePetInfo();
        }

        /// <summary>
        /// Every tab-dependent branch reads the defense toggle, so attack is taken whenever defense
        /// is off.
        /// </summary>
        private bool isDefense { get { return togDefense.value; } }
    }
}
