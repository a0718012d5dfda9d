/*
 * Shows a popup comparing the wing before and after an upgrade. setViweData must be called before
 * the view opens, since it records the old level and the wing id held in growList[0] at that
 * moment. HandleAfterOpenView then reads the new id from WingMode, looks up both SysEquipVo
 * entries and fills the names, icons and level labels. Init wires the mask to close the view and
 * loads a background effect asynchronously.
 */
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.sound;
using com.game.utils;
using Proto;
using UnityEngine;
namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
	internal class WingUpAlert : BaseView<WingUpAlert>
	{
        UISprite bg;
        UIWidgetContainer mask;
        UILabel txtName1;
        UILabel txtName2;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.SCALE;
            }
        }

		protected override void Init ()
		{
            
            bg = FindInChild<UISprite>("info/background");
            mask = FindInChild<UIWidgetContainer>("mask");
            mask.onClick = go =>
            {
                this.CloseView();
            };
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30017"), BgEffectCreatedCallback);
            txtName1 = NGUITools.FindInChild<UILabel>(gameObject, "info/name/label1");
            txtName2 = NGUITools.FindInChild<UILabel>(gameObject, "info/name/label2");
		}

        /// <summary>
        /// Runs when the effect asset has loaded and returns early if the view's object is gone.
        /// Otherwise it parents the effect, raises every particle system's start size and speed by
        /// a factor of 1.2, and moves it to the TopUI layer.
        /// </summary>
        private void BgEffectCreatedCallback(GameObject obj)
        {
            if (null == gameObject) { return; }
            GameObject effect = NGUITools.AddChild(this.gameObject, obj);
            CommonEffectControler.DoGameObject(effect, UrlUtils.GetUIEffectUrl("30017"));
            effect.transform.localPosition = new Vector3(-12.5f, 130f);
            var parties = effect.GetComponentsInChildren<ParticleSystem>(true);
            for (var i = 0; i < parties.Length; i++)
            {
                var p = parties[i];
                p.startSize *= 1.2f;
                p.startSpeed *= 1.2f;
            }
            NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
        }
        private int oldLv;
        private uint oldWingId;
        public void setViweData(int lv)
        {
            this.oldLv = lv;
            // Must be read before WingMode receives the upgraded info, or the old and new ids will
            // match.
            this.oldWingId = Singleton<WingMode>.Instance.wingInfo.growList[0].key;
            
        }
        
        public override void OpenView()
        {
            
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            SoundMgr.Instance.PlayUIAudio("3017");
            NGUITools.SetLayer(mask.gameObject, LayerMask.NameToLayer("Viewport"));
            var oldWigId = this.oldWingId;
            var newWigId = Singleton<WingMode>.Instance.wingInfo.growList[0].key;
            var oldWing = BaseDataMgr.instance.GetDataById<SysEquipVo>(oldWigId);
            var newWing = BaseDataMgr.instance.GetDataById<SysEquipVo>(newWigId);
            var wingInfo = Singleton<WingMode>.Instance.wingInfo;
            txtName1.text = ColorUtils.GetEquipColor(oldWing.color,oldWing.name);
            txtName2.text = ColorUtils.GetEquipColor(newWing.color, newWing.name);
            var itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "info/1")).initContainer();
            itemContainer.setTipsActive(false);
            itemContainer.setGoods((uint)oldWing.id, 0u, false, 0);
            itemContainer.updateGoodsSprite(true);
            itemContainer.setItemCount(0u, false, false);

            var itemContainer1 = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "info/2")).initContainer();
            itemContainer1.setTipsActive(false);
            itemContainer1.setGoods((uint)newWing.id, 0u, false, 0);
            itemContainer1.updateGoodsSprite(true);
            itemContainer1.setItemCount(0u, false, false);
            // Only the old level goes through the localized format; the new level is shown as a
            // bare number.
            NGUITools.FindInChild<UILabel>(gameObject, "info/lv/label1").text = string.Format(LanguageManager.GetWord("WingUpAlert_100"), oldLv);//"1阶造型";
            NGUITools.FindInChild<UILabel>(gameObject, "info/lv/label2").text = wingInfo.level + "";

            // Turning the object off and on makes Unity run its components' disable and enable
            // callbacks again after the content is filled.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }
        

        public override void CloseView()
        {
            
            base.CloseView();
        }
    }
}
