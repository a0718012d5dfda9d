/*
 * Displays one exchange entry: up to two cost items, the target item, a status label and an
 * exchange button that sends the entry's id to ExchangeControl. SetData stores the entry and
 * redraws it, and Init finds the child widgets once, on first use.
 */
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using Assets.Scripts.com.game.module.MagicCrystalExchange;
class ExchangeItem : MonoBehaviour
{
    public PCustomDataType.PDailyExchange vo;
    private ItemContainer item1;
    private ItemContainer item2;
    private ItemContainer targetItem;

    public Button btn;

    private UILabel label;

    private bool isInited = false;
    void Init()
    {
        // This guard lets both SetData and UpdateView call Init while the widgets are bound only
        // once.
        if (isInited)
            return;
        isInited = true;
        item1 = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(this.gameObject,"item1")).initContainer();
        item2 = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(this.gameObject, "item2")).initContainer();
        targetItem = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(this.gameObject, "targetItem")).initContainer();
        btn = NGUITools.FindInChild<Button>(this.gameObject, "btn");
        label = NGUITools.FindInChild<UILabel>(this.gameObject, "label");
        btn.onClick = OnExchange;
    }
    void OnExchange(GameObject go) {
        // Always requests one exchange of this entry.
        Singleton<ExchangeControl>.Instance.request2(vo.id,1);
    }
    void UpdateView()
    {
        Init();
        // Type 0 entries show no label and keep the button enabled. Other types show a level
        // requirement while the player's level is below lvlLimit, otherwise the remaining count,
        // and disable the button when count is 0.
        if (vo.type == 0)
        {
            label.text = string.Empty;
            btn.transform.localPosition = new Vector3(179.6f,-14.9f,0);
            btn.isEnabled = true;
            
        }
        else
        {
            btn.transform.localPosition = new Vector3(179.6f, -14.9f, 0);
            if (MeVo.instance.Level < vo.lvlLimit)
            {
                label.text = LanguageManager.GetWord("ExchangeView_600") + vo.lvlLimit;
            }
            else
            {
                label.text = vo.type == 1 ? string.Format(LanguageManager.GetWord("ExchangeView_700"), vo.count) : string.Format(LanguageManager.GetWord("ExchangeView_800"), vo.count);

            }
            btn.isEnabled = vo.count == 0 ? false : true;
        }
        
        // With two or more costs, item1 and item2 show the first two; with one, item1 is hidden
        // and item2 shows it, so costList needs at least one entry.
        if (vo.costList.Count>1)
        {
            item1.SetActive(true);
            UpdateItem(item1, vo.costList[0]);
            UpdateItem(item2, vo.costList[1]);
        }
        else
        {
            item1.SetActive(false);
            UpdateItem(item2, vo.costList[0]);
        }
        UpdateItem(targetItem, vo.goodsId,(uint)vo.num,vo.bind);
        
    }
    void UpdateItem(ItemContainer item, PCustomDataType.PGoodsSimple goods)
    {
        UpdateItem(item, goods.id, goods.count);
    }
    void UpdateItem(ItemContainer item, uint goodsId, uint num,byte bind = 0)
    {
        item.setItemCount(num);
        item.setGoods(goodsId);
        item.SetBind(bind);
        // The sprite refresh comes last, after count, goods and bind are set.
        item.updateGoodsSprite();
    }

    public void SetData(PCustomDataType.PDailyExchange vo)
    {
        Init();
        this.vo = vo;
        this.UpdateView();
    }


}
