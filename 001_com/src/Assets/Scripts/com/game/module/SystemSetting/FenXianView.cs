/*
 * Shows a popup listing the map's lines and lets the player ask to move to another one. After the
 * view opens, updateFenXianView reads the line ids from SystemSettingMode.MyMap_instance. On the
 * first call only, it clones one button per id from a template row. Clicking a button compares its
 * id with SystemSettingMode.My_instance: the current line shows a notice, and any other line is
 * sent to RequestMyMap_instance. UpdateMyInstance writes the current line's number to a label.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.manager;
using com.game.Public.Message;
using Com.Game.Module.SystemSetting;

namespace Assets.Scripts.com.game.module.SystemSetting
{
    /// <summary>
    /// 分线界面
    /// </summary>
    public class FenXianView : BaseView<FenXianView>
    {

        GameObject fenXianItem;
        GameObject fenXianParent;
        UILabel lblFenXian;
        UIGrid fenxiangrid;

        /// <summary>
        /// Set once the buttons are built, so later openings of this instance only reposition the
        /// grid instead of cloning a second set.
        /// </summary>
        bool IsinitItem = false;

        public FenXianView() : base()
        {
        }

        public override string url
        {
            get
            {
                return "UI/SystemSetting/FenXianView.assetbundle";
            }
        }

        //指当前界面所在层
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }
        //指当前界面是否销毁
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            // Any click on the background mask closes the popup.
            FindInChild<UIWidgetContainer>("mask").onClick = go =>
            {
                CloseView();
            };
            
            fenXianItem = FindChild("fenxian/scrollview/grid/item");

            fenXianParent = FindChild("fenxian/scrollview/grid");

            fenxiangrid = fenXianParent.GetComponent<UIGrid>();
        }

        public override void OpenView()
        {
            // Opening while already open hides the game object and returns without running
            // base.OpenView, so a second open acts as a hide.
            if (IsOpened)
            {
                gameObject.SetActive(false);
                return;
            }
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            updateFenXianView();
        }



        void updateFenXianView()
        {
            // The list is captured by the click handlers, so they index into the list as it was
            // when the buttons were built.
            List<uint> list_instance = Singleton<SystemSettingMode>.Instance.MyMap_instance;

            if (!IsinitItem)
            {
                for (int i = 0; i < list_instance.Count; i++)
                {
                    GameObject go = NGUITools.AddChild(fenXianParent, fenXianItem);
                    // The name is zero-padded (index 5 becomes "005") so alphabetical order
                    // matches numeric order, and the click handler parses it back to the index.
                    go.name = string.Format("{0:D3}", i);
                    UILabel fenxianLabel = NGUITools.FindInChild<UILabel>(go, "label");
                    // The display number is one-based: index 0 is labelled "1" followed by the
                    // localized suffix.
                    fenxianLabel.text = (i + 1) + LanguageManager.GetWord("FenXianView_100");

                    go.GetComponent<Button>().onClick = go2 =>
                    {
                        if (list_instance[int.Parse(go.name)] == Singleton<SystemSettingMode>.Instance.My_instance)
                        {
                            MessageManager.Show(LanguageManager.GetWord("FenXianView_200"), MessageManager.ShowType.NORMAL);
                        }
                        else {
                            Singleton<SystemSettingMode>.Instance.RequestMyMap_instance(list_instance[int.Parse(go.name)]);
                        }
                    };

                }
                // The template row is hidden only after all clones exist, so it never shows as an
                // extra button.
                fenXianItem.SetActive(false);
                IsinitItem = true;
            }

            fenxiangrid.Reposition();
        }

        /// <summary>
        /// 更新我当前的分线信息
        /// </summary>
        public void UpdateMyInstance()
        {
            uint my_instance = Singleton<SystemSettingMode>.Instance.My_instance;
            // getListNum turns the line id into the number shown to the player.
            int LNum = Singleton<SystemSettingMode>.Instance.getListNum(my_instance);
            lblFenXian.text = LNum.ToString() + LanguageManager.GetWord("FenXianView_300");
        }

    }
}
