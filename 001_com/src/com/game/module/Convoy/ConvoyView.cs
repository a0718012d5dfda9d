/*
 * Shows the convoy panel: four elf slots bound to the first four ConvoyVo rows, the remaining
 * convoy and rob counts, the double-time text and a call button. Between RegisterUpdateHandler and
 * CancelUpdateHandler it hears ConvoyMode, VIPModel and GoodsMode through DataUpdated, refreshing
 * labels from ConvoyMode's properties and closing itself when a convoy starts. The call button
 * checks the player's VIP level, then asks for confirmation with a price and elf name from config
 * before sending Convoy(0) through ConvoyControl.
 */
using UnityEngine;
using com.game.module.test;
using System.Collections.Generic;
using com.game.manager;
using com.u3d.bases.display;
using com.game.data;
using com.game.Public.Message;
using com.game.module.effect;
using com.game.cmd;
using com.game.module.SystemData;
using Proto;
using com.game.Public.Confirm;
using com.game.start;
using com.game.vo;
using com.game.Public.Rules;
using Com.Game.Module.Role;
using com.game.module.Experience;
using com.game.utils;
using Assets.Scripts.com.game.module.Convoy;
using Assets.Scripts.com.game.module.VIP;
namespace com.game.module.Convoy
{
    class ConvoyView : BaseView<ConvoyView>
    {
        /// <summary>
        /// Slot wrappers in index order 0 to 3, matching children items/0 to items/3; onItemClick
        /// relies on this to map a GameObject name to an index.
        /// </summary>
        List<ConvoyItem> list;

        private UILabel labelFreeTimes;
        private UILabel labelRobLeft;
        private UILabel labelTimesLeft;
        private UILabel labelDouble;
        private UILabel labelElfName;
        private Button btnCall;

        /// <summary>
        /// onItemClick deselects this slot before switching, so at most one slot is highlighted.
        /// </summary>
        private ConvoyItem curSelectItem;

        public override string url
        {
            get { return "UI/Convoy/ConvoyView.assetbundle"; }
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
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get { return 181; }
        }

        float labelElfNamePosX;

        protected override void Init()
        {
            base.Init();

            list = new List<ConvoyItem>();

            List<ConvoyVo> lst = BaseDataMgr.instance.GetDataListByType<ConvoyVo>();
            // Needs at least four ConvoyVo rows; row i is bound to child items/i.
            for (int i = 0; i < 4; ++i)
            {
                ConvoyItem item = new ConvoyItem(FindChild("items/" + i));
                item.SetData(lst[i]);
                list.Add(item);
            }

            // The elf name label and call button sit inside slot 3.
            labelElfName = FindInChild<UILabel>("items/3/name");
            labelElfNamePosX = labelElfName.transform.localPosition.x;
            labelRobLeft = FindInChild<UILabel>("robLeft");
            labelTimesLeft = FindInChild<UILabel>("timesLeft");
            labelDouble = FindInChild<UILabel>("timeDouble");
            labelDouble.text = ConvoyMode.DOUBLE_TIME;
            btnCall = FindInChild<Button>("items/3/btnCall");
            // The call button starts hidden; its click handler is attached here.
            btnCall.SetActive(false);
            btnCall.onClick = onBtnCall;


            FindInChild<Button>("btnClose").onClick = (o) => { this.CloseView(); };
            FindInChild<UIWidgetContainer>("rule").onClick = (o) => { RulesView.instance.ShowWindow(panelID, null);};
        }

        void onBtnCall(GameObject go)
        {
            // Players below the lowest VIP grade returned for id 32 get a message naming that
            // grade and see no confirm dialog.
            int minVipLevel = BaseDataMgr.instance.GetVIPLowestGrade(32);
            if (MeVo.instance.vip < minVipLevel)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("ConvoyView_400"), minVipLevel));
                return;
            }

            List<ConvoyVo> convoyList = BaseDataMgr.instance.GetDataListByType<ConvoyVo>();

            // 这个修改为由ConvoyVo.{xls}、SysPriceVo.{xls}提供数据
            string text = string.Format(LanguageManager.GetWord("ConvoyView_100"),
                BaseDataMgr.instance.GetDataById<SysPriceVo>(4730u).diam[0],
                convoyList[convoyList.Count - 1].name);
            ConfirmMgr.Instance.ShowOkCancelAlert(text, "OK_CANCEL",
            delegate ()
            {
                // Runs only if the player confirms.
                Singleton<ConvoyControl>.Instance.Convoy(0);
            });
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // Each += here needs its matching -= in CancelUpdateHandler; otherwise a closed view
            // keeps receiving updates, and registering again would call DataUpdated twice per
            // event.
            Singleton<ConvoyMode>.Instance.dataUpdated += DataUpdated;
            Singleton<VIPModel>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<ConvoyMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<VIPModel>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Labels are filled from ConvoyMode's current values each time the view opens.
            updateAll();
            updateBtnCall();
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);

            // Events are routed by sender identity, so the same code number means different things
            // for each model.
            if (sender == Singleton<ConvoyMode>.Instance)
            {
                switch (code)
                {
                    case ConvoyMode.UPDATE_INFO:
                        updateAll();
                        break;
                    case ConvoyMode.UPDATE_FREE_TIMES:
                        break;
                    case ConvoyMode.UPDATE_ELF:
                        break;
                    case ConvoyMode.UPDATE_CONVOY_TIMES:
                        updateConvoyTimes();
                        break;
                    case ConvoyMode.UPDATE_CONVOY_START:
                        {
                            // A started convoy closes the panel; UPDATE_CONVOY_TIMES is raised
                            // just before, so the times label is already refreshed.
                            CloseView();
                        }
                        break;
                    default: break;
                }
            }
            else if (sender == Singleton<VIPModel>.Instance)
            {
                if (code == 1)
                {
                    updateBtnCall();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                // Each goods change binds the first four ConvoyVo rows again through new
                // ConvoyItem wrappers for the same children; these wrappers are not stored in
                // list.
                for (int i = 0; i < 4; ++i)
                {
                    List<ConvoyVo> lst = BaseDataMgr.instance.GetDataListByType<ConvoyVo>();
                    ConvoyItem item = new ConvoyItem(FindChild("items/" + i));
                    item.SetData(lst[i]);
                }
            }
        }

        private void onItemClick(GameObject go)
        {
            if (curSelectItem != null)
                curSelectItem.SetSelect(false);
            // The GameObject name is parsed as the slot index, so slot objects must be named 0 to
            // 3.
            curSelectItem = list[byte.Parse(go.name)];
            curSelectItem.SetSelect(true);
        }

        private void updateAll()
        {
            updateConvoyTimes();
            updateRobTimes();
        }

        private void updateBtnCall()
        {

        }
        private void updateFreeTimes()
        {

        }
        private void updateConvoyTimes()
        {
            labelTimesLeft.text = string.Format(Singleton<ConvoyMode>.Instance.ConvoyTimesLeft.ToString());
            bool b = 0 < Singleton<ConvoyMode>.Instance.ConvoyTimesLeft;
        }
        private void updateRobTimes()
        {
            labelRobLeft.text = string.Format(Singleton<ConvoyMode>.Instance.RobTimesLeft.ToString());
        }
        private void updateElf()
        {
            // Selects the slot whose config id equals ConvoyMode.Elf, falling back to slot 0 when
            // none matches.
            bool find = false;

            foreach (var item in list)
            {
                if (item.Data.id == Singleton<ConvoyMode>.Instance.Elf)
                {
                    onItemClick(item.Go);
                    find = true;
                    break;
                }
            }

            if (!find)
            {
                onItemClick(list[0].Go);
            }
        }

        public override void Clear()
        {
            base.Clear();

            // list is released and set to null, so Init must run again before any handler that
            // reads it.
            if (list != null)
            {
                list.Clear();
                list = null;
            }

            curSelectItem = null;
        }
    }
}
