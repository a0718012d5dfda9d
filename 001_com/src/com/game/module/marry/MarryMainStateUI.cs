/*
 * Controls a marry button on the main state UI. Clicking it only shows a fixed message. It is
 * visible only to one of the couple (aId or bId) in a wedding with orderType 3 whose state is
 * neither 1 nor 4. Visibility is checked when the view opens and again whenever MarryMode raises
 * code 2.
 */
using com.game.module.test;
using Com.Game.Module.Friend;
using UnityEngine;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.utils;
using com.game.vo;
using Proto;

namespace com.game.module.marry
{
    public class MarryMainStateUI : BaseView<MarryMainStateUI>
    {
        private Button btn_MarryType;
        private UILabel lab_txt;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            btn_MarryType = FindInChild<Button>("btn_marry");
            btn_MarryType.onClick = (o) => { MessageManager.Show( LanguageManager.GetWord("MarryMainStateUI_100")); };
            lab_txt = FindInChild<UILabel>("lab_txt");
            // The label starts hidden.
            lab_txt.gameObject.SetActive(false);
        }

        public void ShowMarryCourse()
        {
        }

        /// <summary>
        /// Hides the button if there is no wedding message, if the player is neither aId nor bId,
        /// if orderType is not 3, or if state is 1 or 4. For example, orderType 3 with state 2 and
        /// the player as bId shows it.
        /// </summary>
        public void ShowMarryType()
        {
            if (MarryMode.Instance.MarryWeddingStateMsg == null ||
                (MarryMode.Instance.MarryWeddingStateMsg.aId != MeVo.instance.Id &&
                 MarryMode.Instance.MarryWeddingStateMsg.bId != MeVo.instance.Id) ||
                ((MarryMode.Instance.MarryWeddingStateMsg.orderType != 3 ||
                  MarryMode.Instance.MarryWeddingStateMsg.state == 4) ||
                 MarryMode.Instance.MarryWeddingStateMsg.state == 1))
            {
                btn_MarryType.gameObject.SetActive(false);
            }
            else
            {
                btn_MarryType.gameObject.SetActive(true);
            }
        }

        protected override void HandleAfterOpenView()
        {
            ShowMarryType();
            ShowMarryCourse();
        }

        public override void CancelUpdateHandler()
        {
            MarryMode.Instance.dataUpdated -= updateMarryHandler;
        }

        public override void RegisterUpdateHandler()
        {
            MarryMode.Instance.dataUpdated += updateMarryHandler;
        }

        /// <summary>
        /// Code 2 re-checks the button's visibility; codes 40 and 48 go to ShowMarryCourse.
        /// </summary>
        private void updateMarryHandler(object sender, int code)
        {
            if (code == 2)
            {
                ShowMarryType();
            }else if (code == 40)
            {
                ShowMarryCourse();
            }else if (code == 48)
            {
                ShowMarryCourse();
            }
        }
    }
}
