/*
 * Draws one contract row: the goods name, an attribute bonus scaled by the number of signed slots,
 * and a grid of slot containers. Init must run before SetInfo, since SetInfo writes to the labels
 * and grid that Init looks up. SetInfo fills the first n slots with the contract goods, marks slot
 * n as the next one to sign, and shows a lock on every slot after it. Clicking a filled slot, or
 * the ready slot, opens ContractTipsView with the signed flag set to match.
 */
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using Assets.Scripts.com.game.consts;
using com.game.vo;
using com.game.Public.Message;
using Com.Game.Module.Manager;

namespace com.game.module.Contract
{
    public class ContractLineView : MonoBehaviour
    {
        private UILabel lab_attr;
        private UILabel lab_name;
        private ItemAsynCreater boxGrid;
        private SysContractVo _sysVO;
        private PCustomDataType.PContract info;
        public ContractLineView()
        {
        }

        public void Init()
        {
            lab_attr = NGUITools.FindInChild<UILabel>(gameObject, "lab_attr");
            lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
            // The grid gets an ItemAsynCreater if it has none, and its "item" child becomes the
            // template for the slot containers that SetInfo takes from the pool.
            boxGrid = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(gameObject, "boxGrid"));
            boxGrid.itemTemplete = NGUITools.FindChild(boxGrid.gameObject, "item");
        }

        public void SetInfo(SysContractVo sysVO,PCustomDataType.PContract info = null)
        {
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(sysVO.goods[0]);
            lab_name.text = item.name;
            // n is the number of slots already signed. A null info counts as none, so the bonus
            // reads +0 and slot 0 becomes the ready slot.
            int n = ((info == null) ? 0 : info.n);
            // The bonus is the per-slot value att[1] times the signed count. For example, att[1] =
            // 5 and n = 3 gives "+15".
            lab_attr.text = PlayerConst.getPropertyNameById((PropertyConst)(int)sysVO.att[0],true) + "+" + sysVO.att[1] * n;

            _sysVO = sysVO;
            // Each slot index takes its own pooled container, so calling SetInfo again reuses the
            // same containers by index.
            for (int i = 0; i < _sysVO.number; i++)
            {
                ItemContainer container = boxGrid.GetPoolItem<ItemContainer>(i).initContainer();
                container.setTipsActive(false);
                //有的格子已经被装备进去 这里就需要显示出来
                
                if (n > i)
                {
                    //显示英灵
                    container.setGoods(_sysVO.goods[0],0u,true);
                    container.updateGoodsSprite(true);
                    container.FindChild("lab_sign").SetActive(false);
                    container.FindChild("hhhd").SetActive(false);
                    container.onClick = (GameObject go) =>
                    {
                        //打开装备显示界面
                        ContractTipsView.Instance.OpenView(_sysVO, go, true);
                    };
                    container.spriteIcon.MakePixelPerfect();
                    container.spriteIcon.width = 64;
                    container.spriteIcon.height = 64;
                }
                else
                {
                    //显示 加号 或者 锁
                    container.setGoods(0u,0u,true);
                    container.updateGoodsSprite(true);
                    // Only the first empty slot is ready. With n = 2 and number = 5, slots 0–1
                    // show the goods, slot 2 shows the empty icon and the sign label, and slots
                    // 3–4 show locks.
                    bool isReadySign = i == n;
                    ItemManager.Instance.InitItem(container, isReadySign ? ItemManager.Instance.EMPTY_ICON : ItemManager.Instance.LOCK_ICON);
                    container.spriteIcon.MakePixelPerfect();
                    container.FindChild("lab_sign").SetActive(isReadySign);
                    // The ready flag is stored on the container so that OnItemClick can tell the
                    // ready slot from locked ones.
                    container.parameter = isReadySign;

                    // The red point shows when the level stored in ContractMode.redPointDic for
                    // this contract type equals this row's level. The lookup is made only for the
                    // ready slot.
                    uint redPoint = 0u;
                    if(isReadySign)
                    {
                        ContractMode.Instance.redPointDic.TryGetValue((ContractType)(int)_sysVO.type,out redPoint);
                    }
                    container.FindChild("hhhd").SetActive(redPoint == _sysVO.lvl);
                    container.onClick = OnItemClick;
                }
            }
        }

        private void OnItemClick(GameObject go)
        {
            ItemContainer container = go.GetComponent<ItemContainer>();
            // Clicks on locked slots are ignored. The ready slot opens the tips in unsigned mode,
            // where the sign or make actions are offered.
            if ((bool)container.parameter)
            {
                ContractTipsView.Instance.OpenView(_sysVO, go, false);
            }
        }
    }
}
