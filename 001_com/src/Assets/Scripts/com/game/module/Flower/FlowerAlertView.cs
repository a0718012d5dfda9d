/*
 * Shows a received-flower notice: it fills a name, a localized message and a reply-button caption
 * from the flower message held by FlowerMode, and offers either a private chat or sending flowers
 * back to the sender. OpenView picks the flow. With requestdata true it sends request6 for the
 * given type and shows the waiting view without opening itself, and when this view is later opened
 * with that flag still set, HandleAfterOpenView renders the stored message. With the flag false it
 * opens at once and then sends request6. Both buttons act on the sender kept in data, so they
 * depend on updateView having run.
 */
using System;
using com.game.module.test;
using Com.Game.Module.Chat;
using com.game.consts;
using com.game.data;
using com.game.manager;
using PCustomDataType;
using Proto;
using com.game.utils;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.game.module.Flower
{
    internal class FlowerAlertView : BaseView<FlowerAlertView>
    {
        private UILabel txtName;
        private UILabel txtContent;
        private UILabel txtButtonName;
        private Button btnChat;
        private Button btnFeedback;

        public FlowerAlertView()
        {
            // This is the default request type, used by HandleAfterOpenView when OpenView was
            // called with requestdata false, because that path does not store its type argument.
            type = 1;
        }

        public override string url
        {
            get
            {
                return "UI/Flower/FlowerReceiveAlert.assetbundle";
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        private PFlowerRole data;
        private byte type;
        /// <summary>
        /// Every OpenView call sets this flag, and it decides whether opening renders the cached
        /// message or sends a new request.
        /// </summary>
        private bool requsetData;

        protected override void Init()
        {
            txtContent = FindInChild<UILabel>("content");
            txtName = FindInChild<UILabel>("name");
            btnChat = FindInChild<Button>("btn_chat");
            btnFeedback = FindInChild<Button>("btn_flower");
            txtButtonName = NGUITools.FindInChild<UILabel>(btnFeedback.gameObject, "label");

            FindInChild<Button>("btn_close").onClick = delegate(UnityEngine.GameObject go)
            {
                CloseView();
            };

            btnChat.onClick = OnPrivateChatClick;
            btnFeedback.onClick = OnFeedBackClick;
        }

        public void OpenView(bool requestdata, byte type)
        {
            this.requsetData = requestdata;
            if (this.requsetData)
            {
                this.type = type;
                Singleton<FlowerControl>.Instance.request6(type);
                Singleton<WaitingView>.Instance.OpenView(true, null);
            }
            else
            {
                base.OpenView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Only the request path renders here; the direct path instead sends request6 with the
            // stored type, which is 1 unless an earlier request changed it.
            if (this.requsetData) updateView();
            else Singleton<FlowerControl>.Instance.request6(type);
        }

        protected override void HandleBeforeCloseView()
        {
        }

        private void updateView()
        {
            FlowerReadMsg_52_6 msg = Singleton<FlowerMode>.Instance.ReceiveFlowerMsg;
            data = msg.sender;
            txtName.text = data.name;
            // FlowerDic maps the message type to an item id, and that item's color and name form
            // the flower text, so a message with times 3 shows the colored name followed by ×3.
            uint id = FlowerMode.FlowerDic[(FlowerType)msg.type];
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            string str = ColorUtils.GetEquipColor(itemVo.color, itemVo.name);
            str = str + "×" + msg.times;
            // Charm is the per-flower value times the count, so 10 per flower sent 3 times shows
            // 30, wrapped in NGUI green color markup.
            string charm = string.Format("[09C600]{0}[-]", Singleton<FlowerMode>.Instance.getFlowerCharmValue(msg.type, true) * msg.times);
            // One of two words is picked by whether the sender's job maps to sex value 2.
            string jobname = PlayerConst.getSexByJob((PlayerConst.PlayerJobConst)data.job) == 2 ? LanguageManager.GetWord("FlowerAlertView_100") : LanguageManager.GetWord("FlowerAlertView_200");
            string time = TimeUtil.GetTimemmddHhmm(msg.presentTime);
            // Spaces are stripped from the formatted time before it is inserted into the message.
            time = time.Replace(" ", string.Empty);
            // Type 4 uses its own message and button keys, and every other type shares keys 300,
            // 400 and 800.
            if (msg.type == 4)
            {
                txtButtonName.text = LanguageManager.GetWord("FlowerAlertView_700");
                txtContent.text = string.Format(LanguageManager.GetWord("FlowerAlertView_500"), time, str) +
                string.Format(LanguageManager.GetWord("FlowerAlertView_600"), charm, jobname);
            }
            else
            {
                txtButtonName.text = LanguageManager.GetWord("FlowerAlertView_800");
                txtContent.text = string.Format(LanguageManager.GetWord("FlowerAlertView_300"), time, str) +
                    string.Format(LanguageManager.GetWord("FlowerAlertView_400"), charm, jobname);

            }

        }

        private void OnPrivateChatClick(UnityEngine.GameObject go)
        {
            // Requests the sender's role info through ChatMode and then closes, so data must
            // already hold the sender set by updateView.
            Singleton<ChatMode>.Instance.requestChatRoleInfo(data.roleId);
            CloseView();
        }

        private void OnFeedBackClick(UnityEngine.GameObject go)
        {
            // Opens the flower-sending view aimed at the sender's role id, then closes this
            // notice.
            Singleton<FlowerView>.Instance.OpenView(data.roleId);
            CloseView();
        }
    }
}
