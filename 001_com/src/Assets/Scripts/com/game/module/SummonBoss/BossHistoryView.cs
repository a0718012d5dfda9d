/*
 * A popup that shows the betting record for the round currently held by the BossRandomMode
 * singleton. Init finds the close button and the two labels, and clears the body text. After the
 * view opens, HandleAfterOpenView scans BossRandomMode's history dictionary and passes each entry
 * whose id matches the current round to setBetTxt. setBetTxt rewrites the title and appends a
 * colored summary built from localized words, monster names looked up in BaseDataMgr, and the win
 * and loss amounts from getBetOkNum. Every member first checks its static DelegateBridge field
 * and, when one is assigned, runs that instead of the C# body.
 */
namespace Assets.Scripts.com.game.module.SummonBoss
{
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.test;
    using Com.Game.Module.SummonBoss;
    using System;
    using System.Collections.Generic;
    using XLua;

    public class BossHistoryView : BaseView<BossHistoryView>
    {
        private UILabel lbl_txt;
        private UILabel lbl_title;
        /// <summary>
        /// Holds the same dictionary reference as BossRandomMode.Instance.dictHistory, set on each
        /// open, so changes made there are seen here.
        /// </summary>
        private Dictionary<ushort, BOSSHistoryVo> dictHistory;
        /// <summary>
        /// Each static bridge replaces the whole body of its matching member when non-null. The two
        /// getMonsterName overloads use separate fields: Hotfix1 serves the uint overload and
        /// Hotfix0 serves the list overload.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_url;
        private static DelegateBridge __Hotfix0_get_layerType;
        private static DelegateBridge __Hotfix0_get_viewType;
        private static DelegateBridge __Hotfix0_get_isDestroy;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_HandleAfterOpenView;
        private static DelegateBridge __Hotfix0_setBetTxt;
        private static DelegateBridge __Hotfix0_getMonsterName;
        private static DelegateBridge __Hotfix1_getMonsterName;
        private static DelegateBridge __Hotfix0_getBetOkNum;
        private static DelegateBridge __Hotfix0_OpenView;
        private static DelegateBridge __Hotfix0_CloseView;

        public BossHistoryView()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public override void CloseView()
        {
            DelegateBridge bridge = __Hotfix0_CloseView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                base.CloseView();
            }
        }

        /// <summary>
        /// Returns the round's win amount: the full bet_rateNum if any bet matches boren_boss, else
        /// 0. For example, with rate 5, bets [10, 20] and boren_boss 20, the result is 5. A boss
        /// bet on twice still counts once, because the loop returns at the first match.
        /// </summary>
        private uint getBetOkNum(BOSSHistoryVo bossHistory)
        {
            DelegateBridge bridge = __Hotfix0_getBetOkNum;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp416(this, bossHistory);
            }
            for (int i = 0; i < bossHistory.list_betBoss.Count; i++)
            {
                if (bossHistory.list_betBoss[i] == bossHistory.boren_boss)
                {
                    return bossHistory.bet_rateNum;
                }
            }
            return 0;
        }

        /// <summary>
        /// Looks up one monster's name in the SysMonsterVo table. An unknown id yields an empty
        /// string, so the summary line still builds.
        /// </summary>
        private string getMonsterName(uint monsterId)
        {
            DelegateBridge bridge = __Hotfix1_getMonsterName;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp641(this, monsterId);
            }
            SysMonsterVo dataById = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterId);
            if (dataById != null)
            {
                return dataById.name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Joins the names of the listed monsters with "、 " between them and nothing after the
        /// last. For ids A, B and C, the result is "A、 B、 C".
        /// </summary>
        private string getMonsterName(List<uint> list_monsterId)
        {
            DelegateBridge bridge = __Hotfix0_getMonsterName;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp116(this, list_monsterId);
            }
            // Starts as null: string.Concat treats a null object as empty, so the first name is
            // not prefixed. With an empty list, the loop never runs and null is returned, which is
            // why setBetTxt only calls this when the list has entries.
            string str = null;
            for (int i = 0; i < list_monsterId.Count; i++)
            {
                SysMonsterVo dataById = BaseDataMgr.instance.GetDataById<SysMonsterVo>(list_monsterId[i]);
                object obj2 = str;
                if (i != (list_monsterId.Count - 1))
                {
                    object[] objArray2 = new object[] { obj2, dataById.name, "、 " };
                    str = string.Concat(objArray2);
                }
                else
                {
                    str = string.Concat(new object[] { obj2, dataById.name });
                }
            }
            return str;
        }

        protected override void HandleAfterOpenView()
        {
            DelegateBridge bridge = __Hotfix0_HandleAfterOpenView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Re-read on every open so the view reflects the latest history. A null dictionary
                // leaves the body text empty.
                this.dictHistory = Singleton<BossRandomMode>.Instance.dictHistory;
                if (this.dictHistory != null)
                {
                    using (Dictionary<ushort, BOSSHistoryVo>.ValueCollection.Enumerator enumerator = this.dictHistory.Values.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            BOSSHistoryVo current = enumerator.Current;
                            // Only entries whose id equals the singleton's current id are shown.
                            // Each match appends to the body, and the title is overwritten by the
                            // last one.
                            if (Singleton<BossRandomMode>.Instance.id == current.id)
                            {
                                this.setBetTxt(current);
                            }
                        }
                    }
                }
            }
        }

        protected override void Init()
        {
            DelegateBridge bridge = __Hotfix0_Init;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                UIWidgetContainer btn_close = base.FindInChild<Button>("btn_close");
                // The close button's click is routed through this view's CloseView, so an assigned
                // CloseView bridge also applies to it.
                btn_close.onClick = go => this.CloseView();
                this.lbl_txt = base.FindInChild<UILabel>("scroll/txt");
                // Cleared here because setBetTxt appends to whatever text the label already holds.
                this.lbl_txt.text = string.Empty;
                this.lbl_title = base.FindInChild<UILabel>("scroll/title");
            }
        }

        public override void OpenView()
        {
            DelegateBridge bridge = __Hotfix0_OpenView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                base.OpenView();
            }
        }

        private void setBetTxt(BOSSHistoryVo bossHistory)
        {
            DelegateBridge bridge = __Hotfix0_setBetTxt;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, bossHistory);
            }
            else
            {
                // The localized title format receives the round id as its first argument, shown in
                // the color given by the leading hex tag.
                this.lbl_title.text = string.Format("[FED600]" + LanguageManager.GetWord("BossHistoryView_100"), bossHistory.id);
                UILabel lbl_txt = this.lbl_txt;
                // The existing text is taken as the first piece, so the new summary is appended
                // rather than replacing earlier entries.
                object obj3 = lbl_txt.text;
                // Pieces in order: the bet bosses in green, or a localized fallback when none were
                // bet on; the rate; the matched boss in yellow; the win amount; then the loss. The
                // loss is the rate times the number of bets minus the win amount: rate 5 with two
                // bets and one hit gives 10 - 5 = 5, and with no hit gives 10. Each [-] closes the
                // preceding color tag.
                object[] objArray1 = new object[] { 
                    obj3, LanguageManager.GetWord("BossHistoryView_200"), "[09C600]", (bossHistory.list_betBoss.Count > 0) ? this.getMonsterName(bossHistory.list_betBoss) : LanguageManager.GetWord("BossHistoryView_300"), "[-]\n", LanguageManager.GetWord("BossHistoryView_400"), bossHistory.bet_rateNum, "\n\n", LanguageManager.GetWord("BossHistoryView_500"), 
                    "[FED600]", this.getMonsterName(bossHistory.boren_boss), "[-]\n", LanguageManager.GetWord("BossHistoryView_600"), this.getBetOkNum(bossHistory), "\n", LanguageManager.GetWord("BossHistoryView_700"), (bossHistory.bet_rateNum * bossHistory.list_betBoss.Count) - this.getBetOkNum(bossHistory)
                 };
                lbl_txt.text = string.Concat(objArray1);
            }
        }

        public override string url
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_url;
                // The asset bundle path this view is loaded from.
                return ((bridge == null) ? "UI/SummonBoss/BossHistoryView.assetbundle" : bridge.__Gen_Delegate_Imp31(this));
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_layerType;
                return ((bridge == null) ? ViewLayer.TopUILabyer : bridge.__Gen_Delegate_Imp33(this));
            }
        }

        public override ViewType viewType
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_viewType;
                return ((bridge == null) ? ViewType.CityView : bridge.__Gen_Delegate_Imp32(this));
            }
        }

        public override bool isDestroy
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_isDestroy;
                // Returns true, so the view's object is destroyed on close rather than kept.
                return ((bridge == null) ? true : bridge.__Gen_Delegate_Imp34(this));
            }
        }
    }
}
