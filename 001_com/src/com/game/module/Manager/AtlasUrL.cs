/*
 * Holds compile-time string pairs for UI atlases, grouped by feature: a bundle path ending in
 * ".assetbundle", and beside it a short name.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using XLua;
using System.Reflection;

namespace Com.Game.Module.Manager {
	public class AtlasUrl{
        //体验首冲
        public const string ExperienceURl = "UI/Experience/ExperienceAtlas.assetbundle";
        /// <summary>
        /// In every pair the short name matches the bundle file name without its extension, e.g.
        /// ExperienceAtlas for ExperienceAtlas.assetbundle.
        /// </summary>
        public const string Experience = "ExperienceAtlas";
        //常用图标
        public const string CommonIconURL = "UI/Icon/CommonIcon/CommonIcon.assetbundle";
		public const string CommonIcon = "CommonIcon";

        /// <summary>
        /// CommonIcon1 sits in its own bundle, although it shares the CommonIcon folder.
        /// </summary>
        public const string CommonIcon1URL = "UI/Icon/CommonIcon/CommonIcon1.assetbundle";
        public const string CommonIcon1 = "CommonIcon1";
        //聊天表情
        public const string ChatAtlasURL = "UI/Chat/ChatAtlas.assetbundle";
        public const string ChatAtlas = "ChatAtlas";

		//怪物头像
		public const string MonsterHeadIconURL = "UI/Icon/MonsterHeadIcon/MonsterHeadAtlas.assetbundle";
		public const string MonsterHeadIcon = "MonsterHeadAtlas";
		//称号头像
		public const string TitleIconURL = "UI/Icon/TitleIcon/TitleIcon.assetbundle";
		public const string TitleIcon = "TitleIcon";
		//技能图标
		public const string SkillIconURL = "UI/Icon/SkillIcon/SkillIcon.assetbundle";
		public const string SkillIcon = "SkillIcon";
		//衣柜相关(皮肤 坐骑..)
		public const string WardrobeURL = "UI/Icon/WardrobeIcon/Wardrobe.assetbundle";
		public const string Wardrobe = "Wardrobe";

    }
}
