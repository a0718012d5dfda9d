/*
 * Runs the grab phase of a round: it shows the giver's head and name, a grab button, and a
 * countdown. The countdown callback is always set, so the base class starts the timer on every
 * show. UpdateInfo re-arms the button for a new packet. RobSuccess disables it and stops the
 * timer.
 */
using UnityEngine;
using com.game.Public.core;
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;

namespace com.game.module.RedPacketReplay
{
    class SubRobbingView : SubRedPacketReplayBaseView<SubRobbingView>
    {
        private UILabel labelName;
        private UILabel labelCd;
        private UISprite spHead;
        private Button btnRob;

        protected override void init()
        {
            base.init();
            labelName = NGUITools.FindInChild<UILabel>(Go, "redpacket/name");
            spHead = NGUITools.FindInChild<UISprite>(Go, "redpacket/head");
            spHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            btnRob = NGUITools.FindInChild<Button>(Go, "redpacket/btnGive");
            btnRob.onClick = (o) =>
            {
                Singleton<RedPacketReplayControl>.Instance.Robbing();
            };
            // This is the same countDown node that the base class keeps as txtCountDown, so both
            // refer to one label.
            labelCd = NGUITools.FindInChild<UILabel>(Go, "countDown");
            countDown = redPacketReplayRobbingCountDown;
        }

        protected override void setCdText(bool read = false)
        {
            base.setCdText(read);
            if (read)
            {
                labelCd.text = LanguageManager.GetWord("SubRobbingView_100");
            }
            else
            {
                // Shows the seconds left as counted down by cd, starting from 10 on each show.
                labelCd.text = string.Format(LanguageManager.GetWord("SubRobbingView_200"), cdNum);
            }
        }

        private void redPacketReplayRobbingCountDown()
        {
            this.cd();
        }

        internal void UpdateInfo(Tuple<ulong, string, byte, string> tuple)
        {
            // item3 selects the head sprite and item2 the name, with a fallback word when the name
            // is empty.
            spHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(tuple.item3);
            labelName.text = string.IsNullOrEmpty(tuple.item2) ? LanguageManager.GetWord("SubRobbingView_300") : tuple.item2;
            btnRob.isEnabled = true;
            btnRob.label.text = LanguageManager.GetWord("SubRobbingView_400");
        }

        public void RobSuccess()
        {
            // Disabling the button blocks a second grab until UpdateInfo enables it again.
            btnRob.isEnabled = false;
            btnRob.label.text = LanguageManager.GetWord("SubRobbingView_500");
            this.oprSuccess();
        }

    }
}
