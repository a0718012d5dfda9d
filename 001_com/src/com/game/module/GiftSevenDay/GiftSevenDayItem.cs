/*
 * Renders one seven-day task row. SetData fills the description, two reward items, a progress
 * label and a button that either claims the reward through GiftSevenDayControl or closes
 * GiftSevenDayView and opens a guide. The constructor caches child widgets by path under the row
 * object, and Clone copies that object under a new parent and wraps the copy. Claim state comes
 * from the achieve lists: ids in doneList count as claimed and ids in doList as claimable.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using UnityEngine;
using Assets.Scripts.com.game.consts;

namespace  com.game.module.GiftSevenDay
{
    class GiftSevenDayItem
    {
        UILabel labName;
        UILabel labProgress;
        UISprite item1;
        UISprite item2;
        UILabel item1Name;
        UILabel item2Name;
        Button btn_get;
        UISprite btn_get_bg;
        UISprite btn_get_hight;
        GameObject isGet;
        /// <summary>
        /// Kept so SetActive and Clone act on the whole row object.
        /// </summary>
        GameObject gameObj;
        public GiftSevenDayItem(GameObject obj)
        {
            gameObj = obj;
            labName = NGUITools.FindInChild<UILabel>(obj, "name");
            labProgress = NGUITools.FindInChild<UILabel>(obj, "progress");
            item1 = NGUITools.FindInChild<UISprite>(obj, "item1");
            item2 = NGUITools.FindInChild<UISprite>(obj, "item2");
            item1Name = NGUITools.FindInChild<UILabel>(obj, "item1/name");
            item2Name = NGUITools.FindInChild<UILabel>(obj, "item2/name");
            btn_get = NGUITools.FindInChild<Button>(obj, "btn_get");
            isGet = NGUITools.FindChild(obj, "isget");
            btn_get_bg = NGUITools.FindInChild<UISprite>(obj, "btn_get/background");
            btn_get_hight = NGUITools.FindInChild<UISprite>(obj, "btn_get/hightlight");
        }

        public void SetActive(bool isActive)
        {
            gameObj.SetActive(isActive);
        }

        public void SetData(SysSevenDayVo data, PAchieve achieve, bool isShow = false)
        {
            labName.text = data.dec;
            // data.reward is read as id/count pairs, and only the first two pairs are shown, one
            // per item slot.
            SysItemVo itemData = BaseDataMgr.instance.GetDataById<SysItemVo>(data.reward[0][0]);

            // AddMissingComponent reuses an existing container, so calling SetData again on the
            // same row does not add a second one.
            ItemContainer itemContainer1 = item1.gameObject.AddMissingComponent<ItemContainer>().initContainer();
            itemContainer1.setGoods(data.reward[0][0]);
            itemContainer1.setItemCount(data.reward[0][1]);
            itemContainer1.updateGoodsSprite();
            item1Name.text = ColorUtils.GetEquipColor(itemData.color, itemData.name);

            // itemData is reused for the second reward, so item2Name takes that item's color and
            // name.
            itemData = BaseDataMgr.instance.GetDataById<SysItemVo>(data.reward[1][0]);
            ItemContainer itemContainer2 = item2.gameObject.AddMissingComponent<ItemContainer>().initContainer();
            itemContainer2.setGoods(data.reward[1][0]);
            itemContainer2.setItemCount(data.reward[1][1]);
            itemContainer2.updateGoodsSprite();
            item2Name.text = ColorUtils.GetEquipColor(itemData.color, itemData.name);

            bool A = achieve.doneList.Contains(data.id);
            bool B = achieve.doList.Contains(data.id);

            // Claimed rows hide the button and show the isget marker instead.
            btn_get.SetActive(!A);

            // Only claimable rows with isShow false get the claim button; every other row,
            // including claimable rows with isShow true, gets the go-to button.
            if (B && !isShow)
            {
                btn_get.label.text = LanguageManager.GetWord("GiftSevenDayView_200");
                btn_get.label.effectColor = ColorConst.YellowOutline;
                btn_get_bg.spriteName = "anniu1";
                btn_get_hight.spriteName = "anniu2";
                // Each SetData assigns onClick anew, so the handler always uses the data from the
                // latest call.
                btn_get.onClick = o =>
                {
                    // The id is cast to ushort, keeping only its low 16 bits.
                    Singleton<GiftSevenDayControl>.Instance.GetReward((ushort)data.id);
                };
            }
            else
            {
                btn_get.label.text = LanguageManager.GetWord("GiftSevenDayView_300");
                btn_get.label.effectColor = ColorConst.GreenOutline;
                btn_get_bg.spriteName = "anniu4";
                btn_get_hight.spriteName = "anniu5";
                btn_get.onClick = o =>
                {
                    // The view closes before the guide with id data.tran opens.
                    Singleton<GiftSevenDayView>.Instance.CloseView();
                    UIGuideConst.openByUIGuideID((int)data.tran);
                };
            }

            isGet.SetActive(A);
            // For subtype 2 of types 1 to 7, each tied to a system check (an advance list being
            // non-empty, an advance level above 0, the elf list being non-empty, or player level
            // at least 8), progress is shown with a floor of 1.
            if (data.type == 1 && data.subtype == 2 && Singleton<MountAdvanceMode>.Instance.WingAdvancedIdList.Count > 0 || (data.type == 2 && data.subtype == 2 && Singleton<Com.Game.Module.Dancer.DancerMode>.Instance.m_CurDancerAdvanceInfo != null && Singleton<Com.Game.Module.Dancer.DancerMode>.Instance.m_CurDancerAdvanceInfo.lvl > 0 || (data.type == 3 && data.subtype == 2 && Singleton<com.game.module.ShenBing.ShenBingMode>.Instance.ShenBinginfo != null && Singleton<com.game.module.ShenBing.ShenBingMode>.Instance.ShenBinginfo.lvl > 0 || (data.type == 4 && data.subtype == 2 && Singleton<Assets.Scripts.com.game.module.Alchemy.Wing.WingNewMode>.Instance.WingAdvancedIdList.Count > 0 || (data.type == 5 && data.subtype == 2 && Singleton<Com.Game.Module.Elf.ElfMode>.Instance.GetElfStroeList().Count > 0 || (data.type == 6 && data.subtype == 2 && Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.m_CurTrumpAdvanceInfo != null && Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.m_CurTrumpAdvanceInfo.lvl > 0 || (data.type == 7 && data.subtype == 2 && vo.MeVo.instance.Level >= 8)))))))
            {
                if (achieve.n < data.condition)
                {
                    // Example: n 0 with condition 3 shows 1/3 in red, while n 2 shows 2/3.
                    labProgress.text = string.Format("{0}/{1}", achieve.n == 0 ? 1 : achieve.n, data.condition);
                    labProgress.color = ColorConst.RED_COLOR;
                }
                else
                {
                    // Once n reaches condition the label is clamped, so n 5 with condition 3 reads
                    // 3/3 in green.
                    labProgress.text = string.Format("{0}/{1}", data.condition, data.condition);
                    labProgress.color = ColorConst.GREEN_COLOR;
                }
            }
            else
            {
                if (achieve.n < data.condition)
                {
                    labProgress.text = string.Format("{0}/{1}", achieve.n, data.condition);
                    labProgress.color = ColorConst.RED_COLOR;
                }
                else
                {
                    labProgress.text = string.Format("{0}/{1}", data.condition, data.condition);
                    labProgress.color = ColorConst.GREEN_COLOR;
                }
            }
        }
        
        /// <summary>
        /// The copy is a new instance of the row object under parent, wrapped so that its widgets
        /// are looked up again.
        /// </summary>
        public GiftSevenDayItem Clone(GameObject parent)
        {
            return new GiftSevenDayItem(NGUITools.AddChild(parent, gameObj));
        }
    }
}
