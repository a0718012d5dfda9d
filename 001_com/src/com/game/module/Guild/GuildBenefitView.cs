/*
 * Shows the guild benefit list as a pooled grid of rows, filled from GuildMode's type-1 guild list
 * when the view opens or a gift-info update arrives. Init makes the grid's "item" child the first
 * pooled row and then hides it, and every later row is a clone of it. A members update refreshes
 * only the one row whose id is 2. Rows are never destroyed; extra ones are hidden, so the pool
 * only grows.
 */
using System.Collections.Generic;
/// <summary>
/// 工会福利
/// </summary>
namespace Com.Game.Module.Guild
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using Proto;
    using UnityEngine;

	public class GuildBenefitView : BaseView<GuildBenefitView>
	{

        UIGrid grid;
        UIScrollView scrollView;
        List<GuildBenefitItem> itemList;
        GameObject itemObj;
		public GuildBenefitView()
			: base()
		{
        	
		} 

		public override ViewLayer layerType 
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}
        protected override void Init()
        {
            grid = FindInChild<UIGrid>("ScrolView/grid");
            scrollView = FindInChild<UIScrollView>("ScrolView");
            // Each Reposition of the grid also resets the scroll view to its start.
            grid.onReposition = scrollView.ResetPosition;
            itemList = new List<GuildBenefitItem>();
            itemObj = grid.transform.Find("item").gameObject;
            GuildBenefitItem main = new GuildBenefitItem();
            main.Init(itemObj);
            // The template is pooled as the first row, so a list with one entry needs no clone.
            itemList.Add(main);
            itemObj.SetActive(false);
        }
        protected override void HandleAfterOpenView()
        {
            UpdateBenefitItems();
        }
        
        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += UpdateWeekBenefitHandle;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateWeekBenefitHandle;
        }
        private void UpdateWeekBenefitHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_GIFT_INFO == type)
            {
                UpdateBenefitItems();
            }
            else if (Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS2 == type)
            {
                UpdateBenefitItem(2);
            }
            
        }
        private void UpdateBenefitItems()
        {
            List<SysGuildListVo> benifitList = Singleton<GuildMode>.Instance.GetGuildListByType(1);
            if (benifitList == null)
            {
                return;
            }
            int prevNum = itemList.Count;
            int num = benifitList.Count;
            // Clones just enough rows to match the list. With 1 pooled row and 4 entries this runs
            // 3 times; when the pool is already as large or larger, it runs zero times.
            for (int i = 0; i < num - prevNum; i++)
            {
                GameObject temp = GameObject.Instantiate(itemObj) as GameObject;
                GuildBenefitItem item = new GuildBenefitItem();
                item.Init(temp);
                temp.gameObject.name = itemObj.gameObject.name;
                // Clones are parented under the template's parent with an identity local
                // transform, so the grid lays them out beside it.
                temp.transform.parent = itemObj.transform.parent.transform;
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localRotation = Quaternion.identity;
                temp.transform.localScale = Vector3.one;
                NGUITools.SetLayer(temp, LayerMask.NameToLayer("NGUI"));
                itemList.Add(item);
            }
            for (int i = 0; i < itemList.Count; i++)
            {
                if (i < num)
                {
                    itemList[i].SetInfo(benifitList[i]);
                }
                else
                {
                    // Rows past the list length stay in the pool but are hidden; for example, 4
                    // rows and 2 entries hides rows 2 and 3.
                    itemList[i].guildMemberGameObejct.SetActive(false);

                }
            }
            grid.Reposition();

        }
        /// <summary>
        /// Refreshes only the first visible row whose member id equals Id, using the table entry
        /// fetched by that id; hidden pooled rows are skipped even if their id matches.
        /// </summary>
        private void UpdateBenefitItem(uint Id)
        {
            var benItem = BaseDataMgr.instance.GetDataById<SysGuildListVo>(Id);
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i].memberInfo.id == Id && itemList[i].guildMemberGameObejct.activeSelf)
                {
                    itemList[i].SetInfo(benItem);
                    break;
                }
            }
        }
	}
}
