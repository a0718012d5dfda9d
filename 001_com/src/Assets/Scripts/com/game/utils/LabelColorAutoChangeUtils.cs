/*
 * Applies and removes name-label effects on NGUI labels, chosen by a mode byte. Mode 1 cycles the
 * whole label's color, mode 3 colors each character from a shifting palette, mode 2 scrolls the
 * label as a clipped marquee, and mode 100 scrolls bubble text inside a clip window. Labels in
 * modes 1 and 3 are held in list and nameColorChangeDic3, and one shared vp_Timer job named
 * "colorChange" repaints all of them on every tick. Each Add saves the label's color in dicRevert
 * so Remove can restore it. When both collections are empty, clear cancels the timer and
 * unsubscribes from MapMode updates.
 */
using com.game.consts;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.com.game.utils
{
    class LabelColorAutoChangeUtils : Singleton<LabelColorAutoChangeUtils>
    {
        /// <summary>
        /// Labels in mode 1; colorChange gives all of them the same palette entry on each tick, and
        /// Add keeps this list free of duplicates.
        /// </summary>
        private List<UILabel> list = new List<UILabel>();
        /// <summary>
        /// Mode 3 labels mapped to their plain text; colorChange rebuilds each label's text from
        /// this string, and Remove writes the string back.
        /// </summary>
        private Dictionary<UILabel, string> nameColorChangeDic3 = new Dictionary<UILabel, string>();

        /// <summary>
        /// Six-entry palette for mode 1, read at index modulo its length.
        /// </summary>
        private Color[] colors = new Color[] {
                                            new Color(0/255f, 209/255f, 36/255f), 
                                            new Color(16/255f, 148/255f, 233/255f), 
                                            new Color(218/255f, 8/255f, 243/255f), 
                                            new Color(255/255f, 112/255f, 0/255f),
                                            new Color(255/255f, 0/255f, 0 / 255f),
                                            new Color(251/255f, 255/255f, 80/255f),
                                          };
        /// <summary>
        /// Per-character NGUI color markup for mode 3: {0} receives one character and [-] ends the
        /// color.
        /// </summary>
        private string[] colorStr = new string[] {
            "[00D124]{0}[-]",
            "[1094E9]{0}[-]",
            "[DA08F3]{0}[-]",
            "[FF0870]{0}[-]",
            "[FF0000]{0}[-]",
            "[FBFF50]{0}[-]",
        };
        /// <summary>
        /// Tick counter advanced once per colorChange call and reset to 0 by clear.
        /// </summary>
        private uint index = 0;
        /// <summary>
        /// Set by the first Add and reset by clear, so the MapMode handler is attached once per
        /// active period.
        /// </summary>
        private bool inited = false;

        /// <summary>
        /// Color each label had when Add was last called on it, written back on Remove.
        /// </summary>
        private Dictionary<UILabel, Color> dicRevert = new Dictionary<UILabel, Color>();

        /// <summary>
        /// Last label registered for each roleId; entries are overwritten but never removed in this
        /// class.
        /// </summary>
        private Dictionary<ulong, UILabel> dicPlayerLabel = new Dictionary<ulong, UILabel>();

        /// <summary>
        /// Registers the label for the effect named by nameColorChange. x and y size the clip
        /// region for mode 100 only, isMe and isBubbles choose its placement, name is the text that
        /// mode 3 colors, and isSoundLen lowers the scrolling text by 13 units. A null label is
        /// ignored.
        /// </summary>
        public void Add(UILabel label, byte nameColorChange, int x = 0, int y = 0, bool isMe = false, bool isBubbles = false, string name = "", bool isSoundLen = false)
        {
            if (label == null)
            {
                return;
            }
            // The first call attaches DataUpdated to MapMode; clear detaches it, so the next Add
            // attaches it again.
            if (!inited)
            {
                inited = true;
                init();
            }
            if (!list.Contains(label) && nameColorChange == 1)
            {
                list.Add(label);
            }
            if ((!nameColorChangeDic3.Keys.Contains(label) && nameColorChange == 3))
            {
                nameColorChangeDic3.Add(label, name);
            }

            // Overwritten on every call, so the saved color is whatever the label shows at this
            // moment.
            dicRevert[label] = label.color;
            switch (nameColorChange)
            {
                case 100://气泡连续滚动效果
                    // The clipping panel goes on the label's parent, and its depth is one above
                    // the panel found two levels further up, or 0 if there is none.
                    UIPanel mBBGo = label.transform.parent.gameObject.AddMissingComponent<UIPanel>();
                    UIPanel mBB2Go = mBBGo.transform.parent.parent.GetComponent<UIPanel>();
                    mBBGo.gameObject.SetActive(false);
                    mBBGo.clipping = UIDrawCall.Clipping.SoftClip;
                    mBBGo.clipSoftness = new Vector2(1.0f, 1.0f);
                    mBBGo.depth = mBB2Go != null ? mBB2Go.depth + 1 : 0;
                    mBBGo.anchorOffset = true;

                    TweenPosition tweenPosition = label.gameObject.AddMissingComponent<TweenPosition>();
                    tweenPosition.style = UITweener.Style.Loop;
                    tweenPosition.duration = 7;
                    // The tween runs from one printed width to the right to one printed width to
                    // the left, looping every 7 seconds so the text crosses the clip window.
                    Vector2 printedSize = NGUIText.CalculatePrintedSize(label.text);

                    if (isBubbles)
                    {
                        // Clip width is x-80 for bubbles and x-30 otherwise, and clipOffset shifts
                        // the window by half that width, to the left for isMe and to the right
                        // otherwise. Integer division applies: x=281 with isBubbles and isMe gives
                        // width 201 and offset (-100, -8).
                        mBBGo.baseClipRegion = new Vector4(0.0f, 0.0f, x - 80, y);
                        int soundLen = isSoundLen ? -13 : 0;
                        tweenPosition.from = new Vector3(printedSize.x, soundLen, 0.0f);
                        tweenPosition.to = new Vector3(-printedSize.x, soundLen, 0.0f);
                        if (isMe)
                        {
                            mBBGo.transform.localPosition = new Vector3(-125.0f, -30f, 0.0f);
                            mBBGo.clipOffset = new Vector2((-(x - 80) / 2), -8);
                        }
                        else
                        {
                            mBBGo.transform.localPosition = new Vector3(60f, -30f, 0.0f);
                            mBBGo.clipOffset = new Vector2(((x - 80) / 2), -8);
                        }
                    }
                    else
                    {
                        mBBGo.baseClipRegion = new Vector4(0.0f, 0.0f, x - 30, y);
                        int soundLen = isSoundLen ? -13 : 0;
                        tweenPosition.from = new Vector3(printedSize.x, soundLen, 0.0f);
                        tweenPosition.to = new Vector3(-printedSize.x, soundLen, 0.0f);
                        if (isMe)
                        {
                            mBBGo.transform.localPosition = new Vector3(-72.5f, -30f, 0.0f);
                            mBBGo.clipOffset = new Vector2((-(x - 30) / 2), -8);
                        }
                        else
                        {
                            mBBGo.transform.localPosition = new Vector3(60f, -30f, 0.0f);
                            mBBGo.clipOffset = new Vector2(((x - 30) / 2), -8);
                        }
                    }
                    tweenPosition.PlayForward();
                    mBBGo.gameObject.SetActive(true);
                    break;
                case 3://特效装饰的颜色变化
                    // Starts from white because the label's text is replaced with per-character
                    // markup on each timer tick.
                    label.color = ColorConst.WHITE_COLOR;
                    // One shared timer drives both modes 1 and 3; the Contains check keeps a
                    // second one from being scheduled.
                    if (!vp_Timer.Contains("colorChange"))
                    {
                        vp_Timer.In(1f, colorChange, 10000000);
                    }
                    break;
                case 2://播放滚动效果函数(跑灯)
                    UIPanel panel = label.transform.parent.gameObject.AddMissingComponent<UIPanel>();
                    panel.gameObject.SetActive(false);
                    panel.clipping = UIDrawCall.Clipping.SoftClip;
                    panel.clipSoftness = new Vector2(1.0f, 1.0f);
                    panel.depth = 10;
                    // The clip window matches the label width and is 40 high. The tween moves the
                    // label from width+5 to -(width+5) every 5 seconds, so it starts and ends
                    // fully outside the window.
                    panel.baseClipRegion = new Vector4(0.0f, 0.0f, label.width, 40);

                    TweenPosition tweenPos = label.gameObject.AddMissingComponent<TweenPosition>();
                    tweenPos.style = UITweener.Style.Loop;
                    tweenPos.duration = 5;
                    tweenPos.from = new Vector3(label.width + 5, 0, 0);
                    tweenPos.to = new Vector3(-(label.width + 5), 0, 0);
                    tweenPos.PlayForward();
                    panel.gameObject.SetActive(true);
                    if (dicRevert.ContainsKey(label))
                    {
                        label.color = dicRevert[label];
                    }
                    break;
                case 1://跑灯（跑马灯）效果颜色变化
                    if (!vp_Timer.Contains("colorChange"))
                    {
                        vp_Timer.In(1f, colorChange, 10000000);
                    }
                    // Undoes any marquee setup left by an earlier mode 2 call: it drops the
                    // Rigidbody and UIPanel on the parent and the TweenPosition on the label, then
                    // re-centres the label.
                    label.transform.parent.gameObject.SetActive(false);
                    if (label.transform.parent.gameObject.GetComponent<Rigidbody>() != null)
                    {
                        GameObject.Destroy(label.transform.parent.gameObject.GetComponent<Rigidbody>());
                    }

                    if (label.transform.parent.gameObject.GetComponent<UIPanel>() != null)
                    {
                        label.transform.parent.gameObject.RemoveComponent<UIPanel>();
                    }

                    if (label.GetComponent<TweenPosition>() != null)
                    {
                        label.gameObject.RemoveComponent<TweenPosition>();
                    }

                    label.transform.parent.gameObject.SetActive(true);
                    label.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Records label as the current label for roleId, then applies modes 1 to 3 through the
        /// other Add. Any other mode value only updates the map.
        /// </summary>
        public void Add(UILabel label, ulong roleId, byte nameColorChange, string name)
        {
            if (label == null)
            {
                return;
            }

            dicPlayerLabel[roleId] = label;
            switch (nameColorChange)
            {
                case 3://特效装饰的颜色变化
                    Add(dicPlayerLabel[roleId], 3, 0, 0, false, false, name);                   
                    break;
                case 2://播放滚动效果函数(跑灯)
                    Add(dicPlayerLabel[roleId], 2);
                    break;
                case 1://跑灯（跑马灯）效果颜色变化
                    Add(dicPlayerLabel[roleId], 1);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Undoes the label's effect and drops it from every tracked collection except
        /// dicPlayerLabel. Mode 100 removes the parent's UIPanel only when that parent is named
        /// Panel, while mode 2 removes it regardless. Every mode resets the local position to zero
        /// and restores the saved color.
        /// </summary>
        public void Remove(UILabel label, byte nameColorChange = 0)
        {
            if (label == null)
            {
                return;
            }
            if (nameColorChange == 100)
            {
                if (label.GetComponent<TweenPosition>() != null)
                {
                    label.gameObject.RemoveComponent<TweenPosition>();
                }
                if (label.transform.parent.gameObject.GetComponent<Rigidbody>() != null)
                {
                    GameObject.Destroy(label.transform.parent.gameObject.GetComponent<Rigidbody>());
                }

                if (label.parent.GetComponent<UIPanel>() != null && label.parent.name == "Panel")
                {
                    label.parent.gameObject.RemoveComponent<UIPanel>();
                }
            }

            // Writes the plain name back over the markup that colorChange left in the text.
            if (nameColorChange == 3 && nameColorChangeDic3.ContainsKey(label))
            {
                label.text = nameColorChangeDic3[label];
            }
            else if (nameColorChange == 2)
            {
                if (label.transform.parent.gameObject.GetComponent<Rigidbody>() != null)
                {
                    GameObject.Destroy(label.transform.parent.gameObject.GetComponent<Rigidbody>());
                }
                if (label.GetComponent<TweenPosition>() != null)
                {
                    label.gameObject.RemoveComponent<TweenPosition>();
                }
                if (label.parent.GetComponent<UIPanel>() != null)
                {
                    label.parent.gameObject.RemoveComponent<UIPanel>();
                }
            }

            label.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

            if (nameColorChangeDic3.ContainsKey(label))
            {
                nameColorChangeDic3.Remove(label);
            }
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i] == label)
                {
                    list.Remove(label);
                    break;
                }
            }
            if (dicRevert.ContainsKey(label))
            {
                label.color = dicRevert[label];
                dicRevert.Remove(label);
            }
            // Once no mode 1 or mode 3 label remains, clear stops the timer and the MapMode
            // subscription.
            if (list.Count == 0 && nameColorChangeDic3.Count == 0)
            {
                clear();
            }
        }

        /// <summary>
        /// Performs the same undo as Remove for the label stored under roleId. It restores the
        /// color but keeps the dicRevert entry and the roleId mapping, and it does not call clear
        /// even when nothing is left to animate.
        /// </summary>
        public void RemoveById(ulong roleId, byte nameColorChange)
        {
            if (!dicPlayerLabel.ContainsKey(roleId))
            {
                return;
            }
            var label = dicPlayerLabel[roleId];
            if (label == null)
            {
                return;
            }
            if (nameColorChange == 3 && nameColorChangeDic3.ContainsKey(label))
            {
                label.text = nameColorChangeDic3[label];
            }
            else if (nameColorChange == 2)
            {
                if (label.transform.parent.gameObject.GetComponent<Rigidbody>() != null)
                {
                    GameObject.Destroy(label.transform.parent.gameObject.GetComponent<Rigidbody>());
                }
                if (label.GetComponent<TweenPosition>() != null)
                {
                    label.gameObject.RemoveComponent<TweenPosition>();
                }
                if (label.parent.GetComponent<UIPanel>() != null)
                {
                    label.parent.gameObject.RemoveComponent<UIPanel>();
                }
            }

            label.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            if (nameColorChangeDic3.ContainsKey(label))
            {
                nameColorChangeDic3.Remove(label);
            }
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i] == label)
                {
                    list.Remove(label);
                    break;
                }
            }
            if (dicRevert.ContainsKey(label))
            {
                label.color = dicRevert[label];
            }
        }

        /// <summary>
        /// Resets the shared state: mode 3 entries are dropped, labels in list get their saved
        /// colors back, the timer is cancelled, index returns to 0 and the MapMode handler is
        /// detached. The next Add can then set inited again.
        /// </summary>
        public void clear()
        {
            nameColorChangeDic3.Clear();
            revertColorAll();
            list.Clear();
            vp_Timer.CancelAll("colorChange");
            index = 0;

            MapMode.Instance.dataUpdated -= DataUpdated;
            inited = false;
        }

        /// <summary>
        /// Walks only list, so mode 3 labels that are not also in list keep their current color and
        /// their dicRevert entries.
        /// </summary>
        private void revertColorAll()
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                var label = list[i];
                if (dicRevert.ContainsKey(label))
                {
                    label.color = dicRevert[label];
                    dicRevert.Remove(label);
                }
            }
        }

        private void init()
        {
            MapMode.Instance.dataUpdated += DataUpdated;
        }

        /// <summary>
        /// For MapMode code 40000, keeps only the list label whose text equals the player's name
        /// and re-registers it under the player's current mode, 1 or 3. If list holds no such
        /// label, everything is cleared.
        /// </summary>
        private void DataUpdated(object sender, int code)
        {
            if (sender == MapMode.Instance)
            {
                if (code == 40000)
                {
                    var label = list.Find(o => o.text == MeVo.instance.Name);
                    if (label != null)
                    {
                        list.Clear();
                        if (MeVo.instance.nameColorChange == 1)
                        {
                            list.Add(label);
                        }
                        nameColorChangeDic3.Clear();
                        if (MeVo.instance.nameColorChange == 3)
                        {
                            nameColorChangeDic3.Add(label, MeVo.instance.Name);
                        }
                    }
                    else
                    {
                        clear();
                    }
                }
            }
        }
        /// <summary>
        /// Timer callback: every mode 1 label gets colors[index % 6], and each mode 3 label gets
        /// one markup entry per character, starting at index and stepping by one. With index 2 and
        /// name "abc", a uses colorStr[2], b uses colorStr[3] and c uses colorStr[4]; the next tick
        /// shifts each by one.
        /// </summary>
        void colorChange()
        {
            foreach (var label in list)
            {
                label.color = colors[index % colors.Length];
            }
            foreach (var key in nameColorChangeDic3.Keys)
            {
                var character = nameColorChangeDic3[key].ToCharArray();
                string str = string.Empty;
                var colorindex = 0;
                for (int i = 0; i < character.Length; i++)
                {
                    str += string.Format(colorStr[(index + colorindex) % colorStr.Length], character[i]);
                    colorindex++;
                }
                key.text = str;
            }
            index += 1;
        }

        /// <summary>
        /// Re-applies the effect for a known roleId: modes 1 to 3 call Add, and any other value is
        /// passed to Remove, so 0 turns the effect off. Unknown roleIds are ignored.
        /// </summary>
        internal void Update(ulong roleId, byte nameColorChange, string name)
        {
            if (!dicPlayerLabel.ContainsKey(roleId))
            {
                return;
            }
            switch (nameColorChange)
            {
                case 3://特效装饰的颜色变化
                    Add(dicPlayerLabel[roleId], 3, 0, 0, false, false, name);
                    break;
                case 2://播放滚动效果函数(跑灯)
                    Add(dicPlayerLabel[roleId], 2);
                    break;
                case 1://跑灯（跑马灯）效果颜色变化
                    Add(dicPlayerLabel[roleId], 1);
                    break;
                default:
                    Remove(dicPlayerLabel[roleId], nameColorChange);
                    break;
            }
        }
    }
}
