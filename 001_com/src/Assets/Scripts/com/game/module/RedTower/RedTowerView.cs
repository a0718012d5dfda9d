/*
 * Shows a timed tower event panel and lets the player enter it with a consumable item. On open it
 * asks RedTowerMode for event info and fills in the attempt count and the bag count of the entry
 * item. The mode's UPDATE_INFO event passes in a state and a seconds-left value, which
 * DataUpdatedWithParm stores. Update then calls showTime about once a second while TimeUpdate is
 * set. The join button reads RedTowerMode.TowerState and either changes scene or sends the player
 * to the mall. A monster preview model loads asynchronously and is disposed in Destroy, or in its
 * load callback if the panel has already closed.
 */
using System;
using com.game.Public.Message;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using com.game.data;
using com.game.manager;
using UnityEngine;
using com.game.utils;
using com.game.module.Mall;
using PCustomDataType;
using com.game.module.Experience;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.Public.Rules;

namespace Assets.Scripts.com.game.module.RedTower
{
    public class RedTowerView : BaseView<RedTowerView>
    {
        public override string url
        {
            get { return "UI/RedTower/RedTowerView.assetbundle"; }
        }

        public override int panelID
        {
            get { return 189; }
        }

        public override global::com.game.module.test.ViewLayer layerType
        {
            get { return global::com.game.module.test.ViewLayer.MiddleLayer; }
        }

        public override global::com.game.module.test.ViewType viewType
        {
            get { return global::com.game.module.test.ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        UILabel lbl_time;

        UILabel lbl_count;

        UILabel lbl_itemCount;

        Button btn_join;
        /// <summary>
        /// The entry item: its icon is shown, its bag count is displayed against a requirement of
        /// 1, and the mall lookup uses it.
        /// </summary>
        const uint goodsId = 100244;

        UISprite icon;
        /// <summary>
        /// Gates the per-second countdown; DataUpdatedWithParm sets it for states 0 and 2, and
        /// showTime clears it at zero or when a day or more remains.
        /// </summary>
        bool TimeUpdate = false;
        /// <summary>
        /// Seconds left, copied from the server info and decremented by showTime on each tick.
        /// </summary>
        int time_end = 0;


        /// <summary>
        /// Time.time after which the next countdown tick may run.
        /// </summary>
        float nextShowTipsTime = 0;
        string startStr = LanguageManager.GetWord("RedTowerView_700");
        string str2 = LanguageManager.GetWord("RedTowerView_800");

        /// <summary>
        /// Mirrors the server state (0, 1 or 2) and is used only to pick the countdown prefix;
        /// onJoinClick reads RedTowerMode.TowerState instead.
        /// </summary>
        byte curState = 0;

        MonsterDisplay MonModel;
        GameObject modelBg;

        protected override void Init()
        {
            FindInChild<Button>("rule").onClick = delegate(GameObject go) {
                RulesView.instance.ShowWindow(189, null);
            };
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go) {
                CloseView();
            };
            icon = FindInChild<UISprite>("item/icon");
            // The icon id string is parsed as a uint to find the atlas and reused as the sprite
            // name, so uint.Parse throws if it is not numeric.
            icon.atlas = Singleton<Com.Game.Module.Manager.ItemManager>.Instance.GetAtlasFromeIconId(uint.Parse(GoodsConst.GetIcon(goodsId)));
            icon.spriteName = GoodsConst.GetIcon(goodsId);

            lbl_time = FindInChild<UILabel>("item/time");
            lbl_count = FindInChild<UILabel>("item/count");
            lbl_itemCount = FindInChild<UILabel>("item/itemcount");

            modelBg = FindChild("juesebg");

            btn_join = FindInChild<Button>("item/btn_join");

            btn_join.onClick = onJoinClick;
            // The preview monster has a fixed type and id and starts loading during Init.
            MonsterVo mvo = new MonsterVo();
            mvo.Type = 400;
            mvo.monsterId = 980015;
            loadMonsterMode(mvo);
        }


        protected override void HandleAfterOpenView()
        {
            // The reply arrives later through DataUpdatedWithParm, and only then can the countdown
            // start.
            Singleton<RedTowerMode>.Instance.request88_1();//请求基本信息

            if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(189u))
            {
                // Shows the count for entry 189 out of 3; if ExperienceMode has no entry, the
                // label keeps its previous text.
                lbl_count.text = Singleton<ExperienceMode>.Instance.Infos[189u].count + "/" + 3;
            }
            lbl_itemCount.text = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(goodsId,-1) + "/" + 1;
        }




        public void UpdateNum()
        {
            lbl_itemCount.text = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(goodsId, -1) + "/" + 1;
        }



        public override void RegisterUpdateHandler()
        {
            // Must be balanced by CancelUpdateHandler, or a reopened panel would receive each
            // update twice.
            Singleton<RedTowerMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParm;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RedTowerMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParm;
        }

        public void DataUpdatedWithParm(object sender, int code, object param)
        {
            if (code == Singleton<RedTowerMode>.Instance.UPDATE_INFO)
            {
                // Expects [0] = state and [1] = seconds left; for example {0, 3700} gives curState
                // 0 and starts ticking.
                uint[] arr = param as uint[];
                time_end = (int)arr[1];
                if (arr[0] == 0)//未开始
                {
                    curState = 0;
                    TimeUpdate = true;
                }
                else if (arr[0] == 1)//活动中
                {
                    // State 1 leaves TimeUpdate unchanged, so the countdown keeps running only if
                    // it was already running.
                    curState = 1;
                }
                else 
                {
                    curState = 2;
                    TimeUpdate = true;
                }
            }
        }

        public override void Update()
        {
            // Runs every frame; nextShowTipsTime advances only when a tick happens, so the first
            // tick after TimeUpdate turns on is immediate.
            if (Time.time > nextShowTipsTime)
            {
                if (TimeUpdate)
                {
                    nextShowTipsTime = Time.time + 1f;
                    showTime();
                }
            }
        }





        private void showTime()
        {
            // Decrements before formatting, so 3700 from the server first shows as 3699: hour 1,
            // minute 1, second 39.
            time_end--;
            if (time_end <= 0)
            {
                TimeUpdate = false;
                lbl_time.text = "[FF0001]00:00:00[-]";
            }
            else
            {
                // Example: 90060 gives day 1, hour (90060-86400)/3600 = 1, minute (3660-3600)/60 =
                // 1, second 0.
                int day = time_end / 86400;
                int hour = (time_end - day * 86400) / 3600;
                int minute = (time_end - day * 86400 - hour * 3600) / 60;
                int second = time_end % 60;
                // With a day or more left, the label shows a fixed days-and-hours value and
                // ticking stops until new server info sets TimeUpdate again.
                if (day >= 1)
                {
                    TimeUpdate = false;
                    lbl_time.text = "[09C600]" + string.Format("{0:D2}", day) + LanguageManager.GetWord("RedTowerView_300") + string.Format("{0:D2}", hour) + LanguageManager.GetWord("RedTowerView_400");
                }
                else
                {
                    TimeUpdate = true;
                    string tt = curState == 0 ? str2 : startStr;
                    // The hour part is left out when the hour is 0, so under an hour only minutes
                    // and seconds show.
                    lbl_time.text = ColorConst.Color2Text(tt) + ColorConst.Color1Text((hour > 0 ? string.Format("{0:D2}", hour) + LanguageManager.GetWord("RedTowerView_400") : "") + string.Format("{0:D2}", minute) + LanguageManager.GetWord("RedTowerView_900") + string.Format("{0:D2}", second) + LanguageManager.GetWord("RedTowerView_1000"));
                }
            }
        }

        private void onJoinClick(GameObject go)
        {
            // State 0 allows entry, 1 means the event is running and entry is refused, and any
            // other value shows a different message.
            switch (Singleton<RedTowerMode>.Instance.TowerState)
            {
                case 0 :
                    if (Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(goodsId,-1) > 0)
                    {
                        // The scene changes only when at least one entry item is in the bag.
                        Singleton<MapMode>.Instance.changeScene(98001, true, 0, 0, 0, null);
                    }
                    else
                    {
                        //前往购买
                        gameObject.SetActive(false);
                        // The panel is hidden first; the mall calls OpenShowBuyItemView as its
                        // callback to open the buy dialog.
                        Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, 4, OpenShowBuyItemView, true);
                    }
                    break;
                case 1 ://活动中不能进入
                    MessageManager.Show(LanguageManager.GetWord("RedTowerView_500"), MessageManager.ShowType.NORMAL);
                    break;
                default :
                    MessageManager.Show(LanguageManager.GetWord("RedTowerView_1100"), MessageManager.ShowType.NORMAL);
                    break;
            }
        }
        void OpenShowBuyItemView()
        {
            PLimitGoods limitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, goodsId);
            // No buy dialog opens if the mall has no limited-goods entry for this item.
            if (limitGoods != null)
            {
                Singleton<MallView>.Instance.buyView.OpenView(limitGoods, 1);
            }

        }


        void loadMonsterMode(MonsterVo monsterVo)
        {

            // Any earlier model is disposed first, so the following null check always passes.
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }

            if (MonModel == null)
            {
                // The callback captures monsterVo so LoadMonsterCallback can read the monster id
                // for scaling.
                monsterVo.ModelLoadCallBack = delegate(global::com.u3d.bases.display.BaseDisplay dp)
                {
                    LoadMonsterCallback(dp, monsterVo);
                };
                MonModel = MonsterDisplay.CreateMonster(monsterVo);
                // The model is parented under modelBg at creation; the load callback later moves
                // it under modelContianer.
                MonModel.GoBase.transform.parent = modelBg.transform;

            }

        }

        void LoadMonsterCallback(global::com.u3d.bases.display.BaseDisplay display, MonsterVo monsterVo)
        {
            // If the panel closed before loading finished, the display is disposed instead of
            // being attached to a closed view.
            if (!this.IsOpened)
            {
                display.Dispose();
                return;
            }

            SysMonsterVo monVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterVo.monsterId);

            display.GoBase.transform.parent = FindChild("modelContianer").transform;
            NGUITools.SetLayer(display.GoBase, UnityEngine.LayerMask.NameToLayer("Viewport"));

            display.GoBase.transform.localPosition = Vector3.zero;
            // For example, model_radio 150 gives 100 * 150 * 0.01 = 150 on each axis.
            display.GoBase.transform.localScale = new Vector3(100, 100, 100) * monVo.model_radio * 0.01f;
            
            display.ChangeDire(3);

            // The AI controller is removed so the preview model is not driven by monster
            // behaviour.
            global::com.u3d.bases.controller.MonsterAiController ma = display.Controller.gameObject.GetComponent<global::com.u3d.bases.controller.MonsterAiController>();
            if (null != ma)
            {
                GameObject.Destroy(ma);
            }
        }
        public override void Destroy()
        {
            base.Destroy();
            // Disposes the preview model after the base teardown so it does not outlive the panel.
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
        }
    }
}
