/*
 * Crystal screen with a left column of one entry per crystal type and a right column listing owned
 * crystal goods of the selected type, plus the fight value and an absorb button. It listens to
 * MedicineMode and GoodsMode updates and redraws through UpdateAll, which refreshes the left
 * entries, settles the selection and calls SetAbsorbItemInfo for the right side. Both columns
 * clone hidden template rows and only grow their pools, reusing rows on later refreshes. Absorbing
 * sends a one-key upgrade request through MedicineControl.
 */
using System.Collections.Generic;
using System;
using Com.Game.Module.Role;

using UnityEngine;
using com.game.manager;
using com.game.Public.Message;
using com.game.module.Task;
using com.game.data;
using com.game.module.test;
using Assets.Scripts.com.game.module.Role.Goods;

namespace com.game.module.Alchemy.Medicine
{
    /// <summary>
    /// 晶石界面
    /// </summary>
    public class MedicineView : BaseView<MedicineView>
    {

        // 左侧列表信息
        private List<MedicineLeftItem> medicineList;
        // 左侧列表显示
        private GameObject medicineItemLeft;
        private UIGrid medicineItemGridLeft;
        private UIScrollView medicineItemScrollView;

        //右侧列表信息
        private List<MedicineItemInfo> goodList1;
        /// <summary>
        /// Type of the selected crystal; 0 means none is selected yet, and UpdateAll then picks the
        /// first crystal in the list.
        /// </summary>
        private byte selectType;
        // 右侧列表显示
        private GameObject medicineItem;
        /// <summary>
        /// Pool of right-hand rows; rows beyond the current goods count are hidden, never
        /// destroyed.
        /// </summary>
        private List<MedicineRightItem> itemList;
        private UIGrid medicineItemGrid;
        /// <summary>
        /// Number of growth-table rows, read once when the view object is created; once the
        /// selected crystal reaches it, absorbing is no longer offered.
        /// </summary>
        private int Count = BaseDataMgr.instance.GetDataListByType<SysMedicineGrowUpVo>().Count;
    
        public Button btn_absorb;
        public Button btn_purify;
        public UILabel lab_absorb;
        private UILabel lab_noneTip;
        private UILabel lab_fightValue;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            btn_purify = FindInChild<Button>("right/btn_purify");
            btn_purify.onClick = OnPurify;

            medicineItemLeft = this.FindChild("left/content/grid/icon1");
            // The template stays hidden; AddItemLeft clones it, so only the clones are visible.
            medicineItemLeft.SetActive(false);
            medicineItemScrollView  = FindInChild<UIScrollView>("left/content");
            medicineItemGridLeft = FindInChild<UIGrid>("left/content/grid");
            // After each grid layout the scroll view is reset, so the list starts from its top
            // position.
            medicineItemGridLeft.onReposition += medicineItemScrollView.ResetPosition;

            btn_absorb = FindInChild<Button>("right/btn_absorb");
            lab_absorb = FindInChild<UILabel>("right/btn_absorb/label");
            lab_noneTip = FindInChild<UILabel>("right/noneTip");
            lab_fightValue = FindInChild<UILabel>("right/txt1");

            btn_absorb.onClick = AbsorbOnClick;

            
            medicineItem = gameObject.FindChild("right/content/grid/item1");
            medicineItem.SetActive(false);
            UIScrollView medicineItemScrollView1 = FindInChild<UIScrollView>("right/content");
            medicineItemGrid = FindInChild<UIGrid>("right/content/grid");
            medicineItemGrid.onReposition += medicineItemScrollView1.ResetPosition;
 
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MedicineMode>.Instance.dataUpdated += UpdateMedicineInfoHander;
            // Goods changes matter too, since the right column and the absorb check depend on the
            // bag contents.
            Singleton<GoodsMode>.Instance.dataUpdated += UpdateMedicineInfoHander;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MedicineMode>.Instance.dataUpdated -= UpdateMedicineInfoHander;
            Singleton<GoodsMode>.Instance.dataUpdated -= UpdateMedicineInfoHander;
        }

        /// <summary>
        /// A goods update with UPDATE_GOODS and both MedicineMode codes all lead to a full
        /// UpdateAll; other codes are ignored.
        /// </summary>
        private void UpdateMedicineInfoHander(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    UpdateAll();
                }
            }
            else if (sender == Singleton<MedicineMode>.Instance)
            {
                if (code == Singleton<MedicineMode>.Instance.UPDATE_MEDICINE_LIST)
                {
                    UpdateAll();
                }
                if (code == Singleton<MedicineMode>.Instance.UPDATE_MEDICINE)
                {
                    UpdateAll();
                }
            }
        }

        public void setSelectedType (byte selectType)
        {
            this.selectType = selectType;
        }

        private void AddItemLeft()
        {
            MedicineLeftItem item = new MedicineLeftItem();
            // Clones the hidden template under the left grid and routes its button click to
            // LeftItemOnClick.
            GameObject _gameObject = NGUITools.AddChild(medicineItemGridLeft.gameObject, medicineItemLeft.gameObject);
            Button btn = _gameObject.GetComponent<Button>();
            btn.onClick = LeftItemOnClick;
            item.Init(_gameObject);
            medicineList.Add(item);
        }

        private void UpdateAll()
        {
            UpdateFightPoint();
            List<PCustomDataType.PMedicine> medicines = Singleton<MedicineMode>.Instance.medicineInfos;
            byte i;
            // The first call creates one left entry per crystal, which needs medicineInfos to be
            // filled already.
            if (medicineList == null)
            {
                medicineList = new List<MedicineLeftItem>(medicines.Count);
                for (i = 0; i < medicines.Count; i++)
                {                  
                    AddItemLeft();
                }
            }
            //补充(晶石数量变化让)list内的崔糕个数
            int _count = medicineList.Count;
            // If the crystal count grows later, the extra entries are added; the pool never
            // shrinks, and surplus entries receive null below.
            if (_count < medicines.Count)
            {
                for (byte index = 0; index < medicines.Count - _count; index++)
                {
                    AddItemLeft();
                }
            }
            int value = 0;
            foreach (MedicineLeftItem _item in medicineList)
            {
                _item.SetMedicineInfo(value < medicines.Count ? medicines[value] : null);
                value ++;
            }

            if (medicines.Count > 0)
            {
                // A selection made earlier, through setSelectedType or a click, is kept across
                // refreshes.
                if (selectType == 0)
                {
                    selectType = medicines[0].type;
                }
                SetLeftSelectItem();
            }
            medicineItemGridLeft.Reposition();

            // The callback runs once after a refresh and is then cleared, so it does not fire on
            // the next update.
            if(updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
        }

        private void UpdateOne ()
        {
            UpdateFightPoint();
            PCustomDataType.PMedicine oldMedicine = Singleton<MedicineMode>.Instance.oldMedicine;
            PCustomDataType.PMedicine newMedicine = Singleton<MedicineMode>.Instance.GetMedicineByType(oldMedicine.type);

            byte type = oldMedicine.type;
            int maxAttr = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(oldMedicine.lvl, type, MedicineMode.MEDICINE_INDEX_ATTRID);
            int oldAttr = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(oldMedicine.lvl, type, MedicineMode.MEDICINE_INDEX_ATTRVALUE);
            int newAttr = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(newMedicine.lvl, type, MedicineMode.MEDICINE_INDEX_ATTRVALUE);

            MedicineLeftItem item = null;
            int k = 0;
            for (; k < medicineList.Count; k++)
            {
                if (medicineList[k].GetType() == type)
                {
                    item = medicineList[k];
                    break;
                }
            }
            if (item != null)
            {
                item.SetMedicineInfo(Singleton<MedicineMode>.Instance.medicineInfos[k]);
                if ((newAttr - oldAttr) > 0)
                {
                    item.showAttrAdd("+" + (newAttr - oldAttr));
                }
            }

            SetAbsorbItemInfo();
        }

        private void UpdateFightPoint()
        {
            lab_fightValue.text = LanguageManager.GetWord("MedicineView_100") + Singleton<MedicineMode>.Instance.totalFightValue;
        }

        /// <summary>
        /// 一键提纯
        /// </summary>
        /// <param name="go"></param>
        private void OnPurify(GameObject go)
        {

        }

        /// <summary>
        /// 吞噬
        /// </summary>
        /// <param name="go"></param>
        public void AbsorbOnClick(GameObject go)
        {
            // Nothing happens until a crystal is selected.
            if (selectType > 0)
            {
                //检查库存
                if (goodList1.Count == 0)
                {
                    // goodList1 was filled by the last SetAbsorbItemInfo for the selected type;
                    // with no matching goods a guide view opens instead of sending a request.
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(5);
                    return;
                }
                UpgradeMedicine();
            }
        }

        /// <summary>
        /// 晶石吞噬
        /// </summary>
        public void UpgradeMedicine()
        {
            // The redraw does not happen here but through the update handlers registered above.
            Singleton<MedicineControl>.Instance.medicineOnekeyUpgrade();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // A full redraw on each open, along the same path the update handlers use.
            UpdateAll();
        }

        /// <summary>
        /// 左侧选中物品
        /// </summary>
        private void SetLeftSelectItem()
        {
            // The absorb button is shown only while the selected crystal's level is below the
            // growth-row count; for example, with 50 rows a level 50 crystal hides it.
            btn_absorb.SetActive((Singleton<MedicineMode>.Instance.medicineInfos.Find((PCustomDataType.PMedicine o) =>
            {
                return o.type == selectType;
            }).lvl < Count));
            // Each entry compares its own type with selectType to set its highlight.
            foreach (MedicineLeftItem _item in medicineList)
            {
                _item.SetItemSelect(selectType);
            }
            SetAbsorbItemInfo();
        }

        private void LeftItemOnClick(GameObject go)
        {
            foreach (MedicineLeftItem  _item in medicineList)
            {
                // Matches the clicked clone to its entry; if none matches, the previous selection
                // stays.
                if (_item.leftItemGameObejct == go)
                {
                    selectType = _item.GetType();
                    break;
                }
            }
            SetLeftSelectItem();
        }

        /// <summary>
        /// 右侧信息更新
        /// </summary>
        private void SetAbsorbItemInfo()
        {
            GameObject obj;
            //右侧界面
            List<PCustomDataType.PGoods> goodsList = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(Com.Game.Module.Role.GoodsMode.GoodsType.Medicine, selectType);
            goodList1 = GetMedicineItems(goodsList);

            if (goodList1.Count > 0)
            {
                lab_noneTip.SetActive(false); 
                lab_absorb.text = LanguageManager.GetWord("MedicineView_700");
            }
            else
            {
                lab_noneTip.SetActive(true); 
                lab_absorb.text = LanguageManager.GetWord("MedicineView_800");
            }

            int count = goodList1.Count;
            if (itemList == null)
            {
                itemList = new List<MedicineRightItem>();
            }
            // Every pooled row is hidden first, then only the first count rows are refilled and
            // shown, so rows left over from a previous type disappear.
            for (int j = 0; j < itemList.Count; j++)
            {
                itemList[j].gameObejct.SetActive(false);
            }

            for (int i = 0; i < count; i++)
            {
                if (i >= itemList.Count)
                {
                    // New rows are created only when the pool is smaller than the goods list.
                    obj = NGUITools.AddChild(medicineItemGrid.gameObject, medicineItem.gameObject);
                    MedicineRightItem item = new MedicineRightItem();
                    item.Init(obj);
                    itemList.Add(item);
                }
                itemList[i].SetItemInfo(goodList1[i]);
                itemList[i].gameObejct.SetActive(true);
            }
            medicineItemGrid.Reposition();
        }

        /// <summary>
        /// 定位并返回需要高亮提示的溶炼按钮上
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Button CheckGuideButton(byte type)
        {
            // Finds the button of the entry for the given type so it can be highlighted. The list
            // may come back reordered by on-screen position, with the scroll view moved so the
            // entry is visible.
            List<MedicineLeftItem> _medicineList = SetViewPos(type);
            foreach (MedicineLeftItem _item in _medicineList)
            {
                if (_item.GetType() == type)
                {
                    return _item.btnObj;
                }
            }
            return null;
        }

        /// <summary>
        /// 定位对应晶石
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private List<MedicineLeftItem> SetViewPos(byte type)
        {
            // With four or fewer entries no sorting or scrolling happens, and the original list is
            // returned.
            if (medicineList.Count <= 4)
            {
                return medicineList;
            }
            List<MedicineLeftItem> medicineItem_temp = new List<MedicineLeftItem>();
            for (int i = 0; i < medicineList.Count; i++)
            {
                medicineItem_temp.Add(medicineList[i]);
            }
            // Sorts a copy from top to bottom by world y, so the index equals the visual row.
            medicineItem_temp.Sort(CompareByPosYFunc);
            int num = 0;
            for (int i = 0; i < medicineItem_temp.Count; i++)
            {
                if (medicineItem_temp[i].GetType() == type)
                {
                    // If the type is absent, num stays 0 and the view scrolls to the start.
                    num = i;
                    break;
                }
            }
            // Entries from the fifth row down move the list to the fixed offset; earlier ones
            // reset it to the start.
            if (num >= 4)
            {
                medicineItemScrollView.MoveAbsolute(new Vector3(0f, 1.36f, 0f));
            }
            else
            {
                medicineItemScrollView.MoveAbsolute(new Vector3(0f, 0f, 0f));
            }
            return medicineItem_temp;
        }

        /// <summary>
        /// A higher y sorts first, giving descending order by height; equal heights compare as 0,
        /// and List.Sort then keeps no guaranteed order between them.
        /// </summary>
        public int CompareByPosYFunc(MedicineLeftItem left, MedicineLeftItem right)
        {
            if (left.leftItemGameObejct.transform.position.y > right.leftItemGameObejct.transform.position.y)
            {
                return -1;
            }
            else if (left.leftItemGameObejct.transform.position.y < right.leftItemGameObejct.transform.position.y)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 对同类基因进行数量的叠加，同时配置经验值
        /// </summary>
        /// <param name="goodsList"></param>
        /// <returns></returns>
        public List<MedicineItemInfo> GetMedicineItems(List<PCustomDataType.PGoods> goodsList)
        {
            // Builds one info per goods id; stacks with the same id add their counts, so two
            // stacks of id 7 with counts 3 and 5 give one entry with count 8.
            List<MedicineItemInfo> medicineInfos = new List<MedicineItemInfo>();
            foreach (PCustomDataType.PGoods item in goodsList)
            {
                bool isContains = false;
                foreach (MedicineItemInfo medicine in medicineInfos)
                {
                    if (medicine.goodsId == item.goodsId)
                    {
                        medicine.count = medicine.count + (int)item.count;
                        isContains = true;
                        break;
                    }
                }
                if (!isContains)
                {
                    // Name and exp come from the item table the first time an id appears; exp
                    // stays the per-item string and is not multiplied by count.
                    SysItemVo GoodsItem = BaseDataMgr.instance.getGoodsVo(item.goodsId);
                    MedicineItemInfo info = new MedicineItemInfo();
                    info.count = (int)item.count;
                    info.goodsId = item.goodsId;
                    info.name = GoodsItem.name;
                    info.exp = GoodsItem.other;
                    medicineInfos.Add(info);
                }
            }
            return medicineInfos;
        }
    }
}
