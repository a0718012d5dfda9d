/*
 * Runs the room's ready screen: it fills five player slots, drives the ready or start button, and
 * shows the ready countdown. Each show resets the countdown and rebuilds the slots from the room's
 * player list. Later changes arrive through UpdatePlayers or UpdatePlayerState, and these keep
 * rType matching the local player's state on the server. Only a non-leader viewer gets a countdown
 * callback, which the base class schedules on show and cancels on hide or once the player is
 * ready. The leader sees a start button and can kick other players.
 */
using PCustomDataType;
using UnityEngine;
using System.Collections.Generic;
using com.game.Public.core;
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.vo;
using int32 = System.Int32;
using uint32 = System.UInt32;
using com.game.Public.Message;
using com.u3d.bases.display.character;

namespace com.game.module.RedPacketReplay
{
    class SubReadyView : SubRedPacketReplayBaseView<SubReadyView>
    {
        private GameObject playerTemplate;
        private UIGrid grids;
        /// <summary>
        /// Fixed slot count; UpdatePlayers clones the template until the grid has this many
        /// children and reports it as the room capacity.
        /// </summary>
        private const byte PLAYERS_MAX = 5;

        private Button btnReady;
        private UILabel labelNum;

        public enum ReadyType
        {
            NotReady = 0,
            Ready = 1
        }

        /// <summary>
        /// The local player's last known state, read from the player list or from a state update;
        /// onBtnReady sends the opposite of it.
        /// </summary>
        private ReadyType rType;

        protected override void init()
        {
            base.init();
            playerTemplate = NGUITools.FindChild(this.Go, "players/items/0");
            grids = NGUITools.FindInChild<UIGrid>(Go, "players/items");
            btnReady = NGUITools.FindInChild<Button>(Go, "btnReady");
            btnReady.onClick = onBtnReady;
            labelNum = NGUITools.FindInChild<UILabel>(Go, "num");
            labelNum.text = string.Empty;

            //If I am Leader Do Not need Timer.
            if (!Singleton<RedPacketReplayMode>.Instance.IsRoomLeader())
                countDown = redPacketReplayReadyCountDown;
        }

        private void onBtnReady(GameObject go)
        {
            // The leader's button starts the game, while anyone else's button toggles: if rType is
            // Ready it sends NotReady, otherwise Ready.
            if (Singleton<RedPacketReplayMode>.Instance.IsRoomLeader())
                Singleton<RedPacketReplayControl>.Instance.Begin();
            else
                Singleton<RedPacketReplayControl>.Instance.Ready(rType == ReadyType.Ready
                    ? RedPacketReplayControl.OprReady.NotReady
                    : RedPacketReplayControl.OprReady.Ready);
        }

        protected override void handleAfterShow()
        {
            base.handleAfterShow();
            Singleton<SubReadyView>.Instance.UpdatePlayers(Singleton<RedPacketReplayMode>.Instance.ListRoomPlayer);
        }



        protected override void setCdText(bool read = false)
        {
            // The leader has no countdown, so the countdown text is cleared and the button keeps
            // the leader's label whatever read is.
            if (Singleton<RedPacketReplayMode>.Instance.IsRoomLeader())
            {
                txtCountDown.text = string.Empty;
                btnReady.label.text = LanguageManager.GetWord("SubReadyView_100");
            }
            else
            {
                base.setCdText(read);
                if (read)
                {
                    txtCountDown.text = LanguageManager.GetWord("SubReadyView_200");
                    btnReady.label.text = LanguageManager.GetWord("SubReadyView_300");
                }
                else
                {
                    btnReady.label.text = LanguageManager.GetWord("SubReadyView_400");
                    // The timer is looked up by the callback's method name, the same key used to
                    // cancel it. Once oprSuccess has cancelled it, an un-ready player gets the
                    // fixed text instead of the number.
                    if (countDown != null && vp_Timer.Contains(countDown.Method.Name))
                    {
                        txtCountDown.text = string.Format(LanguageManager.GetWord("SubReadyView_500"), cdNum);
                    }
                    else
                    {
                        txtCountDown.text = LanguageManager.GetWord("SubReadyView_600");
                    }
                }
            }
        }

        private void redPacketReplayReadyCountDown()
        {
            this.cd();
        }

        internal void UpdatePlayers(List<PChainPlayer> list)
        {
            // A null list is treated as an empty room, so every slot becomes an invite slot.
            list = list ?? new List<PChainPlayer>();

            int playersCount = list.Count;

            int gridsCount = grids.transform.childCount;
            //generate all;
            for (int i = 0; i < PLAYERS_MAX; i++)
            {
                // Slot 0 is the template itself, so clones are added only for the missing indices.
                // Once the grid has five children, later calls reuse them.
                if (i >= gridsCount)
                {
                    GameObject template = NGUITools.AddChild(grids.gameObject, playerTemplate);
                }
                // Example: with 3 players, slots 0 to 2 show players 0 to 2, and slots 3 and 4
                // show invite buttons.
                this.setInfo(grids.transform.GetChild(i).gameObject, list.Count > i ? list[i] : null);
            }
            PChainPlayer meVo = list.Find(o => o.id == MeVo.instance.Id);
            // If the local player is not in the list, rType and the countdown text are left as
            // they were.
            if (meVo != null)
            {
                rType = (ReadyType)meVo.state;
                this.setCdText(rType == ReadyType.Ready);
            }

            labelNum.text = string.Format(LanguageManager.GetWord("SubReadyView_700"), playersCount, PLAYERS_MAX);
        }

        private void setInfo(GameObject go, PChainPlayer vo)
        {
            go.SetActive(true);
            var btnInvite = NGUITools.FindInChild<Button>(go, "btnInvite");
            var info = NGUITools.FindChild(go, "info");
            // Empty slots are renamed "0" and filled slots take the player's id as their name.
            // UpdatePlayerState and the kick handler find the player by that name.
            if (vo == null)
            {
                btnInvite.SetActive(true);
                btnInvite.onClick = (o) =>
                {
                    Singleton<RedPacketReplayControl>.Instance.Invite(Singleton<RedPacketReplayMode>.Instance.RoomId);
                };
                info.SetActive(false);
                go.name = "0";
            }
            else
            {
                go.name = vo.id.ToString();
                btnInvite.SetActive(false);
                info.SetActive(true);

                var btnKick = NGUITools.FindInChild<Button>(go, "info/btnKick");
                btnKick.onClick = (o) =>
                {
                    // The id is parsed from the slot name when the button is clicked, not captured
                    // from vo. A reused slot therefore kicks whoever occupies it then.
                    Singleton<RedPacketReplayControl>.Instance.Kick(ulong.Parse(go.name));
                };

                var spHead = NGUITools.FindInChild<UISprite>(go, "info/icon");
                spHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                spHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(vo.job);

                var nameLabel = NGUITools.FindInChild<UILabel>(go, "info/name");
                nameLabel.text = vo.name;

                var stateLabel = NGUITools.FindInChild<UILabel>(go, "info/state");

                // The kick button shows only when the viewer leads the room and this row is
                // someone else. In that case the state label moves to y 25, otherwise it sits at y
                // 0.
                btnKick.SetActive(!Singleton<RedPacketReplayMode>.Instance.IsRoomLeader(vo.id) && Singleton<RedPacketReplayMode>.Instance.IsRoomLeader());
                stateLabel.transform.SetLocalPos(float.MaxValue, (!Singleton<RedPacketReplayMode>.Instance.IsRoomLeader(vo.id) && Singleton<RedPacketReplayMode>.Instance.IsRoomLeader()) ? 25 : 0, float.MaxValue);
                stateLabel.text = Singleton<RedPacketReplayMode>.Instance.IsRoomLeader(vo.id)
                    ? LanguageManager.GetWord("SubReadyView_800")
                    : (vo.state == 1
                        ? LanguageManager.GetWord("SubReadyView_900")
                        : LanguageManager.GetWord("SubReadyView_1000")
                    );
            }
        }

        internal void UpdatePlayerState(Tuple<ulong, byte> tuple)
        {
            // Finds the row whose name is the player's id; an update for a player without a row is
            // ignored.
            var child = grids.FindChild(tuple.item1.ToString());
            if (child != null)
            {
                var stateLabel = NGUITools.FindInChild<UILabel>(child, "info/state");
                stateLabel.text = tuple.item2 == 1 ? LanguageManager.GetWord("SubReadyView_1100") : LanguageManager.GetWord("SubReadyView_1200");

                if (tuple.item1 == MeVo.instance.Id)
                {
                    // Going Ready stops the countdown through oprSuccess. Going back to NotReady
                    // redraws with read false, and since the timer was cancelled, the fixed text
                    // shows rather than a number.
                    rType = (ReadyType)tuple.item2;
                    if (rType == ReadyType.Ready)
                    {
                        this.oprSuccess();
                    }
                    else
                    {
                        this.setCdText();
                    }
                }
            }
        }
    }
}
