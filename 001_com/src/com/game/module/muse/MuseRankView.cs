/*
 * Shows one page of a ranking inside a scroll grid. UpdateRank takes the entries and a type; type
 * 1 selects one set of texts, the muse_rank reward column and rank request 1, and any other type
 * selects the other set, rich_rank and request 2. Rows are grid children named by a four-digit
 * index. Missing rows are cloned from the "0000" template, and rows past the list are hidden. The
 * "more" button stays visible while rankPage is below rankSumPage, and it requests the next page.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.muse
{ 
    public class MuseRankView : BaseView<MuseRankView>
    {
        private UILabel lab_title;
        private UILabel lab_describe;
        private UIGrid grid;
        private Button btn_close;
        private GameObject item;
        private List<SysMuseReward> rewardList;
        private Button more;
        private GameObject desc;

        public MuseRankView()
        {
            // Reward rows are read by ranking position, so row i uses rewardList[i].
            rewardList = BaseDataMgr.instance.GetDataListByType<SysMuseReward>();
        }

        protected override void Init()
        {
            lab_title = this.FindInChild<UILabel>("title/label");
            grid = this.FindInChild<UIGrid>("scrollView/grid");
            // Template row, cloned when the grid lacks a row for an index.
            item = FindChild("scrollView/grid/0000");
            btn_close = this.FindInChild<Button>("btn_close");

            btn_close.onClick = delegate
            {
                this.CloseView();
            };

            this.lab_describe = this.FindInChild<UILabel>("describe/num");
            // The "more" button sits inside the same grid, so childCount includes it.
            this.more = this.FindInChild<Button>("scrollView/grid/z");
            this.desc = FindChild("describe/desc");
        }

        public void UpdateRank(List<PMuseRank> list, byte type)
        {
            if (Singleton<MuseMode>.Instance.rankPage >= Singleton<MuseMode>.Instance.rankSumPage)
                more.SetActive(false);
            else
                more.SetActive(true);
            
            if (type == 1)
            {
                lab_describe.text = LanguageManager.GetWord("MuseRankView_100");
                lab_title.text = LanguageManager.GetWord("MuseRankView_200");
                more.onClick = delegate
                {
                    // Pre-increment stores the next page in rankPage before the request is sent.
                    Singleton<MuseMode>.Instance.RefreshRank(1, ++Singleton<MuseMode>.Instance.rankPage);
                };
                desc.SetActive(true);
            }
            else
            {
                lab_describe.text = LanguageManager.GetWord("MuseRankView_300");
                lab_title.text = LanguageManager.GetWord("MuseRankView_400");
                more.onClick = delegate
                {
                    Singleton<MuseMode>.Instance.RefreshRank(2, ++Singleton<MuseMode>.Instance.rankPage);
                };
                desc.SetActive(false);
            }

            // Runs to the larger of the entry count and the existing rows (childCount - 1 leaves
            // out "z"). Example: 3 entries and 8 children give i 0..6, and rows 3..6 are hidden.
            for (int i = 0; i < list.Count || i < grid.transform.childCount - 1; i++)
            {
                // "{0:d4}" pads the index, so 5 becomes "0005".
                GameObject tmp = NGUITools.FindChild(grid.gameObject, string.Format("{0:d4}", i));

                if (tmp == null)
                {
                    tmp = NGUITools.AddChild(grid.gameObject, item);
                }
                if (i >= list.Count)
                {
                    tmp.SetActive(false);
                    continue;
                }
                tmp.SetActive(true);
                // Clones get the template's name from AddChild, so the row is renamed here to be
                // found by index on the next call.
                tmp.name = string.Format("{0:d4}", i);
                NGUITools.FindInChild<UILabel>(tmp, "name").text = list[i].name;
                NGUITools.FindInChild<UILabel>(tmp, "num").text = list[i].hot.ToString();
                NGUITools.FindInChild<UILabel>(tmp, "rank").text = list[i].pos.ToString();
                NGUITools.FindInChild<UILabel>(tmp, "server").text = "S" + list[i].servId.ToString();

                // Even and odd rows alternate backgrounds.
                if (i % 2 == 0)
                {
                    NGUITools.FindInChild<UISprite>(tmp, "neikuang").spriteName = "liebiaodi1";
                }else
                {
                    NGUITools.FindInChild<UISprite>(tmp, "neikuang").spriteName = "liebiaodi2";
                }

                ItemContainer _item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(tmp, "item"));

                // Only the first ten positions show a reward; later rows hide their item slot.
                if (i >= 10)
                {
                    _item.SetActive(false);
                    continue;
                }
                _item.initContainer();

                if (type == 1)
                {
                   _item.setGoods((uint)rewardList[i].muse_rank[0], 0, true);
                   _item.setItemCount((uint)rewardList[i].muse_rank[1], true, false);
                }
                else
                {
                    _item.setGoods((uint)rewardList[i].rich_rank[0], 0, true);
                    _item.setItemCount((uint)rewardList[i].rich_rank[1], true, false);
                }
                _item.updateGoodsSprite(true);
            }

            // Repositions the grid after rows are shown or hidden.
            grid.Reposition();
        }
    }
}
