/*
 * Binds one caravan box slot in the UI to a PSilkRoadsBox record. The constructor caches the child
 * sprites and the label under the given GameObject. SetInfo fills the icon, frame, count and
 * completion state from the box, and Select switches the highlighted look. SetInfo and Select both
 * build the box sprite name from whether the box is filled (nowNum reaching num), adding a "-1"
 * suffix while selected. Select reads vo, so SetInfo must run on a slot before it is selected.
 */
using com.game.data;
using com.game.Public.UICommon;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using PCustomDataType;
using UnityEngine;
using XLua;

namespace Assets.Scripts.com.game.module.SilkRoad
{
    [Hotfix]
    [LuaCallCSharp]
    class SilkRoadItem //丝路商队物品
    {
        readonly UISprite spIcon;
        readonly UISprite spHas;
        readonly UISprite spHelp;
        readonly UISprite spBox;
        readonly UISprite spPzk;
        readonly UISprite spBg;
        readonly UISprite spBackground;
        readonly UISprite spOver;

        readonly UILabel labelNum;

        GameObject go;

        /// <summary>
        /// Remembers the selection so that SetInfo, which runs again on every data refresh, keeps
        /// the selected "-1" variant of the box sprite.
        /// </summary>
        bool isSelect;

        public SilkRoadItem(GameObject go)
        {
            this.go = go;
            spIcon = NGUITools.FindInChild<UISprite>(go, "icon");
            spHas = NGUITools.FindInChild<UISprite>(go, "has");
            spHelp = NGUITools.FindInChild<UISprite>(go, "help");
            labelNum = NGUITools.FindInChild<UILabel>(go, "num");
            spPzk = NGUITools.FindInChild<UISprite>(go, "icon/pzk");
            spBg = NGUITools.FindInChild<UISprite>(go, "icon/bg");
            spBackground = NGUITools.FindInChild<UISprite>(go, "hightlight");
            spBox = NGUITools.FindInChild<UISprite>(go, "background");
            spOver = NGUITools.FindInChild<UISprite>(go, "over");
        }

        public PSilkRoadsBox vo { get; private set; }

        public GameObject Go
        {
            get { return go; }
            set { go = value; }
        }

        internal void SetInfo(PSilkRoadsBox vo)
        {
            this.vo = vo;
            // Looks up the goods id in the item table first and falls back to the equipment table
            // when there is no item entry; either entry supplies the color for the frame and the
            // icon.
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.goodsId);

            if (itemVo != null)
            {
                spPzk.spriteName = UIUtils.getItemFrameNameByColor(itemVo.color);
                // The background uses the same color-based frame name with "1" appended.
                spBg.spriteName = UIUtils.getItemFrameNameByColor(itemVo.color) + "1";
                spIcon.SetItemIcon(itemVo.icon);
            }
            else
            {
                var equipinVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(vo.goodsId);
                spPzk.spriteName = UIUtils.getItemFrameNameByColor(equipinVo.color);
                spBg.spriteName = UIUtils.getItemFrameNameByColor(equipinVo.color) + "1";
                spIcon.SetItemIcon(equipinVo.icon);
            }
            // Renames the GameObject to the box's pos so the view's click handler can parse the
            // name back into a byte and find this slot.
            go.name = vo.pos.ToString();

            // Unfilled box: shows the help mark when isHelp is 1 and a bag-count label. For
            // example, with 3 in the bag and num 5 the label reads "3/5" and the has mark stays
            // hidden; with 5 in the bag it reads "5/5" and the mark shows.
            if (vo.nowNum < vo.num)
            {
                spBox.spriteName = "sczl_box2" + (isSelect ? "-1" : string.Empty);
                spHelp.SetActive(vo.isHelp == 1);
                var hasCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(vo.goodsId);
                spHas.SetActive(hasCount >= vo.num);
                labelNum.text = hasCount + "/" + vo.num;

                spOver.SetActive(false);
                spIcon.SetActive(true);
            }
            else
            {
                spBox.spriteName = "sczl_box1" + (isSelect ? "-1" : string.Empty);
                spHelp.SetActive(false);
                spHas.SetActive(false);
                labelNum.text = string.Empty;

                spOver.SetActive(true);
                spIcon.SetActive(false);
            }
        }

        /// <summary>
        /// Selecting moves the box sprite to (0,63) and uses diban05. Deselecting resets the root
        /// scale to one, moves the box back to (-1.4,68.5) and uses diban04. The box sprite name is
        /// then chosen by the same filled/unfilled rule as SetInfo.
        /// </summary>
        public void Select(bool value = true)
        {
            isSelect = value;
            var postfix = string.Empty;
            if (value)
            {
                postfix = "-1";
                spBox.transform.localPosition = new Vector3(0, 63, 0);
                spBackground.spriteName = "diban05";
            }
            else
            {
                go.transform.localScale = Vector3.one;
                spBox.transform.localPosition = new Vector3(-1.4f, 68.5f, 0);
                spBackground.spriteName = "diban04";
            }

            if (vo.nowNum < vo.num)
            {
                spBox.spriteName = "sczl_box2" + postfix;
            }
            else
            {
                spBox.spriteName = "sczl_box1" + postfix;
            }
        }
    }
}
