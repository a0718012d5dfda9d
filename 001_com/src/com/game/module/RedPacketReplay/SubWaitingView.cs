/*
 * Shows the waiting screen between rounds with the round number and who gives the next packet and
 * how much. It derives from BaseSubView directly, so it has no countdown.
 */
using UnityEngine;
using com.game.Public.core;
using com.game.module.test;
using com.game.utils;

namespace com.game.module.RedPacketReplay
{
    class SubWaitingView : BaseSubView<SubWaitingView>
    {
        private UILabel labelRound;
        private UILabel labelGive;

        protected override void init()
        {
            base.init();
            labelRound = NGUITools.FindInChild<UILabel>(Go, "round");
            labelGive = NGUITools.FindInChild<UILabel>(Go, "give");
        }

        internal void UpdateInfo(Tuple<ushort, ulong, string, uint> tuple)
        {
            labelRound.text = string.Format(LanguageManager.GetWord("SubWaitingView_100"), tuple.item1);
            // The colored template is formatted with the colored giver name (or a fallback word
            // when it is empty) and then the item4 amount.
            labelGive.text = string.Format(ColorUtils.GetColorText("[5b3818]", LanguageManager.GetWord("SubWaitingView_200")), 
                ColorUtils.GetColorText("[009CED]", string.IsNullOrEmpty(tuple.item3) ? LanguageManager.GetWord("SubWaitingView_300") : tuple.item3), 
                tuple.item4);
        }
    }
}
