/*
 * Drives a battle consumable button for one goods id. It shows the bag count, refreshed whenever
 * GoodsMode reports a goods update, and a cooldown overlay polled from SkillMode in Update. A
 * click uses the item through GoodsControl after checking the map, the item cooldown, full HP for
 * one id and the bag count, then starts the cooldown in SkillMode. Whether the map allows use is
 * read from map data on a press and cached by map id.
 */
using UnityEngine;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.manager;
using com.game.vo;
using com.game.data;
using com.game.module.test;
using com.game.Public.Message;
using com.game;
using PCustomDataType;
using Transform_ = UnityEngine.Transform;
using Object_ = UnityEngine.Object;

namespace com.game.module.battle.view
{
    public class BattleMpBottle : SimpleView
    {
        GameObject CD_Go;
        UILabel lab_cd;
        UISprite cd_shade;
        UISprite icon;
        Button mpItem;
        UILabel itemNum;
        SysItemVo mpItemVo;
        uint goodId;
        int cdTime;

        protected override void Init()
        {
            CD_Go = FindChild("CD");
            CD_Go.SetActive(false);
            cd_shade = NGUITools.FindInChild<UISprite>(CD_Go, "CD_shade");
            lab_cd = FindInChild<UILabel>("CD/lab_cd");

            // goodId comes from the constructor, so it must be set before Init looks up the item's
            // data and icon.
            mpItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodId);
            itemNum = FindInChild<UILabel>("item/num");
            mpItem = FindInChild<Button>(null);
            icon = FindInChild<UISprite>("item/icon");
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            icon.spriteName = mpItemVo.icon.ToString();
            mpItem.onClick = OnUseMp;
            mpItem.onPress = OnEatPress;
            UpdateNum();
            // MaxValue marks that no press is in progress; OnEatPress replaces it with the press
            // time.
            f_ButtDownTime = float.MaxValue;
        }

        public override void Show()
        {
            base.Show();
        }

        protected override void OnRegiest()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += OnDataUpdate;
        }

        protected override void OnRemove()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= OnDataUpdate;
        }
        void OnDataUpdate(object sender, int code)
        {
            // Only the goods-update code sent by GoodsMode itself refreshes the count.
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateNum();
            }
        }
        /// <summary>
        /// The only constructor; the id it stores decides which item is shown, counted and used.
        /// </summary>
        public BattleMpBottle(uint goodId)
        {
            this.goodId = goodId;
        }

        const float DownTime = 0.5f;//长按0.5秒
        float f_ButtDownTime;//记录按下时间
        bool b_longDown = false;//是否已长按
        uint i_mapID;
        bool is_Blood;
        /// <summary>
        /// Runs on both press and release; map data is read again only when the map id differs from
        /// the cached one.
        /// </summary>
        private void OnEatPress(GameObject g, bool b)
        {
            if (i_mapID != MeVo.instance.mapId)
            {
                is_Blood = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).is_blood == 1;
                i_mapID = MeVo.instance.mapId;
            }
            if (b)
            {
                // A new press clears the long-press flag so the click that follows is not
                // swallowed.
                b_longDown = false;
                f_ButtDownTime = Time.time;
            }
        }

        private void OnUseMp(GameObject go)
        {
            // A click that ends a long press is ignored.
            if (b_longDown)
            {
                return;
            }
            f_ButtDownTime = float.MaxValue;
            UseSunMedicine();
        }

        /// <summary>
        /// 使用元阳丹
        /// </summary>
        public void UseSunMedicine()
        {
            // is_Blood is set only in OnEatPress, so before any press it is false and use is
            // refused.
            if (!is_Blood)//不是野外地图 不让用 策划定
            {
                MessageManager.Show(LanguageManager.GetWord("BattleMpBottle_300"), MessageManager.ShowType.NORMAL);
                return;
            }

            // While the cooldown is still running, return without a message.
            if (Singleton<SkillMode>.Instance.IsUseEatCDByGoodsID(goodId))//判断CD
                return;

            if (goodId == 100136 && MeVo.instance.CurHp >= MeVo.instance.Hp)
            {
                MessageManager.Show(LanguageManager.GetWord("BattleMpBottle_400"), MessageManager.ShowType.NORMAL);
                return;
            }
            // Uses the PGoods returned for this id. Both the use call and the copy-use call get
            // its instance id, and the cooldown starts only after them.
            int num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodId);
            if (num > 0)
            {
                PGoods item = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(goodId);
                Singleton<GoodsControl>.Instance.UseGoods(item.id);
                Singleton<GoodsControl>.Instance.CopyUseGoods(item.id, goodId);
                Singleton<SkillMode>.Instance.SetUseEatCDByGoodsID(goodId);
            }
            else
            {
                // When none are left, the localized message is formatted with the item's name.
                MessageManager.Show(string.Format(LanguageManager.GetWord("BattleMpBottle_500"), BaseDataMgr.instance.getGoodsVo(goodId).name), MessageManager.ShowType.NORMAL);
            }
        }

        void UpdateNum()
        {
            int num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodId);
            itemNum.text = num.ToString();
        }

        public void Update()
        {
            if (Singleton<SkillMode>.Instance.IsUseEatCDByGoodsID(goodId))
            {
                CD_Go.SetActive(true);
                // The rate drives the shade fill, and the label shows the remaining cooldown cut
                // to an integer.
                cd_shade.fillAmount = Singleton<SkillMode>.Instance.GetUseEatCDRateByGoodsID(goodId);
                lab_cd.text = ((int)Singleton<SkillMode>.Instance.GetUseEatCDByGoodsID(goodId)).ToString();
            }
            else
            {
                CD_Go.SetActive(false);
                // Clears the label so no old number is left when the overlay shows again.
                lab_cd.text = "";
            }
        }
    }
}
