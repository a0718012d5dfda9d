/*
 * Shows queued chat messages one at a time in a banner. Each added message waits in a list, and a
 * self-repeating timer takes the front message every few seconds until the list is empty, then
 * hides the view. Init starts the cycle for messages queued before it ran, and AddLabaMsg starts
 * it only when nothing is showing.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;
using Com.Game.Module.Manager;
using Com.Game.Module.Chat;
using com.game.module.test;

[Hotfix(HotfixFlag.Stateless)]
public class LabaView : SimpleView
{
    public static LabaView INSTANCE = new LabaView();

    public List<ChatVo> labaList = new List<ChatVo>();

    public const float Laba_Duration = 5f;

    public bool isShowLaba = false;

    private GameObject msg;

    private UISprite TipIcon;

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.NoneLayer;
        }
    }

    protected override void Init()
    {
        msg = FindInChild<Transform>("view/zy").gameObject;
        TipIcon = FindInChild<UISprite>("view/TipIcon");
        TipIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
        TipIcon.spriteName = "900144";
        ShowItem();
    }

    public void AddLabaMsg(ChatVo recChat)
    {
        labaList.Add(recChat);
        // Skipped while a message is on screen, since the pending timer will pick up this one.
        if (!isShowLaba && isInit)
        {
            ShowItem();
        }
    }

    private void ShowItem()
    {
        if (labaList.Count == 0)
        {
            Hide();
            isShowLaba = false;
        }
        else
        {
            isShowLaba = true;
            Show();
            var chatVo = labaList[0];
            labaList.RemoveAt(0);
            Singleton<ChatMode>.Instance.setChatItem(msg, chatVo);

            UILabel component = msg.transform.Find("content").GetComponent<UILabel>();
            // Shifts the label left by half its width, then right by the icon width; e.g. width
            // 200 and icon 30 give x = -70, with the icon at -100.
            msg.transform.localPosition = new Vector3(-(component.width / 2) + TipIcon.width, 0f);
            TipIcon.transform.localPosition = new Vector3(msg.transform.localPosition.x - TipIcon.width, 2f, 0f);
            // Each call schedules the next, and the chain ends on the call that finds the list
            // empty.
            vp_Timer.In(Laba_Duration, new vp_Timer.Callback(ShowItem), null);
        }
    }
}
