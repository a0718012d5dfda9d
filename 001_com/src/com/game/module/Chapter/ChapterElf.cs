/*
 * Drives one chapter panel: it shows the chapter's name and condition, loads the chapter's elf or
 * holy model, and shows that model's fight power. It also decides whether the claim button or the
 * condition text is visible. The constructor looks up widgets under the panel's own object and
 * under a shared parent, and it wires the claim button to send the current chapter id to
 * TaskModel. SetChapterVo must run before OnGet or ReCheckIsGet does anything useful, because both
 * read dataVo. The model arrives asynchronously through LoadModelComplete, which parents it under
 * the mode object.
 */
namespace com.game.module.Chapter
{
    using Assets.Scripts.com.game.consts;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.module.Task;
    using com.game.vo;
    using com.u3d.bases.display;
    using com.u3d.bases.display.character;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class ChapterElf
    {
        public GameObject gameObject;
        private BaseDisplay modeDisplay;
        private UILabel labTitle;
        private UILabel labTitle1;
        private UILabel labCondition;
        private GameObject have;
        private GameObject mask;
        public GameObject mode;
        /// <summary>
        /// The chapter last passed to SetChapterVo; OnGet and ReCheckIsGet read its id and
        /// task_finish.
        /// </summary>
        public SysChapterVo dataVo;
        private Button btn_call;
        public GameObject btn_next;
        private UILabel zhanlivalue;
        private GameObject none;
        public bool isOpen;

        /// <summary>
        /// labCondition, have and btn_call are looked up under parent, while every other widget is
        /// looked up under gobj.
        /// </summary>
        public ChapterElf(GameObject gobj, GameObject parent)
        {
            this.gameObject = gobj;
            this.labTitle = NGUITools.FindInChild<UILabel>(this.gameObject, "title");
            this.labTitle1 = NGUITools.FindInChild<UILabel>(this.gameObject, "title1");
            this.labCondition = NGUITools.FindInChild<UILabel>(parent, "condition");
            this.have = NGUITools.FindChild(parent, "have");
            this.mask = NGUITools.FindChild(this.gameObject, "mask");
            this.mode = NGUITools.FindChild(this.gameObject, "mode");
            this.btn_next = NGUITools.FindChild(this.gameObject, "btn_next");
            this.btn_call = NGUITools.FindInChild<Button>(parent, "btn_call");
            this.zhanlivalue = NGUITools.FindInChild<UILabel>(this.gameObject, "zhanlisprite/zhanli");
            this.none = NGUITools.FindChild(this.gameObject, "none");
            this.btn_call.onClick = new UIWidgetContainer.VoidDelegate(this.OnGet);
        }

        /// <summary>
        /// Asks TaskModel to claim the shown chapter; dataVo must already be set by SetChapterVo.
        /// </summary>
        private void OnGet(GameObject go)
        {
            Singleton<TaskModel>.Instance.GetTaskChapter(this.dataVo.id);
        }

        public void SetChapterVo(SysChapterVo vo, bool isOpen)
        {
            ElfNVo vo4;
            Dictionary<PropertyConst, int> dictionary;
            int num2;
            PropertyConst const2;
            uint num3;
            HolyVo vo6;
            Dictionary<PropertyConst, int> dictionary2;
            int num4;
            PropertyConst const4;
            uint num5;
            TaskVo currentMainTaskVo;
            bool flag;
            this.isOpen = isOpen;
            this.dataVo = vo;
            // Keeps the existing model when the type and id are unchanged. The early return also
            // skips every label and button update below; only isOpen and dataVo have been
            // refreshed by then.
            if (this.modeDisplay != null)
            {
                if ((vo.type == 1) && (this.modeDisplay is ElfDisplay))
                {
                    if (vo.elf == this.modeDisplay.GetMeVoByType<ElfNVo>().m_ElfId)
                    {
                        return;
                    }
                }
                else if ((vo.type == 2) && (this.modeDisplay is HolyDisplay))
                {
                    if (vo.elf == this.modeDisplay.GetMeVoByType<HolyVo>().m_HolyId)
                    {
                        return;
                    }
                }
                // The type differs or the id changed, so the old model is released before a new
                // one is created.
                this.modeDisplay.Dispose();
                this.modeDisplay = null;
            }
            // An elf id of zero shows the "none" placeholder and clears the secondary title
            // instead of loading a model.
            if (vo.elf > 0)
            {
                if (vo.type == 1)
                {
                    vo4 = new ElfNVo();
                    // The callback is attached before creation so that LoadModelComplete can place
                    // the model once it has loaded.
                    vo4.ModelLoadCallBack = new Action<BaseDisplay>(this.LoadModelComplete);
                    vo4.m_ElfId = vo.elf;
                    this.modeDisplay = DisplayCreater.CreateElfN(vo4, false, false, 0x299c);
                    this.labTitle1.text = vo4.ElfNInfo.name;
                    // Each att row is a [property, value] pair, and repeated properties are
                    // summed. For example, rows [1,50], [2,10], [1,30] give {1:80, 2:10}.
                    dictionary = new Dictionary<PropertyConst, int>();
                    num2 = 0;
                    while (num2 < vo4.ElfNInfo.att.Length)
                    {
                        const2 = (PropertyConst) ((int) vo4.ElfNInfo.att[num2][0]);
                        if (!dictionary.ContainsKey(const2))
                        {
                            dictionary.Add(const2, (int) vo4.ElfNInfo.att[num2][1]);
                        }
                        else
                        {
                            dictionary[const2] += (int) vo4.ElfNInfo.att[num2][1];
                        }
                        num2++;
                    }
                    UILabel zhanlivalue = this.zhanlivalue;
                    // Fight power is computed from the summed properties, the attribute type
                    // derived from the player's job, and the player's level.
                    num3 = GoodsConst.CalcFightPoint(dictionary, VoUtils.getAttType((int) MeVo.instance.job), MeVo.instance.Level, true);
                    zhanlivalue.text = num3.ToString();
                }
                else if (vo.type == 2)
                {
                    vo6 = new HolyVo();
                    vo6.ModelLoadCallBack = new Action<BaseDisplay>(this.LoadModelComplete);
                    vo6.m_HolyId = vo.elf;
                    this.modeDisplay = DisplayCreater.CreateHOLY(vo6, false);
                    this.labTitle1.text = vo6.ElfNInfo.name;
                    // Same aggregation as the type 1 branch, but over the holy model's config.
                    dictionary2 = new Dictionary<PropertyConst, int>();
                    num4 = 0;
                    while (num4 < vo6.ElfNInfo.att.Length)
                    {
                        const4 = (PropertyConst) ((int) vo6.ElfNInfo.att[num4][0]);
                        if (!dictionary2.ContainsKey(const4))
                        {
                            dictionary2.Add(const4, (int) vo6.ElfNInfo.att[num4][1]);
                        }
                        else
                        {
                            dictionary2[const4] += (int) vo6.ElfNInfo.att[num4][1];
                        }
                        num4++;
                    }
                    UILabel label2 = this.zhanlivalue;
                    num5 = GoodsConst.CalcFightPoint(dictionary2, VoUtils.getAttType((int) MeVo.instance.job), MeVo.instance.Level, true);
                    label2.text = num5.ToString();
                }
                this.none.SetActive(false);
            }
            else
            {
                this.none.SetActive(true);
                this.labTitle1.text = null;
            }
            this.labCondition.text = vo.condition_desc;
            this.labTitle.text = vo.name;
            // The claim state below depends on the player's current main task and on which
            // chapters TaskModel has already recorded as claimed.
            currentMainTaskVo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            if (isOpen)
            {
                this.mask.SetActive(false);
                flag = Singleton<TaskModel>.Instance.taskChapters.Contains(vo.id);
                // The button is shown only when a main task exists, its id is past the chapter's
                // task_finish, and the chapter is not yet claimed. For example, task_finish 100,
                // current task 101 and unclaimed gives a visible button.
                this.btn_call.SetActive(((currentMainTaskVo != null) && (currentMainTaskVo.TaskId > this.dataVo.task_finish)) && !flag);
                // The condition text is shown only when the chapter is neither claimed nor
                // claimable.
                NGUITools.SetActive(this.labCondition, !flag && !this.btn_call.gameObject.activeSelf);
            }
            else
            {
                // A locked chapter is masked, always shows its condition, and never offers the
                // claim button.
                this.mask.SetActive(true);
                NGUITools.SetActive(this.labCondition, true);
                this.btn_call.SetActive(false);
            }
        }

        /// <summary>
        /// Re-evaluates claim visibility after task data changes. It only acts when the chapter has
        /// a positive task_finish that the current main task has passed; otherwise the widgets keep
        /// their state. It does not consult isOpen.
        /// </summary>
        public void ReCheckIsGet()
        {
            TaskVo currentMainTaskVo;
            bool flag;
            if (this.dataVo != null)
            {
                currentMainTaskVo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
                if (((this.dataVo.task_finish > 0) && (currentMainTaskVo != null)) && (currentMainTaskVo.TaskId > this.dataVo.task_finish))
                {
                    flag = Singleton<TaskModel>.Instance.taskChapters.Contains(this.dataVo.id);
                    this.btn_call.SetActive((currentMainTaskVo.TaskId > this.dataVo.task_finish) && !flag);
                    NGUITools.SetActive(this.labCondition, !flag && !this.btn_call.gameObject.activeSelf);
                }
            }
        }

        /// <summary>
        /// Completion callback for the model load. The Unity null check on gameObject catches a
        /// destroyed panel, in which case the loaded model is disposed rather than leaked.
        /// </summary>
        private void LoadModelComplete(BaseDisplay go)
        {
            if (!this.gameObject)
            {
                go.Dispose();
            }
            else
            {
                this.modeDisplay = go;
                // Parents the model under the mode anchor, offsets it upward, and scales it up so
                // it is visible inside the UI hierarchy.
                this.modeDisplay.GoBase.transform.parent = this.mode.transform;
                this.modeDisplay.GoBase.transform.localPosition = new Vector3(0f, 0x1e, 0f);
                this.modeDisplay.GoBase.transform.localScale = new Vector3(200f, 200f, 200f);
                // The model's layer is copied from the anchor so that the same camera renders it.
                NGUITools.SetLayer(this.modeDisplay.GoBase, this.mode.layer);
                this.modeDisplay.GoBase.SetActive(true);
                this.modeDisplay.ChangeDire(3);
                this.modeDisplay.PlayUIShow(null, false);
            }
        }
    }
}
