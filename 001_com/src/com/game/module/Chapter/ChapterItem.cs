/*
 * Fills one chapter row of a UI from a chapter config record and the player's current main task.
 * The constructor looks up the child widgets by path once. SetChapterVo then sets the text, icon
 * and attribute line, resolves the map from the task config, and picks one of four display states:
 * finished, unlocked in progress, locked, or no main task. The fight button switches scene to that
 * map, so SetChapterVo must run before any click: mapId starts at 0 and the click handler is only
 * assigned there.
 */
using UnityEngine;
using com.game;
using com.game.vo;
using com.game.module.test;
using com.game.module.map;
using com.game.manager;
using com.game.data;
using com.game.module.Task;
using Assets.Scripts.com.game.consts;
using XLua;
namespace com.game.module.Chapter
{
    class ChapterItem
    {
        GameObject gameObject;
        GameObject arrow;
        UILabel name;
        UILabel condition;
        ItemContainer item;
        UISprite have;
        UISlider slider;
        UILabel sliderValue;
        UILabel attValue;
        Button btn_fight;
        GameObject olock;

        /// <summary>
        /// Task id the progress bar counts from, as passed in by the caller.
        /// </summary>
        uint lastTaskId = 0;
        /// <summary>
        /// Taken from the first ins_req entry of the chapter's task; stays 0 until SetChapterVo
        /// runs.
        /// </summary>
        uint mapId =0;
        public ChapterItem(GameObject obj)
        {
            gameObject = obj;
            name = NGUITools.FindInChild<UILabel>(obj, "title1");
            item = NGUITools.FindChild(obj, "icon").AddComponent<ItemContainer>().initContainer();
            have = NGUITools.FindInChild<UISprite>(obj, "have");
            slider = NGUITools.FindInChild<UISlider>(obj, "slider");
            sliderValue = NGUITools.FindInChild<UILabel>(obj, "slider/value");
            condition = NGUITools.FindInChild<UILabel>(obj, "condition");
            attValue = NGUITools.FindInChild<UILabel>(obj, "att");
            olock = NGUITools.FindChild(obj, "lock");
            btn_fight = NGUITools.FindInChild<Button>(obj, "btn_fight");
            arrow = NGUITools.FindChild(obj, "btn_fight/Arrow");
        }

        void OnFight(GameObject go)
        {
            Singleton<MapMode>.Instance.changeScene(mapId);
        }
        public void SetChapterVo( SysChapterGatherVo vo, bool isOpen, uint lastTaskId)
        {
            this.lastTaskId = lastTaskId;
            name.text = vo.name;
            item.SetBind(0);
            item.setGoods(vo.icon, 0, true);
            item.updateGoodsSprite();
            condition.text = vo.condition_desc;
            // att[0] is cast to the attribute enum and att[2] supplies the value, so att needs at
            // least three entries.
            attValue.text = VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst)vo.att[0], vo.att[2], false, true, false, "：+", string.Empty, string.Empty, false);
            SysTask taskData = BaseDataMgr.instance.GetDataById<SysTask>(vo.task_id);
            // taskData is used without a null check, so vo.task_id must exist in the task table
            // and ins_req must be non-empty.
            mapId = taskData.ins_req[0];
            btn_fight.onClick = OnFight;
            // Hidden by default; only the current-task branch below can show it again.
            btn_fight.SetActive(false);
            var mtask = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            if (mtask != null)
            {
                // Finished means the main task is past this chapter's task, or is on it, accepted
                // and ready to commit.
                if (mtask.TaskId > vo.task_id || (mtask.TaskId == vo.task_id && mtask.Statu == TaskStatu.StatuAccepted && mtask.CanCommit))
                {
                    condition.SetActive(false);
                    slider.SetActive(false);
                    have.SetActive(true);
                    olock.SetActive(false);

                }
                else if (isOpen)
                {//已解锁状态            
                    condition.SetActive(true);
                    slider.SetActive(true);
                    have.SetActive(false);
                    olock.SetActive(false);

                    // Equal ids would make the denominator below zero, so this case is set
                    // directly.
                    if (vo.task_id == lastTaskId)
                    {
                        slider.value = 100;
                    }
                    else
                    {
                        // Both subtractions are unsigned before the float cast, so they assume
                        // mtask.TaskId >= lastTaskId. Example: lastTaskId 100, vo.task_id 110,
                        // main task 105 gives 5 / 10 = 0.5.
                        slider.value = (mtask.TaskId - lastTaskId) / (float)(vo.task_id - lastTaskId);
                    }
                    // The bar is hidden once it reaches exactly 1.
                    slider.SetActive(slider.value != 1);
                    // The "0%" format multiplies by 100, so 0.5 is shown as "50%".
                    sliderValue.text = slider.value.ToString("0%");
                    //当前任务ID等于章节任务表的任务ID
                    if (mtask.TaskId == vo.task_id)
                    {
                        // Fighting is offered only while the task is accepted but not yet ready to
                        // commit.
                        btn_fight.SetActive(mtask.Statu == TaskStatu.StatuAccepted && !(mtask.CanCommit));
                        // Reads the button state set on the line above, so the arrow shows only
                        // from chapter 2 on and only with a visible button.
                        arrow.SetActive(vo.chapter >= 2 && btn_fight.gameObject.activeSelf);
                    }
                }
                else
                {
                    condition.SetActive( false );
                    slider.SetActive( false);
                    have.SetActive( false);
                    olock.SetActive(true);
                }
            }
            else
            {
                // With no main task the row shows its unlock condition together with the lock.
                condition.SetActive(true);
                slider.SetActive(false);
                have.SetActive(false);
                olock.SetActive(true);
            }

            

        }

    }
}
