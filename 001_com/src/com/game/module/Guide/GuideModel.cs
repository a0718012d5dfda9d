/*
 * Keeps the newbie-guide state shared by the guide module: whether the guide is enabled, whether a
 * guide window is showing, and the player's real weapon, fashion and wing ids. It also decides
 * whether the first entry into a map plays the guide story, and switches AI on or off for every
 * player and pet.
 */
using System.Collections.Generic;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.module.test;
using com.game.vo;

namespace com.game.module.Guide
{
    public class GuideModel : BaseMode<GuideModel> {

        public const int ShowGuideStatuUpdate = 1;
        // 是否开启新手引导功能
        private bool _isShowGuide;

        // 是否展示引导按钮
        public bool FlyingGuideButton;
        // 是否有引导窗口现在在展示
        public bool _bGuideShowing;
        // 初次进地图（主城）是否播放新手引导剧情
        public bool IsFirstGuideMap(uint mapId)
        {
            // Both conditions are required: map 20011 at level 3 returns true, the same map at
            // level 4 returns false.
            return (mapId == 20011 && MeVo.instance.Level <= 3);
        }

        public bool IsGuideShowing
        {
            get { return _bGuideShowing; }
            set
            {
                _bGuideShowing = value;
            }
        }

        public bool IsShowGuide
        {
            get { return _isShowGuide; }
            set
            {
                _isShowGuide = value;
                // Listeners are told with ShowGuideStatuUpdate on every assignment, even when the
                // value does not change.
                DataUpdate(ShowGuideStatuUpdate);
            }
        }
        public void SetObjectActive(bool value)
        {
            IList<PlayerDisplay> list = AppMap.Instance.playerList;
            // A player with no Controller keeps its own AI untouched, but its pet AI is still
            // switched.
            foreach (PlayerDisplay display in list)
            {
                if (display.Controller!=null)
                {
                    display.Controller.AiController.enabled = value;
                }
                display.SetPetAIEnabled(value);
            }
        }
        public uint RealWeaponId;//记录玩家真实穿戴的武器
        public uint RealFashionId;//记录玩家真实穿戴的时装
        public uint RealWingId;
    }
}
