/*
 * Runs the red packet replay room screen. It switches between five sub-views (ready, waiting,
 * giving, robbing, result) and lists past round records. OpenView(ViewType) stores the starting
 * state, and once the view has opened it shows that sub-view and the ingot count. While
 * registered, it listens to RedPacketReplayMode's two update events. The codes without a payload
 * refresh players and title, records or ingots, or pass a signal to a sub-view. The codes carrying
 * a tuple switch the visible sub-view and hand it that tuple.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.module.RedPacketReplay;
using UnityEngine;
using com.game.Public.core;
using com.game.utils;

namespace Assets.Scripts.com.game.module.RedPacketReplay
{
    class RedPacketReplayRoomView : BaseView<RedPacketReplayRoomView>
    {
        /// <summary>
        /// Selects which sub-view show() makes visible; the value given to OpenView is kept in
        /// vType until HandleAfterOpenView uses it.
        /// </summary>
        public enum ViewType
        {
            Ready,
            Waiting,
            Giving,
            Robbing,
            Result,
        }

        private UILabel labelIngotNum;
        private UILabel labelTitle;
        private UIGrid grids;
        private GameObject recordTemplate;
        private ViewType vType;
        private UIScrollView svRecords;

        /// <summary>
        /// itemH is the grid's row height and drives the auto-scroll in updateRecord.
        /// </summary>
        private float panelH, itemH;
        /// <summary>
        /// Starting local Y of the record scroll view, the fixed baseline that updateRecord scrolls
        /// from.
        /// </summary>
        private float svRecordsY;

        private float nextShowTipsTime;

        public override string url
        {
            get
            {
                return "UI/RedPacketReplay/RedPacketReplayRoomView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return (int)WindowID.WindowID_RedPacketReplayRoom;
            }
        }
        
        protected override void Init()
        {
            base.Init();

            // Each sub-view singleton is bound to its named child here; the sub-views look up
            // their own widgets through Go.
            Singleton<SubReadyView>.Instance.Go = FindChild("ready");
            Singleton<SubWaitingView>.Instance.Go = FindChild("waiting");
            Singleton<SubGivingView>.Instance.Go = FindChild("giving");
            Singleton<SubRobbingView>.Instance.Go = FindChild("robbing");
            Singleton<SubResultView>.Instance.Go = FindChild("result");

            FindInChild<Button>("btn_close").onClick = delegate (GameObject o)
            {
                CloseView();
            };

            // The template is the grid's first child, so it counts in childCount and is reused as
            // the first record row instead of being left hidden.
            recordTemplate = FindChild("records/items/0");
            labelIngotNum = FindInChild<UILabel>("ingotNum");
            grids = FindInChild<UIGrid>("records/items");
            itemH = grids.cellHeight;
            svRecords = FindInChild<UIScrollView>("records");
            panelH = svRecords.panel.height;
            svRecordsY = svRecords.transform.localPosition.y;

            FindInChild<Button>("btnExchange").onClick = delegate (GameObject o)
            {
                Singleton<RedPacketReplayExchangeView>.Instance.Open(false);
            };

            UISprite icon = FindInChild<UISprite>("icon");
            icon.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            icon.spriteName = ((uint)Spirite_CommonIcon.INGOT).ToString();
            
            FindInChild<UIWidgetContainer>("rule").onClick = delegate (GameObject o)
            {
                global::com.game.Public.Rules.RulesView.instance.ShowWindow(panelID, null);
            };

            FindInChild<Button>("btn_liaotian").onClick = delegate (GameObject o)
            {
                Singleton<Com.Game.Module.Chat.ChatView>.Instance.OpenTeamChatView();
            };

            labelTitle = FindInChild<UILabel>("title");
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // vType is only set by OpenView(ViewType); the parameterless OpenView never opens the
            // view.
            show(vType);
            updateIngot();
        }

        private void updateIngot()
        {
            labelIngotNum.text = Singleton<RedPacketReplayMode>.Instance.Ingot.ToString();
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // These subscriptions are undone in CancelUpdateHandler; the pair must stay matched or
            // handlers pile up on the mode singleton.
            Singleton<RedPacketReplayMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RedPacketReplayMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<RedPacketReplayMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RedPacketReplayMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        public override void Clear()
        {
            base.Clear();
            Singleton<SubReadyView>.Instance.Clear();
            Singleton<SubWaitingView>.Instance.Clear();
            Singleton<SubGivingView>.Instance.Clear();
            Singleton<SubRobbingView>.Instance.Clear();
            Singleton<SubResultView>.Instance.Clear();
        }

        public override void CloseView()
        {
            base.CloseView();
            // Exits through the control only while the mode still reports being in a room, then
            // always returns to the entry screen.
            if (Singleton<RedPacketReplayMode>.Instance.IsInRoom())
            {
                Singleton<RedPacketReplayControl>.Instance.Exit();
            }
            Singleton<RedPacketReplayEnterView>.Instance.OpenView();
        }

        /// <summary>
        /// Code 3 updates one player's state on the ready view without switching. Codes 4 to 7
        /// first make their sub-view visible, then pass it the tuple. An as-cast yields null when
        /// param has a different tuple type. Events from other senders and any other codes are
        /// ignored.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<RedPacketReplayMode>.Instance)
            {
                if (code == 3)
                {
                    Singleton<SubReadyView>.Instance.UpdatePlayerState(param as Tuple<ulong, byte>);
                }
                else if (code == 4)
                {
                    show(ViewType.Giving);
                    Singleton<SubGivingView>.Instance.UpdateInfo(param as Tuple<ushort, byte, uint>);
                }
                else if (code == 5)
                {
                    show(ViewType.Waiting);
                    Singleton<SubWaitingView>.Instance.UpdateInfo(param as Tuple<ushort, ulong, string, uint>);
                }
                else if (code == 6)
                {
                    show(ViewType.Robbing);
                    Singleton<SubRobbingView>.Instance.UpdateInfo(param as Tuple<ulong, string, byte, string>);
                }
                else if (code == 7)
                {
                    show(ViewType.Result);
                    Singleton<SubResultView>.Instance.UpdateInfo(param as Tuple<uint, byte, List<PCustomDataType.PChainPlayer>>);
                }
            }
        }

        /// <summary>
        /// These codes carry no payload, so the handler reads current data from
        /// RedPacketReplayMode. Code 2 refreshes players and the room-id title, 8 rebuilds records
        /// and 9 the ingot label. Codes 11 and 12 only notify the robbing and giving sub-views.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<RedPacketReplayMode>.Instance)
            {
                if (code == 2)
                {
                    Singleton<SubReadyView>.Instance.UpdatePlayers(Singleton<RedPacketReplayMode>.Instance.ListRoomPlayer);
                    labelTitle.text = string.Format(LanguageManager.GetWord("RedPacketReplayRoomView_100"), Singleton<RedPacketReplayMode>.Instance.RoomId);
                }
                else if (code == 8)
                {
                    updateRecord(Singleton<RedPacketReplayMode>.Instance.ListRecord);
                }
                else if (code == 9)
                {
                    updateIngot();
                }
                else if (code == 11)
                {
                    Singleton<SubRobbingView>.Instance.RobSuccess();
                }
                else if (code == 12)
                {
                    Singleton<SubGivingView>.Instance.IngotLack();
                }
            }
        }

        private void updateRecord(List<Tuple<ushort, string, uint, List<PCustomDataType.PChainPlayer>, ulong>> list)
        {
            // Rows are reused by index. With 5 records and 3 existing children, rows 0 to 2 are
            // refilled and 3 to 4 are cloned from the template. With 2 records and 4 children,
            // rows 2 and 3 are hidden rather than destroyed.
            int newCount = list.Count;
            int oldCount = grids.transform.childCount;

            for (int i = 0, len = Mathf.Max(newCount, oldCount); i < len; i++)
            {
                if (i >= newCount)
                {
                    grids.transform.GetChild(i).gameObject.SetActive(false);
                }
                else if (i >= oldCount)
                {
                    GameObject go = NGUITools.AddChild(grids.gameObject, recordTemplate);
                    setRecordInfo(go, list[i]);
                }
                else
                {
                    setRecordInfo(grids.transform.GetChild(i).gameObject, list[i]);
                }
            }

            grids.Reposition();

            // Two or fewer records leave the scroll position untouched.
            if (list.Count <= 2)
            {
                return;
            }
            float x = 0;
            // The target offset is measured from the starting Y, so the current displacement is
            // subtracted first. Example: 5 records with itemH 100 give a target of 300. If the
            // view already sits 100 above svRecordsY, it moves by 200.
            float y = (list.Count - 2) * itemH;
            Vector2 v = new Vector2(x, y - svRecords.transform.localPosition.y + svRecordsY);
            svRecords.MoveRelative(v);
        }

        private void setRecordInfo(GameObject go, Tuple<ushort, string, uint, List<PCustomDataType.PChainPlayer>, ulong> tuple)
        {
            go.SetActive(true);
            // item1 is formatted as the round; item2 and item3 fill the header line, with item3 in
            // a second colour.
            NGUITools.FindInChild<UILabel>(go, "round").text = string.Format(LanguageManager.GetWord("RedPacketReplayRoomView_200"), tuple.item1);
            
            string info = string.Format(ColorUtils.GetColorText("[ffffff]", LanguageManager.GetWord("RedPacketReplayRoomView_300")), tuple.item2, ColorUtils.GetColorText("[5b3818]", tuple.item3.ToString())) + "\n";
            foreach (var p in tuple.item4)
            {
                // A player whose id equals item5 gets an extra marker text appended after their
                // grabbed amount.
                string s = (p.id == tuple.item5) ? LanguageManager.GetWord("RedPacketReplayRoomView_400") : string.Empty;
                info = info + string.Format(ColorUtils.GetColorText("[ffffff]", "{0}：{1}" + s), p.name, ColorUtils.GetColorText("[5b3818]", p.grabSilver.ToString())) + "\n";
            }
            NGUITools.FindInChild<UILabel>(go, "info").text = info;
        }

        /// <summary>
        /// Opening without a type only logs an error, because show needs a chosen ViewType.
        /// </summary>
        public override void OpenView()
        {
            Debug.LogError("请调用OpenView(ViewType.xxx)");
        }

        public void OpenView(ViewType type)
        {
            vType = type;
            base.OpenView();
        }

        private void show(ViewType type)
        {
            // Exactly one sub-view is opened and the other four receive Open(false).
            Singleton<SubReadyView>.Instance.Open(type == ViewType.Ready);
            Singleton<SubWaitingView>.Instance.Open(type == ViewType.Waiting);
            Singleton<SubGivingView>.Instance.Open(type == ViewType.Giving);
            Singleton<SubRobbingView>.Instance.Open(type == ViewType.Robbing);
            Singleton<SubResultView>.Instance.Open(type == ViewType.Result);
        }
    }
}
