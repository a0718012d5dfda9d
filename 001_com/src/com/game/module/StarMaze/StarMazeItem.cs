/*
 * Drives one row of the star maze list: NPC name, progress count, map link, passed marker and a
 * grid of reward icons. Awake finds the child widgets and binds two clicks: the map label walks to
 * the NPC and the fly button teleports there, both closing ExperienceView and
 * StarMazeActivityView. setInfo stores the row's PStarMazeInfo, which both click handlers read
 * later, then fills the widgets and reward grid.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using PCustomDataType;
using com.game.manager;
using com.game.data;
using com.game.autoroad;
using com.game.module.test;



namespace com.game.module.StarMaze
{
    public class StarMazeItem : MonoBehaviour
    {
      

        private UILabel lab_lv;
        private UILabel lab_name;
        private UILabel lab_map;
        private UISprite sp_dead;
        private ItemAsynCreater gr_items;
        private GameObject fly;
        private UISprite bg;

        /// <summary>
        /// Makes Awake run once, because setInfo calls it directly; a row can then be filled before
        /// Unity has run Awake, e.g. on an inactive object, and the later Unity call returns at
        /// once.
        /// </summary>
        private bool isInit;

        //记录上次点击时间
        private float _btnClickLastTime;

        public PStarMazeInfo mazeVO;

        //awake函数，用以初始化该组件绑定的子对象
        void Awake()
        {
            if (isInit) return;
            isInit = true;
            bg = gameObject.GetComponent<UISprite>();
            lab_lv = NGUITools.FindInChild<UILabel>(gameObject, "lab_lv");
            lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
            lab_map = NGUITools.FindInChild<UILabel>(gameObject, "lab_map");
            sp_dead = NGUITools.FindInChild<UISprite>(gameObject, "sp_dead");
            NGUITools.SetActive(sp_dead, false);
            fly = NGUITools.FindChild(gameObject, "fly");
            ItemSpriteExt.SetItemIcon(NGUITools.FindInChild<UISprite>(fly, "fly"), 100240L);
            NGUITools.FindInChild<UIWidgetContainer>(lab_map.gameObject).onClick = delegate(GameObject e)
            {
                AutoRoad.intance.moveTo(new RunPathVo(mazeVO.mapid, mazeVO.x, mazeVO.y, mazeVO.id.ToString(), "tznpc", 1), null );
                Singleton<ExperienceView>.Instance.CloseView();
                Singleton<StarMazeActivityView>.Instance.CloseView();
            };

            fly.GetComponent<UIWidgetContainer>().onClick = delegate (GameObject o)
            {

                // Clicks within 2 seconds of the last accepted one, on the Time.time clock, are
                // ignored.
                if (Time.time - _btnClickLastTime < 2f)
                {
                    return;
                }
                _btnClickLastTime = Time.time;
                // FlayTo receives the marker "n" followed by the row's map id, id, x and y as
                // strings.
                string[] args = new string[5];
                args[0] = "n";
                args[1] = mazeVO.mapid.ToString();
                args[2] = mazeVO.id.ToString();
                args[3] = mazeVO.x.ToString();
                args[4] = mazeVO.y.ToString();
                com.game.module.Task.TaskUtil.FlayTo(args);

                Singleton<ExperienceView>.Instance.CloseView();
                Singleton<StarMazeActivityView>.Instance.CloseView();
            };
            gr_items = NGUITools.FindChild(gameObject, "gr_items").AddMissingComponent<ItemAsynCreater>();
            gr_items.itemTemplete = NGUITools.FindChild(gameObject, "gr_items/item");
        }

        public void setInfo(PStarMazeInfo vo,int i)
        {
            Awake();
            // Even indices get liebiaodi2 and odd ones liebiaodi1, so adjacent rows alternate.
            if(i%2==0)
            {
                bg.spriteName = "liebiaodi2";
            }
            else
            {
                bg.spriteName = "liebiaodi1";
            }

            mazeVO = vo;

            // Name and map name come from config looked up by npcid and mapid; lab_lv shows
            // curNum/maxNum, e.g. 2/5.
            var npc = BaseDataMgr.instance.GetDataById<SysNpcVo>(mazeVO.npcid);

            lab_name.text = npc.name;

            lab_lv.text = vo.curNum + "/" + vo.maxNum;

            lab_map.text = "[u]" + BaseDataMgr.instance.GetDataById<SysMapVo>(vo.mapid).name + "[-]";

            NGUITools.SetActive(sp_dead, vo.isPass);

            InitReward();
        }

     






        /// <summary>
        /// 初始化奖励
        /// </summary>
        private void InitReward()
        {
            List<uint> _rewardGoods = mazeVO.reward;
            for (var i = 0; i < _rewardGoods.Count; i++)
            {
                // goodsID is declared inside the loop, so each callback keeps its own id rather
                // than the last one.
                var goodsID = _rewardGoods[i];
                gr_items.Add<ItemContainer>(delegate (ItemContainer e)
                {
                    e.initContainer();
                    e.setGoods(goodsID);
                    e.updateGoodsSprite();
                });
            }

            gr_items.Reposition();
        }


        private void OnEnterClick( GameObject go )
        {
        }

        public void SetState( uint state )
        {
                // The passed marker is visible only for state 2; setInfo sets the same marker from
                // isPass instead.
                NGUITools.SetActive(sp_dead, state == 2);
          
        }
    }
}
