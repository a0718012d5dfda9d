/*
 * Lists the equipment goods stored at one slot position of the elf module and lets the player act
 * on each entry. OpenView stores the position, id and under flag before opening, and UpdateEquip
 * reads ElfMode's goods for that position into pooled grid rows. Clicking a row sends Send_110_10,
 * holding it opens WingEquipView with that goods and releasing closes it. With under set, the
 * template row becomes a button that sends Send_110_11.
 */
using Assets.Scripts.com.game.module.Alchemy.Wing;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Trump;
using com.game.module.test;
using com.game.Public.Message;
using System;
using com.game.Public.Confirm;
using com.game.manager;

namespace Com.Game.Module.Elf
{
    public  class ElfEquipTipView : BaseView<ElfEquipTipView>
    {

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Elf/ElfEquipTipView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }
        UIScrollView scrollview;
       
        UIGrid grid;
        GameObject item;

        public List<PCustomDataType.PGoods> pGoods;
        /// <summary>
        /// The three fields are set before base.OpenView because UpdateEquip reads pos and m_CurID
        /// once the view has opened.
        /// </summary>
        public void OpenView(byte pos ,UInt16 id,bool under=false)
        {
            this.m_under = under;
            this.m_CurID = id;
            this.pos = pos;
            base.OpenView();
        }

        byte pos;
        UInt16 m_CurID;
        bool m_under=false;
        protected override void Init()
        {
            this.FindInChild<UIWidgetContainer>("mask").onClick = (GameObject e) => {
                this.CloseView();
            };
            this.FindInChild<Button>("close").onClick = (GameObject e) => {
                this.CloseView();
            };

             scrollview=this.FindInChild<UIScrollView>("Scroll View");
             grid = this.FindInChild<UIGrid>("Scroll View/Grid");
            // Each grid Reposition also resets the scroll view, so the list returns to its start
            // after every refresh.
            grid.onReposition = scrollview.ResetPosition;
            item= this.FindChild("Scroll View/Grid/item");
            // The template stays hidden, and UpdateEquip clones rows from it.
            item.SetActive(false);
            Gobjects.Clear();
            
        }
        
        protected override void HandleAfterOpenView()
        {
            UpdateEquip();
        }

        List<GameObject> Gobjects = new List<GameObject>();

        public void UpdateEquip()
        {
            
            pGoods = Singleton<ElfMode>.Instance.GetEquip(this.pos);
            for (int i=0;i<pGoods.Count;i++)
            {
                // goods is a fresh local in each pass, so each click handler captures its own
                // entry and not the final loop value.
                PCustomDataType.PGoods goods = pGoods[i];
                GameObject g=null;
                // Rows are pooled by index and reused across refreshes of this view instance; the pool only grows.
                if (Gobjects.Count> i)
                {
                    g = Gobjects[i];
                }
                else
                {
                    g = NGUITools.AddChild(grid.gameObject, item);
                    Gobjects.Add(g);
                }
                // AddMissingComponent lets a reused row keep its ItemContainer, which is then set
                // up again with the new goods.
                var itcontainer = NGUITools.AddMissingComponent<ItemContainer>(g).initContainer();
                

                itcontainer.setGoods(pGoods[i].goodsId);
                itcontainer.SetBind(0);
                itcontainer.setTipsActive(false);
                itcontainer.updateGoodsSprite();
                itcontainer.buttonType = Button.ButtonType.Background;
                itcontainer.onClick = (GameObject e) => {
                    this.OnitemClick(itcontainer.gameObject, goods);
                };

                // The repeat button carries the goods as its data, and onItemRepeatePress casts it
                // back to PGoods.
                SimpleRepeatButton btn= NGUITools.AddMissingComponent<SimpleRepeatButton>(itcontainer.gameObject);
                btn.SetData(goods);
                btn.onRepeatPress = onItemRepeatePress;
                btn.onRelease = onItemRelease;
               
            }

            // Rows past the current count are hidden, not destroyed. For example, 5 pooled rows
            // and 3 goods leave rows 3 and 4 inactive.
            for (int i = 0; i < Gobjects.Count; i++)
            {
                if (i >= pGoods.Count)
                {
                    Gobjects[i].SetActive(false);
                }
                else
                {
                    Gobjects[i].SetActive(true);
                }
            }
            // The template is a child of the grid, so once it is shown with its label, Reposition
            // lays it out after the goods rows.
            if (m_under)
            {
                item.AddMissingComponent<Button>().onClick = (GameObject o) => {

                    Singleton<ElfControl>.Instance.Send_110_11(this.m_CurID, this.pos);
                };
                item.FindChild("label").SetActive(true);
                item.SetActive(true);
            }

            grid.Reposition();
        }
       
         

        /// <summary>
        /// The request carries the stored m_CurID and the entry's id field, not its goodsId.
        /// </summary>
        void OnitemClick(GameObject obj, PCustomDataType.PGoods pgood)
        {
           
            var vo= BaseDataMgr.instance.getEquipVo(pgood.goodsId);
            Singleton<ElfControl>.Instance.Send_110_10(this.m_CurID, pgood.id);
        }
        void onItemRelease(GameObject go, object data)
        {

            Singleton<WingEquipView>.Instance.CloseView();
        }

       void onItemRepeatePress(GameObject go, object data)
        {
            // data is the goods passed through SetData, and a null value opens no pop-up.
            if (data != null)
            {
                PCustomDataType.PGoods goods = (PCustomDataType.PGoods)data;
                Singleton<WingEquipView>.Instance.OpenView(goods, false);
            }
        }


    }
}
