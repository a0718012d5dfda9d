/*
 * Holds one rank row of the promotion overlay: its root object and the name and hp labels found
 * beneath it.
 */
using UnityEngine;

namespace com.game.module.GuildBattle
{
    public class GuildWarPromotionItem
    {
        public UILabel labName;
        public UILabel labHp;

        public GameObject gameObject;

        public GuildWarPromotionItem(GameObject obj)
        {
            gameObject = obj;
            labName = NGUITools.FindInChild<UILabel>(obj, "name");
            labHp = NGUITools.FindInChild<UILabel>(obj, "hp");
        }
    }
}
