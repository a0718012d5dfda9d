/*
 * Shows a proposal panel whose list button opens MarryNameListView and whose propose button asks
 * for confirmation before calling MarryControl.CallPropose. A target must first be set through
 * SetMarryName; until marryId is above zero, pressing propose does nothing.
 */
using com.game.data;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.marry
{
    public class LoveProposeView : BaseView<LoveProposeView>
    {

        Button btn_propose;
        Button btn_list;

        byte type;

        string marryName;
        ulong marryId;

        public LoveProposeView()
        {}

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override int panelID
        {
            get { return 341; }
        }

        protected override void Init()
        {
            btn_propose = FindInChild<Button>("btn_propose");
            btn_propose.onClick = Propose;

            btn_list = FindInChild<Button>("btn_list");
            btn_list.onClick = obj =>
            {
                Singleton<MarryNameListView>.Instance.OpenView();
            };

        }

        void Propose(GameObject obj)
        {
            if (marryId > 0)
            {
                // The cost shown is the first diam entry of price record 4501, so the message
                // assumes that record exists and has at least one amount.
                SysPriceVo staffVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4501);
                uint[] diam = staffVo.diam;
                string str = string.Format(LanguageManager.GetWord("MarryProposeView_100"), string.Format("[009CED]{0}[-]", marryName), string.Format("[FED600]{0}[-]", diam[0] + LanguageManager.GetWord("MarryProposeView_200")));
                // The proposal request is sent only if the player confirms the alert; cancelling
                // sends nothing.
                ConfirmMgr.Instance.ShowOkCancelAlert(str, "OK_CANCEL", () =>
                {
                    Singleton<MarryControl>.Instance.CallPropose(marryId);

                });
            }
        }

        /// <summary>
        /// Also puts the chosen name on the list button, so the button shows the current target.
        /// </summary>
        public void SetMarryName(string marryName, ulong marryId)
        {
            btn_list.label.text = marryName;
            this.marryName = marryName;
            this.marryId = marryId;
        }
    }
}
