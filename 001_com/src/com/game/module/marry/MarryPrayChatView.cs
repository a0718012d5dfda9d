/*
 * Shows the wedding blessing feed and three blessing offers. Init sets up the offer panels pray0
 * to pray2, then requests data through MarryControl.GetPrayInfo. DataUpdated with code 3 draws
 * MarryMode.MarryPrayList into grid rows named by index and reuses them across updates. It then
 * enables or disables every offer button from IsPray.
 */
using com.game.manager;
using com.game.module.test;
using com.game.consts;
using com.game.data;
using com.game.utils;
using UnityEngine;
using com.game.Public.Message;
using System;
using PCustomDataType;
namespace com.game.module.marry
{
    public class MarryPrayChatView : BaseView<MarryPrayChatView>
    {
        private UIGrid grid;
        public override string url
        {
            get { return "UI/Marry/MarryPrayChat.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            grid = FindInChild<UIGrid>("chatList/grid");
            // Each grid relayout also resets the scroll view, keeping the list scrolled to its
            // start position.
            grid.onReposition = FindInChild<UIScrollView>("chatList").ResetPosition;
            ((Button)FindInChild<Button>("btn_close")).onClick = (GameObject obj) =>
            {
                CloseView();
            };
            for (byte i = 0; i < 3; i++)
            {
                initPrayItem(i);
            }
            Singleton<MarryControl>.Instance.GetPrayInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == 3)
            {
                GameObject tobj = null;
                // Loops up to the larger of the list count and the row count, so rows left from a
                // longer earlier list get hidden.
                for (int i = 0; i < Singleton<MarryMode>.Instance.MarryPrayList.Count || i < grid.transform.childCount; i++)
                {
                   // Rows are looked up by index name. tobj tracks the last existing row, and
                   // missing rows are cloned from it.
                   GameObject obj = FindChild("chatList/grid/" + i);
                   if (i < Singleton<MarryMode>.Instance.MarryPrayList.Count)
                   {
                       PCustomDataType.PMarryPray mp = Singleton<MarryMode>.Instance.MarryPrayList[i];
                       if (obj == null)
                       {
                           obj = NGUITools.AddChild(grid.gameObject, tobj);
                       }
                       else
                       {
                           tobj = obj;
                       }
                       obj.SetActive(true);
                       // Renaming keeps new clones findable by index on the next update.
                       obj.name = i.ToString();
                       obj.FindInChild<UILabel>("time").text = (ColorConst.OrangeText(TimeUtil.GetTimeHhmm(mp.time)));
                       obj.FindInChild<UILabel>("name").text = (mp.name.Color2Text());
                       // The description is a localized prefix followed by the text MarryMode
                       // gives for the blessing type.
                       obj.FindInChild<UILabel>("desc").text = (LanguageManager.GetWord("MarryPrayChatView_100").Color2Text() + Singleton<MarryMode>.Instance.GetMarryPrayString(mp.type));
                   }else{
                       obj.SetActive(false);
                   }
                    
                }
                grid.Reposition();
                SetBtnEnabled();

            }
        }

        private void SetBtnEnabled()
        {
            for (byte i = 0; i < 3; i++)
            {
                GameObject obj = FindChild("pray" + i);
                // Once IsPray is true all three offer buttons are disabled together.
                obj.FindInChild<Button>("btn_ok").isEnabled = !Singleton<MarryMode>.Instance.IsPray;
            }
        }

        private void initPrayItem(byte index)
        {
            GameObject obj = FindChild("pray"+index);
            // Blessing ids are 1-based: panel pray0 sends 1 and pray2 sends 3.
            byte prayId = (byte)(index + 1);
            obj.FindInChild<Button>("btn_ok").onClick = (GameObject o) =>
                {
                    Singleton<MarryControl>.Instance.Pray(prayId);
                };
            ItemContainer item = obj.FindChild("item").AddMissingComponent<ItemContainer>();
            item.initContainer();
            // The panel index offsets fixed base ids, so each panel reads its own goods entry and,
            // below, its own price row.
            uint goodsId = (uint) 400054 + index;
            item.setGoods(goodsId, 0, true, 0);
            item.updateGoodsSprite(true);
            UILabel name = obj.FindInChild<UILabel>("itName");
            string word = null;
            Color color;
            GoodsConst.GetNameColor(goodsId, out word, out color);
            name.text = word;
            name.color = color;
            UILabel num = obj.FindInChild<UILabel>("cost/num");
            SysPriceVo price = BaseDataMgr.instance.GetDataById<SysPriceVo>((uint)4503+index);
            uint[] buyGold = price.gold;
            // The gold price is shown when present; otherwise the first diamond price is shown.
            if (buyGold.Length > 0)
            {
                num.text = buyGold[0].ToString();

            }else{
                buyGold= price.diam;
                num.text = buyGold[0].ToString();
            }
            
        }
    }
}
