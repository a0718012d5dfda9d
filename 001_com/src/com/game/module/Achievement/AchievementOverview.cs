/*
 * Shows the achievement panel: a left column of type tabs with an expandable block of subtype tabs
 * under the open tab, and a right grid of achievement rows with progress bars, rewards and claim
 * buttons. Config rows come from BaseDataMgr, and player progress comes from AchievementMode.Info,
 * whose entries per type and subtype carry doList (ids that get a claim button) and doneList (ids
 * shown as got). On open, updateType builds the tabs, the first tab is opened through onTypeClick,
 * and ChangeRight fills the grid. Later tab clicks, subtab clicks and dataUpdated events with code
 * 1 lead back to ChangeRight and SetLeftTips. curType and curSubType are shared filter state, and
 * a curSubType of 0 means every subtype of the current type.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public;
using Com.Game.Module.Manager;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.Achievement
{
    class AchievementOverview : BaseView<AchievementOverview>
    {
        UIGrid leftGrid;
        UIGrid rightGrid;
        /// <summary>
        /// Holds a type id (vo.type), not a tab index, although SetLeftTips and resetTypePos
        /// compare it with index-based values.
        /// </summary>
        int curType = 0; // 当前一级页签
        /// <summary>
        /// 0 shows all subtypes of curType; any other value filters the right grid to that subtype
        /// id.
        /// </summary>
        int curSubType = 0; // 当前二级页签

        /// <summary>
        /// resetTypePos and resetTypeState use this child name to skip the subtab container, which
        /// sits among the tab children of itemKindView.
        /// </summary>
        const string SUBTYPE_NAME = "subType";  // 二级页签名

        Transform tfTypes;
        Transform tfSubTypes;

        UIGrid gridSubType; // 二级页签UIGrid
        UIArrowScrollMove ScrollArrow;
        /// <summary>
        /// Receives every type tab in updateType and is passed to the arrow scroller in Init.
        /// </summary>
        ItemAsynCreater itemCreat;
        /// <summary>
        /// When true, resetTypePos finishes by scrolling the tab list to curType. onTypeClick sets
        /// it on open and clears it on close.
        /// </summary>
        private bool isopenchildren;

        private Button btnAllGet;

        List<ushort> listallget = new List<ushort>();
        private GameObject itemKindViewsubType;
        private Sprite labBg;
        private List<int> TypeListNew;
        private List<SysAchievementTypeVo> listType;
        /// <summary>
        /// Upward nudge applied before the subtab block in resetTypePos, so the block overlaps the
        /// bottom of its parent tab by 12 units.
        /// </summary>
        private float lerpy = 12f;
        /// <summary>
        /// Never assigned, so it keeps the byte default 0, which ChangeRight reads as "all
        /// subtypes".
        /// </summary>
        private byte NO_TYPE;

        public AchievementOverview()
        {
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            SetWidgetDimensions(gameObject, Color.gray, new Vector2(803, 580), true);

            // Rows are cloned into and looked up in right/grid by their index as the child name.
            leftGrid = FindChild("left/grid").GetComponent<UIGrid>();
            rightGrid = FindChild("right/grid").GetComponent<UIGrid>();
            // Each Reposition of the right grid resets its scroll view's position through this
            // callback.
            rightGrid.onReposition = FindChild("right").GetComponent<UIScrollView>().ResetPosition;

            itemKindViewsubType = FindChild("itemKindView/subType");
            tfTypes = FindChild("itemKindView").transform;
            tfSubTypes = FindChild("itemKindView/subType").transform;
            tfSubTypes.gameObject.SetActive(false);
            gridSubType = tfSubTypes.GetComponent<UIGrid>();
            itemCreat = tfTypes.gameObject.AddMissingComponent<ItemAsynCreater>();
            // The arrow scroller works on the tab column and its item list, and duiyingID later
            // uses it to scroll to the current type.
            ScrollArrow = tfTypes.gameObject.AddMissingComponent<UIArrowScrollMove>().Init(tfTypes.gameObject, itemCreat);
            ScrollArrow.autoHideBtn = false;
            isopenchildren = true;
            btnAllGet = FindChild("btnAllGet").GetComponent<Button>();

            btnAllGet.onClick = (GameObject o) => { GetRewardAll(); };
        }

        // 每次打开被调用
        protected override void HandleAfterOpenView() {
            // Builds or reuses the tab objects before anything reads listType or the tab children.
            updateType();       //更新类型
            if (listType != null)
                curType = listType[0].type;
            curSubType = 0;
            // Child 1 is the first tab. InitAchievementType switched its toggle on because it is
            // named "0", so onTypeClick takes its open branch and builds the subtabs.
            onTypeClick(tfTypes.GetChild(1).gameObject);
            ChangeRight(curType);
            SetLeftTips();
        }
        // 注册更新
        public override void RegisterUpdateHandler()
        {
            // Has to be paired with CancelUpdateHandler so the singleton's event does not keep
            // calling into a closed view.
            Singleton<AchievementMode>.Instance.dataUpdated += OnDataUpdated;
            
        }
        // 取消更新
        public override void CancelUpdateHandler()
        {
            Singleton<AchievementMode>.Instance.dataUpdated -= OnDataUpdated;
        }
        // 更新数据
        private void OnDataUpdated(object sender, int code)
        {
            // Only code 1 redraws the rows and tip markers. Any other code is ignored here.
            if (code == 1)
            {
                ChangeRight(curType);
                SetLeftTips();
                if (!Singleton<AchievementMode>.Instance.isViewTips)
                {
                    // Runs only when AchievementMode.isViewTips is false and switches the parent
                    // AchievementView's tog_title toggle on.
                    Singleton<AchievementView>.Instance.tog_title.value=true;
                }
               
            }
        }
        /// <summary>
        /// Fills one type tab with its icon and name. Only the tab named "0" gets its toggle
        /// switched on, which makes the first tab start selected.
        /// </summary>
        private void InitAchievementType(GameObject obj, SysAchievementTypeVo vo)
        {
            UISprite icon = NGUITools.FindInChild<UISprite>(obj, "item/icon");
           
                ItemSpriteExt.SetItemIcon(icon, vo.icon);
            
            UILabel name = NGUITools.FindInChild<UILabel>(obj, "name");
            name.text = vo.name;
            UIToggle tog = obj.GetComponent<UIToggle>();
            if(obj.name.Equals("0"))
               tog.value=true;
        }

        /// <summary>
        /// Shows the tip marker on tab i when any Info entry of that tab's type has a non-empty
        /// doList. Tab objects are found by index name, matching setTypeInfo.
        /// </summary>
        private void SetLeftTips()
        {
            List <SysAchievementTypeVo> listType = BaseDataMgr.instance.GetDataListByType<SysAchievementTypeVo>();
            for (int i = 0; i < listType.Count; i++)
            {
               GameObject obj = FindChild("itemKindView/" + i + "/tips");

                obj.SetActive(Singleton<AchievementMode>.Instance.Info.list.FindIndex(ac => ac.type == listType[i].type && ac.doList.Count > 0) >= 0);
                // Subtab tips are refreshed only under the tab whose index plus one equals
                // curType, so type 2 matches tab index 1.
                if (curType == i + 1)
                {
                    GameObject t;
                    // Subtab objects are named by subtype id in setSubTypeInfo, so ids
                    // 1..childCount are probed by name. Ids without a matching child are skipped
                    // through the null check.
                    for (int j = 1; j <=itemKindViewsubType.transform.childCount; j++)
                    {
                        t = FindChild("itemKindView/subType/" + j + "/tips");
                        if (t == null) continue;
                        t.SetActive(Singleton<AchievementMode>.Instance.Info.list.FindIndex(v => (v.type == curType && v.subtype == j && v.doList.Count > 0)) >= 0);
                    }
                }
            }
        }
        /// <summary>
        /// Same subtab tip refresh as the inner loop of SetLeftTips, but without the null check on
        /// the looked-up tip object and with a debug log of the first matching entry.
        /// </summary>
        private void SetLeftSubTips()
        {

            List<SysAchievementTypeVo> listType = BaseDataMgr.instance.GetDataListByType<SysAchievementTypeVo>();
            for (int i = 0; i < listType.Count; i++)
            {
                if (curType == i + 1)
                {
                    for (int j = 1; j <= itemKindViewsubType.transform.childCount; j++)
                    {
                        GameObject t = FindChild("itemKindView/subType/" + j + "/tips");
                        Debug.Log(Singleton<AchievementMode>.Instance.Info.list.FindIndex(v => (v.type == curType && v.doList.Count > 0)));
                        t.SetActive(Singleton<AchievementMode>.Instance.Info.list.FindIndex(v => (v.type == curType && v.subtype == j && v.doList.Count > 0)) >= 0);
                    }
                }
            }
        }

        /// <summary>
        /// Sort key for the right grid: rows in some doList come first, rows in some doneList come
        /// last, and ties are ordered by ascending id. Example: claimable id 5, in-progress id 2
        /// and claimed id 1 sort as 5, 2, 1.
        /// </summary>
        private int ComparisonAchievement(SysAchievementVo x, SysAchievementVo y)
        {
            bool isdo = Singleton<AchievementMode>.Instance.Info.list.FindIndex(ac => ac.doList.Contains((uint)x.id)) >= 0;
            bool isdy = Singleton<AchievementMode>.Instance.Info.list.FindIndex(ac => ac.doList.Contains((uint)y.id)) >= 0;
            // The operands are reversed here so that true (claimable) sorts before false.
            int num = isdy.CompareTo(isdo);
            if (num == 0)
            {
                isdo = Singleton<AchievementMode>.Instance.Info.list.FindIndex(ac => ac.doneList.Contains((uint)x.id)) >= 0;
                isdy = Singleton<AchievementMode>.Instance.Info.list.FindIndex(ac => ac.doneList.Contains((uint)y.id)) >= 0;
                num = isdo.CompareTo(isdy);
                if (num == 0)
                {
                    num = x.id.CompareTo(y.id);
                }
            }
            return num;
        }
        private void InitSysAchievementVo(GameObject obj, SysAchievementVo vo)
        {

            // Each call relies on Info holding an entry for the row's type and subtype pair.
            var dic = Singleton<AchievementMode>.Instance.Info;
            uint vid = (uint)vo.id;
            var achieve = dic.list.Find(ac => (ac.type == vo.type && ac.subtype == vo.subtype));



            
                // ChangeRight sets curType before it builds its type-filtered list, so rows it
                // passes in are activated.
                obj.SetActive( vo.type == curType);
           
            
            
            UILabel name = NGUITools.FindInChild<UILabel>(obj, "name");
            name.text = vo.name;
            UISprite item = NGUITools.FindInChild<UISprite>(obj, "item");
            // Widens the name background to the label width plus 38 so it tracks the text length.
            item.SetDimensions(name.width + 38, item.height);
            UILabel desc = NGUITools.FindInChild<UILabel>(obj, "desc");
            desc.text = vo.dec;
            bool isGet = achieve.doneList.Contains(vid);
            bool isDo = achieve.doList.Contains(vid);
            GameObject get = NGUITools.FindChild(obj, "isGet");
            get.SetActive(isGet);
            Button btnGet = NGUITools.FindInChild<Button>(obj, "btnGet");
            btnGet.SetActive(!isGet);
            // This second call decides the final state, so the claim button is visible exactly
            // when the id is in doList.
            btnGet.SetActive( isDo);
            // Captures the local vid, so each row's button claims its own id even when the row
            // object is reused.
            btnGet.onClick = delegate (GameObject o)
            {
                GetReward(vid);
            };
            UISlider slider = NGUITools.FindInChild<UISlider>(obj, "slider");
            UILabel label = NGUITools.FindInChild<UILabel>(obj, "slider/label");
            if (vo.type == 3)  // 类型为3时特殊处理（目前为特殊成就）
            {
                // Type 3 rows show binary progress. Any claimable or claimed state reads 1/1,
                // everything else reads 0/1.
                label.text = isGet || isDo ? "1/1" : "0/1";
                slider.value = isGet || isDo ? 1 : 0;
            }
            else
            {
                // Claimable or claimed rows show condition/condition, and others show the entry's
                // counter n. Example: n = 3, condition = 10 gives "3/10" and a slider value of
                // 0.3.
                label.text = (uint)((isGet || isDo) ? vo.condition : (int)achieve.n) + "/" + vo.condition.ToString();
                slider.value = isGet || isDo ? 1 : (achieve.n / (float)vo.condition);
            }
            UILabel reward = NGUITools.FindInChild<UILabel>(obj, "reward");
            reward.text = vo.reward.ToString();
            UILabel att = NGUITools.FindInChild<UILabel>(obj, "att");
            // attr[0] is an attribute id turned into a name by VoUtils.GetRoleAttr, and attr[1] is
            // the bonus amount. The bracketed hex codes are NGUI label color tags.
            att.text = string.Format("[9d7354]{0}[-]", VoUtils.GetRoleAttr((int)vo.attr[0])) + "[5b3818]+" + vo.attr[1];

            UISprite sprite = NGUITools.FindInChild<UISprite>(obj, "att/icon");
            sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");


        }
        private void GetReward(uint id)
        {
            Singleton<AchievementControl>.Instance.GetReward((ushort)id);

        }
        // 改变右侧成就信息
        void ChangeRight(int type)
        {
            var dic = Singleton<AchievementMode>.Instance.Info;

            // 右侧从上往下添加
            bool resetpos = curType != type;
            curType = type;
            List<SysAchievementVo> list = new List<SysAchievementVo>();
            if (curSubType == 0)
            {
                // 一级页签下所有成就
                list = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>().FindAll(vo => vo.type == type); // 当前页签成就数据
            }
            else
            {
                // 二级页签下成就
                list = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>().FindAll(vo => vo.type == type && vo.subtype == curSubType);
            }
            list.Sort(ComparisonAchievement);
            GameObject last = null;
            List<int> subtypes = new List<int>();
            // Counts the visible rows per subtype so each subtype shows at most 7 rows that are
            // not yet claimed.
            Dictionary<int, int> subtypecount = new Dictionary<int, int>();
            for(int i = 0; i < list.Count; i++)
            {
                if (!subtypes.Contains(list[i].subtype))
                {
                    subtypes.Add(list[i].subtype);
                    subtypecount.Add(list[i].subtype, 0);
                }
                    
            }
                // Runs up to the larger of the list size and the existing row count, so leftover
                // rows from a longer previous list get hidden.
                for (int i = 0; i < list.Count || i < rightGrid.transform.childCount; i++)
            {
                GameObject go = FindChild("right/grid/" + i);
                if (go == null)
                {
                    // New rows are cloned from the last row that was found by name, not from rows
                    // created earlier in this loop.
                    go = NGUITools.AddChild(rightGrid.gameObject, last);
                    go.name = i.ToString();
                }
                else
                    last = go;
                if (i < list.Count)
                {
                    uint vid = (uint)list[i].id;
                    var achieve = dic.list.Find(ac => (ac.type == list[i].type && ac.subtype == list[i].subtype));
                    // Once a subtype has 7 visible rows, further unclaimed rows are hidden, while
                    // claimed rows still show. Example: 9 in-progress and 3 claimed rows show the
                    // first 7 in-progress rows plus the 3 claimed ones, because the sort puts
                    // claimed rows last.
                    if(subtypecount[list[i].subtype]>=7 && !achieve.doneList.Contains(vid))
                    {
                        go.SetActive(false);
                    }
                    else
                    {
                        InitSysAchievementVo(go, list[i]);
                        
                        if (subtypecount[list[i].subtype] < 7)
                            subtypecount[list[i].subtype]++;
                    }
                }
                else
                {
                    go.SetActive(false);
                }
            }
            rightGrid.Reposition();
            // Repositions a second time only when the type changed.
            if (resetpos)
                rightGrid.Reposition();
        }


        /// <summary>
        /// Maps each subtype of a type to the name of its first achievement in config order.
        /// TypeListNew is rebuilt as a side effect and keeps that order, and updateSubType depends
        /// on it.
        /// </summary>
        private Dictionary<int, string> GetSubtypeData(int type)
        {
            List<SysAchievementVo> list = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>().FindAll(vo => vo.type == type);
            TypeListNew = new List<int>();
            Dictionary<int, string> dic = new Dictionary<int, string>();

            for (int i = 0; i < list.Count; i++)
            {

                if (!TypeListNew.Contains(list[i].subtype)) {
                    TypeListNew.Add(list[i].subtype);
                    dic.Add(list[i].subtype, list[i].name);
                }

            }
            return dic;
        }

        // 更新类型列表
        void updateType()
        {
            
            listType = BaseDataMgr.instance.GetDataListByType<SysAchievementTypeVo>(); // 一级页签列表
            
            int typeNum = listType.Count;           // 一级页签数据数量
            // One child of itemKindView is not a type tab, so the tab count is one less than the
            // child count.
            int childNum = tfTypes.childCount - 1;  // 一级页签子对象数量
            int dis = childNum - typeNum;           // 多出数量

            // Tabs occupy children 1 to typeNum, and child 1 serves as the template for clones.
            GameObject prefab = tfTypes.GetChild(1).gameObject; // 一级页签prefab

            // 页签比现有数量多，扩充
            for (; dis < 0; dis++)
            {
                GameObject go = NGUITools.AddChild(tfTypes.gameObject, prefab);
                // Clones take the template's position, and resetTypePos stacks them afterwards.
                go.transform.localPosition = prefab.transform.localPosition;
            }
            // 页签比现有数量少，隐藏掉
            for (; dis > 0; dis--)
            {
                // Hides the surplus children after the last filled tab (child typeNum).
                tfTypes.GetChild(typeNum + dis).gameObject.SetActive(false);
            }

            // Child i + 1 becomes tab index i, and its name is set to i so onTypeClick can map it
            // back to listType.
            for (int i = 0; i < typeNum; i++)
            {
                setTypeInfo(tfTypes.GetChild(i + 1), i);
                itemCreat.itemList.Add(tfTypes.GetChild(i + 1).gameObject);
            }

            resetTypePos();
        }

        // 设置一级页签内容
        private void setTypeInfo(Transform transform, int index)
        {
            GameObject go = transform.gameObject;
            go.name = index.ToString();

            Button btn = go.GetComponent<Button>();
            // Each tab's button routes to onTypeClick, which reads the toggle state to decide
            // between opening and closing.
            btn.onClick = onTypeClick;
            UIToggle toggle = go.GetComponent<UIToggle>();
            toggle.optionCanBeNone = true;
            
                toggle.onStateChange = onTypeChange;
           

            InitAchievementType(go, listType[index]);
        }

        // 重置一级还有二级页签位置
        private void resetTypePos()
        {
            // One extra iteration covers the subtab block, which is laid out right after the open
            // tab.
            int childCount = tfTypes.childCount + 1;        // 包含二级页签
            float startY = 0.0f;
            float height = 0.0f;
            bool state = false;
            sbyte offset = 0;

            for (int i = 0; i < childCount; i++)
            {
                // 二级页签
                if (state)
                {
                    // Rows are 58 units high in one column (dividing by 1.0 and rounding up leaves
                    // the count unchanged) plus 15 padding. Example: 3 active subtabs take 189.
                    height = (float)Math.Ceiling(getSubTypeActiveNum() / 1.0) * 58.0f + 15f;
                    startY += lerpy;
                    tfSubTypes.localPosition = new Vector3(tfSubTypes.localPosition.x, startY, 0.0f);
                    startY -= height;
                    // The block used up one loop iteration, so later iterations read child i - 1
                    // to avoid skipping a tab.
                    offset = -1;
                    state = false;
                    continue;
                }

                sbyte index=(sbyte)(i + offset);
                // Skips indexes past the last child.
                if (index >= childCount - 1)
                    continue;
                // 一级页签
                GameObject child = tfTypes.GetChild(index).gameObject;
                if (!child.activeSelf || child.name == SUBTYPE_NAME)
                    continue;

                child.transform.localPosition = new Vector3(child.transform.localPosition.x, startY, 0.0f);
                // Every visible tab takes 85 units. Example: with the second tab open, tabs sit at
                // 0 and -85, the subtab block is placed at -158, and the next tab goes to -347
                // when 3 subtabs are active.
                height = 85f;
                UIToggle toggle = child.GetComponent<UIToggle>();
                // The subtab block goes under the tab whose child index equals curType and whose
                // toggle is on.
                if (curType == i && toggle != null && toggle.value)
                    state = toggle != null && toggle.value;
                startY -= height;
            }

            if (isopenchildren)
            {
                duiyingID();

            }
        }

        // 获取二级页签活跃数量
        private byte getSubTypeActiveNum()
        {
            byte count = 0;
            for (int i = 0; i < tfSubTypes.childCount; i++)
            {
                if (tfSubTypes.GetChild(i).gameObject.activeSelf)
                {
                    count++;
                }
            }
            return count;
        }

        // 一级页签点击
        private void onTypeClick(GameObject go)
        {
            // The toggle has already flipped when the click arrives, so true means the tab was
            // just opened.
            if (go.GetComponent<UIToggle>().value)
            {
                isopenchildren = true;
                int index = int.Parse(go.name);
                SysAchievementTypeVo vo = listType[index];
                curType = vo.type;
                curSubType = NO_TYPE;
                // Clears the last-clicked subtab so the first subtab click under the new type
                // filters instead of toggling back.
                istwoOnClick = NO_TYPE;
                // GetSubtypeData fills TypeListNew before updateSubType reads it.
                updateSubType(GetSubtypeData(curType));
                ChangeRight(curType);
                SetLeftTips();
            }
            else
            {
                isopenchildren = false;
                curSubType = NO_TYPE;
                // Collapses every tab and empties the subtab block. The right grid keeps showing
                // all subtypes of curType.
                resetTypeState();
                ChangeRight(curType);
            }
        }

        // 一级页签状态改变
        private void onTypeChange(bool state)
        {
            // Points the arrow up (90 degrees) when the tab is on and down (-90) when it is off.
            UIToggle toggle = UIToggle.current;
            Vector3 target = new Vector3(0.0f, 0.0f, -90.0f);
            if (toggle.value)
                target = new Vector3(0.0f, 0.0f, 90.0f);
            NGUITools.FindChild(toggle.gameObject, "arrow").gameObject.transform.localEulerAngles = target;
        }

        // 更新二级页签
        // dic： 二级页签子类数据
        private void updateSubType(Dictionary<int, string> dic = null)
        {
            tfSubTypes.gameObject.SetActive(true);

            int num = (dic == null ? 0 : dic.Count);
            int childCount = tfSubTypes.childCount;
            // Loops over the larger of the needed count and the existing count, so it hides
            // surplus subtabs and clones missing ones in one pass.
            int maxNum = (num > childCount ? num : childCount);

            // Child 0 is the template for new subtabs, so the container always needs at least one
            // child.
            GameObject prefab = tfSubTypes.GetChild(0).gameObject;

            for (int i = 0; i < maxNum; i++)
            {
                // With dic null (from resetTypeState) num is 0, and every subtab is hidden.
                if (i + 1 > num)
                {
                    tfSubTypes.GetChild(i).gameObject.SetActive(false);
                }
                else if (i + 1 > childCount)
                {
                    // AddChild appends, and indexes are filled in order, so the clone becomes
                    // child i.
                    GameObject go = NGUITools.AddChild(tfSubTypes.gameObject, prefab);
                    setSubTypeInfo(go, TypeListNew[i], dic[TypeListNew[i]]);
                }
                else
                {
                    setSubTypeInfo(tfSubTypes.GetChild(i).gameObject, TypeListNew[i], dic[TypeListNew[i]]);
                }
            }
            gridSubType.Reposition();

            // Relays out the tab column, since the subtab block's height has changed.
            resetTypePos();
        }
        // 重置全部页签状态
        private void resetTypeState()
        {
            int childCount = tfTypes.childCount;

            for (int i = 0; i < childCount; i++)
            {
                GameObject child = tfTypes.GetChild(i).gameObject;
                if (child.name == SUBTYPE_NAME)
                    continue;
                UIToggle toggle = child.GetComponent<UIToggle>();
                toggle.value = false;
                NGUITools.FindChild(toggle.gameObject, "arrow").gameObject.transform.localEulerAngles = new Vector3(0.0f, 0.0f, -90.0f);
            }

            updateSubType();
        }

        // 设置二级页签数据
        private void setSubTypeInfo(GameObject go, int subtype, string name)
        {
            go.SetActive(true);
            // Naming the subtab by its subtype id lets onSubType parse the id back and SetLeftTips
            // find its tip marker by path.
            go.name = subtype.ToString();

            UILabel nameLbl = NGUITools.FindInChild<UILabel>(go, "name");
            NGUITools.SetActive(nameLbl, true);
            nameLbl.text = name;
            UILabel nameSelect = NGUITools.FindInChild<UILabel>(go, "select/nameselect");
            nameSelect.text = name;

            UIToggle toggle = go.GetComponent<UIToggle>();
            toggle.optionCanBeNone = true;
            toggle.value = false;
            go.GetComponent<Button>().onClick = onSubType;
        }

        // 二级页签点击
        private void onSubType(GameObject go)
        {
          
            // Clicking the same subtab twice resets the filter to NO_TYPE. Example: clicking
            // subtype 2 shows only subtype 2, and clicking 2 again shows all subtypes.
            curSubType = int.Parse(go.name);
            if (istwoOnClick == curSubType)
            {
                curSubType = NO_TYPE;
            }
            istwoOnClick = curSubType;
            ChangeRight(curType);

        }
        /// <summary>
        /// The subtype id of the last subtab click, cleared by onTypeClick when a type opens.
        /// </summary>
        private int istwoOnClick;
        private void duiyingID()
        {
            // Asks the arrow scroller to bring the tab for curType into view.
            ScrollArrow.AutoMoveAppointedPosionY2(curType, 144f);
        }


        /// <summary>
        /// Collects the id of every configured achievement found in its entry's doList and sends
        /// all of them in one GetRewardAll request. No request is sent when none are found.
        /// </summary>
        private void GetRewardAll() {

            var vs = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>();
            var dic = Singleton<AchievementMode>.Instance.Info;
            int count = 0;
            List<ushort> listgetone = new List<ushort>();
            for (int i = 0; i < vs.Count; i++)
            {
                var achieve = dic.list.Find(ac => (ac.type == vs[i].type && ac.subtype == vs[i].subtype));
                if (achieve.doList.Contains((uint)vs[i].id))
                {
                    listgetone.Add((ushort)vs[i].id);
                    count++;
                }
            }
            // count matches listgetone.Count here.
            if (count > 0)
            {
                Singleton<AchievementControl>.Instance.GetRewardAll(listgetone);
            }
        }

        /// <summary>
        /// Has the GameObject parameter of a button click handler and just claims everything.
        /// </summary>
        void blm(GameObject a) {
            GetRewardAll();
        }
       
    }
}
