/*
 * Drives the giving stage of a red packet round. It shows the round, count and ingot figures
 * passed in by the room view, and sends the give request when the button is pressed. It also
 * updates a countdown label through the base view's timer. When the room view reports an ingot
 * shortfall, it may show a one-choice alert offering to exchange diamonds for 100 ingots. The
 * alert is kept so that hiding this sub-view also closes it.
 */
using com.game.module.test;
using UnityEngine;
using System;
using com.game.Public.Confirm;
namespace com.game.module.RedPacketReplay
{
    class SubGivingView : SubRedPacketReplayBaseView<SubGivingView>
    {
        private UILabel labelRound;
        private UILabel labelNum;
        private UILabel labelIngot;
        private ConfirmView cView;

        protected override void init()
        {
            base.init();
            labelRound = NGUITools.FindInChild<UILabel>(Go, "redpacket/round");
            labelNum = NGUITools.FindInChild<UILabel>(Go, "redpacket/num");
            labelIngot = NGUITools.FindInChild<UILabel>(Go, "redpacket/ingot");

            NGUITools.FindInChild<Button>(Go, "redpacket/btnGive").onClick = delegate (GameObject o) 
            {
                Singleton<RedPacketReplayControl>.Instance.Giving();
            };

            UISprite icon = NGUITools.FindInChild<UISprite>(Go, "redpacket/icon");
            icon.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            icon.spriteName = ((uint)Spirite_CommonIcon.INGOT).ToString();
            
            // The timer callback stored in countDown forwards each tick to the base cd() routine.
            countDown = new vp_Timer.Callback(redPacketReplayGivingCountDown);
        }

        public void IngotLack()
        {
            // The alert only appears below 100 ingots; at 100 or more this call does nothing. The
            // confirm choice requests converting diamonds into 100 ingots, and the other choice
            // does nothing.
            if (Singleton<RedPacketReplayMode>.Instance.Ingot < 100)
            {
                cView = ConfirmMgr.Instance.ShowSelectOneAlert(
                    LanguageManager.GetWord("SubGivingView_700"),
                    "SELECT_ONE",
                    delegate() {
                        Singleton<RedPacketReplayControl>.Instance.Exchange(RedPacketReplayControl.ExchangeType.Diam2Ingot, 100);
                    },
                    LanguageManager.GetWord("SubGivingView_800"),
                    delegate() {
                        ;
                    },
                    LanguageManager.GetWord("SubGivingView_900"));
            }
        }

        protected override void handleBeforeHide()
        {
            base.handleBeforeHide();
            // Closing the alert here keeps it from staying on screen after the giving stage ends;
            // cView is reset to null in either case.
            if (cView != null)
            {
                cView.CloseView();
            }
            cView = null;
        }

        internal void UpdateInfo(com.game.Public.core.Tuple<ushort, byte, uint> tuple)
        {
            labelRound.text = string.Format(LanguageManager.GetWord("SubGivingView_1000"), tuple.item1);
            labelNum.text = tuple.item2.ToString();
            labelIngot.text = tuple.item3.ToString();
        }

        protected override void setCdText(bool read = false)
        {
            base.setCdText(read);
            // read true shows a fixed message; otherwise the remaining cdNum is formatted into the
            // text.
            if (read)
            {
                txtCountDown.text = LanguageManager.GetWord("SubGivingView_1100");
            }
            else
            {
                txtCountDown.text = string.Format(LanguageManager.GetWord("SubGivingView_1200"), cdNum);
            }
        }

        private void redPacketReplayGivingCountDown()
        {
            cd();
        }
    }
}
