/*
 * Shows the period and description of the holiday activity configured as SysHoliday entry 8, with
 * a button that closes the holiday view and opens the copy navigation view. The view subscribes to
 * no updates, so its text is redrawn from config each time Show runs.
 */
using System;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.vo;
using com.game.module.effect;
using com.u3d.bases.debug;
using com.game;
using com.game.utils;
using PCustomDataType;
using com.game.Public.Confirm;
using com.game.manager;
using Com.Game.Module.Role;
using Com.Game.Module.Boss;
using Assets.Scripts.com.game.consts;
using com.game.Public.Message;
using com.game.sound;

/// <summary>
/// 张灯结彩活动
/// </summary>
namespace com.game.module.HolidayCelebrations
{
    public class CopydoubleView : SimpleView
    {

        UILabel time;
        UILabel info;
        Button btn_go;

        protected override void Init()
        {
            time = FindInChild<UILabel>("time");
            info = FindInChild<UILabel>("tips");
            btn_go = FindInChild<Button>("btn_go");
            // Closes the holiday view first, then opens copy navigation with 280 and the common
            // copy type.
            btn_go.onClick=(o) =>{
                Singleton<HolidayCelebrationsView>.Instance.CloseView();
                Singleton<CopyMainView>.Instance.OpenNavView(280,Com.Game.Module.Copy.CopyType.Common);
            };
        }

        public override void Show()
        {
            base.Show();
            SetData();
        }

        protected override void OnRegiest()
        {
            
        }

        protected override void OnRemove()
        {
           
        }

        void UpdateHandler(object sender, int code)
        {
            
        }

        public void SetData()
        {
            // Each time row holds year, month, day, hour, minute and second; row 0 is the start
            // and row 1 is the end of the period shown.
            SysHoliday sysholidaydata = BaseDataMgr.instance.GetDataById<SysHoliday>(8);
            uint begintime = TimeUtil.ConvertDateTimeInt(new DateTime(sysholidaydata.time[0][0], sysholidaydata.time[0][1], sysholidaydata.time[0][2], sysholidaydata.time[0][3], sysholidaydata.time[0][4], sysholidaydata.time[0][5]));
            uint endtime = TimeUtil.ConvertDateTimeInt(new DateTime(sysholidaydata.time[1][0], sysholidaydata.time[1][1], sysholidaydata.time[1][2], sysholidaydata.time[1][3], sysholidaydata.time[1][4], sysholidaydata.time[1][5]));
            time.text = TimeUtil.GetTimemmddHhmm(begintime) + "—" + TimeUtil.GetTimemmddHhmm(endtime);
            info.text = sysholidaydata.desc;
        }

    }
}
