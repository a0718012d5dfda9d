/*
 * Groups string constants for resource paths: the UI root prefab under a zh_CN folder, plus the
 * hit, level-up, HP and MP effect assets.
 */
namespace com.game.consts
{
    //游戏中用到的一些路径
    public class UrlConst
    {

        /// <summary>
        /// ui根路执
        /// </summary>
        public const string UI_ROOT = "zh_CN/prefab/ui/UIRoot";
        public const string EFFECT_HIT = "effect/hit/hit";
         public const string EFFECT_LEVELUP = "effect/other/levelup/levelup";


        public const string EFFECT_ADDHP = "effect/other/addhp/addhp";
        public const string EFFECT_ADDMP = "effect/other/addmp/addmp";
        

           

    }
}
