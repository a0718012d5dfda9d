/*
 * Lists wardrobe suits in a scrolling grid. Active suits come first, tagged active with their
 * effect highlighted. Every other suit config for the player's job follows, with unowned pieces
 * grayed. ShowGrid hides every existing row and refills them in order through setGridItem.
 * setGridItem reuses rows by index and clones the template when it runs out, and the grid is then
 * repositioned.
 */
using System.Collections.Generic;
using XLua;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Closet
{
    internal class ClosetSuitView : BaseView<ClosetSuitView>
    {
        private GameObject gridItemTemplate;
        private UIScrollView scrollView;
        private UIGrid grid;
        public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }
        public override ViewType viewType { get { return ViewType.CityView; } }

        public override bool isDestroy
        {
            get { return false; }
        }
        [Hotfix]
        public ClosetSuitView()
        {
        }
        [Hotfix]
        protected override void Init()
        {
            FindInChild<Button>("window/btn_close").onClick = (go) =>
            {
                CloseView();
            };
            scrollView = FindInChild<UIScrollView>("window/ScrollView");
            grid = FindInChild<UIGrid>("window/ScrollView/Grid");
            // The template is the grid's existing child named 1. It also serves as the first row,
            // because setGridItem reuses children by index.
            gridItemTemplate = grid.transform.Find("1").gameObject;
        }
        [Hotfix]
        protected override void HandleAfterOpenView()
        {
            ShowGrid();
        }
        [Hotfix]
        private void ShowGrid(bool resetScrollView = true)
        {
            List<SysWardrobeSuit> activeSuit = Singleton<ClosetMode>.Instance.GetActiveSuit();

            // Inactive suits start right after the active ones. With 3 active suits, the first
            // inactive one goes to row index 3.
            int index = activeSuit.Count;

            // Hiding every row first keeps rows left over from a longer earlier list out of view.
            // setGridItem shows only the rows it fills.
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }

            for (int i = 0; i < activeSuit.Count; i++)
            {
                setGridItem(i, activeSuit[i], true);
            }

            foreach (object item in BaseDataMgr.instance.GetDicByType<SysWardrobeSuit>().Values)
            {
                SysWardrobeSuit sysSuit = (SysWardrobeSuit)item;
                // Suits for other jobs, and suits already drawn as active, are skipped so no suit
                // appears twice.
                if (sysSuit.job != MeVo.instance.job) continue;
                if (activeSuit.Find(y => y.id == sysSuit.id) != null) continue;

                setGridItem(index++, sysSuit);
            }
            grid.Reposition();
            // Callers can pass false to keep the current scroll position while refreshing.
            if (resetScrollView) scrollView.ResetPosition();
        }
        [Hotfix]
        private void setGridItem(int index, SysWardrobeSuit sysSuit, bool active = false)
        {

            GameObject go;
            // Existing children are reused by position. Only indexes past the current child count
            // create a new row from the template.
            if (index < grid.transform.childCount)
            {
                go = grid.transform.GetChild(index).gameObject;
            }
            else
            {
                go = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
            }
            go.SetActive(true);

            // Row names follow suit ids, so after refilling they no longer match the template's
            // name 1.
            go.name = sysSuit.id.ToString();
            UILabel name = NGUITools.FindInChild<UILabel>(go, "name");
            // The suit name gets a green active tag or a gray inactive tag. The effect text below
            // is orange when active and gray otherwise.
            name.text = Singleton<ClosetMode>.Instance.GetClosetName(sysSuit.name)
                + (active ? string.Format("[09C600]{0}[-]", LanguageManager.GetWord("ClosetSuitView_100")) : string.Format("[7c7c7c]{0}[-]", LanguageManager.GetWord("ClosetSuitView_200")));
            UILabel effect = NGUITools.FindInChild<UILabel>(go, "effect");
            effect.text = string.Format(active ? "[FF6600]{0}[-]" : "[7c7c7c]{0}[-]", Singleton<ClosetMode>.Instance.GetSuitEffectDesc(sysSuit));
            UnityEngine.GameObject goItems;
            for (int i = 0; i < sysSuit.form.Length; i++)
            {
                goItems = NGUITools.FindChild(go, "items/" + (i + 1));
                Singleton<Com.Game.Module.Manager.ItemManager>.Instance.InitItemToObj(goItems, sysSuit.form[i], (int)ContainerType.FORGE_CONTAINER);
                // Grayed icons are reset here, so a reused row does not keep gray from an earlier
                // suit.
                NGUITools.FindInChild<UISprite>(goItems, "icon").IsGray = false;
                // Active suits keep every piece icon in color. For inactive ones, only pieces the
                // player does not own are grayed.
                if (!active)
                {
                    //没有激活时，灰掉未激活的装备
                    if (Singleton<ClosetMode>.Instance.getMyWardrobe(sysSuit.form[i]) == null)
                    {
                        UISprite icon = NGUITools.FindInChild<UISprite>(goItems, "icon");
                        icon.IsGray = true;
                    }
                }
            }
            // bg2 marks active rows and is switched off on rows reused for inactive suits.
            NGUITools.FindChild(go, "bg2").SetActive(active);
        }
    }
}
