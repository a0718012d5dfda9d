/*
 * Builds and runs a mount panel: a grid of mount entries plus three function tabs that switch
 * between the MountInfoView, MountEvolveView and MountTrainNewView singletons. UpdateMountList
 * merges the player's mounts from MountMode.MountList with the static SysMount table and fills
 * each entry's attributes and fight point. It sorts the merged list and lays out owned entries
 * first, then unowned ones, in reused grid items. Clicking an item updates m_CurSelectTrump and
 * m_CurSelectSysMount and raises OnSelectChange. Tab clicks go through OnToggleStateChange, which
 * falls back to the previous tab when a function is locked. Init must run first, because it finds
 * the grid, the template item and the hhhd markers; MountMode and GoodsMode update events then
 * trigger rebuilds.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Com.Game.Module.Mount
{

    class MountSingleListView : com.game.module.test.BaseView<MountSingleListView>
    {
        UIToggle m_TrumpToggle;
        UIToggle m_EvolveToggle;
        UIToggle m_TrainToggle;
        GameObject m_EvolveHHHD;
        GameObject m_TrainHHHD;
        /// <summary>
        /// False during Init and until the first HandleAfterOpenView. While false and nothing is
        /// selected, UpdateMountList turns on the first grid item.
        /// </summary>
        bool isInit;
        UIGrid m_TrumpGrid;
        /// <summary>
        /// The prefab child named "item". It is cloned for extra entries and also serves as slot 0
        /// of the pool.
        /// </summary>
        GameObject m_TrumpGridItem;
        /// <summary>
        /// Pool of grid items, indexed by display slot. Items are only ever added, and GetGridItem
        /// activates each one it returns.
        /// </summary>
        List<GameObject> m_TrumpGridItemList;
        /// <summary>
        /// Id of the last mount handled by OnToggleTrumpChange. It is compared with the new id to
        /// decide whether OnSelectChange is raised.
        /// </summary>
        uint m_trumpID;
        UISprite spr_disTrain;
        UISprite spr_disEvolve;
        /// <summary>
        /// The tab whose view is open now. When a locked tab is clicked, this tab is turned back
        /// on.
        /// </summary>
        UIToggle current;
        /// <summary>
        /// Backing delegate for OnSelectChange. Because it is public, it can also be assigned
        /// directly, which skips the duplicate guard in the event accessor.
        /// </summary>
        public System.Action m_OnSelectChange;
        int m_CurSelectTrumpID;
        public MountData m_CurSelectTrump;
        public com.game.data.SysMount m_CurSelectSysMount;
        /// <summary>
        /// Static mount rows. Init keeps only the rows whose isDouble is false.
        /// </summary>
        List<com.game.data.SysMount> m_SysMountList = new List<com.game.data.SysMount>();
        /// <summary>
        /// Every displayable mount, owned or not, rebuilt with new objects on each UpdateMountList.
        /// m_havMountList holds the same objects for owned mounts only.
        /// </summary>
        List<MountData> m_AllMountList = new List<MountData>();
        List<MountData> m_havMountList = new List<MountData>();

        public override com.game.module.test.ViewLayer layerType { get { return com.game.module.test.ViewLayer.NoneLayer; } }

        public override bool isDestroy { get { return false; } }

        protected override void Init()
        {
            // Reset here so that the first UpdateMountList below, which runs before the panel is
            // opened, selects the first grid item.
            isInit = false;
            m_TrumpGrid = this.FindInChild<UIGrid>("trumplist/grid");
            m_TrumpGridItem = NGUITools.FindChild(m_TrumpGrid.gameObject, "item");
            // Slot 0 of the pool is the template itself, so GetGridItem clones only from index 1
            // onward.
            m_TrumpGridItemList = new System.Collections.Generic.List<UnityEngine.GameObject>();
            m_TrumpGridItemList.Add(m_TrumpGridItem);

            m_TrumpToggle = this.FindInChild<UIToggle>("function/grid/item1");
            m_EvolveToggle = this.FindInChild<UIToggle>("function/grid/item2");
            m_TrainToggle = this.FindInChild<UIToggle>("function/grid/item3");

            // The evolve and train tabs exist only when GameConfig reports functions 345 and 346
            // open. The same numbers are used by OpenLevelLimitManager and initOpenTips.
            m_EvolveToggle.SetActive(GameConfig.isFuncOpen(345));
            m_TrainToggle.SetActive(GameConfig.isFuncOpen(346));

            // The "dis" sprites are shown in HandleAfterOpenView while the function is still
            // locked.
            spr_disEvolve = m_EvolveToggle.FindInChild<UISprite>("dis");
            spr_disTrain = m_TrainToggle.FindInChild<UISprite>("dis");

            m_EvolveHHHD = NGUITools.FindChild(m_EvolveToggle.gameObject, "hhhd");
            m_TrainHHHD = NGUITools.FindChild(m_TrainToggle.gameObject, "hhhd");
            // The hhhd markers stay hidden until UpdateTips decides them for a selected mount.
            m_EvolveHHHD.SetActive(false);
            m_TrainHHHD.SetActive(false);

            // Binds the three child view singletons to child objects of this panel and closes them
            // all, so that the first tab selection opens exactly one.
            com.game.module.test.Singleton<MountInfoView>.Instance.gameObject = FindChild("mountinfo");
            com.game.module.test.Singleton<MountEvolveView>.Instance.gameObject = FindChild("mountevolve");
            com.game.module.test.Singleton<MountTrainNewView>.Instance.gameObject = FindChild("mounttrain");
            com.game.module.test.Singleton<MountInfoView>.Instance.CloseView();
            com.game.module.test.Singleton<MountEvolveView>.Instance.CloseView();
            com.game.module.test.Singleton<MountTrainNewView>.Instance.CloseView();
            m_SysMountList = com.game.manager.BaseDataMgr.instance.GetDataListByType<com.game.data.SysMount>();
            m_SysMountList = m_SysMountList.FindAll(delegate (com.game.data.SysMount o) { return !o.isDouble; });
            // Must come after the hhhd lookups above, because UpdateMountList calls UpdateTips,
            // which sets those markers.
            UpdateMountList();

            // One handler serves all three tabs and tells them apart through UIToggle.current. It
            // is attached after the list build, so that build does not touch the tabs.
            m_TrainToggle.onStateChange = m_EvolveToggle.onStateChange = m_TrumpToggle.onStateChange = OnToggleStateChange;
        }

        void OnToggleStateChange(bool s)
        {
            // Only the toggle turning on matters. The matching turn-off event of the old tab is
            // ignored.
            if (s)
            {
                // Clicking the already open tab again does nothing, so its view is not reopened.
                if (current != UIToggle.current)
                {
                    if (UIToggle.current == m_TrumpToggle)
                    {
                        current = UIToggle.current;
                        com.game.module.test.Singleton<MountEvolveView>.Instance.CloseView();
                        com.game.module.test.Singleton<MountTrainNewView>.Instance.CloseView();

                        com.game.module.test.Singleton<MountInfoView>.Instance.OpenView();
                    }
                    else if (UIToggle.current == m_EvolveToggle && OpenLevelLimitManager.CheckOpenState(345, true))
                    {
                        current = UIToggle.current;
                        com.game.module.test.Singleton<MountInfoView>.Instance.CloseView();
                        com.game.module.test.Singleton<MountTrainNewView>.Instance.CloseView();
                        com.game.module.test.Singleton<MountEvolveView>.Instance.OpenView();
                    }
                    else if (UIToggle.current == m_TrainToggle && OpenLevelLimitManager.CheckOpenState(346, true))
                    {
                        current = UIToggle.current;
                        com.game.module.test.Singleton<MountInfoView>.Instance.CloseView();
                        com.game.module.test.Singleton<MountEvolveView>.Instance.CloseView();
                        com.game.module.test.Singleton<MountTrainNewView>.Instance.OpenView();
                    }
                    else
                    {
                        if (current)
                            current.value = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the pooled item at index, appending one clone of the template when index equals
        /// the pool size. Example: pool size 1 and index 1 gives a new clone and pool size 2.
        /// Callers pass consecutive indexes (c++), so each miss appends exactly one clone in order.
        /// </summary>
        GameObject GetGridItem(int index)
        {
            GameObject item;
            if (index >= m_TrumpGridItemList.Count)
            {
                item = NGUITools.AddChild(m_TrumpGrid.gameObject, m_TrumpGridItem);
                m_TrumpGridItemList.Add(item);
            }
            else
            {
                item = m_TrumpGridItemList[index];
            }
            item.SetActive(true);
            return item;
        }

        /// <summary>
        /// The add accessor removes the handler before adding it, so subscribing the same handler
        /// twice still gives one call per raise.
        /// </summary>
        public event System.Action OnSelectChange
        {
            add
            {
                m_OnSelectChange -= value;
                m_OnSelectChange += value;
            }
            remove
            {
                m_OnSelectChange -= value;
            }
        }

        void UpdateMountList()
        {
            // Runs before the rebuild, so it reflects the selection left over from the previous
            // build.
            UpdateTips();
            m_AllMountList.Clear();
            m_havMountList.Clear();

            // Owned mounts hidden by IsDisplayClose are skipped. The rest become MountData with
            // hav set and the server's star, grade, level, exp and transLvl.
            if (com.game.module.test.Singleton<MountMode>.Instance.MountList != null)
                foreach (PCustomDataType.PMount pm in com.game.module.test.Singleton<MountMode>.Instance.MountList)
                {
                    if (GameConfig.IsDisplayClose(pm.mountId, DisplayCloseType.Mount))
                        continue;
                    MountData md = new MountData();
                    md.hav = true;
                    md.mountId = pm.mountId;
                    md.star = pm.star;
                    md.grade = pm.grade;
                    md.lvl = pm.lvl;
                    md.exp = pm.exp;
                    md.reborn = pm.transLvl;

                    m_AllMountList.Add(md);
                }

            foreach (com.game.data.SysMount sm in m_SysMountList)
            {
                if (GameConfig.IsDisplayClose(sm.id, DisplayCloseType.Mount))
                    continue;
                // Pairs each static row with the owned entry of the same id. If there is none, an
                // unowned entry with the default fight point is created.
                MountData md = m_AllMountList.Find((MountData mu) => { return mu.mountId == sm.id; });
                if (md == null)
                {
                    md = new MountData();
                    md.mountId = sm.id;
                    md.fightPoint = MountMode.DefFightPoint(sm.id);
                    m_AllMountList.Add(md);
                }

                // Each static att row is copied into a 4-slot array, so a row may hold at most
                // four values. Slot 0 is the attribute type, and slot 3 is first derived from
                // slots 0 and 1 via talentToAttr.
                md.attrs = new uint[sm.att.Length][];
                for (int i = 0; i < md.attrs.Length; i++)
                {
                    md.attrs[i] = new uint[4];
                    sm.att[i].CopyTo(md.attrs[i], 0);
                    md.attrs[i][3] = (uint)MountMode.talentToAttr(md.attrs[i][0], md.attrs[i][1]);
                }

                if (md.hav)
                {
                    // The server record for this owned mount, looked up again by id, because
                    // MountData does not keep it.
                    PCustomDataType.PMount pm = com.game.module.test.Singleton<MountMode>.Instance.MountList.Find((PCustomDataType.PMount o) => { return o.mountId == sm.id; });

                    for (int i = 0; i < md.attrs.Length; i++)
                    {
                        // Slot 3 takes the live value from pm.attr. If GetAttr gives 0, either
                        // because the type is unmapped or the value is zero, slot 3 is computed
                        // from the talent at the same position and the mount's level. This relies
                        // on pm.talent having at least as many entries as att.
                        uint ret = GetAttr(md.attrs[i][0], pm.attr);
                        if (ret == 0)
                        {
                            md.attrs[i][3] = (uint)MountMode.GetMountAttrToTalentAndLvl(md.attrs[i][0], pm.talent[i].val, pm.lvl);
                        }
                        else
                        {
                            md.attrs[i][3] = GetAttr(md.attrs[i][0], pm.attr);
                        }
                    }
                    // Slot 1 is then replaced by the talent value whose key matches the attribute
                    // type. Unlike the loop above, this matches by key, not by position; with no
                    // match, the static value stays.
                    for (int i = 0; i < md.attrs.Length; i++)
                    {
                        PCustomDataType.PKeyValue t = pm.talent.Find((PCustomDataType.PKeyValue tpk) => { return tpk.key == md.attrs[i][0]; });
                        if (t != null)
                            md.attrs[i][1] = t.val;
                    }
                    // Fight point is recomputed from the filled-in attributes, and only owned
                    // mounts are added to m_havMountList.
                    md.fightPoint = MountMode.GetMountFightPoint(md);
                    m_havMountList.Add(md);
                }
                md.sysMount = sm;
            }


            // Uses CompareMountData, so owned entries come first. The two passes below still split
            // owned from unowned explicitly.
            m_AllMountList.Sort(CompareMountData);

            // Counts grid slots across both passes, so owned mounts take slots 0..k-1 and unowned
            // ones follow.
            int c = 0;
            for (int i = 0; i < m_AllMountList.Count; i++)
            {
                if (!m_havMountList.Contains(m_AllMountList[i]))
                    continue;
                MountData md = m_AllMountList[i];
                com.game.data.SysMount sm = md.sysMount;
                GameObject item = GetGridItem(c++);

                // The mount id is the item's name. OnToggleTrumpChange parses it, and the
                // selection restore below finds the toggle by it.
                item.name = sm.id.ToString();
                NGUITools.FindInChild<UIToggle>(item).onStateChange = OnToggleTrumpChange;
                NGUITools.FindInChild<UILabel>(item, "lab_name").text = sm.name;
                NGUITools.FindInChild<UILabel>(item, "lab_name").color = com.game.consts.GoodsConst.ConvertColor(sm.qlty, true);
                NGUITools.FindInChild<UILabel>(item, "lab_txt").text = string.Format(LanguageManager.GetWord("MountSingleListView_100"), md.fightPoint);
                NGUITools.FindInChild<UISprite>(item, "icon").atlas = com.game.module.test.Singleton<Com.Game.Module.Manager.ItemManager>.Instance.GetAtlasFromeIconId(sm.head_pic[md.imageIndex]);
                NGUITools.FindInChild<UISprite>(item, "icon").spriteName = sm.head_pic[md.imageIndex].ToString();
                NGUITools.FindInChild<UISprite>(item, "icon").IsGray = !md.hav;

                UISprite pzk = NGUITools.FindInChild<UISprite>(item, "pzk");
                UISprite pzkeffect = NGUITools.FindInChild<UISprite>(item, "effectbg");
                // For owned mounts, both frame sprites use the "common" atlas and quality-based
                // frame names.
                pzk.atlas = pzkeffect.atlas = com.game.module.test.Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("common");
                pzk.spriteName = com.game.Public.UICommon.UIUtils.getItemFrameNameByColor(sm.qlty);
                pzkeffect.spriteName = com.game.Public.UICommon.UIUtils.getItemFrameNameByColor2(sm.qlty);
                pzk.IsGray = !md.hav;

                // The item's marker shows if the mount can train, evolve or be reborn.
                NGUITools.FindChild(item, "hhhd").SetActive(com.game.module.test.Singleton<MountMode>.Instance.IsTrainCan(md.mountId) || com.game.module.test.Singleton<MountMode>.Instance.IsEvolveCan(md.mountId) || com.game.module.test.Singleton<MountMode>.Instance.IsReborn(md.mountId));

                // While MountView.isPointShow is set, the first owned mount in sorted order that
                // can train or evolve becomes the selection. The flag is then cleared, so this
                // happens once per setting.
                if (com.game.module.test.Singleton<MountView>.Instance.isPointShow)
                    if (com.game.module.test.Singleton<MountMode>.Instance.IsTrainCan(sm.id) || com.game.module.test.Singleton<MountMode>.Instance.IsEvolveCan(sm.id))
                    {
                        com.game.module.test.Singleton<MountView>.Instance.isPointShow = false;
                        m_CurSelectTrump = md;
                    }

            }

            // Second pass: unowned mounts, with greyed icon and frame.
            for (int i = 0; i < m_AllMountList.Count; i++)
            {
                if (m_havMountList.Contains(m_AllMountList[i]))
                    continue;
                MountData md = m_AllMountList[i];
                com.game.data.SysMount sm = md.sysMount;
                GameObject item = GetGridItem(c++);

                item.name = sm.id.ToString();
                NGUITools.FindInChild<UIToggle>(item).onStateChange = OnToggleTrumpChange;
                NGUITools.FindInChild<UILabel>(item, "lab_name").text = sm.name;
                NGUITools.FindInChild<UILabel>(item, "lab_name").color = com.game.consts.GoodsConst.ConvertColor(sm.qlty, true);
                NGUITools.FindInChild<UILabel>(item, "lab_txt").text = string.Format(LanguageManager.GetWord("MountSingleListView_100"), md.fightPoint);
                NGUITools.FindInChild<UISprite>(item, "icon").atlas = com.game.module.test.Singleton<Com.Game.Module.Manager.ItemManager>.Instance.GetAtlasFromeIconId(sm.head_pic[md.imageIndex]);
                NGUITools.FindInChild<UISprite>(item, "icon").spriteName = sm.head_pic[md.imageIndex].ToString();
                NGUITools.FindInChild<UISprite>(item, "icon").IsGray = !md.hav;

                UISprite pzk = NGUITools.FindInChild<UISprite>(item, "pzk");
                UISprite pzkeffect = NGUITools.FindInChild<UISprite>(item, "effectbg");
                pzk.atlas = com.game.module.test.Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("common");
                pzk.spriteName = com.game.Public.UICommon.UIUtils.getItemFrameNameByColor(sm.qlty);
                // Unowned entries use one fixed effect frame instead of a quality-based one.
                pzkeffect.spriteName = "frame_item_W1";
                pzk.IsGray = !md.hav;

                // For unowned mounts, the marker depends on IsFragmentCan for the static row.
                NGUITools.FindChild(item, "hhhd").SetActive(com.game.module.test.Singleton<MountMode>.Instance.IsFragmentCan(sm));

            }
            // Lays out the grid again after the items are activated and filled.
            m_TrumpGrid.Reposition();

            // The lists were rebuilt with new objects, so the selection is rebound to the new
            // entry with the same id. Turning its toggle on fires OnToggleTrumpChange if that
            // toggle was off.
            if (m_CurSelectTrump != null)
            {
                MountData sel = m_AllMountList.Find((MountData o) => { return o.mountId == m_CurSelectTrump.mountId; });
                if (sel != null)
                {
                    m_CurSelectTrump = sel;
                    m_CurSelectSysMount = sel.sysMount;
                }
                NGUITools.FindInChild<UIToggle>(m_TrumpGrid.gameObject, m_CurSelectTrump.mountId.ToString()).value = true;
            }
            else if (!isInit)
                NGUITools.FindInChild<UIToggle>(GetGridItem(0)).value = true;
        }

        void OnToggleTrumpChange(bool s)
        {
            if (s)
            {
                // The clicked item's name is the mount id set in UpdateMountList.
                m_CurSelectTrumpID = int.Parse(UIToggle.current.gameObject.name);
                m_CurSelectTrump = m_AllMountList.Find((MountData o) => { return o.mountId == m_CurSelectTrumpID; });
                m_CurSelectSysMount = m_CurSelectTrump.sysMount;
                // Reselecting the same mount while the info tab is off raises nothing. Any other
                // change, or the same mount with the info tab on, notifies subscribers.
                if (m_trumpID == m_CurSelectTrumpID && !m_TrumpToggle.value)
                {
                }
                else if (m_OnSelectChange != null)
                {
                    m_OnSelectChange();
                }
                // Remembered only after the check above, so the next click compares against this
                // one.
                m_trumpID = (uint)m_CurSelectTrumpID;
                UpdateTips();
            }
        }

        void UpdateTips()
        {
            if (m_CurSelectTrump != null)
            {
                // The evolve marker follows IsEvolveCan. The train marker also lights for
                // IsReborn.
                m_EvolveHHHD.SetActive(com.game.module.test.Singleton<MountMode>.Instance.IsEvolveCan(m_CurSelectTrump.mountId));
                m_TrainHHHD.SetActive(com.game.module.test.Singleton<MountMode>.Instance.IsTrainCan(m_CurSelectTrump.mountId) || com.game.module.test.Singleton<MountMode>.Instance.IsReborn(m_CurSelectTrump.mountId));
            }
            else
            {
                m_EvolveHHHD.SetActive(false);
                m_TrainHHHD.SetActive(false);
            }
        }

        /// <summary>
        /// The three child views are closed before the base view closes.
        /// </summary>
        public override void CloseView()
        {
            com.game.module.test.Singleton<MountInfoView>.Instance.CloseView();
            com.game.module.test.Singleton<MountEvolveView>.Instance.CloseView();
            com.game.module.test.Singleton<MountTrainNewView>.Instance.CloseView();
            base.CloseView();
        }

        /// <summary>
        /// Clears the three child views before the base, matching the order in CloseView.
        /// </summary>
        public override void Clear()
        {
            com.game.module.test.Singleton<MountInfoView>.Instance.Clear();
            com.game.module.test.Singleton<MountEvolveView>.Instance.Clear();
            com.game.module.test.Singleton<MountTrainNewView>.Instance.Clear();
            base.Clear();
        }

        protected override void HandleAfterOpenView()
        {
            // Each open starts on the info tab. Through OnToggleStateChange this opens
            // MountInfoView, unless it is already the current tab.
            m_TrumpToggle.value = true;
            // From now on, a rebuild with no selection no longer forces slot 0.
            isInit = true;
            // Passes false to CheckOpenState here, while the tab handler passes true, to show a
            // "dis" sprite over each still-locked function.
            NGUITools.SetActive(spr_disTrain, !OpenLevelLimitManager.CheckOpenState(346, false));
            NGUITools.SetActive(spr_disEvolve, !OpenLevelLimitManager.CheckOpenState(345, false));
        }
        /// <summary>
        /// Maps a subtype to a tab: 1 is info, 345 is evolve, 346 is train; anything else leaves
        /// the tabs as they are. Setting a value goes through OnToggleStateChange, so the lock
        /// check still applies.
        /// </summary>
        public void initOpenTips(int subtype)
        {
            switch (subtype)
            {
                case 1:
                    m_TrumpToggle.value = true;
                    break;
                case 345:
                    m_EvolveToggle.value = true;
                    break;
                case 346:
                    m_TrainToggle.value = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Pairs with CancelUpdateHandler; both subscribe UpdatedData, which tells the two senders
        /// apart.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            com.game.module.test.Singleton<MountMode>.Instance.dataUpdatedWithParam += UpdatedDataWithParam;
            com.game.module.test.Singleton<MountMode>.Instance.dataUpdated += UpdatedData;
            com.game.module.test.Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated += UpdatedData;   //碎片更新
        }

        public override void CancelUpdateHandler()
        {
            // Removes exactly the three handlers added in RegisterUpdateHandler.
            com.game.module.test.Singleton<MountMode>.Instance.dataUpdatedWithParam -= UpdatedDataWithParam;
            com.game.module.test.Singleton<MountMode>.Instance.dataUpdated -= UpdatedData;
            com.game.module.test.Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated -= UpdatedData;
        }

        void UpdatedData(object sender, int code)
        {
            int i;
            // On a GoodsMode goods update, refresh the tab markers and rebuild the list, then set
            // the selected mount's marker again. The grid item is found by parsing each item name
            // as a uint.
            if (sender == (object)com.game.module.test.Singleton<Com.Game.Module.Role.GoodsMode>.Instance && code == com.game.module.test.Singleton<Com.Game.Module.Role.GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateTips();
                UpdateMountList();
                // With no selection, there is no item whose marker needs setting again.
                if (m_CurSelectTrump == null)
                    return;
                for (i = 0; i < m_TrumpGridItemList.Count; i++)
                    if (uint.Parse(m_TrumpGridItemList[i].name) == m_CurSelectTrump.mountId)
                    {
                        NGUITools.FindChild(m_TrumpGridItemList[i], "hhhd").SetActive(
                            com.game.module.test.Singleton<MountMode>.Instance.IsTrainCan(m_CurSelectTrump.mountId) || com.game.module.test.Singleton<MountMode>.Instance.IsEvolveCan(m_CurSelectTrump.mountId) || com.game.module.test.Singleton<MountMode>.Instance.IsReborn(m_CurSelectTrump.mountId));
                        break;
                    }
            }
            // From MountMode, only code 11 rebuilds the list here. Other codes arrive through
            // UpdatedDataWithParam.
            if (sender == (object)com.game.module.test.Singleton<MountMode>.Instance && code == 11)
            {
                UpdateMountList();
            }
        }
        void UpdatedDataWithParam(object sender, int code, object param)
        {
            if (sender == (object)com.game.module.test.Singleton<MountMode>.Instance)
            {
                // Codes 1 and 3 set SingleMountDataReps, show MountView and rebuild the whole
                // list.
                if (code == 1 || code == 3)
                {
                    com.game.module.test.Singleton<MountMode>.Instance.SingleMountDataReps = true;
                    com.game.module.test.Singleton<MountView>.Instance.SetVisible();
                    UpdateMountList();
                }
                else if (code == 2)
                {
                    // Code 2 carries a mount id boxed as uint. The cast throws for any other boxed
                    // type.
                    uint trumpid = (uint)param;
                    MountData md = m_AllMountList.Find((MountData o) => { return (o.mountId == trumpid); });
                    PCustomDataType.PMount pm = com.game.module.test.Singleton<MountMode>.Instance.MountList.Find((PCustomDataType.PMount o) => { return o.mountId == trumpid; });
                    // Only star is copied into the cached entry. Nothing is redrawn, and the entry
                    // is skipped if either side is missing.
                    if (md != null && pm != null)
                    {
                        md.star = pm.star;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a PropertyConst attribute type to the matching PBaseAttr field. hpFull and hpCur
        /// are cast to uint, and any unmapped type returns 0, which UpdateMountList reads as
        /// "compute from talent".
        /// </summary>
        public uint GetAttr(uint type, PCustomDataType.PBaseAttr att)
        {
            switch (type)
            {
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.hp:
                    return (uint)att.hpFull;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.mp:
                    return att.mpFull;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.att_p_min:
                    return att.attPMin;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.att_p_max:
                    return att.attPMax;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.att_m_min:
                    return att.attMMin;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.att_m_max:
                    return att.attMMax;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.luck:
                    return att.luck;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.def_p:
                    return att.defP;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.def_m:
                    return att.defM;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.def_re:
                    return att.defRe;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.hit:
                    return att.hit;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.dodge:
                    return att.dodge;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.crit:
                    return att.crit;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.flex:
                    return att.flex;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.hurt_re_p:
                    return att.hurtReP;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.hurt_re_m:
                    return att.hurtReM;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.hurt_re:
                    return att.hurtRe;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.hurt_p:
                    return att.hurtP;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.hurt_m:
                    return att.hurtM;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.hurt:
                    return att.hurt;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.hurt_final:
                    return att.hurtFinal;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.speed:
                    return att.speed;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.att_speed:
                    return att.attSpeed;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.hp_cur:
                    return (uint)att.hpCur;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.mp_cur:
                    return att.mpCur;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.hurt_fire_wall:
                    return att.hurtFireWall;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.hurt_thunder:
                    return att.hurtThunder;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.hurt_ice_frost:
                    return att.hurtIceFrost;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.fatal:
                    return att.fatal;
                case (uint)Assets.Scripts.com.game.consts.PropertyConst.defFatal:
                    return att.defFatal;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Sorts descending by keys in turn: owned first, then unowned ones that can be compounded,
        /// then higher fightPoint, AllTalent and mountId. Each key compares md2 against md1, which
        /// reverses the order. Example: fightPoint 300 vs 500 gives 500.CompareTo(300) = 1, so the
        /// 500 entry comes first.
        /// </summary>
        int CompareMountData(MountData md1, MountData md2)
        {
            int i = md2.hav.CompareTo(md1.hav);
            if (i != 0)
                return i;
            // Among unowned entries, those with canCompound come first. Example: A can and B
            // cannot, so false.CompareTo(true) = -1 and A sorts before B. For owned pairs, both
            // sides are false.
            i = (md2.canCompound && !md2.hav).CompareTo(md1.canCompound && !md1.hav);
            if (i != 0)
                return i;
            i = md2.fightPoint.CompareTo(md1.fightPoint);
            if (i != 0)
                return i;
            i = md2.AllTalent.CompareTo(md1.AllTalent);
            if (i != 0)
                return i;
            // The mount id is the final tie-break, so entries with distinct ids always get a fixed
            // order.
            i = md2.mountId.CompareTo(md1.mountId);
            return i;
        }
    }
}
