/*
 * Declares the daily goal panel's view type with an enum for its tabs, and a holder for one growth
 * goal row that has the same widget fields and SetActive as DailyGoalObj.
 */
using Com.Game.Utils;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using XLua;
using PCustomDataType;
using Com.Game.Module.Manager;
using com.game.vo;
using com.game.manager;
using com.game.data;
using com.game.module.effect;
using com.game.Public.UICommon;
using com.game.consts;

namespace com.game.module.DailyGoal
{
    public class DailyGoalView : BaseView<DailyGoalView>
    {
        public DailyGoalView()
        {

        }
        /// <summary>
        /// Tab ids: 1 for daily goals, 2 for growth goals.
        /// </summary>
        public enum NAVIGATION_TYPE
        {
            NAV_DAILY_GOAL = 1,
            NAV_GROW_GOAL = 2,
        }
    }

    public class GrowGoalObj
    {
        public GameObject item;
        public Button join;
        public Button btnGo;
        UILabel numLabel;
        UILabel noLabel;
        UILabel labName;
        UILabel labLastDay;
        UILabel labInfo;
        public float startTime;
        public float endTime;
        UISprite icon;
        UISprite pzk;
        UISprite effect_background;
        UISprite bgImage;

        public GrowGoalObj(GameObject item)
        {

        }
        /// <summary>
        /// Shows or hides the whole row through its item GameObject.
        /// </summary>
        public void SetActive(bool isActive)
        {
            item.SetActive(isActive);
        }

        public void Update(PGrowTask pdg)
        {

        }

    }

}
