/*
 * Wraps one cloned row of the absorb list. Init must run first to find the exp and name labels and
 * the icon container, then SetItemInfo fills them from a MedicineItemInfo. Dispose only drops the
 * data reference, so the GameObject stays in the view's pool.
 */
using UnityEngine;
using Com.Game.Module.Role;

using com.game.module.test;
namespace com.game.module.Alchemy.Medicine
{
    public class MedicineRightItem
    {
        private GameObject medicineItemGameObejct;

        private UILabel expLabel;
        private UILabel nameLabel;
        private ItemContainer icon;
        private MedicineItemInfo itemData;

        public GameObject gameObejct
        {
            get { return medicineItemGameObejct; }
        }

        public void Init(GameObject obj)
        {
            medicineItemGameObejct = obj;
            this.initView();
        }

        private void initView()
        {
            expLabel = medicineItemGameObejct.FindInChild<UILabel>("exp");
            nameLabel = medicineItemGameObejct.FindInChild<UILabel>("name");
            icon = medicineItemGameObejct.FindChild("icon").AddMissingComponent<ItemContainer>().initContainer();
            // Item tips are switched off on this row's icon.
            icon.setTipsActive(false);
        }
        public void SetItemInfo(MedicineItemInfo info)
        {
           itemData = info;

           // Shows the item's per-item exp string followed by a localized suffix; it is not
           // multiplied by count.
           expLabel.text = itemData.exp + LanguageManager.GetWord("MedicineRightItem_100");
           nameLabel.text = itemData.name;
           icon.setGoods(itemData.goodsId);
           icon.setItemCount((uint)itemData.count);
           icon.updateGoodsSprite();
        }
        public void Dispose()
        {
            itemData = null;
        }
    }
}
