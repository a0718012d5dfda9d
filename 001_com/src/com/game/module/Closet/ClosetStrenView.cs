/*
 * Drives the wardrobe strengthening panel for one piece. It shows the icon, name, enchant lines,
 * current and next base attribute, stars, experience bar, and material and gold cost, and it sends
 * strengthening requests. OnWardrobeSelect is the entry point and stores the id and flag that
 * DataUpdated reuses. Between OnRegiest and OnRemove, matching ClosetMode or GoodsMode updates
 * rebuild the panel. Each rebuild reassigns the button handlers, which capture that rebuild's cost
 * and owned count. At full level the slider and cost area are hidden and both buttons are
 * disabled.
 */
using System;
using XLua;
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.data;
using Com.Game.Utils;
using com.game.utils;
using PCustomDataType;
using com.game.module.Mall;
using com.game.module.StormDay;
using com.game.consts;
using com.game.module.fight;
using com.game.Public.Confirm;
using com.game.sound;
using com.game.Public.Message;

namespace Com.Game.Module.Closet
{
    [RetriveObj(typeof(SimpleView), "com/game/module/Closet/ClosetStrenView")]
    internal class ClosetStrenView : SimpleView
    {
        UILabel txtEquipName;
        UILabel txtAttrBase;
        UILabel txtAttrFumo;
        Button btnFumo;
        private GameObject itemGo;
        private GameObject costGo;
        private GameObject desc;
        private UILabel txtAttr1;
        private UILabel txtAttr2;
        private UILabel txtGold;
        private UILabel txtItemCount;
        private UILabel txtExp;
        private UILabel txtFull;
        private UISlider slider;
        private Button btnStren;
        private Button btnStren10;
        private UIToggle togAutoBuy;
        private UISprite iconCost;
        /// <summary>
        /// These hold the last arguments of OnWardrobeSelect, so a goods update can redraw the same
        /// piece with the same flag.
        /// </summary>
        private uint id;
        private bool openFumo;
        private UILabel lab_starTxt;

        [Hotfix]
        protected override void Init()
        {
            txtEquipName = FindInChild<UILabel>("part1/title");
            txtAttrBase = FindInChild<UILabel>("part1/attrbase");
            txtAttrFumo = FindInChild<UILabel>("part1/attrfumo");
            btnFumo = FindInChild<Button>("part1/btn_fumo");
            btnFumo.SetActive(false);

            itemGo = FindChild("part2/item");
            costGo = FindChild("part2/cost");
            desc = FindChild("desc");
            // desc stays hidden until a type 2 or 3 piece is drawn and its StormDayMode id reports
            // open.
            desc.SetActive(false);

            txtAttr1 = FindInChild<UILabel>("part2/compare/1/attr");
            txtAttr2 = FindInChild<UILabel>("part2/compare/2/attr");
            txtGold = FindInChild<UILabel>("part2/cost/gold");
            txtItemCount = FindInChild<UILabel>("part2/cost/item");
            txtExp = FindInChild<UILabel>("part2/slider/label");
            txtFull = FindInChild<UILabel>("part2/full");

            slider = FindInChild<UISlider>("part2/slider");
            btnStren = FindInChild<Button>("part2/btn_qianghua");
            btnStren10 = FindInChild<Button>("part2/btn_qianghua10");
            togAutoBuy = FindInChild<UIToggle>("part2/cost/chkAutoBuy");
            // Auto-buy starts unchecked. It decides whether a material shortage opens the auto-buy
            // view or the get-guide view.
            togAutoBuy.value = false;

            iconCost = FindInChild<UISprite>("part2/cost/item/item/icon");
            // The atlas is set here so the goods icon names assigned to spriteName later resolve
            // in CommonIcon.
            iconCost.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");

            FindInChild<Button>("btn_maxstar").onClick = (go) => { Singleton<ClosetMaxStarView>.Instance.OpenView(); };
            lab_starTxt = FindInChild<UILabel>("part2/stars/desc");
        }

        [Hotfix]
        private void SetStarTxt(PWardrobe datavo)
        {
            // Below level 7 a plain text is shown. Levels 7 to 11 and level 12 up use two
            // different format texts, both filled from the star-12 row. In that row a[1] is the
            // attribute id, and a[2] and a[3] are passed to GetAttrValue.
            string str = string.Empty;
            if (datavo.strenLvl < 7)
            {
                str = LanguageManager.GetWord("ClosetStrenView_400");
            }
            else if (datavo.strenLvl < 12)
            {
                uint[] a = GetStarAtt(datavo.id, 12);
                str = string.Format(LanguageManager.GetWord("ClosetStrenView_500"), VoUtils.GetRoleAttr((int)a[1]), VoUtils.GetAttrValue(a[1], a[2], a[3]));
            }
            else
            {
                uint[] a = GetStarAtt(datavo.id, 12);
                str = string.Format(LanguageManager.GetWord("ClosetStrenView_600"), VoUtils.GetRoleAttr((int)a[1]), VoUtils.GetAttrValue(a[1], a[2], a[3]));
            }
            lab_starTxt.text = str;
        }

        [Hotfix]
        private uint[] GetStarAtt(uint id, int star)
        {
            // Returns the first star_att row whose element 0 equals star, as the whole row.
            // Returns null when the config row is missing or no row matches.
            SysWardrobeVo v = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);
            if (v != null)
            {
                foreach (var item in v.star_att)
                {
                    if (item[0] == star)
                    {
                        return item;
                    }
                }
            }

            return null;
        }

        [Hotfix]
        protected override void OnRegiest()
        {
            // The same handler listens to both modes. OnRemove detaches both, so the singletons
            // stop calling into a closed view.
            Singleton<ClosetMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        [Hotfix]
        protected override void OnRemove()
        {
            Singleton<ClosetMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        [Hotfix]
        private void DataUpdated(object sender, int code)
        {
            // ClosetMode codes UPDATE_1 and UPDATE_6 redraw the piece selected in ClosetView, with
            // openFumo reset to false.
            if (sender == Singleton<ClosetMode>.Instance)
            {
                if (code == Singleton<ClosetMode>.Instance.UPDATE_1 ||
                    code == Singleton<ClosetMode>.Instance.UPDATE_6)
                {
                    OnWardrobeSelect(Singleton<ClosetView>.Instance.curSelectId, false);
                }
            }

            // This code is tested without checking the sender. It redraws the stored id with the
            // stored flag, so owned counts and their colors refresh.
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                OnWardrobeSelect(id, openFumo);
            }
        }

        [Hotfix]
        public void OnWardrobeSelect(uint id, bool openFumo)
        {
            this.id = id;
            this.openFumo = openFumo;

            // v is the player's own record and may be null, while sysVo is config. Missing config
            // blanks the panel. A null v clears only the enchant text and leaves everything else
            // as drawn before.
            PWardrobe v = Singleton<ClosetMode>.Instance.getMyWardrobe(id);
            SysWardrobeVo sysVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);

            if (sysVo == null)
            {
                showEmpty();
                return;
            }

            txtAttrFumo.text = string.Empty;
            if (v != null)
            {
                //附魔属性
                foreach (PWardrobeEnchant a in v.enchantAttr)
                {
                    // Each enchant entry adds one line, so the label ends with a trailing newline.
                    txtAttrFumo.text += Singleton<ClosetMode>.Instance.GetFumoAttrDesc(a) + "\n";
                }

            //状态栏
            //- - 图标--
            Singleton<ItemManager>.Instance.InitItemToObj(itemGo, id, (int)ContainerType.FORGE_CONTAINER);
            //- - 属性 --
            //基础属性
            int baseAttr = (int)sysVo.att[0];
            // The displayed base value comes from ClosetMode rather than sysVo.att, which only
            // supplies the attribute id.
            uint baseAttrValue = Singleton<ClosetMode>.Instance.GetClosetBaseAttr(id); //基础属性值
            //名称颜色
            txtEquipName.text = sysVo.name;
            // sysVo.color is 1-based, so color 1 maps to colors[0].
            txtEquipName.color = ColorUtils.colors[sysVo.color - 1];
            // The same text fills the base label and the left side of the compare pair.
            txtAttrBase.text = txtAttr1.text = VoUtils.GetRoleAttr((int)sysVo.att[0]) + "：" + baseAttrValue;
            //下一级属性
            bool isByLevel7 = v.strenLvl >= sysVo.str.Length;
            // The piece is at full level once strenLvl reaches the length of the per-level
            // increment table str. With 7 entries, levels 0-6 can still rise and level 7 is full.
            if (isByLevel7)
            {
                txtAttr2.text = LanguageManager.GetWord("ClosetStrenView_100");
            }
            else
            {
                // The next value adds the increment for the current level. For example, base 100
                // at level 2 with str[2] = 15 shows 115.
                txtAttr2.text = VoUtils.GetRoleAttr(baseAttr) + "：" + (baseAttrValue + sysVo.str[v.strenLvl]);
            }
            Singleton<ClosetView>.Instance.SetStar(FindChild("part2/stars"), v.strenLvl);
            SetStarTxt(v);
            // The full-level label is shown exactly when the cost area and slider are hidden.
            NGUITools.SetActive(txtFull, isByLevel7);

            //满级隐藏
            slider.SetActive(!isByLevel7);
            costGo.SetActive(!isByLevel7);
            btnStren.isEnabled = !isByLevel7;
            btnStren10.isEnabled = !isByLevel7;

            //升级花费
            if (!isByLevel7)
            {
                // The strengthening row is looked up by the current level and gives the exp
                // needed, the gold, and three material lists.
                SysWardrobeStr sysClosetStren = BaseDataMgr.instance.GetDataById<SysWardrobeStr>((uint)v.strenLvl);
                //强化经验条
                slider.value = ((float)v.strenExp) / (sysClosetStren.exp * 1f);
                txtExp.text = string.Format("{0}/{1}", v.strenExp, sysClosetStren.exp);
                //消耗材料
                uint[] cost = v.type == 1 ? sysClosetStren.goods_re1 : (v.type == 2)
                    ? sysClosetStren.goods_re2
                    : sysClosetStren.goods_re3;
                // cost[0] is the goods id and cost[1] the amount per attempt. Type 1 uses
                // goods_re1, type 2 uses goods_re2, and any other type uses goods_re3.
                iconCost.spriteName = BaseDataMgr.instance.getGoodsVo(cost[0]).icon.ToString();
                // This snapshot is what the click handler checks. It changes only when a goods
                // update triggers a rebuild.
                uint ownCount = (uint) Singleton<GoodsMode>.Instance.getGoodsCountInBag(cost[0]);
                // NGUI color tags show the count in red when the bag holds fewer than needed and
                // in white otherwise. Gold below follows the same rule.
                txtItemCount.text = string.Format(ownCount < cost[1] ? "[FF0001]{0}[-]" : "[FFFFFF]{0}[-]", string.Format("{0}/{1}", ownCount, cost[1]));
                txtGold.text = string.Format(MeVo.instance.gold < sysClosetStren.gold_re ? "[FF0001]{0}[-]" : "[FFFFFF]{0}[-]", sysClosetStren.gold_re);
                // Type 1 leaves desc at whatever visibility it had before.
                if (v.type == 2)
                {
                    desc.SetActive(Singleton<StormDayMode>.Instance.IsOpenById(10007));
                }
                else if (v.type == 3)
                {
                    desc.SetActive(Singleton<StormDayMode>.Instance.IsOpenById(10008));
                }
                //任务材料点击事件和升级事件
                Action<byte> onStrenClick = (times) =>
                {
                    // Checks run in order: selection, then gold, then material. The first failure
                    // stops the attempt.
                    if (Singleton<ClosetView>.Instance.curSelectId == 0)
                    {
                        //选择衣橱
                        MessageManager.Show(LanguageManager.GetWord("ClosetStrenView_200"));
                        return;
                    }
                        //检查金币
                        if (!GoodsConst.isGoldEnough(sysClosetStren.gold_re))
                    {
                        return;
                    }
                    //检查材料数量,未达到时显示引导
                    if (ownCount == 0 && !togAutoBuy.value)
                    {
                        // With no material owned and auto-buy off, the material's get-guide view
                        // opens instead of a request.
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(cost[0]);
                        return;
                    }
                    else if (ownCount < cost[1] * times)
                    {
                        // Short of cost[1] * times with auto-buy on, the auto-buy view opens. Its
                        // callback sends the request with the originally chosen times.
                        if (togAutoBuy.value)
                        {
                            Singleton<MallMode>.Instance.ShowAutoBuyView(cost[0], "ClosetStrenBuy", false
                                ,(ClickCallback)delegate ()
                                {
                                    Singleton<ClosetControl>.Instance.request5(Singleton<ClosetView>.Instance.curSelectId, times, togAutoBuy.value);
                                });
                        }
                        else if (times == 10)
                        {
                            // For ten attempts, the request is capped at what the owned material
                            // covers. With cost 3 and 20 owned, 20 / 3 gives 6.
                            uint buyCount = 10;
                            if (ownCount / cost[1] < buyCount)
                            {
                                buyCount = ownCount / cost[1];
                            }

                            Singleton<ClosetControl>.Instance.request5(Singleton<ClosetView>.Instance.curSelectId, (byte) buyCount, togAutoBuy.value);
                        }
                        else
                        {
                            // A single attempt with some but too little material still sends the
                            // request, with auto-buy off.
                            Singleton<ClosetControl>.Instance.request5(Singleton<ClosetView>.Instance.curSelectId, times, togAutoBuy.value);
                            return;
                        }
                    }

                    else
                    {
                        // Enough material for all attempts sends them directly, along with the
                        // current auto-buy state.
                        Singleton<ClosetControl>.Instance.request5(Singleton<ClosetView>.Instance.curSelectId, times, togAutoBuy.value);
                    }
                };

                // Handlers are replaced on every rebuild, so a click always uses the latest
                // captured cost and count.
                btnStren.onClick = (GameObject go) => { onStrenClick(1); };
                btnStren10.onClick = (GameObject go) => { onStrenClick(10); };
            }
            }
            
        }

        [Hotfix]
        void showEmpty()
        {
            // Resets icon, stars, texts, slider and cost icon to blank. The buttons, cost area and
            // desc keep their previous visibility.
            Singleton<ItemManager>.Instance.InitItemToObj(itemGo, Singleton<ItemManager>.Instance.EMPTY_ICON, (int)ContainerType.FORGE_CONTAINER);    //图标
            Singleton<ClosetView>.Instance.SetStar(FindChild("part2/stars"), 0);   //星星
            txtEquipName.text = txtAttr1.text = txtAttr2.text = txtAttrBase.text = txtAttrFumo.text = txtGold.text = txtItemCount.text = txtExp.text = string.Empty;  //文本
            slider.value = 0;   //经验条
            iconCost.spriteName = string.Empty; //材料价格图标
            NGUITools.SetActive(txtFull, false);    //"已满级"字样
        }

        [Hotfix]
        void onFumoClick(GameObject go)
        {
            // With no piece selected, a prompt shows and the method stops before the enchant
            // open-state check.
            if (Singleton<ClosetView>.Instance.curSelectId == 0)
            {
                //选择衣橱
                MessageManager.Show(LanguageManager.GetWord("ClosetStrenView_300"));
                return;
            }

            if (OpenLevelLimitManager.CheckOpenState((int)Enablers.InitFuMo, true))
            {
            }
        }
    }
}
