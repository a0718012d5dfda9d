/*
 * Drives one row of the medicine list. Init must be called first with the row's GameObject; it
 * caches the child widgets by name and hides the hhhd object, the added-attribute label and the
 * selection highlight. SetMedicineInfo then fills the row from a PMedicine and hides the row for
 * null. The other methods show the selection, play a rising attribute-gain label and drop the
 * stored info. The level cap, attribute values, required experience, icon and item availability
 * come from BaseDataMgr, MedicineMode, MeVo, GoodsMode and MedicineView.
 */
namespace com.game.module.Alchemy.Medicine
{
    using com.game.data;
    using com.game.manager;
    using Com.Game.Module.Role;
    using com.game.module.test;
    using com.game.vo;
    using PCustomDataType;
    using UnityEngine;

    /// <summary>
    /// 药剂左边列表行
    /// </summary>
    public class MedicineLeftItem
    {
        /// <summary>
        /// Public so the owner can reach the row object and its Button.
        /// </summary>
        public GameObject leftItemGameObejct;
        private UISprite Icon;
        private UILabel labName;
        private UILabel labAttr;
        private UILabel labAttrAdd;
        private UISprite selectIcon;
        private GameObject hhhd;
        public Button btnObj;
        private UIProgressBar expProgressBar;
        private UILabel lblProgressValue;

        /// <summary>
        /// Set by SetMedicineInfo, which may set it to null, and cleared by Dispose; SetItemSelect
        /// treats null as not selected.
        /// </summary>
        private PMedicine medicineInfo;

        /// <summary>
        /// 初始化GameObject
        /// </summary>
        /// <param name="obj"></param>
        public void Init(GameObject obj)
        {
            leftItemGameObejct = obj;
            initView();
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void initView()
        {
            // Children are found by these exact names and paths, such as progress/Label under
            // progress.
            btnObj = leftItemGameObejct.GetComponent<Button>();
            Icon = NGUITools.FindInChild<UISprite>(leftItemGameObejct, "icon");
            hhhd = NGUITools.FindChild(leftItemGameObejct, "hhhd");
            hhhd.SetActive(false);
            labName = NGUITools.FindInChild<UILabel>(leftItemGameObejct, "lable_name");
            labAttr = NGUITools.FindInChild<UILabel>(leftItemGameObejct, "lable_attr");
            labAttrAdd = NGUITools.FindInChild<UILabel>(leftItemGameObejct, "lable_attr_add");
            NGUITools.SetActive(labAttrAdd, false);
            selectIcon = NGUITools.FindInChild<UISprite>(leftItemGameObejct, "SelectedBackground");
            NGUITools.SetActive(selectIcon, false);

            lblProgressValue = NGUITools.FindInChild<UILabel>(leftItemGameObejct, "progress/Label");
            expProgressBar = NGUITools.FindInChild<UIProgressBar>(leftItemGameObejct, "progress");

            Icon.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");            //设置ICON图集

        }

        /// <summary>
        /// 设置药剂信息
        /// </summary>
        /// <param name="info"></param>
        public void SetMedicineInfo(PMedicine info)
        {
            medicineInfo = info;

            // A null info hides the whole row and returns before any table lookups; medicineInfo
            // has already been set to null.
            if (info == null)
            {
                leftItemGameObejct.SetActive(false);
                return;
            }
            else
            {
                leftItemGameObejct.SetActive(true);
            }
            // The maximum level is the number of grow-up records; with 50 records, level 3 shows
            // as "Lv. 3/50" after the name.
            var maxLevel = BaseDataMgr.instance.GetDataListByType<SysMedicineGrowUpVo>().Count;
            labName.text = BaseDataMgr.instance.GetDataById<SysMedicineVo>((uint)info.type).name + string.Format("    Lv. {0}/{1}", medicineInfo.lvl, maxLevel); //设置药剂等级
            // 属性+X
            var valueId = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(medicineInfo.lvl, info.type, 0);
            var valueType = MeVo.instance.GetAttrValueById(valueId);
            // The same level and type are looked up twice: index 0 gives the id passed to
            // GetAttrValueById, and index 1 gives the bonus that is displayed.
            var valueInfo = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(medicineInfo.lvl, info.type, 1);
            // The attribute name key appends the type number, so type 2 reads
            // MedicineView.MedicineAttr2.
            labAttr.text = string.Format("{0} +{1}", LanguageManager.GetWord("MedicineView.MedicineAttr" + info.type), valueInfo); //设置药剂属性加成

            //经验进度条
            var levelUpExp = Singleton<MedicineMode>.Instance.GetMedicineExp(medicineInfo.lvl);
            // Zero exp sets the bar to 0 without dividing; otherwise, for example, exp 30 of 120
            // gives 0.25.
            expProgressBar.value = info.exp == 0 ? 0 : 1.0f * info.exp / levelUpExp;
            lblProgressValue.text = string.Format("{0}/{1}", info.exp, levelUpExp);
            //满级后隐藏经验条
            expProgressBar.SetActive(medicineInfo.lvl < maxLevel);

            // When the atlas lacks the table's icon the sprite falls back to 100000; when the
            // atlas is null the name stays as set and pixel-perfect sizing is skipped.
            Icon.spriteName = BaseDataMgr.instance.getMedicineVoList(medicineInfo.type).icon.ToString();
            UIAtlas atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            if (atlas != null)
            {
                Icon.atlas = atlas;
                if (atlas == null || atlas.GetSprite(Icon.spriteName) == null)
                {
                    Icon.spriteName = "100000";        //默认图片
                }
                Icon.MakePixelPerfect();
            }

            // hhhd is shown only when the matching medicine goods yield at least one item and the
            // medicine is below the level cap.
            var vos = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Medicine, info.type);
            var items = Singleton<MedicineView>.Instance.GetMedicineItems(vos);
            if (items.Count > 0 && medicineInfo.lvl < maxLevel)
                hhhd.SetActive(true);
            else
                hhhd.SetActive(false);
        }

        /// <summary>
        /// 展示属性加成文字
        /// </summary>
        /// <param name="str"></param>
        public void showAttrAdd(string str)
        {
            // AddMissingComponent reuses an existing TweenPosition on later calls; the end handler
            // hides the label and rewinds the tween for the next play.
            TweenPosition tp = NGUITools.AddMissingComponent<TweenPosition>(labAttrAdd.gameObject);
            EventDelegate.Add(tp.OnEnd, () =>
            {
                NGUITools.SetActive(labAttrAdd, false);
                tp.ResetToBeginning();
            });


            // The label starts 10 units right of the attribute label's right edge and rises 40
            // units over one second; with x 0, width 100 and y 20 it goes from (110, 20) to (110,
            // 60).
            float x = labAttr.transform.localPosition.x + labAttr.width + 10;
            float y = labAttr.transform.localPosition.y;
            tp.from = new Vector3(x, y);
            tp.to = new Vector3(x, y + 40);
            tp.duration = 1;
            tp.method = UITweener.Method.EaseIn;

            labAttrAdd.transform.localPosition = tp.from;
            labAttrAdd.text = str;
            tp.PlayForward();
            NGUITools.SetActive(labAttrAdd, true);
        }

        public byte GetType()
        {
            return medicineInfo.type;
        }

        public void SetItemSelect(byte type)
        {
            // Only the row whose info type equals the given type is highlighted, and a row with no
            // info is never highlighted.
            NGUITools.SetActive(selectIcon, medicineInfo != null && type == medicineInfo.type);
        }
        public void Dispose()
        {
            // Only the info reference is dropped; the cached widgets and the GameObject are kept.
            medicineInfo = null;
        }
    }
}
