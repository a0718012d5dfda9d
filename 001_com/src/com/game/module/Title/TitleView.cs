/*
 * Shows a panel of titles from the SysTitleVo data dictionary, grouped by category tabs, with a
 * detail area and a button to put the selected title on or take it off. Init looks up every
 * widget, wires the tab toggles and then asks RoleMode for the owned-title list. When RoleMode
 * raises dataUpdated, UpdateList filters and sorts the current tab's titles into curTitleList and
 * fills the item grid, and UpdateCurTitle then shows the selected title. State shared across these
 * calls is curToggle, subViewType, curTitleList and curTitleVo. Update polls twice a second to
 * show the countdown of a held timed title.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace com.game.Module.Title
{
    class TitleView : BaseView<TitleView>
    {
        /// <summary>
        /// The values are compared with SysTitleVo.type in UpdateList; OnStateChange only ever
        /// selects rank, timeLimit, consume or diy.
        /// </summary>
        public enum SubViewType
        {
            rank = 3,//等级称号
            timeLimit = 4,//限时称号
            daluandou = 6,        //大乱斗称号
            consume = 7,		//消费称号
            diy = 8,	    	//定制称号
        }

        //以称号编号为key
        private Dictionary<uint, object> titles;


        /// <summary>
        /// Hidden template row; UpdateList clones it into the grid when a child named by the row
        /// index is missing.
        /// </summary>
        private GameObject itemModel;
        private UIScrollView scrollView;
        private UIGrid grid;
        private UIGrid tabGrid;
        
        /// <summary>
        /// The current tab's titles in display order; the grid child named "i" shows entry i, which
        /// OnTitleStateChange relies on when it parses the toggle name.
        /// </summary>
        private List<SysTitleVo> curTitleList; 

        private UISprite spTitle;
        private UILabel labTitle;
        private UILabel labNeed;
        private UILabel labDesc;
        private UILabel labValue1;
        private UILabel labValue2;
        private UILabel labValue3;
        private UILabel labValue4;

        /// <summary>
        /// Labels 5–8 sit under left/gridUse and show attr_2 rows, while labels 1–4 under left/grid
        /// show attr rows.
        /// </summary>
        private UILabel labValue5;
        private UILabel labValue6;
        private UILabel labValue7;
        private UILabel labValue8;
       
        private UILabel labZhanli;

        private UIToggle curToggle;
        /// <summary>
        /// Category used by UpdateList's type filter; it stays at rank until a tab toggle changes
        /// it.
        /// </summary>
        private SubViewType subViewType=SubViewType.rank;

        /// <summary>
        /// Stays null until UpdateList selects a row; UpdateCurTitle and Update return early while
        /// it is null.
        /// </summary>
        private SysTitleVo curTitleVo;

        private Button btnOk;
        public override string url
        {
            get
            {
                return  "UI/Title/TitleView.assetbundle";
            }
        }

        public override int panelID
        {
            get { return 66; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The RoleMode request comes last, after every widget field is set, because the
        /// dataUpdated handler reads those fields when the list arrives.
        /// </summary>
        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject obj) { this.CloseView(); };
            this.curTitleList = new List<SysTitleVo>();
            this.titles = BaseDataMgr.instance.GetDicByType<SysTitleVo>();
            this.itemModel = this.FindChild("right/grid/0");
            this.itemModel.SetActive(false);
            this.scrollView = this.FindInChild<UIScrollView>("right");
            this.grid = this.FindInChild<UIGrid>("right/grid");
            this.tabGrid = this.FindInChild<UIGrid>("menu");
            // Tab toggles in hierarchy order; entry 0 becomes the default curToggle, and
            // UpdateList walks this array to pick a replacement tab.
            this.tgs = this.FindChild("menu").transform.GetComponentsInChildren<UIToggle>();
            foreach (UIToggle tg in this.tgs)
            {
                tg.onStateChange = this.OnStateChange;
            }
            if (this.curToggle == null)
            {
                this.curToggle = this.tgs[0];
            }
            this.spTitle = this.FindInChild<UISprite>("left/title");
            this.labTitle = this.FindInChild<UILabel>("left/name");
            this.labNeed = this.FindInChild<UILabel>("left/need");
            this.labDesc = this.FindInChild<UILabel>("left/time");
            this.labValue1 = this.FindInChild<UILabel>("left/grid/0");
            this.labValue2 = this.FindInChild<UILabel>("left/grid/1");
            this.labValue3 = this.FindInChild<UILabel>("left/grid/2");
            this.labValue4 = this.FindInChild<UILabel>("left/grid/3");

            this.labValue5 = this.FindInChild<UILabel>("left/gridUse/0");
            this.labValue6 = this.FindInChild<UILabel>("left/gridUse/1");
            this.labValue7 = this.FindInChild<UILabel>("left/gridUse/2");
            this.labValue8 = this.FindInChild<UILabel>("left/gridUse/3");

            this.valueGrid = this.FindInChild<UIGrid>("left/grid");
            this.valueUsedGrid = this.FindInChild<UIGrid>("left/gridUse");
            this.labZhanli = this.FindInChild<UILabel>("left/zhanli");
            this.btnOk = this.FindInChild<Button>("left/btn_ok");
            this.btnOk.onClick = this.OnOk;
            Singleton<RoleMode>.Instance.RequestTitleList();
        }

        private UIToggle[] tgs;

        private UIGrid valueGrid;
        private UIGrid valueUsedGrid;

        /// <summary>
        /// Reacts only to a toggle turning on. A toggle whose name matches none of the four leaves
        /// subViewType unchanged, but the list is still rebuilt with the old category.
        /// </summary>
        private void OnStateChange(bool state)
        {
            if (state)
            {
                curToggle = UIToggle.current;
                if (UIToggle.current.name.Equals("ckb_diy"))
                {
                    this.subViewType = SubViewType.diy;
                }
                else if (UIToggle.current.name.Equals("ckb_ph"))
                {
                    this.subViewType = SubViewType.rank;
                }
                else if (UIToggle.current.name.Equals("ckb_xs"))
                {
                    this.subViewType = SubViewType.timeLimit;
                }
                else if (UIToggle.current.name.Equals("ckb_xf"))
                {
                    this.subViewType = SubViewType.consume;
                }
                // The scroll position and grid are reset after the rebuild so a shorter list does
                // not start scrolled past its end.
                UpdateList(this.curToggle);
                this.scrollView.ResetPosition();
                this.grid.Reposition();
            }
        }

        /// <summary>
        /// Row toggles are named by their index in curTitleList (see UpdateList), so the name maps
        /// straight back to the SysTitleVo.
        /// </summary>
        private void OnTitleStateChange(bool state)
        {
            if (state)
            {
                curTitleVo = curTitleList[int.Parse(UIToggle.current.name)];
                UpdateCurTitle();
            }
        }

        private void UpdateCurTitle()
        {
            if (curTitleVo==null)
            {
                return;
            }
            // The action button is only usable for titles whose id is in RoleMode's titleList.
            if (Singleton<RoleMode>.Instance.titleList.Contains((uint)curTitleVo.id))
            {
                this.btnOk.isEnabled = true;
            }
            else
            {
                this.btnOk.isEnabled = false;
            }

            this.spTitle.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
            this.spTitle.IsGray = false;
            this.spTitle.spriteName = curTitleVo.res_id.ToString();
            this.spTitle.MakePixelPerfect();
            this.labTitle.text = curTitleVo.name;
            var rbg = StringUtils.GetArrayStringToInt(curTitleVo.border_color);
         
            // border_color is parsed into at least three integers, each divided by 256, so 255
            // gives about 0.996; alpha is a fixed constant.
            this.labTitle.color = new Color(rbg[0]/256f,rbg[1]/256f,rbg[2]/256f,0xfe/256f);
            this.labNeed.text = curTitleVo.intro;

            //剩余时间
            if(curTitleVo.last_time>0)
            {
                //是否还没有获得
                var isHave = false;
                // A titleTimeInfo entry keyed by this id means the timed title is held. In that
                // case labDesc is not written here, and Update writes the countdown instead within
                // half a second.
                foreach (var titleInfo in Singleton<RoleMode>.Instance.titleTimeInfo)
                {
                    if (titleInfo.key == curTitleVo.id )
                    {
                        isHave = true;
                    } 
                } 

                if (isHave == false)
                {
                    this.labDesc.text = LanguageManager.GetWord("TitleView_300");
                    //如果刚好是几天几夜
                    if (curTitleVo.last_time % 86400 == 0)
                    {
                        // A duration in whole days is shown as a day count, so 172800 gives 2;
                        // otherwise, for example 90000, it is formatted as days, hours, minutes
                        // and seconds.
                        this.labDesc.text += string.Format(LanguageManager.GetWord("TitleView_400"), curTitleVo.last_time / 86400);
                    }
                    else
                    {
                        this.labDesc.text += TimeUtil.GetTimeDdHhmmss2(curTitleVo.last_time);
                    }

                }
                 
            }

                 
            else
            {
                // A consume title with no time limit shows the player's consumeDiam; any other
                // category clears the text.
                if (subViewType == SubViewType.consume)
                {
                    this.labDesc.text = string.Format(LanguageManager.GetWord("TitleView_600"), MeVo.instance.consumeDiam);
                }
                else
                {
                    this.labDesc.text = string.Empty;    
                } 
            }
             

            // A title with capacity 0 hides the bonus label, and any other value shows it as
            // "+capacity".
            if (curTitleVo.capacity == 0)
            {
                NGUITools.SetActive(this.labZhanli, false);
            }
            else
            {
                NGUITools.SetActive(this.labZhanli, true);
                this.labZhanli.text = "+" + curTitleVo.capacity;
            }


            // Each parsed row is read as [attribute id, kind, value]; kind 0 shows value as-is,
            // any other kind shows value/100 as a percent, so 250 becomes 2.5%.
            int[][] temp1, temp2;
            temp1 = StringUtils.GetArrayStringToInt2(curTitleVo.attr);
            temp2 = StringUtils.GetArrayStringToInt2(curTitleVo.attr_2);
            // Every label is cleared first, so a title with fewer rows than the previous one
            // leaves no stale text; row i goes to the child label named "i".
            this.labValue1.text = this.labValue2.text = this.labValue3.text = this.labValue4.text =
                this.labValue5.text = this.labValue6.text = this.labValue7.text = this.labValue8.text = string.Empty;
            // attr_2 rows fill the gridUse labels and attr rows fill the grid labels, with the
            // same colour markup.
            for (int i = 0; i < temp2.Length; i++)
            {
                var arr = temp2[i];
                if (arr[1] == 0)
                {
                    this.valueUsedGrid.FindInChild<UILabel>(i.ToString()).text = "[ba926e]" + VoUtils.GetRoleAttr(arr[0]) + "[-][09C600]+" + arr[2];
                }
                else
                {
                    this.valueUsedGrid.FindInChild<UILabel>(i.ToString()).text = "[ba926e]" + VoUtils.GetRoleAttr(arr[0]) + "[-][09C600]+" + arr[2] / 100.0f + "%";
                }
            }

            for (int i = 0; i < temp1.Length; i++)
            {
                var arr = temp1[i];
                if (arr[1] == 0)
                {
                    this.valueGrid.FindInChild<UILabel>(i.ToString()).text = "[ba926e]" + VoUtils.GetRoleAttr(arr[0]) + "[-][09C600]+" + arr[2];
                }
                else
                {
                    this.valueGrid.FindInChild<UILabel>(i.ToString()).text = "[ba926e]" + VoUtils.GetRoleAttr(arr[0]) + "[-][09C600]+" + arr[2] / 100.0f + "%";
                }
                // Because the label is chosen inside the attr loop, it is only refreshed when attr
                // has at least one row; it reads MeVo's titleList, the same check OnOk branches
                // on.
                if(MeVo.instance.titleList.Contains((uint)curTitleVo.id))
                {
                    this.btnOk.label.text = LanguageManager.GetWord("TitleView_100");//卸下
                }else
                {
                    this.btnOk.label.text = LanguageManager.GetWord("TitleView_200");//佩戴
                }

            }





        }

        /// <summary>
        /// Rebuilds curTitleList and the item grid for the given tab, then selects the first row,
        /// or switches away from the tab if it has no titles.
        /// </summary>
        private void UpdateList(UIToggle curToggle)
        {
            curTitleList.Clear();
            // Only the four known tab names rebuild the list; any other name leaves curTitleList
            // empty and the grid untouched.
            if (curToggle.name.Equals("ckb_xf") || curToggle.name.Equals("ckb_diy") || curToggle.name.Equals("ckb_ph") || curToggle.name.Equals("ckb_xs"))
            {
                foreach (var skill in this.titles.Values)
                {
                    var title = skill as SysTitleVo;
                    // Keeps titles of the current category unless GameConfig.IsDisplayClose
                    // returns true for that title id.
                    if (title.type == (int)this.subViewType && GameConfig.IsDisplayClose((uint)title.id, DisplayCloseType.Title) == false)
                    {
                        this.curTitleList.Add(title);
                    }
                }
                if (this.curTitleList.Count > 0)
                {
                    //已获得的按编号从小到大，然后未获得的也按编号从小到大
                    curTitleList.Sort((l, r) =>
                    {
                        // Owned titles come before unowned ones and ties are ordered by id, so
                        // owned {9,5} with unowned {7,2} sort as 5, 9, 2, 7.
                        bool lState = Singleton<RoleMode>.Instance.titleList.Contains((uint)l.id);
                        bool rState = Singleton<RoleMode>.Instance.titleList.Contains((uint)r.id);
                        if (lState&&rState)
                        {
                            return l.id.CompareTo(r.id);
                        }
                        if (lState)
                        {
                            return -1;
                        }
                        if (rState)
                        {
                            return 1;
                        }
                        return l.id.CompareTo(r.id);
                    });

                    // The loop runs to the larger of the list count and the child count: existing
                    // children named "i" are reused, missing ones are cloned, and surplus ones are
                    // hidden. For example, 3 titles with 5 children hide children 3 and 4.
                    for (var i = 0; i < this.curTitleList.Count || i < this.grid.transform.childCount; i++)
                    {
                        if (i < this.curTitleList.Count)
                        {
                            var title = this.curTitleList[i];
                            Transform clone = this.grid.transform.Find(i.ToString());
                            GameObject obj;
                            if(clone == null)
                            {
                                obj = NGUITools.AddChild(this.grid.gameObject, this.itemModel);
                            }
                            else
                            {
                                obj = clone.gameObject;
                            }
                            obj.name = i.ToString();
                            var spTitle = NGUITools.FindInChild<UISprite>(obj, "title");
                            
                            spTitle.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
                            spTitle.spriteName = title.res_id.ToString();
                            var labTitle = NGUITools.FindInChild<UILabel>(obj, "name");
                            labTitle.text = title.name;
                            spTitle.IsGray = false;
                            
                            var rbg = StringUtils.GetArrayStringToInt(title.border_color);

                            labTitle.color = new Color(rbg[0] / 256f, rbg[1] / 256f, rbg[2] / 256f, 0xfe / 256f);


                            spTitle.MakePixelPerfect();
                            obj.SetActive(true);
                            var tg = obj.GetComponent<UIToggle>();
                            tg.onStateChange = OnTitleStateChange;
                            // Row 0 is switched on and shown at once; the other rows get
                            // startsActive false so they do not start selected.
                            if (i == 0)
                            {
                                tg.value = true;
                                curTitleVo = curTitleList[0];
                                this.UpdateCurTitle();
                            }
                            else
                            {
                                tg.startsActive = false;
                            }

                            
                        }
                        else
                        {
                            this.grid.transform.Find(i.ToString()).gameObject.SetActive(false);
                        }
                    }
                    this.grid.Reposition();
                    
                }
                else
                {
                    // An empty category hides its tab and turns on the first other active tab,
                    // which runs OnStateChange and rebuilds the list for that tab.
                    curToggle.SetActive(false);
                    this.tabGrid.Reposition();
                    foreach (UIToggle tg in this.tgs)
                    {
                        if (tg != curToggle && tg.gameObject.activeSelf)
                        {
                            tg.value = true;
                            break;
                        }
                    }
                }
            }
        }

        
        /// <summary>
        /// Takes the selected title off if its id is in MeVo's titleList, otherwise puts it on; the
        /// result comes back through dataUpdated.
        /// </summary>
        private void OnOk(GameObject obj)
        {
            if (MeVo.instance.titleList.Contains((uint)curTitleVo.id))
            {
                Singleton<RoleMode>.Instance.PutOffTitle((uint)curTitleVo.id);
            }
            else
            {
                Singleton<RoleMode>.Instance.PutOnTitle((uint)curTitleVo.id); 
            }
        }


        /// <summary>
        /// Paired with CancelUpdateHandler so the view stops receiving RoleMode updates once the
        /// handler is removed.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += this.dataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= this.dataUpdated;
        }

        /// <summary>
        /// A full list update rebuilds the grid and the details, while a single-title update only
        /// refreshes the detail panel and button.
        /// </summary>
        private void dataUpdated(object sender, int code)
        {
            if (code == Singleton<RoleMode>.Instance.UPDATE_TITLE_LIST)
            { 
                this.UpdateList(this.curToggle);
                this.UpdateCurTitle();
            }
            else if (code == Singleton<RoleMode>.Instance.UPDATE_TITLE)
            {
                this.UpdateCurTitle();
            }
        }

        protected override  void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        } 

        /// <summary>
        /// After opening, the panel's local x position is set to 10, keeping y and z.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            var pos = this.gameObject.transform.localPosition;
            pos.x = 10;
            this.gameObject.transform.localPosition = pos;
        }
         
        /// <summary>
        /// Time.time at or after which Update next refreshes the countdown.
        /// </summary>
        private float nextUpdateTime;

        /// <summary>
        /// The next poll time is set before the null checks, so polling keeps a 0.5 s rhythm even
        /// before a title is selected. When a timeTimeInfo entry matches, labDesc is replaced with
        /// the TitleView_500 prefix followed by the remaining time in val.
        /// </summary>
        public override void Update()
        {
            if (Time.time >= nextUpdateTime)
            {
                nextUpdateTime = Time.time + 0.5f;
                if (curTitleVo == null || this.gameObject == null||this.labDesc==null)
                { 
                    return;
                }
                foreach (var titleInfo in Singleton<RoleMode>.Instance.titleTimeInfo)
                {
                    if (titleInfo.key == curTitleVo.id)
                    {
                        this.labDesc.text = string.Format("[09C600]{0}[-]", LanguageManager.GetWord("TitleView_500"));
                        this.labDesc.text += TimeUtil.GetTimeDdHhmmss((int)titleInfo.val);
                    } 
                }
            }

        }
    }
}
