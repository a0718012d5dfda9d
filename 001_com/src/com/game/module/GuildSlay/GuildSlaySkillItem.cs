/*
 * Wraps one grid cell of the slay board. It holds the cell's element data, shows the matching
 * skill icon and a selection marker, and tests whether a screen point lies over the cell. The hit
 * radius is a squared viewport distance kept in a static field, so every instance shares it; the
 * first item built measures it.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Manager;

namespace com.game.module.GuildSlay
{
    internal class GuildSlaySkillItem
    {
        public UnityEngine.GameObject gameObject;

        public UISprite icon;

        private UnityEngine.GameObject select;

        private PCustomDataType.PGuildSlayElem data;

        public SysGuildSlayElemVo elemVo;

        private UnityEngine.Camera uiCamera;

        /// <summary>
        /// Squared viewport-space hit radius shared by all items. It stays zero until the first
        /// constructor sets it, so it assumes every cell is drawn at the same scale.
        /// </summary>
        private static float distance;

        public GuildSlaySkillItem(UnityEngine.GameObject obj)
        {
            this.gameObject = obj;
            this.icon = global::NGUITools.FindInChild<UISprite>(obj, "icon");
            this.icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
            this.icon.spriteName = string.Empty;
            this.select = global::NGUITools.FindChild(obj, "select");
            this.uiCamera = global::NGUITools.FindCameraForLayer(this.gameObject.layer);
            if (GuildSlaySkillItem.distance <= 0f)
            {
                // Projects a local offset of (25, 25) from the cell origin, a diagonal of about 35
                // units, and the origin itself into the viewport, then keeps the squared gap
                // between them as the threshold for CheckPoint.
                GuildSlaySkillItem.distance = (this.uiCamera.WorldToViewportPoint(this.gameObject.transform.TransformPoint(new UnityEngine.Vector3(25f, 25f))) - this.uiCamera.WorldToViewportPoint(this.gameObject.transform.position)).sqrMagnitude;
            }
        }

        public PCustomDataType.PGuildSlayElem Data
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value;
                // Looks up the element config by the cell's type and uses that config's icon id,
                // as text, for the sprite name.
                this.elemVo = BaseDataMgr.instance.GetDataById<SysGuildSlayElemVo>((uint)this.data.type);
                this.icon.spriteName = this.elemVo.icon.ToString();
            }
        }

        public bool IsSelect
        {
            get
            {
                return this.select.activeSelf;
            }
            set
            {
                this.select.SetActive(value);
            }
        }

        public bool CheckPoint(UnityEngine.Vector3 position)
        {
            // Both points go into viewport space and z is zeroed, so the test is a flat circle
            // around the cell centre; the caller passes a screen position such as the mouse.
            position = this.uiCamera.ScreenToViewportPoint(position);
            UnityEngine.Vector3 vector = this.uiCamera.WorldToViewportPoint(this.gameObject.transform.position);
            vector.z = (position.z = 0f);
            UnityEngine.Vector3 vector2 = position - vector;
            float sqrMagnitude = vector2.sqrMagnitude;
            return sqrMagnitude < GuildSlaySkillItem.distance;
        }

        public delegate void GuildSlaySkillItemDelegate(GuildSlaySkillItem item);
    }
}
