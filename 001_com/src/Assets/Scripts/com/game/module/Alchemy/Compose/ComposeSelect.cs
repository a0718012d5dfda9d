/*
 * Shows a selection popup for up to three goods given to OpenView, then sends a compose request
 * for all of them along with the chosen slot. OpenView stores the list, and Init finds one toggle
 * per grid row along with its labels, sprites and background. HandleAfterOpenView runs
 * UpdateEquipList, which fills each row, hides rows that are missing or unidentified, and
 * pre-selects the row with the highest computed fight point. The confirm button reads the toggles,
 * closes the view and builds the request.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game;
using com.game.consts;
using com.game.module.Alchemy;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using PCustomDataType;
using Assets.Scripts.com.game.consts;
using UnityEngine;
namespace Assets.Scripts.com.game.module.Alchemy.Compose
{
    public class ComposeSelect: BaseView<ComposeSelect>
    {


        private UIToggle tog1;
        private UIToggle tog2;
        private UIToggle tog3;
        private Button cancel;
        private Button sure;
        private Button close;

        private List<UILabel> attrsValue;
        private List<UILabel> attrsName;
        private List<UILabel> Power;
        private List<UISprite> PowerUpDown;
        private List<GameObject> bg;
        /// <summary>
        /// 1-based slot of the chosen toggle, with 0 meaning none; RequestCompose sends it as a
        /// byte.
        /// </summary>
        private int selectIndex;
        private List<PCustomDataType.PGoods> list;
        private List<UIToggle> togs;
        private UIGrid grid;

        public override string url
        {
            get { return "UI/Alchemy/Compose/ComposeSelect.assetbundle"; }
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
            get { return true; }
        }

        public void OpenView(List<PCustomDataType.PGoods> list)
        {
            // Kept so UpdateEquipList and RequestCompose can read it later; rows past its count
            // are hidden.
            this.list = list;
            base.OpenView();
        }

        protected override void Init()
        {
         
            grid = FindInChild<UIGrid>("Grid");
            togs=new List<UIToggle>();

            tog1 = FindInChild<UIToggle>("Grid/1");
            tog2 = FindInChild<UIToggle>("Grid/2");
            tog3 = FindInChild<UIToggle>("Grid/3");
            togs.Add(tog1);
            togs.Add(tog2);
            togs.Add(tog3);

            attrsValue=new List<UILabel>();
            attrsName = new List<UILabel>();
            Power = new List<UILabel>();
            PowerUpDown = new List<UISprite>();
            bg=new List<GameObject>();
            // Runs 1..3 to match the child names Grid/1..Grid/3, so entry i-1 of each list lines
            // up with togs[i-1].
            for (int i = 1; i <= 3; i++)
            {
                
            
                attrsValue.Add(FindInChild<UILabel>(string.Format("Grid/{0}/value",i)));
                attrsName.Add(FindInChild<UILabel>(string.Format("Grid/{0}/value/Name", i)));
                Power.Add(FindInChild<UILabel>(string.Format("Grid/{0}/power", i)));
                PowerUpDown.Add(FindInChild<UISprite>(string.Format("Grid/{0}/power/Sprite", i)));
                bg.Add(FindChild(string.Format("Grid/{0}/bg",i)));
            }
            


            cancel = FindInChild<Button>("btn_cancel");
            sure = FindInChild<Button>("btn_sure");
            close = FindInChild<Button>("btn_close");

            // Cancel and close share one handler that only closes, so no request is sent.
            cancel.onClick = close.onClick = delegate(GameObject o) { CloseView(); };

            sure.onClick = OnCompose;


        }

        private void OnCompose(GameObject go)
        {
            // Toggles are checked in order 1, 2, 3, and the first one that is both active and on
            // wins; a hidden toggle is ignored even if its value is true.
            selectIndex =tog1.gameObject.activeSelf && tog1.value ? 1 : (tog2.gameObject.activeSelf && tog2.value ? 2 : (tog3.gameObject.activeSelf && tog3.value ? 3 : 0));
            if (selectIndex == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ComposeSelect_100"), MessageManager.ShowType.NORMAL);
                return;
            }
          
            CloseView();

            RequestCompose();

        }

        void RequestCompose()
        {
            List<PCustomDataType.PKeyValue> urls = new List<PCustomDataType.PKeyValue>();
            foreach (PCustomDataType.PGoods p in list)
            {
                PCustomDataType.PKeyValue keyValue = new PCustomDataType.PKeyValue();
                // The key records where the item was found: 2 if getEquipById returns it,
                // otherwise 16 if it is in DragonSpiritEquipList, otherwise 1.
                keyValue.key= (uint)(RoleMode.Instance.getEquipById(p.id) != null ? 2 : (DragonSpiritMode.Instance.DragonSpiritEquipList.Find(o => p.id == o.id)==null ? 1 :16));
                keyValue.val = p.id;
                urls.Add(keyValue);
            }
            ComposeControl.Instance.RequestCompose(urls, (byte)selectIndex);
        }

        void UpdatePower(PCustomDataType.PGoods pgoods, UILabel power, UISprite sp)
        {
            var FightPoint = MeVo.instance.FightPoint;
            // Stays 0 when the equipment's job differs from the player's, which hides the label
            // below.
            var newFight= (uint) (VoUtils.GetEquiptVo(pgoods).job != MeVo.instance.job ? 0 : GoodsMode.Instance.GetUpdateEquipFight(pgoods.id));
            if (newFight != 0)
            {
                NGUITools.SetActive(power,true);
               power.text = (newFight - FightPoint).ToString();
                // A tie counts as type 2, so equal fight points show a red "0"; for example, 1000
                // current and 1200 new gives a green "200" with the arrow rotated +90.
                var type = (FightPoint < newFight ? 1 : 2);
                sp.spriteName = type == 1 ? "zhiyin_2" : "zhiyin_3";
                sp.transform.localRotation = type == 1 ? Quaternion.Euler(0, 0, 90) : Quaternion.Euler(0, 0, -90);
                power.text = type == 1 ? "[09C600]" + (newFight - MeVo.instance.FightPoint) : "[FF0001]" + (MeVo.instance.FightPoint - newFight);
            }
            else
            {
                 NGUITools.SetActive(power,false);
                
            }
        }

        public void UpdateEquipList()
        {
            uint maxPower = 0;
            int maxIndex = 0;
            Dictionary<PropertyConst, int> attDic = new Dictionary<PropertyConst, int>();
            // togs always holds the three rows built in Init, so list entries beyond the third are
            // never shown.
            for (int i = 0; i < togs.Count; i++)
            {
                if (list.Count > i)
                {
                    if (!IdentifyPGoods.IsIdentify(list[i]))
                    {
                        togs[i].SetActive(false);
                        continue;
                    }
                    // Only the first equip entry of each goods item is read.
                    var equip = list[i].equip[0];
                    var appraiseAttr = equip.appraiseAttr;
                    attrsValue[i].text = appraiseAttr == null ? string.Empty : GoodsConst.getEquipAttrValue(appraiseAttr);
                    attrsName[i].text = appraiseAttr == null ? string.Empty : GoodsConst.getEquipAttrName(appraiseAttr);
                    // Hides bg children named from "5" down to one above the attribute count; with
                    // 3 attributes "5" and "4" are hidden, and with null attributes all five are.
                    for (int j = 5; j > (appraiseAttr == null ? 0 : appraiseAttr.Count); j--)
                    {
                        bg[i].transform.Find(j.ToString()).gameObject.SetActive(false);
                    }
                    NGUITools.FindChild(attrsValue[i].gameObject, "tuijian").SetActive(false);
                    if (appraiseAttr != null)
                    {
                        // Cleared per row so attribute sums do not carry over from the previous
                        // item.
                        attDic.Clear();
                        foreach (var eap in appraiseAttr)
                        {
                            // Attributes of the same type are summed before the fight point is
                            // calculated.
                            if (attDic.ContainsKey((PropertyConst) eap.type))
                                attDic[(PropertyConst) eap.type] += (int) eap.val;
                            else
                                attDic[(PropertyConst) eap.type] = (int) eap.val;
                        }
                        var power = GoodsConst.CalcFightPoint(attDic, VoUtils.getAttType(VoUtils.GetEquiptVo(list[i]).job), MeVo.instance.Level, true);
                        // The strict comparison keeps the earlier row on ties, and rows without
                        // attributes never compete; if no row scores above 0, row 0 stays the
                        // pick.
                        if (maxPower < power)
                        {
                            maxPower = power;
                            maxIndex = i;
                        }
                    }
                }
                else
                    togs[i].SetActive(false);
              
            }
            grid.Reposition();
            // Every row's marker was turned off above, so only the best row shows it.
            NGUITools.FindChild(attrsValue[maxIndex].gameObject, "tuijian").SetActive(true);
            togs[maxIndex].value = true;
        }

        protected override void HandleAfterOpenView()
        {
        
            base.HandleAfterOpenView();

            // Rebuilds the rows from the list given to OpenView each time the view opens.
            UpdateEquipList();
        }
    }
}
