/*
 * Fills one row of the luandou rank list from a rank record. Each text is coloured by the row's
 * position through ColorUtils, and the row background alternates by position.
 */
using UnityEngine;
using com.game.module.test;
using com.game.utils;

namespace com.game.module.PVPLd
{
    public class PVPLuanDouRankItem: MonoBehaviour
    {
        private UILabel lab_rank;
        private UILabel lab_name;
        private UILabel lab_count;
        private UILabel lab_kill;
        private UISprite bg;
        /// <summary>
        /// Guards the child lookups so they run once, whichever of Awake or SetInfo comes first.
        /// </summary>
        private bool isInit = false;

        private void Awake()
        {
            init();
        }

        void init()
        {
            if (isInit)
            {
                return;
            }
            isInit = true;
            lab_rank = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_rank");
            lab_name = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_name");
            lab_count = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_count");
            lab_kill = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_kill");
            bg = NGUITools.FindInChild<UISprite>(this.gameObject, "bg");
        }

        //设置显示信息
        public void SetInfo(PCustomDataType.PPvpLdRank rankVO)
        {
            // Lets SetInfo work even when it is called before Awake has run.
            init();
            // Position 0 shows a localized word instead of the number; every column uses the same
            // position-based colour.
            lab_rank.text = ColorUtils.BuildRankColorContent(rankVO.pos==0? LanguageManager.GetWord("PVPLuanDouRankItem_100"):rankVO.pos.ToString(), rankVO.pos);
            lab_name.text = ColorUtils.BuildRankColorContent(rankVO.name, rankVO.pos);
            lab_count.text = ColorUtils.BuildRankColorContent(rankVO.score.ToString(), rankVO.pos);
            lab_kill.text = ColorUtils.BuildRankColorContent(rankVO.kill.ToString(), rankVO.pos);

            if (bg != null)
            {
                // Alternates the background by parity: positions 1 and 3 use liebiaodi2, positions
                // 2 and 4 use liebiaodi1. Rows without a bg child are left as they are.
                bg.spriteName = rankVO.pos % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
            }
        }
    }
}
