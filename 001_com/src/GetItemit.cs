/*
 * Fills, places and shows one floating row of the goods popup. SetPGood sets the row up on first
 * use, and Update moves it up until it hides itself, which frees it for reuse.
 */
using com.game.vo;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
internal class GetItemit : MonoBehaviour
{
    private ItemContainer item;
    private UILabel labName;
    private bool isInit;

    private void init()
    {
        item = NGUITools.FindChild(gameObject, "item").AddMissingComponent<ItemContainer>().initContainer();
        item.setTipsActive(false);
        labName = NGUITools.FindInChild<UILabel>(gameObject, "name");
        isInit = true;
    }

    public void SetPGood(PCustomDataType.PGoods pGood, Vector3 position)
    {
        if (!isInit)
        {
            init();
        }

        gameObject.transform.localPosition = position;
        gameObject.SetActive(true);

        item.setGoods(pGood.goodsId, 0u, true, 0);
        item.GoodsInfo = pGood;
        item.SetBind(pGood.bind);
        item.updateGoodsSprite(true);

        string name;
        string color;
        com.game.consts.GoodsConst.GetNameColor(pGood.goodsId, out name, out color);
        // [-] is NGUI markup that ends a colour span, so the count after it is not tinted.
        labName.text = color + name + "[-]X" + pGood.count;
    }

    private void Update()
    {
        if (gameObject.activeInHierarchy)
        {
            // The row rises 100 units per second, so from y = 0 it passes 50 and hides after about
            // half a second.
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 100 * Time.deltaTime, gameObject.transform.localPosition.z);
            if (gameObject.transform.localPosition.y > 50)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
