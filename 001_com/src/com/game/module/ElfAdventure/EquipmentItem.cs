/*
 * Wraps one grid entry of the building panel. The constructor chooses a sprite, a type name and
 * tip text from a type of 1 to 4 plus a number, and wires the entry's background click to the
 * panel's tip popup. SetLock is called later on each level update to switch between the locked and
 * unlocked look.
 */
using UnityEngine;
using com.game.module.test;

namespace com.game.module.ElfAdventure
{
    class EquipmentItem
    {
        /// <summary>
        /// Public so that the panel can clone this entry's object when it needs more grid children.
        /// </summary>
        public GameObject gameObject;
        private UISprite img;
        private UISprite spLock;
        private UILabel name;
        private string typeName;
        public EquipmentItem(GameObject obj, int type, int num, bool showNext)
        {
            gameObject = obj;
            spLock = NGUITools.FindInChild<UISprite>(obj, "lock");
            img = NGUITools.FindInChild<UISprite>(obj, "img");
            name = NGUITools.FindInChild<UILabel>(obj, "name");
            // Shows the "next" marker between items; the panel turns it off for the last one.
            NGUITools.FindChild(obj, "next").SetActive(showNext);
            // Stays empty for a type other than 1 to 4, as does typeName, so the tip and unlocked name
            // are blank.
            string tipsdesc = string.Empty;
            if (type == 1)
            {
                img.spriteName = "jinglingtanxin_tanxianliebiao";
                typeName = LanguageManager.GetWord("ElfAdventureEquipment_100");
                tipsdesc = typeName + LanguageManager.GetWord("ElfAdventureEquipment_200") + num;
            }
            else if (type == 2)
            {
                img.spriteName = "jinglingtanxin_tanxianpinzhi";
                typeName = LanguageManager.GetWord("ElfAdventureEquipment_300");
                // Asks for the quality letter without its colour tag, because here it goes into
                // plain tip text.
                tipsdesc = typeName + LanguageManager.GetWord("ElfAdventureEquipment_400") + Singleton<ElfAdventureEquipment>.Instance.GetQlty(num, false);
            }
            else if (type == 3)
            {
                img.spriteName = "jinglingtanxin_tanxianduiwu";
                typeName = LanguageManager.GetWord("ElfAdventureEquipment_500");
                tipsdesc = typeName + LanguageManager.GetWord("ElfAdventureEquipment_600")+ num;
            }
            else if (type == 4)
            {
                img.spriteName = "jinglingtanxin_lueduocishu";
                typeName = LanguageManager.GetWord("ElfAdventureEquipment_700");
                tipsdesc = typeName + LanguageManager.GetWord("ElfAdventureEquipment_800")+ num;
            }
            // Copied into locals when the item is built, so the click shows the values chosen here
            // rather than anything read later.
            string tipsicon = img.spriteName;
            string tipsname = typeName;
            NGUITools.FindInChild<UIWidgetContainer>(obj, "bg").onClick = delegate (GameObject o) { Singleton<ElfAdventureEquipment>.Instance.SetTips(tipsname, tipsicon, tipsdesc); };
        }
        /// <summary>
        /// Index is the level that unlocks the item. When locked, the item shows the lock, greys
        /// the image and reads "Lv." plus the index and a looked-up word; when unlocked, it shows
        /// its type name.
        /// </summary>
        public void SetLock(int index,bool isLock)
        {
            NGUITools.SetActive(spLock,isLock);
            img.IsGray =  isLock;
            if (isLock)
                name.text = "Lv."+index + LanguageManager.GetWord("ElfAdventureEquipment_900");
            else
                name.text = typeName;
        }
    }
}
