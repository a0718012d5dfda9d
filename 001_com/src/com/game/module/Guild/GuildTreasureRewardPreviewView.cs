/*
 * Lists every guild vault config entry as a preview row showing its boss name and two reward
 * grids. Init takes the hidden row template under Items/Grid and hooks the grid's reposition to
 * reset the scroll view. Each time the view opens, updateItems clones the template once per
 * SysGuildVaultVo. It fills the reward items into the row's reward grid and the reward_public
 * items into its Teamreward grid, then lays everything out.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.vo;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Utils;

namespace Com.Game.Module.Guild
{
    public class GuildTreasureRewardPreviewView : BaseView<GuildTreasureRewardPreviewView>
    { 
        private GameObject RewardMode;
        private UIGrid itemGrid;
         /// <summary>
         /// Holds the template plus every cloned row; items are only ever added to this list.
         /// </summary>
         private List<GameObject> RewaedModeList = new List<GameObject>();
      
        private List<SysGuildVaultVo> GuildVaultList = new List<SysGuildVaultVo>();


        public override string url
        {
            get
            {
                return "UI/GuildTreasure/GuildTreasureRewardPreviewView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (o) =>
            {
                CloseView();
            };
            RewardMode =FindChild("Items/Grid/reward");
            // The template stays inactive so only the activated clones are visible.
            RewardMode.SetActive(false);
            RewaedModeList.Add(RewardMode);
            itemGrid = FindInChild<UIGrid>("Items/Grid");
            // After each layout of the outer grid, the NGUI scroll view returns to its start
            // position.
            itemGrid.onReposition = FindInChild<UIScrollView>("Items").ResetPosition;
        }


        private void updateItems()
        {
      
            // The config list is fetched fresh on every open. Its order decides the row order and
            // the index used in row names.
            GuildVaultList = BaseDataMgr.instance.GetDataListByType<SysGuildVaultVo>();

            for (int i = 0; i < GuildVaultList.Count; i++)
            {
                GameObject gameObject = null;
                gameObject  = NGUITools.AddChild(itemGrid.gameObject, RewardMode);
                RewaedModeList.Add(gameObject);
                // Each row is named by its index; for example, the third entry becomes "2".
                gameObject.name = i.ToString();
                gameObject.SetActive(true);
                SysMonsterVo vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(GuildVaultList[i].monster);
                // If the entry has no monster data, the label falls back to the row index.
                if (vo==null)
                {
                    gameObject.FindInChild<UILabel>("lab_num").text = i.ToString();
                }
                else
                {
                gameObject.FindInChild<UILabel>("lab_num").text = vo.name ;
                }

                UIGrid reward = gameObject.FindInChild<UIGrid>("reward");
                UIGrid Teamreward = gameObject.FindInChild<UIGrid>("Teamreward");
               
                // Each grid's Head1 child serves as its item template.
                GameObject InfoMode = NGUITools.FindChild(reward.gameObject, "Head1");
                GameObject itemMode = NGUITools.FindChild(Teamreward.gameObject, "Head1");

                for (int utemIndex = 0; utemIndex < GuildVaultList[i].reward.Length; utemIndex++)
                {
                    GameObject tempGO;
                    // Slots below the grid's current child count use the Head1 object itself.
                    // Slots beyond it are 0.8-scale copies of Head1 added to the grid.
                    if (reward.transform.childCount > utemIndex)
                    {
                       
                        tempGO = InfoMode;
                    }
                    else
                    {
                        tempGO = NGUITools.AddChild(reward.gameObject, InfoMode);
                        tempGO.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                       
                    }
                    ItemContainer item =  tempGO.AddComponent<ItemContainer>();
                    item.initContainer();
                    // Each reward row is read as [goods id, item count].
                    item.setGoods(GuildVaultList[i].reward[utemIndex][0]);
                    item.setItemCount(GuildVaultList[i].reward[utemIndex][1]);
                    item.updateGoodsSprite();
                  
                }
                // Same fill for the team rewards, from reward_public into Teamreward.
                for (int utemIndex = 0; utemIndex < GuildVaultList[i].reward_public.Length; utemIndex++)
                {
                    GameObject tempGO;
                    if (Teamreward.transform.childCount > utemIndex)
                    {

                        tempGO = itemMode;
                    }
                    else
                    {
                        tempGO = NGUITools.AddChild(Teamreward.gameObject, itemMode);
                        tempGO.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

                    }
                    ItemContainer item = tempGO.AddComponent<ItemContainer>();
                    item.initContainer();
                    item.setGoods(GuildVaultList[i].reward_public[utemIndex][0]);
                    item.setItemCount(GuildVaultList[i].reward_public[utemIndex][1]);
                    item.updateGoodsSprite();

                }
                // Inner grids are laid out before the outer grid. The outer grid's Reposition runs
                // once per row inside the loop, and each run also triggers the scroll reset hooked
                // in Init.
                Teamreward.Reposition();
               
                reward.Reposition();
              
                itemGrid.Reposition();
            
            }
        }


        protected override void HandleAfterOpenView()
        {
            updateItems();
        }

        protected override void HandleBeforeCloseView()
        {

        }

        public override void RegisterUpdateHandler()
        {

        }

        public override void CancelUpdateHandler()
        {

        }

        public override void DataUpdated(object sender, int code)
        {

        }
    }
}
