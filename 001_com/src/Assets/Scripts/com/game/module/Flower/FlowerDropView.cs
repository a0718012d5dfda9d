/*
 * Plays one flower drop. It shows an optional full-screen effect and a series of flowers placed at
 * random on the screen, which the player taps one at a time to try for the reward items in the
 * drop message. OpenView stores the message and its type. HandleAfterOpenView starts either the
 * effect or a close timer, expands the awarded goods into awardList and builds the flowers, and a
 * timer reveals the first flower after 2 s. Each tap rolls for an item, reports a win through
 * FlowerControl.request10, removes the head of the flower list and reveals the next flower.
 * CloseView then asks FlowerControl to play the next queued drop.
 */
using com.game.data;
using com.game.Public.Message;
using com.game.sound;
using com.game.vo;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Proto;

using com.game.manager;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.SystemSetting;

namespace Assets.Scripts.com.game.module.Flower
{
    class FlowerDropView : BaseView<FlowerDropView>
    {
        /// <summary>
        /// Its layer is copied onto the loaded main effect.
        /// </summary>
        private GameObject effectParent;

        private GameObject flowerParent;
        /// <summary>
        /// Template node at flower/0. It is also the container's first child, so createFlowers
        /// reuses it as flower 0 and clones it for any further flowers.
        /// </summary>
        private GameObject flowerBaseSp;
        private global::com.game.module.effect.EffectControler effectControler;

        /// <summary>
        /// 花朵
        /// </summary>
        private int flowerWidth;
        private int xPadding = 100;
        private int yPadding = 90;
        /// <summary>
        /// Flowers in the order they are revealed. Index 0 is the one the player can currently tap.
        /// </summary>
        private List<GameObject> flowers;
        private Bezier[] flowerBeziers;
        private int[] flowerFrames;

        /// <summary>
        /// Drop message from OpenView. Its awardGoods are read when the view opens, and its
        /// effectId is read on each win.
        /// </summary>
        private Proto.FlowerEffectMsg_52_9 data;

        private FlowerType flowerType;

        /// <summary>
        /// Holds one entry per unit of each awarded goods id, so a goods with count 3 appears three
        /// times.
        /// </summary>
        private List<uint> awardList = new List<uint>();

        private bool startDrop;

        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }
        public override string url
        {
            get { return "UI/Flower/FlowerDropView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Caches the effect node, the flower container and the template, and reads the template
        /// sprite's width once.
        /// </summary>
        protected override void Init()
        {
            effectParent = FindChild("effect");
            flowerParent = FindChild("flower");
            flowerBaseSp = FindChild("flower/0");

            var flower = NGUITools.FindInChild<UISprite>(flowerBaseSp,"flower");
            flowerWidth = flower.width;
        }
        public void OpenView(FlowerType type)
        {
            flowerType = type;
            OpenView();
        }
        /// <summary>
        /// The message's type byte is cast directly to FlowerType.
        /// </summary>
        public void OpenView(Proto.FlowerEffectMsg_52_9 data)
        {
            this.data = data;
            flowerType = (FlowerType)data.type;
            OpenView();
        }

        //播放特效结束
        private void EffectPlayEnd()
        {
            // Runs when the main effect finishes or when the fixed timer fires; either way the
            // drop ends by closing the view.
            CloseView();
        }

        private void EffectLoadComplete(GameObject go)
        {
            // Keeps the effect's controller for ClearEffect and puts the loaded effect on the
            // effect node's layer. Nothing is kept if the node is gone.
            if (effectParent != null)
            {
                effectControler = go.GetComponent<global::com.game.module.effect.EffectControler>();
                NGUITools.SetLayer(go, effectParent.layer);
            }
        }

        private void ClearEffect()
        {
            if (effectControler != null)
            {
                // The played callback is set to null before Clear, so the discarded effect no
                // longer holds a call into EffectPlayEnd.
                if (effectControler.Effect != null)
                {
                    effectControler.Effect.PlayedCallback = null;
                }
                effectControler.Clear(false);
                effectControler = null;
            }
        }

        /// <summary>
        /// Resets the state for this drop, so a reopened view starts with new flower and award
        /// lists.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            ClearEffect();

            startDrop = false;
            flowers.Clear();
            awardList.Clear();
        }

        public override void CloseView()
        {
            base.CloseView();
            // Chains to the next queued drop. Passing false skips the open-view check in
            // CheckPlayFlowerDrop.
            Singleton<FlowerControl>.Instance.CheckPlayFlowerDrop(false);
        }

        protected override void HandleAfterOpenView()
        {
            SoundMgr.Instance.PlayUIAudio("3027");

            // Removes any effect left over from a previous drop before starting the new one.
            ClearEffect();

            // The main effect is created only for type three when the FlowerEffectvalue setting is
            // off, and its end callback closes the view. In every other case a 12.233 s timer
            // closes it.
            if(flowerType == FlowerType.three && !Singleton<SystemSettingMode>.Instance.FlowerEffectvalue)
            {
                string effectId;
                effectId = "20045";

                global::com.game.module.effect.EffectMgr.Instance.CreateMainEffect(effectId, new Vector3(0f, 0f, 0f), true, EffectPlayEnd, true, 0f, 0f, EffectLoadComplete, false, true);
            }
            else
            {
	            vp_Timer.In(12.233f, delegate()
	            {
	                EffectPlayEnd();
	            });
		    }

            awardList.Clear();
            // Example: goods id 5 with count 2 and id 7 with count 1 give the list [5, 5, 7].
            foreach (PCustomDataType.PGoodsSimple good in data.awardGoods)
            {
                for(int i = 0; i < good.count; ++i)
                {
                    awardList.Add(good.id);
                }
            }

            createFlowers();


            // Reveals the first flower after 2 s. The gameObject check skips this when the view is
            // already gone.
            vp_Timer.In(2, delegate ()
            {
                if (gameObject != null)
                {
                    if (flowers != null && flowers.Count > 0 && 0 < flowers.Count)
                    {
                        flowers[0].SetActive(true);
                    }
                }
            });
        }

        /// <summary>
        /// 创建花朵
        /// </summary>
        private void createFlowers()
        {
            flowers = null;

            int num = 0;
            // Only type three gets flowers: integer Random.Range(2, 4) gives 2 or 3. Any other
            // type leaves num at 0, so every child is hidden and the list stays empty.
            if (flowerType == FlowerType.three)
            {
                num = UnityEngine.Random.Range(2, 4);
            }

            flowers = new List<GameObject>();
            // Positions use a virtual area 960 wide whose height keeps the screen's aspect ratio.
            // On a 1920x1080 screen the height is 540, so after padding x spans -380 to 380 and y
            // spans -180 to 180.
            float width = 960f;
            float height = width * UnityEngine.Screen.height / UnityEngine.Screen.width;
            Transform trans = null;
            // Loops over the larger of num and the child count. Children past num are hidden, and
            // missing ones are cloned from the template and named by their index.
            for (int i = 0; i < Math.Max(num, flowerParent.transform.childCount); ++i)
            {
                if (i < flowerParent.transform.childCount)
                {
                    trans = flowerParent.transform.GetChild(i);
                }
                else
                {
                    trans = null;
                }

                if (i >= num)
                {
                    if (trans != null)
                    {
                        trans.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (trans == null)
                    {
                        trans = NGUITools.AddChild(flowerParent, flowerBaseSp).transform;
                        trans.gameObject.name = i.ToString();
                    }
                    trans.gameObject.SetActive(true);

                    var flower = NGUITools.FindInChild<UISprite>(trans.gameObject, "flower");

                    NGUITools.SetActive(flower, true);

                    NGUITools.FindChild(trans.gameObject, "itemIcon").SetActive(false);

                    flower.spriteName = flowerType == FlowerType.three ? "flower_icon_2" : "flower_icon_2";

                    // Each flower gets a random rotation and position and a click hook, then stays
                    // hidden until its turn. Flowers are added in child order.
                    trans.localRotation = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), Vector3.forward);
                    trans.localPosition = new Vector2(UnityEngine.Random.Range(-width / 2 + xPadding, width / 2 - xPadding), UnityEngine.Random.Range(-height / 2 + yPadding, height / 2 - yPadding));

                    trans.GetComponent<UIWidgetContainer>().onClick = onFlowerClick;
                    trans.gameObject.SetActive(false);
                    flowers.Add(trans.gameObject);
                }
            }
        }

        /// <summary>
        /// 创建花朵的飘动路径
        /// </summary>
        private void createFlowerBeziers()
        {
            flowerBeziers = null;
            flowerBeziers = new Bezier[flowers.Count];

            flowerFrames = null;
            flowerFrames = new int[flowers.Count];

            for (int i = 0; i < flowerBeziers.Length; ++i)
            {
                Vector2 startPos = flowers[i].transform.localPosition;
                Vector2 endPos = new Vector2(startPos.x + UnityEngine.Random.Range(-100, 100), -UnityEngine.Screen.height / 2 - flowerWidth);
                Vector2 c1 = new Vector2(startPos.x + UnityEngine.Random.Range(-120, 120), (startPos.y + endPos.y) * 0.333f);
                Vector2 c2 = new Vector2(startPos.x + UnityEngine.Random.Range(-120, 120), (startPos.y + endPos.y) * 0.667f);
                Bezier bezier = new Bezier(startPos, c1, c2, endPos);

                flowerBeziers[i] = bezier;
                flowerFrames[i] = UnityEngine.Random.Range(200, 220);
            }
        }

        /// <summary>
        /// 花朵点击
        /// </summary>
        /// <param name="go"></param>
        private void onFlowerClick(GameObject go)
        {
            // Clears the click hook first, so a second tap on the same flower cannot roll again.
            go.GetComponent<UIWidgetContainer>().onClick = null;

            uint awardBuff = 0;
            // The win chance is the number of items left divided by the number of flowers left.
            // With 2 items and 3 flowers it is 0.667; at 1 or more, every tap wins. An empty
            // awardList gives 0 and skips the roll.
            float gailv = awardList.Count / (flowers.Count * 1f);
            if (gailv > 0 && UnityEngine.Random.Range(0f, 1f) <= gailv)
            {
                // Picks a random remaining unit and removes it, so each unit is awarded at most
                // once.
                int index = UnityEngine.Random.Range(0, awardList.Count);
                awardBuff = awardList[index]; //随机出物品
                awardList.RemoveAt(index);
            }

            // A win swaps the flower sprite for the item's icon from the CommonIcon atlas. It then
            // sends the drop's effectId and the item id through request10 and shows the item's
            // name; an id of 0 counts as no award.
            if (awardBuff > 0)
            {
                SoundMgr.Instance.PlayUIAudio("3005");

                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "flower"), false);
                var itemIconSp = NGUITools.FindInChild<UISprite>(go, "itemIcon");
                var itemData = BaseDataMgr.instance.GetDataById<SysItemVo>(awardBuff);
                NGUITools.SetActive(itemIconSp, true);
                itemIconSp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                itemIconSp.spriteName = itemData.icon.ToString();

                // The icon's scale tween plays, and the node is hidden 0.01 s after the tween ends
                // unless the view or the node is gone by then.
                var tween = itemIconSp.GetComponent<TweenScale>();
                tween.PlayForward();
                //播放下动画后影藏
                vp_Timer.In(tween.duration + 0.01f, delegate ()
                {
                    if (gameObject != null && go != null)
                        go.SetActive(false);
                });
                //物品放置到包里
                Singleton<FlowerControl>.Instance.request10(this.data.effectId, awardBuff);
                MessageManager.Show(string.Format(LanguageManager.GetWord("FlowerDropView_100"), itemData.name), MessageManager.ShowType.NORMAL);
            }
            else
            {
                go.SetActive(false);
                MessageManager.Show(string.Format(LanguageManager.GetWord("FlowerDropView_200")), MessageManager.ShowType.NORMAL);
            }

            //删除掉的花，从数组中删除
            flowers.RemoveAt(0);
            // After index 0 is removed, the next flower is revealed. Only the head flower still
            // has a click hook, so the tapped flower is the one removed. Once the list is empty,
            // nothing more appears.
            if (flowers.Count > 0)
            {
                flowers[0].SetActive(true);
            }
        }
    }
}
