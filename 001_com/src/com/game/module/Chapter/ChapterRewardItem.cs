/*
 * Fills one chapter-reward row: an elf reward taken from config, progress text, and a set of
 * buttons chosen by reward.state. The constructor finds the widgets and wires two lambdas that
 * read panelId and rewardid at click time, so they act on whatever SetChapterVo last stored.
 * SetChapterVo sets the text and visibility and creates an elf model display, reusing the current
 * one when it already shows the same elf. The loaded model is attached under the icon node
 * asynchronously in LoadModelComplete.
 */
using System;
using UnityEngine;
using com.game;
using com.game.vo;
using Assets.Scripts.com.game.consts;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using com.u3d.bases.display.character;
using com.u3d.bases.display;
using com.game.consts;
using XLua;
namespace com.game.module.Chapter
{
    class ChapterRewardItem
    {
        GameObject gameObject;
        UILabel name;
        UILabel condition;
        GameObject item;
        UISprite have;
        UILabel attValue;
        private Button btn_fight;
        private Button btn_call;
        BaseDisplay elfNDisplay;
        /// <summary>
        /// Guide id opened by the go button; set from vo.go.
        /// </summary>
        int panelId = 0;
        /// <summary>
        /// Server-side reward id sent when claiming.
        /// </summary>
        int rewardid = 0;
        public ChapterRewardItem(GameObject obj)
        {
            gameObject = obj;
            name = NGUITools.FindInChild<UILabel>(obj, "title1");
            item = NGUITools.FindChild(obj, "icon");
            have = NGUITools.FindInChild<UISprite>(obj, "have");
            condition = NGUITools.FindInChild<UILabel>(obj, "condition");
            attValue = NGUITools.FindInChild<UILabel>(obj, "att");
            btn_fight = NGUITools.FindInChild<Button>(obj, "btn_fight");
            // Closes the chapter view first, then opens the guided panel.
            btn_fight.onClick = (o) =>
                {
                    Singleton<ChapterView>.Instance.CloseView();
                    UIGuideConst.openByUIGuideID(panelId);
                };
            btn_call = NGUITools.FindInChild<Button>(obj, "btn_call");
            
            btn_call.onClick = (o) =>
                {
                    // The id is narrowed to ushort, so only its low 16 bits are sent.
                    Singleton<ChapterControl>.Instance.requestGiftGetChapterReward((ushort)rewardid);
                };
        }
       
        public void SetChapterVo(SysChapterReward vo, PCustomDataType.PChapterReward reward)
        {
            rewardid =(int)reward.id;
            panelId = vo.go;
            
            // vo.reward is used as the elf id, and eVo is dereferenced without a null check.
            SysElfVo eVo = BaseDataMgr.instance.GetDataById<SysElfVo>((uint)vo.reward);
            name.text = eVo.name;
            
            // vo.name acts as a format string whose {0} receives the current count in red.
            // Example: "Clear {0} stages" with cur 3 gives "Clear 3 stages", with the 3 red and
            // the rest in Color1.
            condition.text = ColorConst.Color1Text(String.Format(vo.name,ColorConst.Red2Text(reward.cur.ToString())));
            
            // 0 is unfinished, 1 is claimable and 2 is claimed; any other value leaves visibility
            // as it was.
            switch (reward.state)
            {
                case 0://未完成
                    btn_call.SetActive(false);
                    have.SetActive(false);
                    btn_fight.SetActive(true);
                    condition.SetActive(true);
                    break;
                case 1://已完成，领取奖励
                    btn_call.SetActive(true);
                    have.SetActive(false);
                    btn_fight.SetActive(false);
                    condition.SetActive(true);
                    break;
                case 2://已经领取奖励
                    btn_call.SetActive(false);
                    have.SetActive(true);
                    btn_fight.SetActive(false);
                    condition.SetActive(false);
                    break;
                default:
                    break;
            }

            // The same elf keeps its existing model and skips a reload; a different elf disposes
            // the old display first.
            if (elfNDisplay != null)
            {
                if (eVo.id == elfNDisplay.GetMeVoByType<ElfNVo>().m_ElfId)
                {
                    return;
                }
                else
                {
                    elfNDisplay.Dispose();
                    elfNDisplay = null;
                }
            }
            // An elf id of 0 creates no model, and elfNDisplay stays null.
            if (eVo.id > 0)
            {
                ElfNVo nvo = new ElfNVo();
                nvo.ModelLoadCallBack = LoadModelComplete;
                nvo.m_ElfId = eVo.id;
                elfNDisplay = DisplayCreater.CreateElfN(nvo, false, false, 10704);
            }

        }
        private void LoadModelComplete(BaseDisplay go)
        {
            // Unity's overloaded bool is false once the row's GameObject is destroyed, so the
            // late-loaded model is disposed instead of being attached.
            if (!gameObject)
            {
                go.Dispose(); return;
            }
            elfNDisplay = go;
            // The local offset and scale set below are relative to the icon node, so they take
            // effect only after this reparenting.
            elfNDisplay.GoBase.transform.parent = item.transform;
            elfNDisplay.GoBase.transform.localPosition = new Vector3(0, 30, 0);
            elfNDisplay.GoBase.transform.localScale = new Vector3(200, 200, 200);
            // Puts the model on the icon's layer so the camera that draws this UI also draws it.
            NGUITools.SetLayer(elfNDisplay.GoBase, item.layer);
            elfNDisplay.GoBase.SetActive(true);
            elfNDisplay.ChangeDire(3);
            elfNDisplay.PlayUIShow();

            // AddMissingComponent reuses an existing ChapterPosItem on later loads and points it
            // at the new display.
            var pos = NGUITools.AddMissingComponent<ChapterPosItem>(item);
            pos.display = elfNDisplay;
        }

        private void OnGoClick(GameObject o)
        {
            Singleton<ChapterView>.Instance.CloseView();
            UIGuideConst.openByUIGuideID(panelId);
        }

        private void OnGetRewardClick(GameObject o)
        {
            Singleton<ChapterControl>.Instance.requestGiftGetChapterReward((ushort)rewardid);
        }
    }
}
