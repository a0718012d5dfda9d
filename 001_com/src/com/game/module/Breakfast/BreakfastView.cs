/*
 * Breakfast activity panel that compares two teams, shown in the top-left and top-right groups.
 * Opening the panel requests info from BreakfastControl. The reply reaches BreakfastMode, whose
 * GET_INFO update lands in DataUpdated. DataUpdated copies the info and redraws both team blocks,
 * the bottom order and sign areas, the button states and the special reward. The order and sign
 * buttons send requests whose successful replies trigger another info fetch, so every redraw
 * follows this same path.
 */
namespace Com.Game.Module.Breakfast
{
    using Com.Game.Module.Lottery;
    using com.game.module.test;
    using com.game.vo;
    using Assets.Scripts.com.game.module.StateLevel;
    using com.game.data;
    using com.game;
    using com.game.manager;
    using com.game.Public.Message;
    using com.game.utils;
    using Proto;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class BreakfastView : BaseView<BreakfastView>
    {
        private GameObject sugarTeam;
        private GameObject saltTeam;
        private UILabel baseRewardToday;
        private UILabel daka;
        private UILabel baseRewardTomorrow;
        private UILabel yuyue;
        private UILabel btnPrice;
        private UILabel sugarNum;
        private UILabel saltNum;

        private Button btn_order;
        private Button btn_sign;
        private UISprite reward;
        private UISprite icon1;
        private UISprite icon2;
        private UISprite icon3;
        private UISprite icon4;
        private UISprite icon5;
        
        
        /// <summary>
        /// Copy of BreakfastMode's info, taken in DataUpdated; every drawing method reads it, so it
        /// must be set first.
        /// </summary>
        private CampBreakfastInfoMsg_115_31 breakfastInfo;

        public override string url
        {
            get
            {
                return "UI/Breakfast/BreakfastView.assetbundle";
            }
        }

        public override int panelID
        {
            get
            {
                return 385;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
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
        /// Caches widget references by their child paths and makes the close button close the
        /// panel.
        /// </summary>
        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick=delegate(GameObject o) 
            {
                CloseView();
            };
            sugarTeam = FindChild("body/TopLeft");
            saltTeam = FindChild("body/TopRight");
            baseRewardToday = this.FindInChild<UILabel>("body/BottomRight/base_reward_today/num");
            daka = this.FindInChild<UILabel>("body/BottomRight/daka/renshu");
            baseRewardTomorrow = this.FindInChild<UILabel>("body/BottomLeft/base_reward/num");
            yuyue = this.FindInChild<UILabel>("body/BottomLeft/yuyue/renshu");
            btnPrice = this.FindInChild<UILabel>("body/BottomLeft/btn_yuyue/price");
            sugarNum = this.FindInChild<UILabel>("body/sugar/num");
            saltNum = this.FindInChild<UILabel>("body/salt/num");
            btn_order= this.FindInChild<Button>("body/BottomLeft/btn_yuyue");
            btn_sign = this.FindInChild<Button>("body/BottomRight/btn_daka");
            reward = this.FindInChild<UISprite>("body/Center/reward");
            icon1 = this.FindInChild<UISprite>("body/TopLeft/shouhuo/icon");
            icon2 = this.FindInChild<UISprite>("body/TopRight/shouhuo/icon");
            icon3 = this.FindInChild<UISprite>("body/BottomRight/base_reward_today/icon");
            icon4 = this.FindInChild<UISprite>("body/BottomLeft/base_reward/icon");
            icon5 = this.FindInChild<UISprite>("body/BottomLeft/btn_yuyue/icon");
        }

        protected override void HandleAfterOpenView()
        {
            // The labels show nothing current until the info reply arrives and DataUpdated runs.
            Singleton<BreakfastControl>.Instance.GetBreakfastInfoMsg();
        }

        /// <summary>
        /// Fills one team block. It is called with sugarTeam or saltTeam. The sugar block reads
        /// signInfo[0] and any other block reads signInfo[1], so signInfo needs at least two
        /// entries.
        /// </summary>
        private void UpdateBreakfastInfo(GameObject go)
        {
            UILabel title = NGUITools.FindInChild<UILabel>(go,"title");
            UILabel yuyue = NGUITools.FindInChild<UILabel>(go, "yuyue/num");
            UILabel daka = NGUITools.FindInChild<UILabel>(go, "daka/num");
            UILabel shouhuo = NGUITools.FindInChild<UILabel>(go, "shouhuo/num");

            SysSideBreakfastVo signVo = BaseDataMgr.instance.GetDataById<SysSideBreakfastVo>(breakfastInfo.signId);
            // Without today's config entry, the block and its rate label keep their previous text.
            if (signVo == null)
            {
                return;
            }
        
            title.text = (go==sugarTeam)?signVo.sugar_name:signVo.salt_name;
            yuyue.text = (go==sugarTeam)?breakfastInfo.signInfo[0].orderNum.ToString():breakfastInfo.signInfo[1].orderNum.ToString();
            daka.text =  (go==sugarTeam)?breakfastInfo.signInfo[0].signNum.ToString():breakfastInfo.signInfo[1].signNum.ToString();
            shouhuo.text = (go==sugarTeam)?breakfastInfo.signInfo[0].perReward.ToString():breakfastInfo.signInfo[1].perReward.ToString();
            
            if (go==sugarTeam)
            {
                // When both counts are zero, the label shows "0.0%". Otherwise it shows the sign
                // count over the order count as a percentage with one decimal; for example, 3
                // signed of 8 ordered gives "37.5%".
                if (breakfastInfo.signInfo[0].signNum==0&&breakfastInfo.signInfo[0].orderNum==0)
                {
                    sugarNum.text = "0.0%";
                }
                else
                {
                    sugarNum.text =string.Format("{0:f1}%",(float) breakfastInfo.signInfo[0].signNum/(float)breakfastInfo.signInfo[0].orderNum*100);
                }
                          
            }
            else if (go==saltTeam)
            {
                if (breakfastInfo.signInfo[1].signNum == 0 && breakfastInfo.signInfo[1].orderNum == 0)
                {
                    saltNum.text = "0.0%";
                }
                else
                {
                    saltNum.text = string.Format("{0:f1}%", (float)breakfastInfo.signInfo[1].signNum / (float)breakfastInfo.signInfo[1].orderNum * 100);
                }
            }
            
            // Money values 11 and 1 each choose a currency sprite for the two team reward icons
            // and today's base reward icon. Any other value leaves those sprites as they were.
            if (signVo.money==11)
            {
                icon3.spriteName = icon2.spriteName = icon1.spriteName= "icon_bz_1";
            }
            else if (signVo.money==1)
            {
                icon3.spriteName = icon2.spriteName = icon1.spriteName= "icon_ls_1";
            }
            
        }

        
        /// <summary>
        /// The order of calls matters: UpdateBottomMessage wires the order button before
        /// CheckOrderState may replace its handler.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code==Singleton<BreakfastMode>.Instance.GET_INFO)
            {
                breakfastInfo = Singleton<BreakfastMode>.Instance.breakfastInfo;
                this.UpdateBreakfastInfo(sugarTeam);
                this.UpdateBreakfastInfo(saltTeam);
                this.UpdateBottomMessage();
                this.CheckOrderState();
                this.CheckSignState();
                this.SetSpecialReward();
            }
        }

        private void SetSpecialReward()
        {
            // The activity id equals this panel's panelID. Only the first special reward entry is
            // shown, with its first value as the goods id and its second as the count.
            var vo = BaseDataMgr.instance.GetDataById<SysSideActivityVo>(385);
            if (vo!=null)
            {
                // AddMissingComponent reuses the existing container on later updates instead of
                // adding another.
                var ic = reward.gameObject.AddMissingComponent<ItemContainer>().initContainer();
                ic.setGoods(vo.special_reward[0][0], 0,true);
                ic.setItemCount(vo.special_reward[0][ 1],true);
                ic.updateGoodsSprite(true);        
            }
        }

        private void CheckSignState()
        {
            UILabel title = (btn_sign).FindInChild<UILabel>("title");
            // Only state 2 enables the button and wires it to send a sign request. States 0, 1, 3
            // and 4 set their text and disable the button. Any other value leaves the title and
            // button untouched.
            switch (breakfastInfo.signState)
            {
                case 0:
                    title.text =LanguageManager.GetWord("BreakfastView_100");
                    ButtonDown();
                    break;
                case 1:
                    title.text = LanguageManager.GetWord("BreakfastView_200");
                    ButtonDown();
                    break;
                case 2:
                    title.text = LanguageManager.GetWord("BreakfastView_300");
                    btn_sign.isEnabled = true;
                    (btn_sign).onClick = delegate(GameObject o)
                    {
                        Singleton<BreakfastControl>.Instance.SignBreakfast();
                    };
                    break;
                case 3:
                    title.text = LanguageManager.GetWord("BreakfastView_400");
                    ButtonDown();
                    break;
                case 4:
                    title.text = LanguageManager.GetWord("BreakfastView_500");
                    ButtonDown();
                    break;
            }
        }

        /// <summary>
        /// Greys out and disables the sign button only; the order button is greyed out separately
        /// in CheckOrderState.
        /// </summary>
        private void ButtonDown()
        {
            btn_sign.background.spriteName = "anniu3";
            btn_sign.background.IsGray = true;
            btn_sign.isEnabled = false;
        }

        private void UpdateBottomMessage()
        {
            // Today's figures are written before the config lookup, so they still update when
            // tomorrow's entry is missing.
            baseRewardToday.text = breakfastInfo.signAmount.ToString();
            daka.text = string.Format("{0}/{1}",breakfastInfo.signNum,breakfastInfo.signMax);

            SysSideBreakfastVo tomorrowVo =
                BaseDataMgr.instance.GetDataById<SysSideBreakfastVo>(breakfastInfo.orderId);
            if (tomorrowVo == null)
            {
                return;
            }
            
            this.btnPrice.text = tomorrowVo.price.ToString();
            baseRewardTomorrow.text = breakfastInfo.orderAmount.ToString();
            yuyue.text = string.Format("{0}/{1}",breakfastInfo.orderNum,tomorrowVo.limit);
            
            (btn_order).onClick = delegate(GameObject o)
            {
                Singleton<BreakfastControl>.Instance.OrderBreakfast(tomorrowVo.money, tomorrowVo.price);
            };
           
            // Uses the same money-to-sprite choice as the team blocks, here for tomorrow's reward
            // icon and the order button icon.
            if (tomorrowVo.money==11)
            {
                icon4.spriteName=icon5.spriteName= "icon_bz_1";
                    
            } 
            else if (tomorrowVo.money==1){
                
                icon4.spriteName = icon5.spriteName= "icon_ls_1";
            }
        }

        private void CheckOrderState()
        {
            // Order state 1 turns the button into a centred label, hides the price and icon, sets
            // an empty click handler and greys out and disables the button. Any other state leaves
            // the button as UpdateBottomMessage set it.
            if (breakfastInfo.orderState==1)
            {
                UILabel title = (btn_order).FindInChild<UILabel>("title");
                title.text = LanguageManager.GetWord("BreakfastView_600");
                title.transform.localPosition = new Vector3(0, 0, 0);
                UILabel price = (btn_order).FindInChild<UILabel>("price");
                NGUITools.SetActive(price,false);
                UISprite icon = (btn_order).FindInChild<UISprite>("icon");
                NGUITools.SetActive(icon,false);

                (btn_order).onClick = delegate(GameObject o)
                {
                       
                };
                
                btn_order.background.spriteName = "anniu3";
                btn_order.background.IsGray = true;
                btn_order.isEnabled = false;
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Subscribes to the mode's updates. CancelUpdateHandler can remove this subscription
            // with a new delegate, because delegates with the same target and method compare
            // equal.
            Singleton<BreakfastMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }
        public override void CancelUpdateHandler()
        {
            Singleton<BreakfastMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }
    }
}
