/*
 * Controls one exp-item entry in the trump exp view: a tap uses it once and a hold keeps using it
 * in growing batches. A press starts a 0.3 s timer. TryUseExp then checks that the scroll view has
 * barely moved, so a drag is not taken for a hold, before asking TrumpExpView.UseExp. CheckUseExp
 * sizes the batch from the hold time and bag count. UseExpItem repeats through vp_Timer and either
 * loops back to TryUseExp while the button is held or ends in expUseFinished. A nonzero totalExp
 * marks a use in progress and blocks new starts, and the scroll view stays disabled until
 * expUseFinished.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Manager;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    class TrumpExpItem
    {
        public GameObject trumpExpGameObejct;
        private TrumpVo trumpInfo;
        private GameObject trumpObj;
        public Button btnFabao;
        private UILabel labNum;
        private UILabel labName;
        private UILabel labLevel;
        private UISprite fiveIcon;
        private List<UISprite> starIcons;
        private UISlider sldExp;
        private UILabel labLevelUp;


        /// <summary>
        /// Running total of items used during the current press, shown as "×num".
        /// </summary>
        private int num = 0;
        private bool isPress;
        /// <summary>
        /// Nonzero while a use is running; press, click and TryUseExp all refuse to start another
        /// until it returns to zero.
        /// </summary>
        private int totalExp = 0;

        private Vector3 lastScrollViewPosition;
        public float StartTime;
        /// <summary>
        /// Hold-time threshold, in seconds, for the next batch increase after 9 s; each increase
        /// pushes it 1.5 s further out.
        /// </summary>
        float addNum = 9f;

        /// <summary>
        /// When false, every batch is a single item regardless of how long the button is held.
        /// </summary>
        public bool useNumber = true;
        public int number = 1;
        private int hadAdd;
        public void Init(GameObject obj)
        {
            this.trumpExpGameObejct = obj;
            this.initView();
        }

        private void initView()
        {
            this.trumpObj = NGUITools.FindChild(this.trumpExpGameObejct, "head");
            this.btnFabao = NGUITools.FindInChild<Button>(this.trumpExpGameObejct,string.Empty);
            this.fiveIcon = NGUITools.FindInChild<UISprite>(this.trumpExpGameObejct, "trumptype/icon");
            this.starIcons = new List<UISprite>();
            for (int i = 1; i <= 7; i++)
            {
                UISprite star = NGUITools.FindInChild<UISprite>(this.trumpExpGameObejct, "stars/" + i);
                this.starIcons.Add(star);
            }
            this.labName = NGUITools.FindInChild<UILabel>(this.trumpExpGameObejct, "name");
            this.labNum = NGUITools.FindInChild<UILabel>(this.trumpExpGameObejct, "num");
            this.labLevel = NGUITools.FindInChild<UILabel>(this.trumpExpGameObejct, "level/label");
            this.sldExp = NGUITools.FindInChild<UISlider>(this.trumpExpGameObejct, "exp");
            this.btnFabao.onPress += this.FabaoOnPress;
            this.btnFabao.onClick += this.FabaoOnClick;
        }

        private void FabaoOnPress(GameObject go, bool press)
        {
            // The hold time measured by CheckUseExp starts from here, on both press and release.
            StartTime = Time.time;
            this.isPress = press;
            if (this.isPress && this.totalExp==0)
            {
                this.lastScrollViewPosition = Singleton<TrumpExpView>.Instance.trumpScrollView.gameObject.transform.localPosition;
                // The scroll position saved here lets TryUseExp tell a hold from a drag that began
                // on this item.
                vp_Timer.In(0.3f, this.TryUseExp);
            }
        }

        private void FabaoOnClick(GameObject go)
        {
            // A plain tap uses one batch, but only when no held use is in progress.
            if(this.totalExp == 0)
                Singleton<TrumpExpView>.Instance.UseExp(this,this.trumpInfo);
        }

        private void TryUseExp()
        {
            // The scroll view can be gone by the time the timer fires, so the callback bails out.
            if (Singleton<TrumpExpView>.Instance.trumpScrollView == null || Singleton<TrumpExpView>.Instance.trumpScrollView.gameObject == null)
            {
                return;
            }
            Vector3 scrollViewPos = Singleton<TrumpExpView>.Instance.trumpScrollView.gameObject.transform.localPosition;
            float change = Mathf.Abs(scrollViewPos.y - this.lastScrollViewPosition.y);
            // The button must still be down, the scroll view must have moved less than 5 units
            // vertically, and no use may be pending; otherwise the sequence ends.
            if (this.isPress && change < 5f && totalExp == 0)
            {
                Singleton<TrumpExpView>.Instance.UseExp(this, this.trumpInfo);
            }
            else
            {
                this.expUseFinished();
            }
        }

        /// <summary>
        /// Records addValue as the pending exp and picks the batch size from the hold time. Up to 2
        /// s the batch keeps its current value (1 after a reset), over 2 s it is 2, over 4.5 s it
        /// is 4, and over 9 s it grows by one each time the hold passes addNum. The size is then
        /// capped by bagCount: a hold of 5 s with 3 left in the bag gives min(3, 4) = 3. If the bag
        /// is empty, the batch becomes 0 and the use ends with a return of 0. Otherwise the batch
        /// size is returned.
        /// </summary>
        public int CheckUseExp(int addValue,uint bagCount)
        {
            this.totalExp = addValue;
            if (Time.time - this.StartTime > 9f)
            {
                if (this.useNumber == false)
                {
                    this.number = 1;
                }else
                {
                    if(Time.time - this.StartTime >= addNum) {
                        ++number;
                        addNum+=1.50f;
                    }
                }
                
            }else if (Time.time - this.StartTime > 4.5f){
                if (this.useNumber == false){
                    this.number = 1;
                }else
                {
                    this.number = 4;
                }
                
            }else if (Time.time - this.StartTime > 2f){
                if(this.useNumber == false)
                {
                    this.number = 1;
                }else
                {
                    this.number = 2;
                }
            }
            this.number = Mathf.Min((int)bagCount,this.number);
            if (this.number <= 0)
            {
                this.totalExp = 0;
                this.expUseFinished();
                return 0;
            }
            this.num += this.number;
            this.labNum.text = "×" + this.num;
            NGUITools.SetActive(this.labNum, true);
            // Resets the progress that UseExpItem accumulates toward totalExp.
            this.hadAdd = 0;
            if (this.UseExpItem()){
                return this.number;
            }
            return 0;
        }

        public bool UseExpItem()
        {
            // Scrolling is locked for the whole use and unlocked in expUseFinished.
            Singleton<TrumpExpView>.Instance.disableTrumpScroll(true);
            int addValue = this.totalExp * this.number ;
            this.hadAdd += addValue;
            // Re-runs itself every 0.03 s until hadAdd reaches totalExp. After that it clears the
            // pending exp and chains back to TryUseExp if the button is still held, or ends 0.1 s
            // later if not.
            if(this.hadAdd < this.totalExp)
            {
                vp_Timer.In(0.03f, () => { this.UseExpItem(); });
            }else
            {
                this.totalExp = 0;
                if(this.isPress)
                {
                    vp_Timer.In(0.03f, this.TryUseExp);
                }else
                {
                    vp_Timer.In(0.1f, () => { this.expUseFinished(); });
                }
            }
            this.ShowExpInfo();
            return true;
        }

        public void ShowLevelUpEffect()
        {
        }

        public void expUseFinished()
        {
            // The counter reset is skipped when the label is missing, but scrolling is re-enabled
            // either way.
            if (this.labNum != null)
            {
                NGUITools.SetActive(this.labNum, false);
                this.num = 0;
                this.number = 1;
                this.totalExp = 0;
            }
            Singleton<TrumpExpView>.Instance.disableTrumpScroll(false);
        }

        public void SetTrumpInfo(TrumpVo info)
        {
            this.trumpInfo = info;
            this.num = 0;
            // Fills the head slot through ItemManager using the trump Id narrowed by
            // TrumpVo.long2int.
            Singleton<ItemManager>.Instance.InitItemByUId(this.trumpObj, TrumpVo.long2int(this.trumpInfo.Id), 2);
            NGUITools.SetActive(this.labNum, false);
            for (int i = 0; i < this.starIcons.Count; i++)
            {
                NGUITools.SetActive(this.starIcons[i], i < 0);
            }
            // Fills the button's own object with the item whose id comes from the trump's SysTrump
            // entry.
            Singleton<ItemManager>.Instance.InitItemToObj(btnFabao.gameObject,info.SysTrump.id,2,null);
            this.ShowExpInfo();
            this.trumpExpGameObejct.SetActive(true);
        }

        public void ShowExpInfo()
        {
        }
    }
}
