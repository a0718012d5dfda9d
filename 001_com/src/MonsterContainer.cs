/*
 * A button that shows a monster's head icon over a framed background. Init finds or creates
 * "background" and "icon" child objects, gives each a UISprite and sets the icon atlas. Init must
 * run before setMonster, which reads both sprites. setMonster looks up the monster by id to pick
 * the sprite name, optionally registers a tips popup, and sizes both sprites by quality or by a
 * caller flag.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Tips;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class MonsterContainer : Button
{
    public SysMonsterVo monsterVo;
    private bool isInit;
    private UISprite bgSprite;

    public UISprite SpriteIcon
    {
        get;
        private set;
    }

    public MonsterContainer Init(bool AddBox = true)
    {
        GameObject iconParent;
        if (!this.isInit)
        {
            GameObject mIconParent = base.FindChild("background");
            if (mIconParent == null)
            {
                mIconParent = new GameObject("background");
                mIconParent.transform.parent = base.gameObject.transform;
            }
            // The position and scale are reset even for a child found in the prefab, so it always
            // sits centred on the button at unit scale.
            mIconParent.transform.localPosition = Vector3.zero;
            mIconParent.transform.localScale = Vector3.one;
            this.bgSprite = NGUITools.AddMissingComponent<UISprite>(mIconParent);
            this.bgSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            this.bgSprite.spriteName = "frame_item4";
            // The background is at depth 88 and the icon at 89, so the icon draws over its frame.
            this.bgSprite.depth = 0x58;
            this.bgSprite.SetDimensions(0x58, 0x58);
            iconParent = base.FindChild("icon");
            if (iconParent == null)
            {
                iconParent = new GameObject("icon");
                iconParent.transform.parent = base.gameObject.transform;
            }
            iconParent.transform.localPosition = Vector3.zero;
            iconParent.transform.localScale = Vector3.one;
            this.SpriteIcon = NGUITools.AddMissingComponent<UISprite>(iconParent);
            this.SpriteIcon.depth = 0x59;
            this.SpriteIcon.SetDimensions(0x44, 0x44);
            if (AddBox)
            {
                BoxCollider collider = base.gameObject.AddComponent<BoxCollider>();
                // The collider copies the icon's 68x68 size set just above, not the 88x88
                // background.
                collider.size = (Vector3) this.SpriteIcon.localSize;
            }
            this.SpriteIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
        }
        return this;
    }

    public void setMonster(uint monsterId, ViewLayer layerType = ViewLayer.TopUILabyer, bool bigDiemension = false, bool showTips = true)
    {
        // The monster record is fetched twice by the same id, once for the icon name and again
        // below for quality.
        this.SpriteIcon.spriteName = BaseDataMgr.instance.getSysMonsterVo(monsterId).icon.ToString();
        if (showTips)
        {
            Singleton<TipsManager>.Instance.openTipsByMonsterId(monsterId, this, PopupRule.A_AutoRule, layerType);
        }
        SysMonsterVo tmpVo = BaseDataMgr.instance.getSysMonsterVo(monsterId);
        // Quality 3, or bigDiemension, gives an 88 background with a 77 icon; any other case gives
        // 68 and 48. For example, quality 2 with the default flag ends at 68/48.
        if (bigDiemension || (tmpVo.quality == 3))
        {
            this.bgSprite.SetDimensions(0x58, 0x58);
            this.SpriteIcon.SetDimensions(0x4d, 0x4d);
        }
        else
        {
            this.bgSprite.SetDimensions(0x44, 0x44);
            this.SpriteIcon.SetDimensions(0x30, 0x30);
        }
    }
}
