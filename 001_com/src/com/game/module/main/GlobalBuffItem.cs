/*
 * Fills one row of the buff list with a buff's name, description, icon and time left, then counts
 * the time down. SetInfo stores endTime and buffId once, and Update reads them every frame. The
 * 999999 entry is filled from world-level data instead of the buff table and shows no timer.
 */
using System;
using UnityEngine;
using msg = Com.Game.Module.Buff;
using com.game.module.test;
using com.game.module.RoleReborn;
using com.game.utils;
using com.game.vo;
using com.game.manager;
using com.game.consts;
using Com.Game.Module.Role;

namespace com.game.module.main
{
    public class GlobalBuffItem : MonoBehaviour
    {
        /// <summary>
        /// End time, compared against Time.realtimeSinceStartup in Update.
        /// </summary>
        private float endTime;

        private com.game.data.SysBuffVo buffVO;

        private UILabel lab_time;
        private UISprite icon;
        private UILabel lab_name;
        private UILabel lab_desc;
        /// <summary>
        /// Stays 0 until SetInfo runs. Both 0 and 999999 stop Update from touching the time label.
        /// </summary>
        private uint buffId = 0;
        private float lastUpdateTime = 0;

        void Awake()
        {
            lab_name = gameObject.FindInChild<UILabel>("lab_name");
            lab_desc = gameObject.FindInChild<UILabel>("lab_desc");
            lab_time = gameObject.FindInChild<UILabel>("lab_time");
            icon = gameObject.FindInChild<UISprite>("sp_icon");
        }
        void Update()
        {

            if (buffId == 0 || buffId == 999999)
            {
                return;
            }
            // Whole seconds left, rounded by Convert.ToInt32. For example, endTime 130.6 at
            // realtime 100.2 gives 30.
            int b = System.Convert.ToInt32(endTime - Time.realtimeSinceStartup);
            if (b > 0)
            {
                // Redraws the label at most once per second of Time.time. Between redraws the
                // label keeps its last text.
                if (Time.time - lastUpdateTime >= 1.0f)
                {
                    lab_time.text = com.game.utils.TimeUtil.GetTimeHhmmss(b);
                    lastUpdateTime = Time.time;
                }
            }
            else
            {
                lab_time.text = "00：00";
            }
        }
        public void SetInfo(msg.BuffData buff)
        {
            if(buff.id == 999999)
            {
                buffId = 999999;
                lab_name.text = ColorUtils.GetColorText("[09C600]", LanguageManager.GetWord("GlobalBuffItem_100") + RoleRebornMode.Instance.GetRebornAndLv((int)RoleMode.Instance.WorldLv));
                // Picks one of three descriptions: level 40 or below, level at or above world
                // level, or otherwise the world-level exp bonus, shown as WorldLvExpAddPercent *
                // 0.01 percent.
                if (MeVo.instance.Level <= 40)
                {
                    lab_desc.text = ColorUtils.GetColorText("[ffffff]", LanguageManager.GetWord("GlobalBuffItem_400"));
                }
                else if (MeVo.instance.Level >= RoleMode.Instance.WorldLv)
                {
                    lab_desc.text = ColorUtils.GetColorText("[ffffff]", LanguageManager.GetWord("GlobalBuffItem_200"));
                }
                else
                {
                    lab_desc.text = ColorUtils.GetColorText("[09C600]", LanguageManager.GetWord("GlobalBuffItem_300") + RoleMode.Instance.WorldLvExpAddPercent * 0.01 + "%");
                }
                lab_time.text = string.Empty;

                icon.SetItemIcon((long)130009);
                return;
            }
            else
            {
                buffVO = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                // The time label is not set here. Update writes it on its next once-per-second
                // tick.
                endTime = buff.endTime; buffId = buff.id;

                lab_name.text = ColorConst.GreenText(buffVO.name);
                lab_desc.text = "[ba926e]" + buffVO.desc;

                icon.SetItemIcon((long)buffVO.res);
            }

        }


    }
}
