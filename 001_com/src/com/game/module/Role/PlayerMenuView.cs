/*
 * Shows a small popup menu for another player, with buttons to view their details, start a private
 * chat, add them as a friend, send flowers or close. OpenView stores the target id and name and
 * then opens the view, and Init wires each button to its handler. Each action handler passes the
 * stored playerId to another module and then closes this menu. The add-friend handler is the
 * exception: it leaves the menu open when the player is already a friend.
 */
using com.game.module.battle;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using System;
using Com.Game.Module.Chat;
using Com.Game.Module.Friend;
using com.game.Public.Message;
using Com.Game.Module.Manager;

namespace Com.Game.Module.Role
{
    class PlayerMenuView : BaseView<PlayerMenuView>
    {
        private UISprite bg;
        private Button btnClose;
        private Button btnSeeInfo;  // 查看资料按钮

        private Button btnChat;     // 私聊按钮
        private Button btnFlower;   //赠送按钮
        private Button btnFriend;    //加好友按钮

        /// <summary>
        /// Set by OpenView and read by every action handler to choose which player the request is
        /// about.
        /// </summary>
        private UInt64 playerId;
        private string playerName;

        public PlayerMenuView()
        {
            // Starts as an empty string rather than null, until OpenView supplies a name.
            playerName = string.Empty;
        }

        public override string url
        {
            get
            {
                return "UI/Role/PlayerMenuView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsAdaptive
        {
            get { return true; }
        }

        protected override void Init()
        {
            // Looks up controls by child path under the loaded gameObject, then assigns each
            // button's onClick, replacing any handler set earlier.
            bg = NGUITools.FindInChild<UISprite>(gameObject, "diban");
            btnClose = NGUITools.FindInChild<Button>(gameObject, "btn_close");
            btnClose.onClick = onCloseClick;
            btnChat = NGUITools.FindInChild<Button>(gameObject, "btn_siliao");
            btnSeeInfo = NGUITools.FindInChild<Button>(gameObject, "btn_xiangxi");
            btnFriend = NGUITools.FindInChild<Button>(gameObject, "btn_add");
            btnFlower = NGUITools.FindInChild<Button>(gameObject, "btn_flower");
            btnChat.onClick = onPriavateChatClick;
            btnSeeInfo.onClick = onSeeInfoClick;
            btnFriend.onClick = onAddFriendClick;
            btnFlower.onClick = onFlowerClick;

        }

        protected override void HandleAfterOpenView() 
        {
      
        }

        protected override void HandleBeforeCloseView() 
        {

        }

        /// <summary>
        /// 打开界面
        /// </summary>
        /// <param name="_playerId">要查看人物的Id</param>
        /// <param name="_name">人物的名字</param>
        public void OpenView(ulong _playerId, string _name)
        {
            // Asking for a menu on the local player's own id returns before any field is stored or
            // base.OpenView runs, so the menu is not opened for yourself.
            if (_playerId == MeVo.instance.Id)
            {

                return;
            }
            // The id and name are stored before the view opens so that handlers fired from the
            // open menu act on this player.
            this.playerId = _playerId;
            this.playerName = _name;
            base.OpenView();
        }

        private void onSeeInfoClick(GameObject go)
        {
            // Opens the other view first and then closes this one, a pattern each action handler
            // repeats.
            Singleton<OtherInfoView>.Instance.OpenView(playerId);
            CloseView();
        }

        //打开私聊界面
        private void onPriavateChatClick(GameObject go)
        {
            Singleton<ChatMode>.Instance.requestChatRoleInfo(playerId);
            CloseView();
        }

        private void onAddFriendClick(GameObject go)
        {
            // A non-null result means the player is already a friend: a localized notice is shown
            // and the method returns without sending a request or closing the menu.
            if (Singleton<FriendMode>.Instance.findFriend(playerId) != null)
            {
                MessageManager.Show(LanguageManager.GetWord("PlayerMenuView_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            // Only reached for non-friends; the request goes out and the menu then closes.
            Singleton<FriendControl>.Instance.SendFriendAskInfo(playerId);
            CloseView();
            
        }

        //赠送花 
        private void onFlowerClick(GameObject go)
        {
            Singleton<Assets.Scripts.com.game.module.Flower.FlowerView>.Instance.OpenView(playerId);
            CloseView();
        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }
    }
}
