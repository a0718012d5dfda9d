/*
 * Shows the confirm dialog for the next chapter's medal and fills it from the static data tables.
 * LoadView either creates the view at once from the cached prefab or loads the asset bundle first
 * and creates it in LoadViewCallBack. CreateView adds the prefab under ViewTree.go, then runs
 * Init, UpdateInfo and AdjustButtons. Init finds the child widgets, and UpdateMessage then sets
 * the OK button, the attribute text, the name, the stars and the item icon. OpenView skips the
 * dialog for commands listed in NotTipsList and runs the OK callback straight away.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.module;
using com.game.consts;
using Assets.Scripts.com.game.consts;

namespace com.game.Public.Confirm
{
    /// <summary>
    /// 下一章节开启确定框
    /// </summary>
    public class ConfirmView3 : ConfirmView
    {
        /// <summary>
        /// Shared by all instances: once it is set, LoadView stops loading the bundle and builds
        /// the view straight from this prefab.
        /// </summary>
        protected static GameObject viewPrefab3;
        private GameObject m_unlockGoodsObj;
        public ItemContainer m_unlockItemContainer;//解锁时可得动态元件
        private UILabel MedalName;//奖章名称
        private UILabel MedalAttr;//属性
        private UILabel MedalNext;//下章属性
        private GameObject starObj;
        /// <summary>
        /// Filled in Init in child-name order 1 to 9, so stars[0] is the sprite named 1; SetStars
        /// indexes it, so a star count above 9 would go past its end.
        /// </summary>
        private List<UISprite> stars =new List<UISprite>();
        private Button btn_queding;
        private int sdCount;
        private string addCount;

        /// <summary>
        /// Static, so it is shared by every dialog; a cmd listed here makes OpenView call
        /// okClickedCallback without showing anything.
        /// </summary>
        private static List<string> NotTipsList = new List<string>();

        protected static string url3
        {
            get { return "UI/Confirm/ConfirmView3.assetbundle"; }
        }

        protected override void Init()
        {
            starObj = NGUITools.FindChild(gameObject, "stars");
            m_unlockGoodsObj = NGUITools.FindChild(gameObject, "item");
            m_unlockGoodsObj.SetActive(true);
            m_unlockItemContainer = m_unlockGoodsObj.AddComponent<ItemContainer>();
            m_unlockItemContainer.initContainer();

            m_unlockItemContainer.labelNumber.effectStyle = UILabel.Effect.Outline;//改样式
            m_unlockItemContainer.labelNumber.transform.localPosition = new Vector3(21, -5, 0);

            MedalName = NGUITools.FindInChild<UILabel>(m_unlockGoodsObj, "name");
            MedalAttr = NGUITools.FindInChild<UILabel>(m_unlockGoodsObj, "attr");
            NGUITools.SetActive(MedalAttr, false);
            MedalNext = NGUITools.FindInChild<UILabel>(m_unlockGoodsObj, "next");

            btn_queding = NGUITools.FindInChild<Button>(gameObject, "tanchuang1/btn_queding");

            // Collects nine star sprites, whose children are named 1 through 9.
            for (int i = 1; i < 10; i++)
            {
                var star = NGUITools.FindInChild<UISprite>(starObj, i.ToString());
                stars.Add(star);
            }

            // The base setup runs only after the child widgets are found, and UpdateMessage then
            // fills them.
            base.Init();
            UpdateMessage();
            SetToLayerViewport();
        }

        protected override void UpdateInfo()
        {
            UpdateMessage();
            base.UpdateInfo();
        }

        public void UpdateMessage()
        {
            // The entry used is the one given by .next of the current map's tower record, so the
            // dialog always describes the following chapter.
            SysThroughVo towerInfo = BaseDataMgr.instance.GetDataById<SysThroughVo>((uint)BaseDataMgr.instance.GetTowerID(MeVo.instance.mapId).next);
            // OK is hidden only when the map's required level is strictly greater: a required
            // level of 30 hides it for a level-25 player but shows it at level 30.
            if (BaseDataMgr.instance.GetDataById<SysMapVo>((uint)towerInfo.map_id).lvl > MeVo.instance.Level)
            {
                btn_queding.SetActive(false);
            }
            else {
                btn_queding.SetActive(true);
            }
            Dictionary<uint, object> medals = BaseDataMgr.instance.GetDicByType<SysMedal>();
            // Only the first medal whose through matches is used, because of the break below; if
            // none matches, the labels keep whatever they showed before.
            foreach (KeyValuePair<uint, object> i in medals)
            {
                SysMedal medal = i.Value as SysMedal;
                if (medal.through == towerInfo.id)
                {//找到当前的奖章
                    //下级奖章属性
                    Dictionary<PropertyConst, int[]> dic = new Dictionary<PropertyConst, int[]>();
                    // Each attr row is read as [property id, value kind, value]; a repeated
                    // property id in one medal would make Add throw.
                    for (int j = 0, length = medal.attr.Length; j < length; j++)
                    {
                        uint[] vs = medal.attr[j];
                        int[] _values = new int[] { (int)vs[1], (int)vs[2] };
                        dic.Add((PropertyConst)((int)vs[0]), _values);
                    }
                    string message = string.Empty;
                    foreach (PropertyConst pro in dic.Keys)
                    {
                        // Kind 1 stores hundredths of a percent: a value of 1250 shows as 12.5%,
                        // while any other kind shows the raw integer.
                        if (dic[pro][0] == 1)
                        {
                            message += "[8b7560]" + PlayerConst.getPropertyNameById(pro, false) + "[-]:[5e4641]" + (dic[pro][1] / 100.0f) + "%[-]\n";
                        }
                        else
                        {
                            message += "[8b7560]" + PlayerConst.getPropertyNameById(pro, false) + "[-]:[5e4641]" + dic[pro][1] + "[-]\n";
                        }
                    }
                    MedalNext.text = message;

                    //颜色字符串
                    String itemColorStr = GoodsConst.ConvertColorFormat(medal.color, true);
                    // The converted colour string is used as a format string, and the medal name
                    // goes into its placeholder.
                    MedalName.text = string.Format(itemColorStr, medal.name);
                    SetStars(medal.star);

                    m_unlockItemContainer.setGoods(medal.unikey, 0, true, 0);
                    // The medal's star count is shown as the icon's number label.
                    m_unlockItemContainer.setItemCount((uint)medal.star, false, true);
                    m_unlockItemContainer.SetBind((byte)0);
                    m_unlockItemContainer.SetTipsStyle(1);
                    m_unlockItemContainer.updateGoodsSprite(true);
                    // Turning off the collider stops the icon from reacting to clicks.
                    m_unlockGoodsObj.GetComponent<BoxCollider>().enabled = false;

                    // Unity colours run from 0 to 1, so each 0–255 component is divided by 255.
                    m_unlockItemContainer.labelNumber.effectColor = new Color(193 / 255.0f, 90 / 255.0f, 10 / 255.0f);
                    break;
                }
            }
        }

        /// <summary>
        /// 设置奖章等级
        /// </summary>
        /// <param name="num"></param>
        public void SetStars(int num)
        {
            // Every star is first reset to star03, and then the first num are set to star07: num 3
            // gives three star07 sprites and six star03 sprites, and num 0 or less leaves them all
            // as star03.
            if (num == 0)
            {
                foreach (UISprite item in stars)
                {
                    item.spriteName = "star03";
                }
                return;
            }
            foreach (UISprite item in stars)
            {
                item.spriteName = "star03";
            }
            for (int i = 0; i < num; i++)
            {
                stars[i].spriteName = "star07";
            }
        }

        protected override void OkOnClick(GameObject go)
        {
            base.OkOnClick(go);
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        protected override void OpenView()
        {
            if (NotTipsList.IndexOf(this.cmd) != -1)
            {
                if (okClickedCallback != null)
                {
                    okClickedCallback();
                }
                return;
            }
            base.OpenView();
        }

        //加载资源回调方法
        protected override void LoadViewCallBack(GameObject prefab)
        {
            // The view is created here only on the first load; if a prefab is already cached, the
            // callback just resets the viewport layer.
            if (null == viewPrefab3)
            {
                viewPrefab3 = prefab;
                CreateView();
            }
            SetToLayerViewport();
        }

        //创建视图
        protected override void CreateView()
        {
            // The new instance becomes a child of ViewTree.go, and Init then finds its widgets.
            gameObject = NGUITools.AddChild(ViewTree.go, viewPrefab3);
            gameObject.SetActive(true);
            this.Init();
            UpdateInfo();
            AdjustButtons();
        }

        protected override void LoadView()
        {
            if (null == viewPrefab3)
            {
                // The view is created later in LoadViewCallBack, once the bundle has loaded.
                AssetManager.Instance.LoadAsset<GameObject>(url3, LoadViewCallBack, null, true, true, true);
            }
            else
            {
                CreateView();
            }
        }

        /// <summary>
        /// 界面关闭
        /// </summary>
        public override void CloseView()
        {
            base.CloseView();
        }
    }
}
