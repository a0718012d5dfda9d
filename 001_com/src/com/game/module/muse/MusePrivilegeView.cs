/*
 * Shows the reward page for one level at a time, from SysMuse rows loaded on each open. The page
 * starts at MuseMode's hotLvl, and the previous and next buttons move currentLvl within 1..10,
 * redrawing through UpdateInfo. UpdateInfo compares the shown level with hotLvl to choose the
 * progress text and slider fill. It then fills a 6-by-4 block of reward slots from that level's
 * rewark table. After opening, when checkMuseID is 0 the bottom button is activated and wired to
 * dissolving knights (museState 3) or to removing the muse; each asks for confirmation first, then
 * closes this view and MuseView.
 */
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.module.test;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.muse
{
    public class MusePrivilegeView : BaseView<MusePrivilegeView>
    {
        private UILabel lab_describe;
        private UILabel lab_lvl;
        private UILabel lab_value;
        private UILabel lab_btn;
        private UISlider sli_zhi;
        private GameObject grid;
        private UIScrollView scrollview;
        private Button btn_dessolve;
        private Button btn_close;
        private Button btn_last;
        private Button btn_next;
        /// <summary>
        /// One-based level shown on the page; every sysList read uses currentLvl - 1, so level 3
        /// reads sysList[2].
        /// </summary>
        private int currentLvl;
        private List<SysMuse> sysList;

        public MusePrivilegeView()
        {
        }

        protected override void Init()
        {
            this.lab_describe = this.FindInChild<UILabel>("desMuse/label");
            this.lab_lvl = this.FindInChild<UILabel>("lvl");
            this.lab_value = this.FindInChild<UILabel>("zhi/value");
            this.sli_zhi = this.FindInChild<UISlider>("zhi");
            this.grid = this.FindChild("scrollView/grid");
            this.scrollview = this.FindInChild<UIScrollView>("scrollView");
            this.lab_btn = this.FindInChild<UILabel>("btn/label");
            this.btn_dessolve = this.FindInChild<Button>("btn");

            // Kept hidden until HandleAfterOpenView decides which action the button performs.
            btn_dessolve.SetActive(false);

            this.btn_close = this.FindInChild<Button>("btn_close");

            btn_close.onClick = delegate
            {
                this.CloseView();
            };

            this.btn_last = this.FindInChild<Button>("btn_last");
            this.btn_next = this.FindInChild<Button>("btn_next");

            btn_last.onClick = delegate
            {
                // Stops at level 1, the level that maps to sysList[0].
                if (this.currentLvl <= 1)
                    return;
                this.currentLvl--;
                this.UpdateInfo();
            };

            btn_next.onClick = delegate
            {
                // Stops at level 10, the level UpdateInfo treats as MAX.
                if (this.currentLvl >= 10)
                    return;
                this.currentLvl++;
                this.UpdateInfo();
            };
        }

        protected override void HandleAfterOpenView()
        {
            // Reloaded before UpdateInfo runs, because UpdateInfo indexes this list.
            sysList = BaseDataMgr.instance.GetDataListByType<SysMuse>();
            currentLvl = Singleton<MuseMode>.Instance.hotLvl;
            UpdateInfo();

            // This early return also skips the scroll reset at the end.
            if (Singleton<MuseMode>.Instance.checkMuseID != 0)
                return;

            if (Singleton<MuseMode>.Instance.museState == 3)
            {
                btn_dessolve.SetActive(true);

                lab_btn.text = LanguageManager.GetWord("MusePrivilegeView_100");

                // onClick is assigned rather than added, so each open leaves one handler on the
                // button.
                btn_dessolve.onClick = RemoveAllKnight;
            }
            else
            {
                btn_dessolve.SetActive(true);

                lab_btn.text = LanguageManager.GetWord("MusePrivilegeView_200");

                btn_dessolve.onClick = RemoveMuse;
            }

            scrollview.ResetPosition();
        }

        private void UpdateInfo()
        {
            lab_describe.text = sysList[currentLvl - 1].words;
            lab_lvl.text = currentLvl.ToString();

            // Current level: hot 40 with goods 100 gives "40/100" and a slider at 0.4; the float
            // casts keep the division from truncating to 0.
            if (currentLvl == Singleton<MuseMode>.Instance.hotLvl)
            {
                if (currentLvl != 10)
                {
                    lab_value.text = Singleton<MuseMode>.Instance.hot + "/" + sysList[currentLvl - 1].goods;
                    sli_zhi.value = (float)Singleton<MuseMode>.Instance.hot / (float)sysList[currentLvl - 1].goods;
                }
                else
                {
                    lab_value.text = "MAX";
                    sli_zhi.value = 1;
                }
            }
            else if (currentLvl < Singleton<MuseMode>.Instance.hotLvl)
            {
                lab_value.text = sysList[currentLvl - 1].goods + "/" + sysList[currentLvl - 1].goods;
                sli_zhi.value = 1;
            }
            else if (currentLvl == 10)
            {
                lab_value.text = "MAX";
                sli_zhi.value = 0;
            }
            else
            {
                lab_value.text = 0 + "/" + sysList[currentLvl - 1].goods;
                sli_zhi.value = 0;
            }

            // Expects grid children "0".."5", each holding a "grid" with children "0".."3";
            // rewark[i][j] holds [goods id, count]. AddMissingComponent reuses the container when
            // the page is redrawn.
            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    GameObject tmp = NGUITools.FindChild(grid, i.ToString());
                    ItemContainer _item;
                    _item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(NGUITools.FindChild(tmp, "grid"), j.ToString()));
                    _item.initContainer();
                    _item.setGoods(sysList[currentLvl - 1].rewark[i][j][0], 0, true);
                    _item.setItemCount(sysList[currentLvl - 1].rewark[i][j][1], true, false);
                    _item.updateGoodsSprite(true);
                }
            }
        }

        private void RemoveAllKnight(GameObject go)
        {
            // MuseMode is called only from the OK branch, and both views close after the call.
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("MusePrivilegeView_300"), string.Empty, delegate
            {
                Singleton<MuseMode>.Instance.DessolveKnight();
                CloseView();
                Singleton<MuseView>.Instance.CloseView();
            });
        }

        private void RemoveMuse(GameObject go)
        {
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("MusePrivilegeView_400"), string.Empty, delegate
            {
                Singleton<MuseMode>.Instance.RemoveMuse();
                CloseView();
                Singleton<MuseView>.Instance.CloseView();
            });
        }
    }
}
