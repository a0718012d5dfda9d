/*
 * Runs the drag-to-link board of the slay fight. A press starts a chain and each drag event adds
 * the cell under the pointer. A cell joins only if it touches the last chosen cell (diagonals
 * count) and has the same element type as the first. Each accepted cell lights a link segment and
 * reports a scaled damage preview through the callback. Releasing the press sends the chosen
 * coordinates as an attack if the fight view is active. SetData fills the cells from server data,
 * and DoHelp plays a one-time hint animation along a chain of type-1 cells.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.GuildSlay
{
    internal class GuildSlaySkillLogic
    {
        private UnityEngine.GameObject linkObj;

        private UnityEngine.GameObject helpObj;

        private System.Collections.Generic.List<GuildSlaySkillItem> items;

        /// <summary>
        /// Cells picked in the current chain, in pick order; the link segments and the attack
        /// payload both depend on this order.
        /// </summary>
        private System.Collections.Generic.List<GuildSlaySkillItem> selectItem;

        private GuildSlaySkillLogic.OnCallbackValue onCallbackValue;

        private System.Collections.Generic.List<UITweener> tweens;

        private TweenPlay tPlay;

        /// <summary>
        /// True while a chain is in progress. OnClick clears the old selection when this is false,
        /// so each new press starts a fresh chain.
        /// </summary>
        private bool isLink;

        /// <summary>
        /// Set on the first DoHelp call, so the hint is built at most once even when no chain is
        /// found.
        /// </summary>
        private bool DoHelpOk;

        public GuildSlaySkillLogic(UnityEngine.GameObject skillObj, UnityEngine.GameObject linkObj, UnityEngine.GameObject helpObj, OnCallbackValue callback)
        {
            this.items = new System.Collections.Generic.List<GuildSlaySkillItem>();
            this.selectItem = new System.Collections.Generic.List<GuildSlaySkillItem>();
            this.tweens = new System.Collections.Generic.List<UITweener>();
            this.onCallbackValue = callback;
            this.linkObj = linkObj;
            this.helpObj = helpObj;
            helpObj.SetActive(false);
            this.tPlay = NGUITools.AddMissingComponent<TweenPlay>(helpObj);
            // Each child of the skill container becomes one cell. SetData later finds a cell by
            // its object name, so the children are expected to be named by their coordinates.
            for (int i = 0; i < skillObj.transform.childCount; i++)
            {
                this.items.Add(new GuildSlaySkillItem(skillObj.transform.GetChild(i).gameObject));
            }
            UIWidgetContainer uiWidgetContainer = skillObj.GetComponent<UIWidgetContainer>();
            // Input is taken on the container, not on the cells; the cell under the pointer is
            // found by hit-testing every cell with CheckPoint.
            uiWidgetContainer.onPress = new UIWidgetContainer.BoolDelegate(this.OnPress);
            uiWidgetContainer.onDrag = new UIWidgetContainer.VectorDelegate(this.OnDrag);
        }

        private void OnDrag(UnityEngine.GameObject go, UnityEngine.Vector2 delta)
        {
            // Fires on every drag event. A cell that is already chosen is ignored by OnClick, so
            // passing over it again does nothing.
            GuildSlaySkillItem guildSlaySkillItem = this.items.Find((GuildSlaySkillItem it) => it.CheckPoint(UnityEngine.Input.mousePosition));
            if (guildSlaySkillItem != null)
            {
                this.OnClick(guildSlaySkillItem);
                UnityEngine.Debug.Log("路过");
            }
        }

        private void OnPress(UnityEngine.GameObject go, bool state)
        {
            if (state)
            {
                GuildSlaySkillItem guildSlaySkillItem = this.items.Find((GuildSlaySkillItem it) => it.CheckPoint(UnityEngine.Input.mousePosition));
                if (guildSlaySkillItem != null)
                {
                    this.OnClick(guildSlaySkillItem);
                }
                else
                {
                    // A press that hits no cell drops the previous chain and its link lines.
                    this.isLink = false;
                    this.ClearSelectItems();
                }
                UnityEngine.Debug.Log("第一个");
            }
            else
            {
                // On release the chain stays visible, but the next click starts a new chain
                // because isLink is false.
                this.isLink = false;
                if (this.selectItem.Count > 0 && Singleton<GuildSlayFightView>.Instance.IsActivity)
                {
                    Singleton<GuildSlayControl>.Instance.Att(this.GetLink());
                }
                UnityEngine.Debug.Log("松开");
            }
        }

        /// <summary>
        /// Clears any current chain first, since new data can change what each cell holds.
        /// </summary>
        public void SetData(System.Collections.Generic.List<PCustomDataType.PGuildSlayElem> map)
        {
            this.ClearSelectItems();
            if (map != null && map.Count > 0)
            {
                foreach (PCustomDataType.PGuildSlayElem data in map)
                {
                    this.items.Find(delegate (GuildSlaySkillItem it)
                    {
                        // A cell is matched by name, x*10+y; for example x=3, y=4 finds the child
                        // named "34". Only cells listed in the map get new data.
                        return it.gameObject.name.Equals((data.x * 10 + data.y).ToString());
                    }).Data = data;
                }
                // Resets the damage preview to zero after a refresh.
                this.onCallbackValue(0u);
            }
            else
            {
                // With no data, only the icons are blanked; each cell keeps its previous Data
                // value.
                for (int i = 0; i < this.items.Count; i++)
                {
                    this.items[i].icon.spriteName = string.Empty;
                }
            }
        }

        private void OnClick(GuildSlaySkillItem item)
        {
            {
                this.helpObj.SetActive(false);
                if (!this.isLink)
                {
                    this.ClearSelectItems();
                    this.isLink = true;
                }
                // Skips cells already in the chain and empty cells.
                if (this.selectItem.Contains(item) || item.Data == null)
                {
                    return;
                }
                // The new cell must be within one step in x and in y of the last chosen cell. For
                // example, (2,3) after (3,4) is accepted, but (2,3) after (4,3) is rejected.
                if (this.selectItem.Count > 0 && (Mathf.Abs(this.selectItem[this.selectItem.Count - 1].Data.x - item.Data.x) > 1 || Mathf.Abs(this.selectItem[this.selectItem.Count - 1].Data.y - item.Data.y) > 1))
                {
                    return;
                }
                // Every cell in a chain shares the first cell's element type.
                if (this.selectItem.Count == 0 || this.selectItem[0].Data.type == item.Data.type)
                {
                    this.selectItem.Add(item);
                    item.IsSelect = true;
                }
                else
                {
                    return;
                }
                if (this.selectItem.Count > 1)
                {
                    // Builds a segment id from the two cell ids, smaller first. For example, cells
                    // 23 and 12 give 12*100+23 = 1223, which names the child of linkObj to show.
                    // The order of the two cells does not matter.
                    int num = item.Data.x * 10 + item.Data.y;
                    int num2 = this.selectItem[this.selectItem.Count - 2].Data.x * 10 + this.selectItem[this.selectItem.Count - 2].Data.y;
                    int num3 = num * 100 + num2;
                    if (num > num2)
                    {
                        num3 = num2 * 100 + num;
                    }
                    this.linkObj.transform.Find(num3.ToString()).gameObject.SetActive(true);
                }
                // Damage comes from the config row whose element and count match the chain.
                // Because a chain holds one type only, at most one of the three lookups below
                // applies; for any other type the value stays 0.
                System.Collections.Generic.List<SysGuildSlayDamageVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysGuildSlayDamageVo>();
                uint num4 = 0u;
                int num5 = this.selectItem.FindAll(delegate (GuildSlaySkillItem s)
                {
                    return s.Data.type == 1;
                }).Count;
                if (num5 > 0)
                {
                    num4 = dataListByType.Find(delegate (SysGuildSlayDamageVo o)
                    {
                        return o.elem == 1 && o.num == num5;
                    }).damage;
                }
                num5 = this.selectItem.FindAll(delegate (GuildSlaySkillItem s)
                {
                    return s.Data.type == 2;
                }).Count;
                if (num5 > 0)
                {
                    num4 = dataListByType.Find(delegate (SysGuildSlayDamageVo o)
                    {
                        return o.elem == 2 && o.num == num5;
                    }).damage;
                }
                num5 = this.selectItem.FindAll(delegate (GuildSlaySkillItem s)
                {
                    return s.Data.type == 3;
                }).Count;
                if (num5 > 0)
                {
                    num4 = dataListByType.Find(delegate (SysGuildSlayDamageVo o)
                    {
                        return o.elem == 3 && o.num == num5;
                    }).damage;
                }
                // Scales the base damage by 1 + GuwuCount/10 and rounds half away from zero. For
                // example, a base of 100 with GuwuCount 3 gives 130.
                this.onCallbackValue((uint)System.Math.Round((double)((float)num4 * (1f + Singleton<GuildSlayMode>.Instance.GuwuCount / 10f)), System.MidpointRounding.AwayFromZero));
            }
        }

        /// <summary>
        /// Unmarks the chosen cells and hides every link segment, so the next chain starts from a
        /// blank board.
        /// </summary>
        private void ClearSelectItems()
        {
            foreach (GuildSlaySkillItem item in this.selectItem)
            {
                item.IsSelect = false;
            }
            this.selectItem.Clear();
            this.ClearLink();
        }

        private void ClearLink()
        {
            foreach (UnityEngine.Transform transform in this.linkObj.transform)
            {
                transform.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Turns the chain into key/value pairs of x and y, in pick order, for the attack request.
        /// </summary>
        public System.Collections.Generic.List<PCustomDataType.PKeyValue> GetLink()
        {
            System.Collections.Generic.List<PCustomDataType.PKeyValue> list = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();
            foreach (GuildSlaySkillItem current in this.selectItem)
            {
                PCustomDataType.PKeyValue pkeyValue = new PCustomDataType.PKeyValue();
                pkeyValue.key = current.Data.x;
                pkeyValue.val = current.Data.y;
                list.Add(pkeyValue);
            }
            return list;
        }

        public void DoHelp()
        {
            if (this.DoHelpOk)
            {
                return;
            }
            this.DoHelpOk = true;
            using (System.Collections.Generic.List<UITweener>.Enumerator enumerator = this.tweens.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    UnityEngine.Object.Destroy(enumerator.Current);
                }
            }
            this.tweens.Clear();
            System.Collections.Generic.List<GuildSlaySkillItem> list = new System.Collections.Generic.List<GuildSlaySkillItem>();
            // The hint always starts from the first type-1 cell in child order.
            GuildSlaySkillItem first = this.items.Find((GuildSlaySkillItem t) => t.Data != null && t.Data.type == 1);
            if (first == null)
            {
                return;
            }
            list.Add(first);
            int num = 0;
            // A single pass in child order. A cell joins when it has the same type as the current
            // tail of the hint chain and touches that tail; it then becomes the new tail. Cells
            // that come before the tail in child order are not revisited.
            foreach (GuildSlaySkillItem current in this.items)
            {
                GuildSlaySkillItem guildSlaySkillItem = list[num];
                bool flag = current != guildSlaySkillItem && !list.Contains(current) && current.Data != null && guildSlaySkillItem.Data.type == current.Data.type && Mathf.Abs(guildSlaySkillItem.Data.x - current.Data.x) <= 1 && Mathf.Abs(guildSlaySkillItem.Data.y - current.Data.y) <= 1;
                if (flag)
                {
                    list.Add(current);
                    num++;
                }
            }
            if (list.Count > 1)
            {
                this.helpObj.SetActive(true);
                for (int i = 0; i < list.Count - 1; i++)
                {
                    // One tween per hop moves the hint marker from one cell to the next. Each hop
                    // takes 0.5 s and is delayed by i*0.5 s, so the hops run one after another.
                    TweenTransform tweenTransform = this.helpObj.AddComponent<TweenTransform>();
                    tweenTransform.from = list[i].gameObject.transform;
                    tweenTransform.to = list[i + 1].gameObject.transform;
                    tweenTransform.delay = (float)i * 0.5f;
                    tweenTransform.duration = 0.5f;
                    this.tweens.Add(tweenTransform);
                }
                TweenAlpha tweenAlpha = this.helpObj.AddComponent<TweenAlpha>();
                // num equals the number of hops, so the instant fade to zero starts just as the
                // last hop ends. For example, with three cells the hops start at 0 s and 0.5 s,
                // and the marker hides at 1.0 s.
                tweenAlpha.delay = (float)num * 0.5f;
                tweenAlpha.duration = 0f;
                tweenAlpha.to = 0f;
                this.tweens.Add(tweenAlpha);
                this.tPlay.PlayForward();
            }
        }

        public delegate void OnCallbackValue(uint value);
    }
}
