/*
 * Fills one row of a wild boss list. setInfo takes a SysWildBossVo and its row index, looks up the
 * monster and map records to fill the labels, and adds one item icon for each reward goods id that
 * matches the player's job. Awake caches the child widgets once and wires the map label so that a
 * click walks the player to the boss's map. SetState toggles the dead marker.
 */
using UnityEngine;
using com.game.vo;
using com.game.module.test;
using com.game.module.Bag;
using com.game.manager;
using com.game.data;
using com.game.module.map;
using com.game.autoroad;
using com.game.Public.Message;
using com.u3d.bases.debug;
using com.game.manager;
using Proto;

namespace com.game.module.WildBoss
{
    public class WildBossItem : MonoBehaviour
    {
        UILabel lab_lv;
        UILabel lab_name;
        UILabel lab_map;
        UISprite sp_dead;
        ItemAsynCreater gr_items;
        UISprite bg;

        bool isInit = false;

		public SysWildBossVo bossVO;

        private void Awake()
        {
            // setInfo calls Awake itself, so a row can be filled before Unity has run Awake on it;
            // the flag keeps the lookups and click wiring from running twice.
            if (isInit)
                return;

			isInit = true;

            bg = this.gameObject.GetComponent<UISprite>();

            lab_lv = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_lv");
            lab_name = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_name");
            lab_map = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_map");
            sp_dead = NGUITools.FindInChild<UISprite>(this.gameObject, "sp_dead");

            NGUITools.SetActive(sp_dead, false);
            // The handler reads the bossVO field at click time, so it uses whichever boss setInfo
            // stored last; it pathfinds to that map at coordinates 0,0 and closes ExperienceView.
            NGUITools.FindInChild<UIWidgetContainer>(lab_map.gameObject).onClick = delegate (GameObject e)
            {
                AutoRoad.intance.moveTo(new RunPathVo((uint)bossVO.map, 0f, 0f, string.Empty, string.Empty,1,false));
                Singleton<ExperienceView>.Instance.CloseView();
            };

            gr_items = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(this.gameObject, "gr_items"));
            gr_items.itemTemplete = NGUITools.FindChild(this.gameObject, "gr_items/item");
        }

        public void setInfo(SysWildBossVo bossVO, int i)
        {
            Awake();

            // Backgrounds alternate by row: index 0 gets liebiaodi2, index 1 gets liebiaodi1, and
            // index 2 gets liebiaodi2 again.
            if (i%2 == 0)
	        {
                bg.spriteName = "liebiaodi2";
	        }
            else
            {
                bg.spriteName = "liebiaodi1";
            }
            this.bossVO = bossVO;
            
			SysMonsterVo monsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)bossVO.monster);
            lab_name.text = monsterVo.name;
            lab_lv.text = monsterVo.lvl.ToString();

            SysMapVo mapVO = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)bossVO.map);
            // NGUI's [u]...[-] markup underlines the map name, which is the label the Awake click
            // handler listens on.
            lab_map.text = "[u]" + mapVO.name + "[-]";

            InitReward();
        }

        private void InitReward()
        {
            // Row 0 is the fallback; any later row whose first value equals the player's job
            // replaces it, and the last match wins. Example: with rows {0,101,102} and {2,201} and
            // job 2, only goods 201 is shown.
            uint[] mItemInfo = bossVO.show_reward[0];
            for (int i = 1; i < bossVO.show_reward.Length; i++)
            {
                if (MeVo.instance.job == bossVO.show_reward[i][0])
                    mItemInfo = bossVO.show_reward[i];
            }

            for (int i = 1; i < mItemInfo.Length; i++)
            {
                // Index 0 holds the job; every later value is a goods id shown as its own icon.
                uint goodsID = mItemInfo[i];

                // The goods id is copied to a per-iteration local before the callback captures it;
                // capturing mItemInfo[i] directly would read the shared loop variable whenever the
                // callback runs.
                gr_items.Add<ItemContainer>((ItemContainer e) =>
                {
                    e.initContainer();
                    e.setGoods(goodsID);
                    e.updateGoodsSprite();
                });
            }
            gr_items.Reposition();
        }

        private void OnEnterClick(GameObject go)
        {
         
        }

        /// <summary>
        /// 1.未挑战 2.已挑战 3.击杀状态
        /// </summary>
        public void SetState(uint state)
        {
            // Only state 2 shows the dead marker; states 1, 3 and any other value hide it.
            NGUITools.SetActive(sp_dead, state == 2);
        }
    }
}
