/*
 * Drives a cornucopia activity panel: its current value, a countdown, a task list whose completed
 * entries add bonus percentages, milestone reward boxes placed along a slider, and a popup listing
 * the rewards of one milestone. After the panel opens it sends a request, and when the mode raises
 * dataUpdated with code 1, UpdateInfo reads the first info entry and its config row. It then fills
 * the labels, runs UpdateTask, which builds rows and sums m_Add, writes the bonus label, and
 * finally lays out the boxes in UpdateReward. Grid children are reused by index, and the template
 * is cloned only when more are needed. A reached, unclaimed box sends a claim request with its
 * milestone key, and an unreached box opens the reward popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.module.effect;
using com.game.Public.UICommon;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.utils;
using Com.Game.Utils;
using com.game.Public.Rules;
using com.game.module.Mall;

namespace com.game.module.GitCornucopia
{
    class GitCornucopiaView : BaseView<GitCornucopiaView>
    {
        UISlider sli_reward;
        GameObject m_RewardGrid;
        GameObject m_RewardObj;
        /// <summary>
        /// Slider length in local UI units; UpdateReward scales each milestone key into the range 0
        /// to this value.
        /// </summary>
        const int m_RewardLength = 650;

        UILabel lab_value;
        UILabel lab_time;
        UILabel lab_num;
        UILabel lab_add;
        UILabel lab_rewtime;
        UILabel lab_return;

        UIGrid m_TaskGrid;
        UIGrid m_TipGrid;

        GameObject m_TaskObj;
        GameObject m_TipObj;
        GameObject m_TipGridObj;

        /// <summary>
        /// Sum of the add values of completed tasks, reset in UpdateInfo and filled by UpdateTask;
        /// it is kept in hundredths of a percent, since the label divides it by 100.
        /// </summary>
        float m_Add;

        PCustomDataType.PGiftCornucopiaInfo m_info;
        /// <summary>
        /// Config row looked up by m_info.id; its type chooses between the recharge texts and
        /// target (type 1) and the mall texts and target (any other type).
        /// </summary>
        SysCornucopia m_infoSys;

        public override string url
        {
            get
            {
                return "UI/GitCornucopia/GitCornucopiaView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 310;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (o) =>{
                CloseView();
            };

            sli_reward = FindInChild<UISlider>( "top/slider" );
            m_RewardGrid = sli_reward.gameObject.FindChild("items");
            m_RewardObj = sli_reward.gameObject.FindChild("items/0");

            lab_value = FindInChild<UILabel>( "lab_value" );
            lab_time = FindInChild<UILabel>( "left/lab_time" );
            lab_num = FindInChild<UILabel>( "left/number/lab_num" );
            lab_add = FindInChild<UILabel>( "left/number/lab_add" );
            lab_rewtime = FindInChild<UILabel>( "left/lab_rewtime" );

            lab_return = FindInChild<UILabel>( "left/return/lab_return" );

            FindInChild<Button>( "left/btn_congzhi" ).onClick = ( o ) => {
                // The panel closes before the pay or shop view opens, so the two do not stack.
                CloseView();
                if( m_infoSys.type == 1 )
                {
                    //充值
                    Singleton<MallMainView>.Instance.OpenView( MallMainView.OpenType.Pay );
                }
                else
                {
                    //商城
                    Singleton<MallShopView>.Instance.OpenView( MallShopView.OpenType.Item, StoreShopConst.StoreType.PLAYER_GIFT_CORNUCOPIA);
                }
            };

            FindInChild<UIWidgetContainer>( "left/rule" ).onClick = o =>
            {
                RulesView.instance.ShowWindow( panelID, null );
            };

            m_TaskGrid = FindInChild<UIGrid>("right/scrollview/grid");
            m_TaskObj = m_TaskGrid.gameObject.FindChild("0");
            // The template is also grid child 0, so UpdateTask reuses it as the first row and
            // reactivates it.
            m_TaskObj.SetActive( false );

            m_TipObj = FindChild( "tips" );
            m_TipObj.FindInChild<Button>( "btn_close" ).onClick = o => {
                m_TipObj.SetActive( false );
            };
            m_TipGrid = m_TipObj.FindInChild<UIGrid>( "get/grid" );
            m_TipGridObj = m_TipGrid.gameObject.FindChild( "0" );

            m_TipObj.SetActive( false );

            // All labels start empty so nothing shows until the first data update fills them.
            lab_return.text = lab_rewtime.text = lab_add.text = lab_num.text = lab_time.text = lab_value.text = string.Empty;
        }

        void UpdateInfo()
        {
            m_Add = 0;

            // Only the first entry of the mode's list is shown; the list must hold at least one
            // entry before this runs.
            m_info = Singleton<GitCornucopiaMode>.Instance.m_Info.list[0];
            m_infoSys = BaseDataMgr.instance.GetDataById<SysCornucopia>( m_info.id );

            lab_value.text = m_info.value.ToString();
            lab_time.text = string.Format( LanguageManager.GetWord("GitCornucopiaView_100"), TimeUtil.GetTimeDdHhmm2( (int)m_info.time ) );

            if( m_infoSys.type == 1 )
            {
                FindInChild<UILabel>( "left/btn_congzhi/label" ).text = LanguageManager.GetWord("GitCornucopiaView_200");
                FindInChild<UILabel>( "left/lab_txt" ).text = LanguageManager.GetWord("GitCornucopiaView_300");
                FindInChild<UILabel>( "left/return/lab_txt" ).text = LanguageManager.GetWord("GitCornucopiaView_400");
            }
            else
            {
                FindInChild<UILabel>( "left/btn_congzhi/label" ).text = LanguageManager.GetWord("GitCornucopiaView_500");
                FindInChild<UILabel>( "left/lab_txt" ).text = LanguageManager.GetWord("GitCornucopiaView_600");
                FindInChild<UILabel>( "left/return/lab_txt" ).text = LanguageManager.GetWord("GitCornucopiaView_700");
            }

            // UpdateTask must run before lab_add is written, because it fills m_Add; for example,
            // completed tasks with add 500 and 300 give m_Add 800, shown as 8.
            UpdateTask();

            lab_add.text = string.Format( LanguageManager.GetWord("GitCornucopiaView_800"), m_Add/100 );
            lab_num.text = string.Format( "{0}", m_info.back );
            // num is in hundredths of a percent, so 1500 displays as 15%.
            lab_return.text = string.Format( "{0}%", (float)m_infoSys.num/100 );

            // Countdown to the next server midnight: today's date at 00:00 plus one day, minus the
            // current server time; at 22:30 this gives 5400 seconds.
            DateTime tody = TimeUtil.GetServerDateTime();
            var now = new DateTime(tody.Year, tody.Month, tody.Day, 0, 0, 0);
            now = now.AddDays(1);

            TimeSpan ts = now - TimeUtil.GetServerDateTime();
            lab_rewtime.text = string.Format( LanguageManager.GetWord("GitCornucopiaView_900"), TimeUtil.GetTimeHhmm2((uint)ts.TotalSeconds) );

            UpdateReward();
        }

        void UpdateReward()
        {
            float pos = m_RewardLength/m_info.indexList.Count;

            uint maxReward = 0;
            foreach( var o in m_info.indexList )
            {
                maxReward = o.key > maxReward ? o.key : maxReward;
            }

            // Scaling by the largest key puts the biggest milestone at the slider's end; with a
            // max of 1000 each unit is 0.65, so key 500 sits at x=325.
            pos = (float)m_RewardLength/maxReward;

            for( int i = 0; i < m_info.indexList.Count; ++i )
            {
                uint rewindex = m_info.indexList[i].key;

                GameObject obj;
                // Existing boxes are reused by index, so each box is reset below before its state
                // is applied.
                if( i < m_RewardGrid.transform.childCount )
                    obj = m_RewardGrid.transform.GetChild(i).gameObject;
                else
                    obj = NGUITools.AddChild( m_RewardGrid, m_RewardObj );

                obj.transform.localPosition = new Vector3( (float)rewindex * pos, 0, 0 );
                obj.FindInChild<UILabel>( "label" ).text = string.Format( "{0}", rewindex );

                // A reused box keeps its old sprite and effect state, so both are reset to the
                // default first.
                obj.FindInChild<UISprite>( "icon" ).spriteName = "fb_box3";
                var effect = obj.FindChild( "30018" );
                if( effect != null ) effect.SetActive( false );

                // A milestone is reached once the current value is at least its key.
                if( m_info.value >= rewindex )
                {
                    // List.Find returns the matching key or 0 when none matches, so a result above
                    // 0 means this key is already in indexGet, the claimed list.
                    if( m_info.indexGet.Find( o => o == rewindex ) > 0 )
                    {
                        obj.FindInChild<UISprite>( "icon" ).spriteName = "fb_box3_2";
                        // A claimed box no longer needs the effect, so the effect object is
                        // destroyed rather than hidden.
                        if( effect != null ) UnityEngine.Object.Destroy( effect );
                    }
                    else
                    {
                        obj.FindInChild<UISprite>( "icon" ).spriteName = "fb_box3";

                        obj.FindInChild<UIWidgetContainer>( "icon" ).onClick = o =>{
                            // rewindex is declared inside the loop, so each box's handler sends
                            // its own milestone key with the info id.
                            Singleton<GitCornucopiaControl>.Instance.Send_29_71( m_info.id, rewindex );
                        };

                        if( effect != null ) effect.SetActive( true );
                        else loadBoxEffect( obj, rewindex );
                    }

                    obj.FindInChild<UISprite>( "icon" ).IsGray = false;
                }
                else
                {
                    obj.FindInChild<UISprite>( "icon" ).spriteName = "fb_box3";
                    obj.FindInChild<UISprite>( "icon" ).IsGray = true;

                    // Unreached boxes only preview their rewards through the popup.
                    obj.FindInChild<UIWidgetContainer>( "icon" ).onClick = o =>{
                        SetRewardTips( rewindex );
                    };
                }
            }

            // The fill is value divided by the max key, so value 500 with max 1000 gives 0.5.
            sli_reward.value = (float)m_info.value / maxReward;
        }

        /// <summary>
        /// Loads effect 30018 and attaches it to a box, decides its visibility against the current
        /// info, and reuses a child of that name if one already exists.
        /// </summary>
        void loadBoxEffect( GameObject box, uint rewindex )
        {
            string url = UrlUtils.GetUIEffectUrl( "30018" );

            LoadAssetFinish<GameObject> action = go =>
            {
                // The callback can arrive after the box or the panel is destroyed; Unity's null
                // check is also true for destroyed objects.
                if( box == null || gameObject == null )
                    return;

                GameObject obj = null;

                // A child named 30018 may already exist, from another load for the same box, so it
                // is found first to avoid a duplicate.
                for( int i = 0; i < box.transform.childCount; ++i )
                {
                    GameObject o = box.transform.GetChild( i ).gameObject;
                    if( o.name == "30018" )
                    {
                        obj = o;
                        break;
                    }
                }

                if( obj == null )
                {
                    obj = UnityEngine.Object.Instantiate( go ) as GameObject;
                    CommonEffectControler.DoGameObject( obj, url );

                    obj.name = "30018";
                    
                    obj.transform.parent = box.transform;
                    obj.transform.localScale = new Vector3( 1.15F, 1.15f, 1.15F );
                    obj.transform.localPosition = new Vector3( -0.9f, 16.87f, 0f );
                    
                    // The animator is disabled, and every particle system, inactive ones included,
                    // gets half the start size and 1/200 the start speed.
                    obj.GetComponentInChildren<Animator>().enabled = false;
    
                    var particlesys = obj.GetComponentsInChildren<ParticleSystem>(true);
                    foreach( var v in particlesys )
                    {
                        v.startSize /= 2;
                        v.startSpeed /= 200f;
                    }

                    // The effect is moved to the TopUI layer, including its children.
                    NGUITools.SetLayer( obj, LayerMask.NameToLayer( "TopUI" ) );
                }

                // Visibility is decided from m_info at callback time: shown only if the milestone
                // is reached and not claimed (Find returns 0).
                obj.SetActive( m_info.value >= rewindex && m_info.indexGet.Find( o => o == rewindex ) == 0 );
            };

            AssetManager.Instance.LoadAsset<GameObject>(url, action);
        }

        void UpdateTask()
        {
            int index = 0;

            for( ; index < m_info.task.Count; ++index )
            {
                // Each task entry's key is a task config id, and that task's type is the
                // daily-activity id that supplies the row icon and frame color.
                SysCornucopiaTask task = BaseDataMgr.instance.GetDataById<SysCornucopiaTask>( m_info.task[index].key );
                SysDailyActivityVo sys = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>( task.type );

                GameObject obj;
                if( index < m_TaskGrid.transform.childCount )
                    obj = m_TaskGrid.transform.GetChild(index).gameObject;
                else
                    obj = NGUITools.AddChild( m_TaskGrid.gameObject, m_TaskObj );

                obj.SetActive( true );

                obj.FindInChild<UILabel>( "lab_value" ).text = string.Format( "{0}/{1}", m_info.task[index].val, task.need );
                obj.FindInChild<UILabel>( "lab_add" ).text = string.Format( "{0}%", (float)task.add/100 );
                obj.FindInChild<UILabel>( "lab_name" ).text = string.Format( "{0}", task.name );

                // Rows alternate between two background sprites by even and odd index.
                obj.FindInChild<UISprite>( "bg" ).spriteName = index%2==0 ? "liebiaodi1" : "liebiaodi2";

                var itemContainer = NGUITools.AddMissingComponent<ItemContainer>(obj.FindChild("icon")).initContainer();
                itemContainer.setTipsActive( false );

                itemContainer.gameObject.FindInChild<UISprite>( ItemContainer.IC_ICON ).SetItemIcon(sys.icon);

                UISprite sp_quality = itemContainer.gameObject.FindInChild<UISprite>(ItemContainer.IC_COLOR_BORDER);
                sp_quality.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                sp_quality.spriteName = UIUtils.getItemFrameNameByColor(sys.color);

                sp_quality = itemContainer.gameObject.FindInChild<UISprite>(ItemContainer.IC_EFFECT_BACKGROUND);
                sp_quality.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                // The effect background uses the color frame sprite name with "1" appended.
                sp_quality.spriteName = UIUtils.getItemFrameNameByColor(sys.color) + "1";

                // A task counts toward the bonus only when its progress val reaches need.
                if( m_info.task[index].val >= task.need )
                {
                    obj.FindChild("spr_huode").SetActive( true );
                    m_Add += task.add;
                }
                else
                {
                    obj.FindChild("spr_huode").SetActive( false );
                }
            }

            // Reposition lays out the rows again after children are added or shown.
            m_TaskGrid.Reposition();
        }

        protected override void HandleAfterOpenView()
        {
            // The response updates the mode, which raises dataUpdated and leads to UpdateInfo.
            Singleton<GitCornucopiaControl>.Instance.Send_29_70();
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler so the handler is not added twice or left attached.
            Singleton<GitCornucopiaMode>.Instance.dataUpdated += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GitCornucopiaMode>.Instance.dataUpdated -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam( object sender, int code )
        {
            // Only code 1 triggers a refresh; other codes are ignored here.
            if( code == 1 )
            {
                UpdateInfo();
            }
        }

        /// <summary>
        /// The milestone's list is flat pairs of goods id and count, so [1001, 5, 2002, 1] makes
        /// two cells; a trailing odd element is dropped by the integer division.
        /// </summary>
        void SetRewardTips( uint rewid )
        {
            List<uint> list = null;
            foreach( var o in m_info.indexList )
            {
                if( o.key == rewid )
                {
                    list = o.list;
                    break;
                }
            }

            // An unknown milestone key leaves the popup untouched.
            if( list == null ) return;

            int index = 0;

            for( ; index < list.Count / 2; ++index )
            {
                GameObject obj;
                if( index < m_TipGrid.transform.childCount )
                    obj = m_TipGrid.transform.GetChild(index).gameObject;
                else
                    obj = NGUITools.AddChild( m_TipGrid.gameObject, m_TipGridObj );

                obj.SetActive( true );

                var itemContainer = NGUITools.AddMissingComponent<ItemContainer>(obj).initContainer();
                itemContainer.setGoods(list[index*2]);
                itemContainer.setItemCount(list[index * 2 + 1]);
                itemContainer.updateGoodsSprite();
            }

            // Cells left over from a longer earlier list are hidden, not destroyed, so they can be
            // reused.
            for( ; index < m_TipGrid.transform.childCount; ++index )
                m_TipGrid.transform.GetChild(index).gameObject.SetActive( false );

            // The popup is shown before Reposition, so the grid lays out with only the active
            // cells.
            m_TipObj.SetActive( true );
            m_TipGrid.Reposition();
        }

        /// <summary>
        /// Sets an item cell from a reward state: state 1 shows effect 30054, and state 0 grays the
        /// cell. An existing r_effect child is toggled directly; otherwise the effect is loaded
        /// only when it should show.
        /// </summary>
        void SetRewardEffect( ItemContainer ic, SysSevenDayRewardVo vo, PCustomDataType.PSevenDayDailyReward pdd, string title )
        {
	        if (ic == null ){
	            return;
	        }
	
	        const string effectshow = "r_effect";
	        const string effectsurl = "30054";
	        bool showEffect = ( pdd.state == 1 );
	        ic.IsGray = (pdd.state == 0);
	        GameObject eff = NGUITools.FindChild( ic.gameObject, effectshow );
	        if( eff != null){
	            eff.SetActive( showEffect );
	            return;
	        }
	
	        if( showEffect == false )
	        {
	            return;
	        }
	        
	        string url = UrlUtils.GetUIEffectUrl( effectsurl );
	        LoadAssetFinish<GameObject> action = obj1 => {
	            // The load may finish after the panel closes, and then nothing is attached.
	            if( !IsOpened ){
	                return ;
	            }
	            // The cell is searched again in case another load attached the effect first.
	            GameObject eff1 = NGUITools.FindChild( ic.gameObject, effectshow );
	            if( eff1 != null ){
	                eff1.SetActive( showEffect );
	            } else if( obj1 != null ){
	                eff1 = GameObject.Instantiate( obj1 ) as GameObject;
	                CommonEffectControler.DoGameObject( eff1, url );
	                eff1.SetActive( false );
	                // The prefab's own scale is kept across reparenting, and the effect stays
	                // inactive until it is positioned.
	                Vector3 scale = eff1.transform.localScale;
	                eff1.transform.parent = ic.transform;
	                eff1.transform.localPosition = new Vector3( 0, 0, 0 );
	                eff1.transform.localScale = scale;
	                eff1.transform.localEulerAngles = new Vector3( 0, 0, 0 );
	                eff1.SetActive( true );
	                eff1.name = effectshow;
	            }
	        };
	        AssetManager.Instance.LoadAsset<GameObject>(url, action);
        }
    };
}
