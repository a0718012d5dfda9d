/*
 * Shows the invitation-code activity panel: the player's own code, an input for a friend's code,
 * the rewards for binding one, and two target rows with claimable rewards. Init wires the controls
 * once, chooses between a copy button and share buttons by a platform check, then fills both
 * sections from the ActivityMode singleton. While registered, the view listens to that singleton's
 * dataUpdated event and redraws only the section that the event code names. Button presses send
 * the entered code or a target id back to ActivityMode, and the refreshed data arrives again
 * through dataUpdated.
 */
using UnityEngine;
using com.game.module.test;
using System;

namespace Com.Game.Module.Activity
{
    /// <summary>
    /// 活动界面:邀请码界面
    /// </summary>
    class ActivityInvitationCodeView : SimpleView
    {
        private GameObject unfinished, complete;
        private UIInput input;
        private UILabel labName, code;

        private Button btnCopy;
        private UIWidgetContainer facebook, line;
        private GameObject shareTip;

        protected override void Init()
        {
            unfinished = FindChild("unfinished");
            complete = FindChild("complete");
            shareTip = FindChild("labs/l4");
            // input
            code = FindInChild<UILabel>("code");
            input = FindInChild<UIInput>("input");
            labName = FindInChild<UILabel>("name");
            // The view does not redraw on the spot; it redraws when ActivityMode raises
            // dataUpdated with code 14.
            FindInChild<Button>("input/btnOk").onClick = OnInputOk;
            // share
            facebook = this.FindInChild<UIWidgetContainer>("facebook");
            facebook.onClick = ActivityView.fbshareOnClick;
            line = this.FindInChild<UIWidgetContainer>("line");
            line.onClick = ActivityView.lineShareOnClick;
            line.SetActive(false);

            // copy
            btnCopy = this.FindInChild<Button>("btnCopy");
            btnCopy.onClick = OnCopy;

            // On this platform the share buttons, the "labfx" label and the share tip are shown
            // instead of the copy button; elsewhere the reverse holds.
            if (com.game.consts.GameConst.IsIdPlayTw())
            {
                btnCopy.SetActive(false);
                facebook.SetActive(true);
                line.SetActive(true);
                NGUITools.SetActive(FindInChild<UILabel>("labfx"), true);
                shareTip.SetActive(true);
            }
            else
            {
                btnCopy.SetActive(true);
                facebook.SetActive(false);
                line.SetActive(false);
                NGUITools.SetActive(FindInChild<UILabel>("labfx"), false);
                shareTip.SetActive(false);
            }

            // Either fill returns early if ActivityMode has no data yet, and the dataUpdated
            // handler draws it once the data arrives.
            initCodeData();
            initTargetsData();
        }
        private void OnCopy(GameObject obj)
        {
            // The notice is shown first, then the player's own code is copied to the clipboard.
            com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("ActivityInvitationCodeView_100"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
            com.game.AppNet.main.CopyToClickboard(Singleton<ActivityMode>.Instance.ICode.myCode);
        }

        protected override void OnRegiest()
        {
            // Paired with the removal in OnRemove, so a removed view stops receiving updates.
            Singleton<ActivityMode>.Instance.dataUpdated += dataUpdated;
        }

        protected override void OnRemove()
        {
            Singleton<ActivityMode>.Instance.dataUpdated -= dataUpdated;
        }

        private void dataUpdated(System.Object sender, Int32 code)
        {
            // Any other code is ignored.
            if (code == 14)
            {   // code数据
                initCodeData();
            }
            else if (code == 15)
            {   //目标
                initTargetsData();
            }
        }

        private void OnInputOk(GameObject obj)
        {
            Singleton<ActivityMode>.Instance.SetInviteCode(input.value);
        }

        private void initCodeData()
        {
            Proto.InviteCodeInfoMsg_89_1 ci = Singleton<ActivityMode>.Instance.ICode;
            if (ci == null) return;
            // option
            unfinished.SetActive(ci.friendId == 0);
            input.gameObject.SetActive(unfinished.activeSelf);
            complete.SetActive(!unfinished.activeSelf);
            NGUITools.SetActive(labName, !unfinished.activeSelf);
            labName.text = ci.friendName;
            code.text = ci.myCode;
            // item
            for (int i = 0; i < 3; i++)
            {
                var ic = FindChild("item" + i).AddMissingComponent<ItemContainer>().initContainer();
                if (i < ci.reward.Count)
                {
                    ic.SetActive(true);
                    ic.setGoods(ci.reward[i].id, 0, true, 0);
                    ic.setItemCount(ci.reward[i].count, true,false);
                    ic.SetBind(ci.reward[i].bind);
                    ic.updateGoodsSprite(true);
                }
                else
                    ic.SetActive(false);
            }
        }

        private void initTargetsData()
        {
            // At least two targets are needed, and only the first two are drawn.
            if (Singleton<ActivityMode>.Instance.CodeTargets == null ||
                    Singleton<ActivityMode>.Instance.CodeTargets.Count < 2) return;
            for (int i = 0; i < 2; i++)
            {
                PCustomDataType.PInviteCodeTarget t = Singleton<ActivityMode>.Instance.CodeTargets[i];
                UInt32 id = t.targetId;
                var data = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysInviteCodeReward>(id);
                // The row is picked by the reward's type, not by loop index, so a type-1 target
                // fills tg1 and complete1. This local complete hides the field of the same name.
                GameObject tg = FindChild("tg" + data.type), complete = FindChild("complete" + data.type);
                // State 2 shows the complete block. In the row, state 1 turns the count green and
                // enables claiming; any other state gives a red count and a disabled button.
                tg.SetActive(t.state != 2);
                complete.SetActive(t.state == 2);
                if (tg.activeSelf)
                {
                    //option
                    UILabel count = NGUITools.FindInChild<UILabel>(tg, "count");
                    // For example, n=1 and sum=3 give "(1/3)".
                    count.text = String.Format("({0}/{1})", t.n, t.sum);
                    count.color = t.state == 1 ? com.game.consts.ColorConst.GREEN_COLOR : com.game.consts.ColorConst.RED_COLOR;
                    UILabel l2 = NGUITools.FindInChild<UILabel>(tg, "count/l2");
                    // The type-1 text takes two condition values; other types take one.
                    if (data.type == 1)
                        l2.text = String.Format(LanguageManager.GetWord("ActivityInvitationCodeView_200"),
                                data.condition[0], data.condition[1]);
                    else
                        l2.text = String.Format(LanguageManager.GetWord("ActivityInvitationCodeView_300"),
                                data.condition[0]);
                    Button btnGet = NGUITools.FindInChild<Button>(tg, "btnGet");
                    btnGet.InitView();
                    btnGet.isEnabled = t.state == 1;
                    // id is declared inside the loop, so each button claims its own target.
                    btnGet.onClick = (o) => { OnGet(id); };
                    //item
                    for (int j = 0; j < 2; j++)
                    {
                        // Each reward entry is a pair of goods id and count, shown in two slots; a
                        // single reward hides item1.
                        var ic = NGUITools.FindChild(tg, "item" + j).AddMissingComponent<ItemContainer>().initContainer();
                        if (j < data.reward.Length)
                        {
                            ic.SetActive(true);
                            ic.setGoods(data.reward[j][0], 0, true, 0);
                            ic.setItemCount(data.reward[j][1], true,false);
                            ic.updateGoodsSprite(true);
                        }
                        else
                            ic.SetActive(false);
                    }
                }
            }
        }

        private void OnGet(UInt32 tagId)
        {
            Singleton<ActivityMode>.Instance.GetInviteCodeReward(tagId);
        }

        private void CopyText(string text)
        {
            // Copies the text to the system clipboard through Unity's TextEditor: its content is
            // set, OnFocus selects it, and Copy sends it to the clipboard.
            TextEditor te = new TextEditor();
            te.content = new GUIContent(text);
            te.OnFocus();
            te.Copy();
        }
    }
}
