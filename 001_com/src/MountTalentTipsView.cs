/*
 * Shows a talent item's progress for one of four advance systems: mount, trump, dancer or
 * spellbook, chosen by the open type given to OpenView. OpenView takes the item id and the talent
 * cap from an int array, loads the item record and opens the view. HandleAfterOpenView then sets
 * the item icon and calls UpdateViewInfo, which reads the bag count and the current talent and
 * rebuilds the name, progress bar and attribute rows. The view listens to all four modes' update
 * events but refreshes only on the talent code of the mode that matches the open type. The use
 * button sends that mode's talent request, or opens GoodsGuideToGetView for the item when the bag
 * holds none.
 */
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Dancer;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Spellbook;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using UnityEngine;

/// <summary>
/// 坐骑天赋得效果提示界面
/// </summary>
     [XLua.HotfixAttribute]
    public class MountTalentTipsView : BaseView<MountTalentTipsView>
    {
        private Button btn_use;
        /// <summary>
        /// This is the bag count of goodsId, re-read in UpdateViewInfo. OnUseClick decides from
        /// this stored value, so it is only as current as the last refresh.
        /// </summary>
        private int goodsnum;
        private SysItemVo goodsitem;
        private UILabel name;
        private UILabel slidernum;
        private UISprite touxiang;

        private uint goodsId;
        /// <summary>
        /// This is the talent cap. It is the divisor of the progress bar and the value IsFull
        /// compares against.
        /// </summary>
        private uint goodscanuse;
        private UISlider slider;
        private UIGrid grid;
        private ItemContainer m_touxiangIC = null;
        /// <summary>
        /// Decides which mode GetTalent reads, which update events trigger a refresh and which
        /// request the use button sends.
        /// </summary>
        AdvancetipsView.Tipstype opentype;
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
                return "UI/Tips/MountTips/MountTalentTipsView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("mask").onClick = delegate (GameObject e)
            {
               CloseView();
            };
            FindInChild<Button>("close").onClick = delegate(GameObject e)
            {
               CloseView();
            };
            name = FindInChild<UILabel>("touxiang/name");
            touxiang = FindInChild<UISprite>("touxiang");
            btn_use = FindInChild<Button>("use");
            btn_use.onClick = OnUseClick;
            slider = FindInChild<UISlider>("touxiang/zhi");
            grid = FindInChild<UIGrid>("attr/Grid");
            slidernum = FindInChild<UILabel>("touxiang/zhi/txt");
            // The icon container sits on the touxiang sprite's object, and HandleAfterOpenView
            // fills it with the item's icon.
            m_touxiangIC = touxiang.gameObject.AddMissingComponent<ItemContainer>().initContainer();

        }

        /// <summary>
        /// nums[0] is the item id and nums[1] the talent cap, so the array needs at least two
        /// elements. For example, {id, 10} makes the bar read talent out of 10.
        /// </summary>
        public  void OpenView(int[] nums, AdvancetipsView.Tipstype t = AdvancetipsView.Tipstype.Mount)
        {
            opentype = t;
            goodsId = (uint)nums[0];
            goodscanuse = (uint)nums[1];
            goodsitem = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
			
            // All state is stored first because HandleAfterOpenView reads goodsitem and goodsId
            // once the view opens.
            OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            // Subscribes to all four modes whatever the open type, and DataUpdated does the
            // filtering. CancelUpdateHandler removes the same four handlers.
            Singleton<TrumpMode>.Instance.dataUpdated += DataUpdated;
            Singleton<MountAdvanceMode>.Instance.dataUpdated += DataUpdated;
            Singleton<DancerMode>.Instance.dataUpdated += DataUpdated;
            Singleton<SpellbookMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<MountAdvanceMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<DancerMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<SpellbookMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Each open type reacts only to its own mode's sender and talent-update code.
            if (opentype == AdvancetipsView.Tipstype.Mount && sender == Singleton<MountAdvanceMode>.Instance)
            {
                if (code == Singleton<MountAdvanceMode>.Instance.UPDATE_CODE_3)
                {
                    UpdateViewInfo();
                }
            }
            if (opentype == AdvancetipsView.Tipstype.Trump && sender == Singleton<TrumpMode>.Instance)
            {
                if (code == TrumpMode.UPDATE_TRUMP_ADVANCE_TALENT)
                {
                    UpdateViewInfo();
                }
            }
            if (opentype == AdvancetipsView.Tipstype.Dancer && sender == Singleton<DancerMode>.Instance)
            {
                if (code == DancerMode.UPDATE_DANCER_ADVANCE_TALENT)
                {
                    UpdateViewInfo();
                }
            }
            if (opentype == AdvancetipsView.Tipstype.Spellbook && sender == Singleton<SpellbookMode>.Instance)
            {
                if (code == SpellbookMode.UPDATE_SPELLBOOK_ADVANCE_TALENT)
                {
                    UpdateViewInfo();
                }
            }

        }

        protected override void HandleAfterOpenView()
        {
            // The icon is set only once for each open. UpdateViewInfo, which also runs on talent
            // updates, leaves the icon alone.
            m_touxiangIC.setGoods((uint)goodsitem.icon);
            m_touxiangIC.SetBind(0);
            m_touxiangIC.updateGoodsSprite();
            UpdateViewInfo();
        }

        private void UpdateViewInfo()
        {
            // Count and talent are both re-read on every call, so one talent update refreshes the
            // bag count in the name as well as the bar.
            goodsnum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
            uint talent = GetTalent();

            string colorstr = GoodsConst.ConvertColorFormat(goodsitem.color, true);
            // The colour format wraps the item name, and then a localised template takes the bag
            // count as its argument.
            name.text = string.Format(colorstr, goodsitem.name) + string.Format(LanguageManager.GetWord("MountTalentTipsView_100"), goodsnum.ToString());
            // With talent 3 and cap 10 the bar value is 0.3 and the text reads "3/10". The float
            // casts matter because integer division would give 0.
            slider.value = (float)talent / (float)goodscanuse;
            slidernum.text = talent + "/" + goodscanuse;

            // Each parsed row is [property id, per-point value], and row i fills grid child i.
            int[][] attrs = StringUtils.GetArrayStringToInt2(goodsitem.attr);

            // All rows are hidden first so that rows from a longer attribute list do not stay
            // visible.
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = 0; i < attrs.Length; i++)
            {
                GameObject info = grid.transform.GetChild(i).gameObject;
                if (info != null)
                {
                    info.SetActive(true);
                    info.FindInChild<UILabel>().text = PlayerConst.getPropertyNameById((PropertyConst)attrs[i][0]) + "：";
                    UILabel basenum = info.FindInChild<UILabel>("basenum");
                    // In C#, uint times int is computed as long. The total is talent times the
                    // per-point value: 3 points at 25 each shows 75, while addnum shows the
                    // per-point 25 in green.
                    long num = talent * attrs[i][1];
                    basenum.text = num.ToString();
                    info.FindInChild<UILabel>("addnum").text = "[09c600]" + attrs[i][1].ToString() + "[-]";

                }
            }
        }

        /// <summary>
        /// 获取当前可用点数
        /// </summary>
        /// <returns></returns>
        private uint GetTalent()
        {
            // For each type, the live talent object is used when it exists; otherwise the talent
            // on the current advance info is used. An open type not handled here gives 0.
            if (opentype == AdvancetipsView.Tipstype.Mount)
            {
                if (Singleton<MountAdvanceMode>.Instance.m_MountTalent != null)
                {
                    return Singleton<MountAdvanceMode>.Instance.m_MountTalent.talent;
                }
                return Singleton<MountAdvanceMode>.Instance.m_CurMountInfo.talent;
            }
            else if (opentype == AdvancetipsView.Tipstype.Trump)
            {
                if (Singleton<TrumpMode>.Instance.m_CurTrumpTalent != null)
                {
                    return Singleton<TrumpMode>.Instance.m_CurTrumpTalent.talent;
                }
                return Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo.talent;
            }
            else if (opentype == AdvancetipsView.Tipstype.Dancer)
            {
                if (Singleton<DancerMode>.Instance.m_CurDancerTalent != null)
                {
                    return Singleton<DancerMode>.Instance.m_CurDancerTalent.talent;
                }
                return Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.talent;
            }
            else if (opentype == AdvancetipsView.Tipstype.Spellbook)
            {
                if (Singleton<SpellbookMode>.Instance.m_CurSpellbookTalent != null)
                {
                    return Singleton<SpellbookMode>.Instance.m_CurSpellbookTalent.talent;
                }
                return Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.talent;
            }
            return 0;
        }

        private bool IsFull()
        {
            // True only when the talent equals the cap exactly.
            if (GetTalent() == goodscanuse)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void OnUseClick(GameObject obj)
        {
            // When the bag count is zero or less, no request is sent and the guide view opens for
            // the item instead.
            if (goodsnum > 0)
            {
                if (IsFull())
                {
                    // At the cap, a localised message is shown and the method returns without
                    // sending a request.
                    MessageManager.Show(LanguageManager.GetWord("MountTalentTipsView_200"));
                    return;
                }
                // Each branch sends one request to the controller for the open type. The view does
                // not change here; it refreshes when DataUpdated sees the matching talent code.
                if (opentype == AdvancetipsView.Tipstype.Mount)
                {
                    Singleton<MountAdvanceControl>.Instance.request3();
                }
                else if (opentype == AdvancetipsView.Tipstype.Trump)
                {
                    Singleton<TrumpControl>.Instance.Send_51();
                }
                else if (opentype == AdvancetipsView.Tipstype.Dancer)
                {
                    Singleton<DancerControl>.Instance.Send_124_4();
                }
                else if (opentype == AdvancetipsView.Tipstype.Spellbook)
                {
                    Singleton<SpellbookControl>.Instance.TalentUp();
                }
                return;
            }
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
        }
    }
