/*
 * Builds the luandou rank reward window and defines the goal reward cell. The window's Init reads
 * the rank reward rows from static data and turns each into a rank range. It highlights the range
 * holding the player's own rank from PVPLuanDouMode, and clones a hidden template row per entry.
 * setItemInfo fills each row's rank icon or text and its goods icons. The reward cell shows one
 * goal's reward, greys it while it cannot be claimed and shows a glow while it can. When clicked
 * while claimable, it passes its id to the handler its owner set.
 */
using System;
using com.game.data;
using com.game.module.test;
using com.game.manager;
using com.game.module.effect;
using PCustomDataType;
using Random = UnityEngine.Random;
using UnityEngine;
using com.net;
using System.Collections.Generic;
using com.u3d.bases.debug;
using com.game.utils;
using com.game.Public.UICommon;

namespace com.game.module.PVPLd.view
{
    public class PVPLuanDouRankRewardView : BaseView<PVPLuanDouRankRewardView>
    {
        UILabel lab_myRank;
        UILabel lab_timeDesc;
        UIGrid itemGrid;

        GameObject rankItemTemplate;


        protected override void Init()
        {
            //关闭按钮
            FindInChild<Button>("btn_close").onClick = (GameObject obj) => { 
                CloseView(); 
            };
            
            lab_myRank = FindInChild<UILabel>("lab_myRank");
            lab_timeDesc = FindInChild<UILabel>("lab_timeDesc");
            itemGrid = FindInChild<UIGrid>("panel/grid");

            // The template stays hidden; only its clones, added to the same grid, are shown.
            rankItemTemplate = FindChild("panel/grid/rankItem");
            rankItemTemplate.SetActive(false);

            List<SysLuandouRankRewardVo> rankRewardList = BaseDataMgr.instance.GetDataListByType<SysLuandouRankRewardVo>();
            // Stays 0 when there is no self info. Ranks of 0 or less are shown as a localized
            // word.
            int myRanK = 0;
            if (Singleton<PVPLuanDouMode>.Instance.selfInfo != null)
            {
                myRanK = Singleton<PVPLuanDouMode>.Instance.selfInfo.pos;
            }
            string rankDesc = myRanK.ToString();
            if (myRanK <= 0)
            {
                rankDesc = LanguageManager.GetWord("PVPDuelRankView_100");
            }
            lab_myRank.text = LanguageManager.GetWord("PVPDuelRankView_200") + rankDesc;

            for (int i = 0; i < rankRewardList.Count; i++)
            {
                SysLuandouRankRewardVo vo = rankRewardList[i];
                SysLuandouRankRewardVo lastVo = null;
                bool inner = false;
                // Each row covers the ranks after the previous row's id up to its own id. For
                // example, a previous id of 3 and a current id of 10 give 4..10, while consecutive
                // ids give single-rank rows. This relies on the list being in ascending id order.
                int startId = vo.id;
                int endId = vo.id;
                if (i > 0)
                {
                    lastVo = rankRewardList[i - 1];
                }
                if (lastVo != null && vo.id - lastVo.id > 1)
                {
                    startId = lastVo.id + 1;
                }
                // Id 0 is the catch-all row for ranks past the previous row's id and for the
                // unranked. For example, with a previous id of 50, a rank of 51 or 0 highlights
                // it. It compares against the row before it.
                if (vo.id == 0)
                {
                    inner = myRanK > lastVo.id || myRanK == 0;
                }
                else if (myRanK >= startId && myRanK <= endId)
                {
                    inner = true;
                }
                else
                {
                    inner = false;
                }
                GameObject item = NGUITools.AddChild(itemGrid.gameObject, rankItemTemplate);
                item.SetActive(true);
                setItemInfo(item, vo, inner);
            }

        }

        private void setItemInfo(GameObject item, SysLuandouRankRewardVo vo, bool inner)
        {
            UISprite icon = NGUITools.FindInChild<UISprite>(item, "icon");
            UILabel label = NGUITools.FindInChild<UILabel>(item, "label");
            UISprite select = NGUITools.FindInChild<UISprite>(item, "select");
            NGUITools.SetActive(@select, inner);

            // Ids 1 to 3 show a rank sprite; id 0 and larger ids show the row's desc text instead.
            if (vo.id != 0 && vo.id < 4)
            {
                NGUITools.SetActive(label, false);
                NGUITools.SetActive(icon, true);
                icon.spriteName = UIUtils.GetRankSpriteName((byte)vo.id);
            }
            else
            {
                NGUITools.SetActive(label, true);
                NGUITools.SetActive(icon, false);
                label.text = vo.desc;
            }

            // goods_reward holds goods id and count pairs, so 6 numbers give 3 icons and an odd
            // trailing number is ignored.
            int[] rewardArr = StringUtils.GetArrayStringToInt(vo.goods_reward);
            int num = rewardArr.Length / 2;
            UIGrid itemGrid = NGUITools.FindInChild<UIGrid>(item, "Grid");
            GameObject itemTemp = NGUITools.FindChild(item, "Grid/0");
            // Loops up to the larger of the child count and the pair count. Children named by
            // index are reused, and missing ones are cloned from "Grid/0", which raises
            // childCount. Children past the pair count are hidden. For example, 1 child and 3
            // pairs create "1" and "2".
            for (int i = 0; i < itemGrid.transform.childCount || i < num; i++)
            {
                GameObject grid = NGUITools.FindChild(itemGrid.gameObject, i.ToString());
                if (grid == null)
                {
                    grid = NGUITools.AddChild(itemGrid.gameObject, itemTemp);
                    grid.name = i.ToString();
                }
                if (i >= num)
                {
                    grid.SetActive(false);
                }
                else
                {
                    grid.SetActive(true);
                    ItemContainer iconContainer = NGUITools.AddMissingComponent<ItemContainer>(grid).initContainer();
                    iconContainer.setGoods((uint)rewardArr[i * 2], 0, true, 0);
                    iconContainer.labelNumber.fontSize = 18;
                    iconContainer.setItemCount((uint)rewardArr[i * 2 + 1]);
                    iconContainer.updateGoodsSprite();
                    grid.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
            }
            // Re-lays out the grid after children were added, shown or hidden.
            itemGrid.Reposition();
        }

        public override string url
        {
            get
            {
                return "UI/PVPLuanDou/PVPLDRewardRankView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }
    }
}

namespace com.game.module.PVPLd
{
    public class PVPLuanDouRewardItem : MonoBehaviour
    {
        private ItemContainer item;
        private UILabel lab_count;

        /// <summary>
        /// Set only by the luandou SetInfo overload; the guild overload stores its row in Data
        /// instead.
        /// </summary>
        public SysLuandouGoalRewardVo vo;

        private StatusReward _status;

        /// <summary>
        /// Receives the goal id when a claimable cell is clicked.
        /// </summary>
        public Action<int> OnRewardGetHander;

        private int id;

        public object Data { get; private set; }

        private void Awake()
        {
            // The "goods" child gets an ItemContainer, shrunk to 0.7, whose click goes to
            // OnRewardClick.
            item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(this.gameObject, "goods")).initContainer();
            item.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
            item.onClick = OnRewardClick;
            lab_count = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_count");
        }

        public void SetInfo(SysLuandouGoalRewardVo vo)
        {
            this.vo = vo;
            id = vo.id;

            //显示数量
            lab_count.text = vo.id.ToString();

            // reward parses to goods id then count; only the first two numbers are used.
            int[] ArrReward = StringUtils.GetStringToInt(vo.reward);
            item.setGoods((uint)ArrReward[0], 0, true, 0);
            item.setItemCount((uint)ArrReward[1], true);
            item.updateGoodsSprite();
        }

        /// <summary>
        /// Setting it restyles the cell. The icon and its effect background turn grey only for
        /// canNotGet, and the glow holder is shown with a freshly loaded effect only for Get.
        /// </summary>
        public StatusReward status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
                if (item != null)
                {
                    if (item.spriteIcon != null)
                        NGUITools.SetSpriteGray(item.spriteIcon, _status == StatusReward.canNotGet);
                    if (item.spriteEffectBackground != null)
                        NGUITools.SetSpriteGray(item.spriteEffectBackground, _status == StatusReward.canNotGet);
                }
                creatRewardEffect(NGUITools.FindChild(this.gameObject, "effect"), _status == StatusReward.Get);
            }
        }

        //创建领取奖励的金光效果
        private void creatRewardEffect(GameObject parentObj, bool isShowEffect)
        {
            // Hiding the holder also hides any effect already under it once the status leaves Get.
            parentObj.SetActive(isShowEffect);
            if (isShowEffect)
            {
                uint effectId = 30054;
                string url = UrlUtils.GetUIEffectUrl(effectId.ToString());
                AssetManager.Instance.LoadAsset<GameObject>(url, (GameObject obj1) =>
                {
                    // The holder may be destroyed before the load callback runs; Unity's
                    // overloaded null check catches that.
                    if (parentObj == null)
                    {
                        return;
                    }
                    //删除之前创建的特效
                    GameObject go = NGUITools.FindChild(parentObj, "effect");
                    // Removes an earlier effect so repeated Get assignments do not stack copies.
                    if (go != null)
                    {
                        go.SetActive(false);
                        UnityEngine.Object.Destroy(go);
                    }

                    if (obj1 != null)
                    {
                        GameObject effect = UnityEngine.Object.Instantiate<GameObject>(obj1);
                        CommonEffectControler.DoGameObject(effect, url);
                        // Kept inactive while it is placed, then enabled at its final position.
                        effect.SetActive(false);
                        effect.name = "effect";
                        // Reparenting keeps world scale by changing localScale, so the prefab's
                        // local scale is saved and restored afterwards.
                        Vector3 tempScale = effect.transform.localScale;
                        effect.transform.parent = parentObj.transform;
                        effect.transform.localPosition = Vector3.zero;
                        effect.transform.localScale = tempScale;
                        effect.transform.localEulerAngles = Vector3.zero;
                        effect.SetActive(true);
                    }
                });
            }
        }

        //点击
        void OnRewardClick(GameObject go)
        {
            // Clicks in any other state do nothing.
            if (status == StatusReward.Get)//可以领取
            {
                OnRewardGetHander(id);
            }
        }

        /// <summary>
        /// Guild goal variant with the same display. Its reward is already numeric, and its row is
        /// stored in Data, leaving vo unchanged.
        /// </summary>
        internal void SetInfo(SysGuildGoalReward vo)
        {
            Data = vo;
            id = vo.id;

            //显示数量
            lab_count.text = vo.id.ToString();

            item.setGoods(vo.reward[0], 0, true, 0);
            item.setItemCount(vo.reward[1], true);
            item.updateGoodsSprite();
        }
    }
}
