/*
 * Extension methods that point an NGUI sprite at an icon atlas and a sprite named after a numeric
 * id. When the id is zero or the lookup finds no atlas, they fall back to a fixed atlas and sprite
 * instead. The item icon asks ItemManager for the atlas by id, while photo-frame and bubble icons
 * always look in the "Wardrobe" atlas. Only the photo-frame path also changes size and depth, so a
 * found frame and its fallback differ in size and draw order.
 */
using Com.Game.Module.Manager;
using com.game.module.test;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public static class ItemSpriteExt
{
    /// <summary>
    /// The id is cast to uint for the atlas lookup, but the sprite name uses the full long value.
    /// </summary>
    public static void SetItemIcon(this UISprite sp, long iconId)
    {
        sp.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId((uint)iconId);
        sp.spriteName = iconId.ToString();
        // The check runs after both assignments, so a missing atlas replaces the id-based sprite
        // name as well.
        if (sp.atlas == null)
        {
            sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            sp.spriteName = "10000";
        }
    }

    public static void SetPhotoFrameIcon(this UISprite sp, long iconId)
    {
        // Zero and a missing "Wardrobe" atlas end in the same state: the common frame sprite at
        // 72x72, depth 25.
        if (iconId != 0L)
        {
            sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("Wardrobe");
            sp.spriteName = iconId.ToString();
            // A found frame is drawn at 85x80 with depth 1000, well above the fallback's depth of
            // 25.
            sp.SetDimensions(0x55, 80);
            sp.depth = 0x3e8;
            if (sp.atlas == null)
            {
                sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                sp.spriteName = "frame_item4";
                sp.SetDimensions(0x48, 0x48);
                sp.depth = 0x19;
            }
        }
        else
        {
            sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            sp.spriteName = "frame_item4";
            sp.SetDimensions(0x48, 0x48);
            sp.depth = 0x19;
        }
    }

    public static void SetBubblesIcon(this UISprite sp, long iconId)
    {
        if (iconId != 0L)
        {
            sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("Wardrobe");
            sp.spriteName = iconId.ToString();
            if (sp.atlas == null)
            {
                sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                sp.spriteName = "LT_shurukuang";
            }
        }
        else
        {
            sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            sp.spriteName = "LT_shurukuang";
        }
    }
}
