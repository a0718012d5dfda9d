/*
 * Drives one slot of the convoy candidate list, wrapping a UI GameObject whose child widgets it
 * finds once at construction. SetData fills in the name colour, the two reward counts and the cost
 * line. It also records the cost goods id and amount, which the button handler later checks.
 * Clicking the button checks the remaining convoy count and the cost in the bag, asks for
 * confirmation, and then sends a convoy request through ConvoyControl. The fairy model loads
 * asynchronously and is attached in a callback.
 */
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.game.data;
using com.game.consts;
using com.game.module.test;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using UnityEngine;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Convoy;

namespace com.game.module.Convoy
{
    /// <summary>
    /// Not a MonoBehaviour; it holds references to widgets under the GameObject passed to its
    /// constructor.
    /// </summary>
    class ConvoyItem
    {
        private UISprite spBg;
        private ItemContainer ic1;
        private ItemContainer ic2;
        private GameObject container;
        private UILabel labelNumCost;
        private UISprite iconCost;
        private Button btnConvoy;
        /// <summary>
        /// The cost goods id taken from Data.cost[0]. SetData resets it to 0 for free slots.
        /// </summary>
        private uint refreshGoodsId;
        /// <summary>
        /// The required amount from Data.cost[1]. When both cost fields are 0, onBtnConvoy skips
        /// the bag check.
        /// </summary>
        private uint refreshGoodsNum;

        /// <summary>
        /// Widget lookup needs Go, so Go is assigned before initView.
        /// </summary>
        public ConvoyItem(GameObject go)
        {
            Go = go;

            initView();
        }

        private GameObject _go;
        #region Go get set
        public GameObject Go
        {
            get { return _go; }
            private set { _go = value; }
        }
        #endregion

        private UILabel labelName;

        private ElfDisplay elfDisplay;

        private ConvoyVo _data;
        #region data get set
        public ConvoyVo Data
        {
            get { return _data; }
            private set { _data = value; }
        }
        #endregion

        private void initView()
        {
            spBg = NGUITools.FindInChild<UISprite>(Go, null);
            labelName = NGUITools.FindInChild<UILabel>(Go, "name");
            container = NGUITools.FindChild(Go, "container");
            // AddMissingComponent attaches an ItemContainer to the child only if it lacks one,
            // then initializes it.
            ic1 = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(Go, "item1")).initContainer();
            ic2 = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(Go, "item2")).initContainer();
            labelNumCost = NGUITools.FindInChild<UILabel>(Go, "noFree/numCost");
            iconCost = NGUITools.FindInChild<UISprite>(Go, "noFree/iconCost");
            btnConvoy = NGUITools.FindInChild<Button>(Go, "btnConvoy");
            // Replaces any existing click handler on the button.
            btnConvoy.onClick = onBtnConvoy;
        }

        /// <summary>
        /// go is the clicked button. Its parent's name is parsed as the slot index.
        /// </summary>
        private void onBtnConvoy(GameObject go)
        {
            // With no convoy times left, only a message is shown and no request is sent.
            if (Singleton<ConvoyMode>.Instance.ConvoyTimesLeft > 0)
            {
                // Both values are 0 only when SetData found an empty cost list.
                if (refreshGoodsNum != 0 && refreshGoodsId != 0)
                {
                    // Example: the cost is 2 and the bag holds 3, so the player is asked to
                    // confirm; with 1 in the bag, the guide view opens instead.
                    if (refreshGoodsNum <= Singleton<GoodsMode>.Instance.getGoodsCountInBag(refreshGoodsId))
                    {
                        ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("ConvoyView_300"), "CONVOY_CONVOY", delegate ()
                        {
                            // The request goes out only after the player confirms. A parent named
                            // "0" sends fairy 1; int.Parse throws FormatException on a name that
                            // is not an integer.
                            Singleton<ConvoyControl>.Instance.Convoy((byte)(int.Parse(go.transform.parent.name) + 1));
                        });
                    }
                    else
                    {
                        // Opens the guide for how to obtain the missing cost goods; nothing is
                        // sent.
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(refreshGoodsId);
                    }
                }
                else
                {
                    // Free slot: confirms with the same prompt and sends the same request as the
                    // paid path.
                    ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("ConvoyView_300"), "CONVOY_CONVOY", delegate ()
                    {
                        Singleton<ConvoyControl>.Instance.Convoy((byte)(int.Parse(go.transform.parent.name) + 1));
                    });
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("ConvoyItem_100"));//"您的护送次数已经用完"
            }
        }

        /// <summary>
        /// Data is set first, because loadModel reads Data.id.
        /// </summary>
        internal void SetData(ConvoyVo vo)
        {
            Data = vo;

            labelName.text = vo.name;
            labelName.color = GoodsConst.ConvertColor((int)vo.color);

            // A model loads only into an empty container, so a later SetData with a different vo
            // keeps the model already attached.
            if (container.transform.childCount <= 0)
            {
                loadModel();
            }

            // The fixed goods ids only choose the reward icons; the counts come from vo.gold and
            // vo.fame.
            ic1.setGoods(900003u, 0, true);
            ic1.setItemCount(vo.gold);
            ic1.updateGoodsSprite();

            ic2.setGoods(900004u, 0, true);
            ic2.setItemCount(vo.fame);
            ic2.updateGoodsSprite();

            var costs = Data.cost;
            // An empty cost list means a free convoy. A non-empty one must have at least two
            // entries: the goods id, then the amount.
            if(costs.Length == 0)
            {
                labelNumCost.text = ColorUtils.GetColorText("[5b3818]", LanguageManager.GetWord("ConvoyItem_200"));//免费护送
                refreshGoodsId = 0;
                refreshGoodsNum = 0;
            }
            else
            {
                refreshGoodsId = costs[0];
                refreshGoodsNum = costs[1];
                iconCost.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                iconCost.spriteName = refreshGoodsId.ToString();
                long tempNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(refreshGoodsId);
                string tempStr = tempNum.ToString() + '/' + refreshGoodsNum;
                // Example: 1 in the bag with 2 needed gives "1/2" in red; 2 or more gives green.
                labelNumCost.text = tempNum < refreshGoodsNum ? ColorUtils.GetColorText("[FF0001]", tempStr) : ColorUtils.GetColorText("[09C600]", tempStr);
            }
        }

        /// <summary>
        /// Disposes any earlier display before creating a new one. The new display arrives later
        /// through LoadModelComplete.
        /// </summary>
        private void loadModel()
        {
            if (elfDisplay != null)
            {
                elfDisplay.Dispose();
            }

            DisplayCreater.CreateElf(new ElfVo()
            {
                ElfId = Data.id,
                ModelLoadCallBack = LoadModelComplete
            }, false);
        }

        /// <summary>
        /// Runs when the async elf load finishes, which may be after the slot has been hidden or
        /// destroyed.
        /// </summary>
        private void LoadModelComplete(BaseDisplay obj)
        {
            // Unity's null check also catches a destroyed Go. The finished model is disposed here
            // so it is not left unattached.
            if (Go == null || !Go.activeSelf)
            {
                obj.Dispose();

                return;
            }

            // Kept so that a later loadModel can dispose it.
            elfDisplay = (ElfDisplay)obj;

            elfDisplay.GoBase.transform.parent = container.transform;
            elfDisplay.GoBase.transform.localPosition = new Vector3(0, 0, 0);
            // Position and scale are set after reparenting, so they are relative to the container.
            elfDisplay.GoBase.transform.localScale = new Vector3(100, 100, 100);

            // Moves the model and its children onto the "Mode" layer.
            NGUITools.SetLayer(elfDisplay.GoBase, LayerMask.NameToLayer("Mode"));

            elfDisplay.ChangeDire((int)eDire.Dire_RB);
            elfDisplay.setEffectVisible(true);
        }

        /// <summary>
        /// Only the background sprite changes. Calling it with no argument marks the slot as
        /// selected.
        /// </summary>
        internal void SetSelect(bool select = true)
        {
            spBg.spriteName = select ? "diban07" : "diban06";
        }
    }
}
