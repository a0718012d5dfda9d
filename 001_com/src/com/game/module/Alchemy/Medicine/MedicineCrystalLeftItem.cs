/*
 * Drives one crystal row in the alchemy list. Init must run first with the row's GameObject; it
 * caches the child labels and sprites by fixed child names. SetMedicineInfo then fills the row
 * from a PMedicine entry, reading the shown value from MedicineMode at the crystal's level and
 * putting a localized word in front of it. The entry is kept so that GetType and SetItemSelect can
 * compare types later. showAttrAdd runs a short floating value animation on the shared upValue
 * label.
 */
using UnityEngine;
using Com.Game.Module.Arena;
using com.game.Public.Message;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.vo;
using com.game.module.test;

namespace com.game.module.Alchemy.Medicine
{
    /// <summary>
    /// One crystal row in the left list. It shows the sprite and label of the crystal's own stat
    /// and hides the other stats.
    /// </summary>
    public class MedicineCrystalLeftItem
    {

        private GameObject medicineItem;
        private GameObject selectImg;

        private UILabel activeLabel;
        private UILabel protectLabel;
        private UILabel blessLabel;
        private UILabel dizzinessLabel;
        private UILabel resetLabel;
        private UILabel absorbLabel;
        private UILabel levelLabel;

        private UILabel upValueLabel;

        private UISprite activeImg;
        private UISprite protectImg;
        private UISprite blessImg;
        private UISprite dizzinessImg;
        private UISprite resetImg;
        private UISprite absorbImg;

        private PCustomDataType.PMedicine medicineInfo;


        /// <summary>
        /// Null until Init has run.
        /// </summary>
        public GameObject leftItemGameObejct
        {
            get
            {
                return medicineItem;
            }
        }

        public void Init(GameObject obj)
        {
            medicineItem = obj;
            initView();
        }

        private void initView()
        {
            // Every later method uses these cached fields, so Init must run before any of them,
            // and the prefab must contain children with exactly these names.
            activeLabel = medicineItem.FindInChild<UILabel>("active");
            protectLabel = medicineItem.FindInChild<UILabel>("protect");
            blessLabel = medicineItem.FindInChild<UILabel>("bless");
            dizzinessLabel = medicineItem.FindInChild<UILabel>("dizziness");
            resetLabel = medicineItem.FindInChild<UILabel>("reset");
            absorbLabel = medicineItem.FindInChild<UILabel>("absorb");
            levelLabel = medicineItem.FindInChild<UILabel>("level");

            upValueLabel = medicineItem.FindInChild<UILabel>("upValue");

            // The FindChild result is used directly, so each *_img child must exist for Init to
            // finish.
            activeImg = medicineItem.FindChild("active_img").GetComponent<UISprite>();
            protectImg = medicineItem.FindChild("protect_img").GetComponent<UISprite>();
            blessImg = medicineItem.FindChild("bless_img").GetComponent<UISprite>();
            dizzinessImg = medicineItem.FindChild("dizziness_img").GetComponent<UISprite>();
            resetImg = medicineItem.FindChild("reset_img").GetComponent<UISprite>();
            absorbImg = medicineItem.FindChild("absorb_img").GetComponent<UISprite>();

            selectImg = medicineItem.FindChild("select");
        }

        /// <summary>
        /// 设置晶石属性显示
        /// </summary>
        public void SetMedicineInfo(PCustomDataType.PMedicine info)
        {
            // The entry is stored before the null check, so passing null also forgets the previous
            // crystal, and GetType then returns 0.
            medicineInfo = info;
            int value;
            if (info == null)
            {
                Debug.Log("信息错误.....");
                return;
            }
            ushort level = info.lvl;
            switch (info.type)
            {
                case (byte)PCustomDataType.EMedicine.Attack:
                    // All four stat types read the same MEDICINE_INDEX_ATTRVALUE column; only the
                    // word key and the target label differ. The word and value are joined with no
                    // separator, so a word "Attack" and a value 150 show as "Attack150".
                    value = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(level, info.type, MedicineMode.MEDICINE_INDEX_ATTRVALUE);
                    activeLabel.text = LanguageManager.GetWord("MedicineLeftItem.PLAYER_ATTACK") + value;
                    // Clears any leftover "+delta" from an earlier upgrade animation.
                    upValueLabel.text = "";
                    // Shows the raw level; for example, lvl 12 gives "Lv.12".
                    levelLabel.text = "Lv." + info.lvl;
                    // Each case sets all six sprites, so switching a row from one type to another
                    // also hides the sprite of the old type.
                    activeImg.SetActive(true);
                    protectImg.SetActive(false);
                    blessImg.SetActive(false);
                    dizzinessImg.SetActive(false);
                    resetImg.SetActive(false);
                    absorbImg.SetActive(false);
                    break;
                case (byte)PCustomDataType.EMedicine.HP:
                    value = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(level, info.type, MedicineMode.MEDICINE_INDEX_ATTRVALUE);
                    // HP writes to the bless label and sprite, Defense to protect, and
                    // MagicDefense to dizziness. Reset and absorb are only ever hidden, apart from
                    // the default case.
                    blessLabel.text = LanguageManager.GetWord("MedicineLeftItem.PLAYER_BLOOD") + value;
                    upValueLabel.text = "";
                    levelLabel.text = "Lv." + info.lvl;
                    blessImg.SetActive(true);
                    protectImg.SetActive(false);
                    dizzinessImg.SetActive(false);
                    resetImg.SetActive(false);
                    absorbImg.SetActive(false);
                    activeImg.SetActive(false);
                    break;
                case (byte)PCustomDataType.EMedicine.Defense:
                    value = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(level, info.type, MedicineMode.MEDICINE_INDEX_ATTRVALUE);
                    protectLabel.text = LanguageManager.GetWord("MedicineLeftItem.PLAYER_DEFENSE") + value;
                    upValueLabel.text = "";
                    levelLabel.text = "Lv." + info.lvl;
                    protectImg.SetActive(true);
                    blessImg.SetActive(false);
                    dizzinessImg.SetActive(false);
                    resetImg.SetActive(false);
                    absorbImg.SetActive(false);
                    activeImg.SetActive(false);
                    break;
                case (byte)PCustomDataType.EMedicine.MagicDefense:
                    value = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(level, info.type, MedicineMode.MEDICINE_INDEX_ATTRVALUE);
                    dizzinessLabel.text = LanguageManager.GetWord("MedicineLeftItem.PLAYER_MF") + value;
                    upValueLabel.text = "";
                    levelLabel.text = "Lv." + info.lvl;
                    dizzinessImg.SetActive(true);
                    protectImg.SetActive(false);
                    blessImg.SetActive(false);
                    resetImg.SetActive(false);
                    absorbImg.SetActive(false);
                    activeImg.SetActive(false);
                    break;
                // An unknown type shows only the reset sprite and leaves the labels unchanged.
                default:
                    // The level and upValue text from the previous type are left as they were.
                    blessImg.SetActive(false);
                    protectImg.SetActive(false);
                    dizzinessImg.SetActive(false);
                    activeImg.SetActive(false);
                    resetImg.SetActive(true);
                    absorbImg.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Hides object.GetType; it returns the crystal type, or 0 when unset.
        /// </summary>
        public byte GetType()
        {
            if (medicineInfo != null)
            {
                return medicineInfo.type;
            }
            return 0;
        }

        /// <summary>
        /// 返回晶石选择控制按钮
        /// </summary>
        public Button btnObj
        {
            // Fetched on every read. It is null if the row has no Button component.
            get { return medicineItem.GetComponent<Button>(); }
        }

        /// <summary>
        /// Floats the label down by 100 over 0.5s and restores it after 2s. Calling it again within
        /// 2s moves it from the shifted position.
        /// </summary>
        public void showAttrAdd (string attr)
        {
            upValueLabel.text = attr;
            // The 0.5s tween and the 2s timer run independently. When the timer fires, it moves
            // the label back up by 100 from wherever the label is at that moment, so a correct
            // restore needs the tween to have finished first.
            TweenPosition.Begin(upValueLabel.gameObject, 0.5f, new Vector3(upValueLabel.transform.localPosition.x, upValueLabel.transform.localPosition.y - 100, upValueLabel.transform.localPosition.z));
            vp_Timer.In(2f, delegate ()
            {
                upValueLabel.text = "";
                upValueLabel.transform.localPosition = new Vector3(upValueLabel.transform.localPosition.x, upValueLabel.transform.localPosition.y + 100, upValueLabel.transform.localPosition.z);
               
            });
        }

        /// <summary>
        /// Throws if SetMedicineInfo last got null.
        /// </summary>
        public void SetItemSelect(byte type)
        {
            // Shows the select image only on the row whose kept crystal type equals the given
            // type, and hides it on every other row.
            selectImg.SetActive(medicineInfo.type == type);
        }
    }
}
