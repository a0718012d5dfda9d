/*
 * Builds and refreshes a soul-inlay screen for one equipment slot. The left side shows the
 * selected equipment and eight soul holes, and the right side shows the chosen soul's current and
 * next-level stats, its magic crystal cost and a particle effect. Init finds the widgets and locks
 * or opens each hole by comparing the player's level with the config entry for equipment 1. After
 * opening, the view selects slot 1, fills the holes from SoulMode.m_AllSoulInfo and picks a soul
 * for the right panel. The upgrade button sends a request through SoulControl, and a SoulMode
 * UPDATE_1 event redraws the holes, the right panel and the upgrade tips.
 */
using System.Collections.Generic;
using Com.Game.Module.Manager;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Tips;
using Assets.Scripts.com.game.module.Role.Equip;
using Assets.Scripts.com.game.consts;

namespace Com.Game.Module.Soul
{
    public class SoulView : BaseView<SoulView>
    {       
		/// <summary>
		/// Slot on display, set by SelectEquip; the upgrade request, UpdateSoulInfo and UpdateFight
		/// all use its pos as the key into SoulMode.m_AllSoulInfo.
		/// </summary>
		public PCustomDataType.PEquipPos m_curEquipPos;
        public override com.game.module.test.ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

		public override ViewType viewType { get { return ViewType.CityView; } }

		public override int panelID { get { return 177; } }

		public override bool isDestroy { get { return false; } }

		public override void Clear() { base.Clear(); }

        public static int i_bagPageSize = 12;
        public static int i_PageSize = 10;

        public UILabel lab_fight;
        SoulGameObject[] m_bagSoulList;
        public UIGrid m_bagGrid;
        GameObject m_GridObj;
        UILabel lab_page;
        Button btn_pageUP;
        Button btn_pageDO;
        public int i_PageIndex;
       
        GameObject m_EquipObj;
        ItemContainer m_EquipContainer;
        SoulGameObject[] m_EquipSoulObjList;

        Button btn_SoulUp;

        UISprite hunjingsprite;
        UILabel hunjinglabel;
        GameObject effectParentnow;
        GameObject effectGonow;
        UILabel namelabelnow;
        UILabel attrlabelnow;
        UILabel leveltips;
        GameObject effectParentup;
        GameObject effectGoup;
        UILabel namelabelup;

        UILabel attrlabelup;
        UILabel addlabelup;
        GameObject none;
        GameObject iconup;

        /// <summary>
        /// Soul shown on the right panel. It stays null until UpdateLeftInfo receives a non-null
        /// soul, and the upgrade button does nothing while it is null.
        /// </summary>
        PCustomDataType.PSoul ClickSoulData;

        protected override void Init()
        {           
            FindInChild<UIWidgetContainer>("rule").onClick = (go) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };
            // These two steps turn i_PageSize into a ceiling page count. Example: a bag size of 30
            // gives 30/12 = 2 with remainder 6, so 3 pages.
            i_PageSize = SoulMode.i_bagSize / i_bagPageSize;
            i_PageSize = SoulMode.i_bagSize % i_bagPageSize > 0 ? i_PageSize + 1 : i_PageSize;

            btn_SoulUp = FindInChild<Button>("right/btn_SoulUp");
            btn_SoulUp.onClick = (o) =>
            {
                if (ClickSoulData == null)
                {
                    return;
                }
                SysSoul mSVo = BaseDataMgr.instance.GetDataById<SysSoul>(ClickSoulData.soulId);
                // The cost row is chosen by level minus one, so level 1 reads row 0, and element
                // [1] of that row is compared with the player's crystals. When the crystals are
                // short only a message is shown and no request is sent.
                uint cost = mSVo.cost[ClickSoulData.lvl - 1][1];
                if (cost > MeVo.instance.magicCrystal)
                {
                    MessageManager.Show(LanguageManager.GetWord("SoulView_1400"), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    // The request carries the slot pos and the soul's id. The panels change only
                    // when SoulMode later raises UPDATE_1.
                    Singleton<SoulControl>.Instance.requestSoulUp(m_curEquipPos.pos, ClickSoulData.id);
                }
            };

            m_EquipObj = FindChild("left/equip/icon");
            m_EquipContainer = NGUITools.AddMissingComponent<ItemContainer>(m_EquipObj).initContainer();  
            lab_fight =FindInChild<UILabel>("left/lab_fight");

            // Hole unlock levels come from the config entry whose equip is 1, whatever slot is
            // later selected. Element [1] of each row is the required player level.
            uint[][] objs = BaseDataMgr.instance.GetDataListByType<SysSoulEquipVo>().Find(o => o.equip == 1).soul;

            int openIndex = -1;

            // The loop does not break, so openIndex ends as the last row whose requirement is met,
            // or -1 if none is. Example: requirements 1, 10, 20 at player level 15 give openIndex
            // 1, so holes 0 and 1 open.
            for (int i = 0; i < objs.Length; i++)
            {

                if (MeVo.instance.Level >= objs[i][1])
                {
                    openIndex = i;
                }
            }

            // The eight holes are fixed. The locked branch reads objs[i], so the table needs a row
            // for every hole index that may be locked.
            m_EquipSoulObjList = new SoulGameObject[8];
            for (int i = 0; i < m_EquipSoulObjList.Length; i++)
            {
                m_EquipSoulObjList[i] = new SoulGameObject();
                m_EquipSoulObjList[i].gameobject = FindChild("left/souls/hole" + i);
                m_EquipSoulObjList[i].gameobject.name = i.ToString();
                if (i <= openIndex)
                {
                    m_EquipSoulObjList[i].Init(SoulRepos.role);
                    // Open holes get the 1-based position i+1, the same numbering UpdateSoulInfo
                    // matches against PSoul.pos.
                    m_EquipSoulObjList[i].m_SoulItem.SetPos(i + 1);
                    m_EquipSoulObjList[i].m_SoulItem.typeNum = 150;
                }
                else
                {
                    m_EquipSoulObjList[i].Init(SoulRepos.locked);
                    // A locked hole shows the first part of the required level string followed by
                    // a language word.
                    m_EquipSoulObjList[i].m_SoulItem.SetLvlTxt(VoUtils.GetLevelString(objs[i][1])[0] + LanguageManager.GetWord("SoulView_1300"));
                }
            }

            hunjingsprite = FindInChild<UISprite>("right/upshow/hunjing/hunjingsprite");
            hunjingsprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // The sprite uses item id 900004, the same id OnShowTips opens, so the icon and its
            // tooltip describe the same good.
            hunjingsprite.spriteName = 900004.ToString();
            FindInChild<UIWidgetContainer>("right/upshow/hunjing/hunjingsprite").onPress = OnShowTips;

             effectParentnow = FindChild("right/upshow/iconnow/effectParent");
             namelabelnow = FindInChild<UILabel>("right/upshow/iconnow/namelabel");
            namelabelnow.text = string.Empty;
             attrlabelnow = FindInChild<UILabel>("right/upshow/iconnow/attrlabel");
            attrlabelnow.text = string.Empty;
            leveltips = FindInChild<UILabel>("right/upshow/iconnow/leveltips");
            leveltips.text = string.Empty;

            effectParentup = FindChild("right/upshow/iconup/effectParent");
             namelabelup = FindInChild<UILabel>("right/upshow/iconup/namelabel");
            namelabelup.text = string.Empty;
             attrlabelup = FindInChild<UILabel>("right/upshow/iconup/attrlabel");
            attrlabelup.text = string.Empty;
             addlabelup = FindInChild<UILabel>("right/upshow/iconup/addlabel");
            addlabelup.text = string.Empty;

            hunjinglabel = FindInChild<UILabel>("right/upshow/hunjing");
            hunjinglabel.text = string.Empty;
            none = FindChild("right/upshow/none");
            iconup = FindChild("right/upshow/iconup");

        }

        /// <summary>
        /// Press-and-hold tooltip: pressing opens the goods tips at the icon's world position, and
        /// releasing closes them.
        /// </summary>
        void OnShowTips(GameObject go, bool state)
        {
            if (state == true)
            {
                Singleton<GoodsTipsView>.Instance.openViewByGoodsId(900004, 0, go.transform.position.x, go.transform.position.y);
            }
            else
            {
                Singleton<GoodsTipsView>.Instance.CloseView();
            }
        }

        #region ViewLifeCycle
        /// <summary>
        /// Must subscribe the same three handlers that CancelUpdateHandler removes, so the
        /// singletons stop calling the view once it is closed.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler += OnSelectEquip;
            Singleton<SoulMode>.Instance.dataUpdated += ModeUpdate;
            Singleton<SoulMode>.Instance.dataUpdatedWithParam += ModeUpdateWithParam;

        }

        public override void CancelUpdateHandler()
        {
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler -= OnSelectEquip;
            Singleton<SoulMode>.Instance.dataUpdated -= ModeUpdate;
            Singleton<SoulMode>.Instance.dataUpdatedWithParam -= ModeUpdateWithParam;
        }

        protected override void HandleAfterOpenView()
        {
            // Slot 1 is fetched and drawn first, through holes and right panel, and the fight
            // label is written last.
            Singleton<SimpleEquipList>.Instance.UpdateUpTip();
            m_curEquipPos = Singleton<RoleMode>.Instance.GetEquipPos(1);
            SelectEquip(m_curEquipPos);
            UpdateFight();
        }

        private void OnSelectEquip(PCustomDataType.PEquipPos equipPos, PCustomDataType.PGoods pGoods)
        {
            // Choosing the slot already on display redraws nothing.
            if (m_curEquipPos == equipPos)
                return;
            SelectEquip(equipPos);
        }
        #endregion

        #region ModeLifeCycle

        void ModeUpdate(object sender, int code)
        {
            if (sender == (object)Singleton<SoulMode>.Instance && code == Singleton<SoulMode>.Instance.UPDATE_8)
            {
            }
        }

        void ModeUpdateWithParam(object sender, int code, object obj)
        {
            // Only UPDATE_1 from SoulMode is handled, and obj is the slot pos as a byte. The right
            // panel then rebinds to the soul in the current slot's list that has ClickSoulData's
            // pos, so the new level or id shows, which needs ClickSoulData to be set.
            if (sender == (object)Singleton<SoulMode>.Instance && code == Singleton<SoulMode>.Instance.UPDATE_1)
            {
                UpdateSoulInfo((byte)obj);
                UpdateLeftInfo(
                    Singleton<SoulMode>.Instance.m_AllSoulInfo[m_curEquipPos.pos].Find(o => o.pos == ClickSoulData.pos));
                Singleton<SimpleEquipList>.Instance.UpdateUpTip();
            }
        }

        #endregion

        #region Update
		private void SelectEquip(PCustomDataType.PEquipPos equipPos)
        {
            m_curEquipPos = equipPos;
			// The equipment comes from the player's current equip set, and its element is taken
			// from the first entry of its equip array.
			PCustomDataType.PGoods pgoods = Singleton<RoleMode>.Instance.getEquipByPos(equipPos.pos, MeVo.instance.EquipSet);
			m_EquipContainer.setEquipPos(equipPos);
			m_EquipContainer.setGoods(pgoods.goodsId, pgoods.id, true, 0);
			m_EquipContainer.SetElement((byte)pgoods.equip[0].elemType);
			m_EquipContainer.updateGoodsSprite(false);

            UpdateSoulInfo(m_curEquipPos.pos);
            // Chooses the soul for the right panel. The first hole whose item can be upgraded
            // wins. At any hole that can't, if hole 7 can't either, hole 0 is used at once.
            // Example: only hole 3 upgradeable and hole 7 not gives hole 0 at i = 0, but if hole 7
            // is upgradeable the scan goes on to the first upgradeable hole.
            for (int i = 0; i < m_EquipSoulObjList.Length; i++)
            {
                if (m_EquipSoulObjList[i].m_SoulItem.IsCanUp())
                {
                    UpdateLeftInfo(m_EquipSoulObjList[i].m_SoulItem.data);
                    break;
                }
                else
                {
                    if (!m_EquipSoulObjList[7].m_SoulItem.IsCanUp())
                    {
                        UpdateLeftInfo(m_EquipSoulObjList[0].m_SoulItem.data);
                        break;
                    }

                }
            }

        }



        void UpdateSoulInfo(byte repos)
        {
            // Holes are redrawn only when repos is the slot on display, while the fight label is
            // always refreshed. Lock-level text comes from the config entry whose equip equals
            // repos.
            if (repos == m_curEquipPos.pos)
            {
                uint[][] objs = BaseDataMgr.instance.GetDataListByType<SysSoulEquipVo>().Find(o => o.equip == repos).soul;
                List<PCustomDataType.PSoul> soullist = Singleton<SoulMode>.Instance.m_AllSoulInfo[repos];
                for (int i = 0; i < m_EquipSoulObjList.Length; i++)
                {
                    // Hole i shows the soul whose pos is i+1. An empty hole gets the lock-level
                    // text and its up arrow hidden.
                    PCustomDataType.PSoul soul = soullist.Find((o => o.pos == (i + 1)));
                    m_EquipSoulObjList[i].SetSoul(soul);
                    if (soul == null)
                    {
                        m_EquipSoulObjList[i].m_SoulItem.SetLvlTxt(VoUtils.GetLevelString(objs[i][1])[0] + LanguageManager.GetWord("SoulView_1300"));
                        NGUITools.SetActive(m_EquipSoulObjList[i].m_SoulItem.spr_UP, false);
                    }
                }
                // Shares this hole array with SoulMode.
                Singleton<SoulMode>.Instance.m_EquipSoulList = m_EquipSoulObjList;
            }
            UpdateFight();
        }

        public void UpdateFight()
        {
            lab_fight.text = LanguageManager.GetWord("SoulView_1200") + Singleton<SoulMode>.Instance.GetFightPoint(m_curEquipPos.pos);
        }

        public void UpdateLeftInfo(PCustomDataType.PSoul souldata)
        {
            if(souldata == null)
            {
                return;
            }
            ClickSoulData = souldata;
            SysSoul mSVo = BaseDataMgr.instance.GetDataById<SysSoul>(souldata.soulId);
            // The config color is 1-based. Color 1 reads ColorStrings[0].
            string color = ColorUtils.ColorStrings[(int)(mSVo.color - 1)];

           

            namelabelnow.text = ColorUtils.GetColorText(color, mSVo.name + "+" + souldata.lvl);
            // grow[0][0][0] holds the property id and grow[0][0][n] the value at level n. Example:
            // a soul at level 3 shows grow[0][0][3].
            attrlabelnow.text = ColorConst.Color4Text(PlayerConst.getPropertyNameById((PropertyConst)mSVo.grow[0][0][0]) + " ：")
            + ColorConst.Color1Text(mSVo.grow[0][0][(int)souldata.lvl].ToString());
            leveltips.text = ColorUtils.GetColorText(color,mSVo.upgrade_desc);
            // A new effect is loaded when none is stored or its name differs from the config
            // effect id. Otherwise the stored one is reactivated.
            if (effectGonow == null || effectGonow.name != mSVo.effect + string.Empty)
            {
                loadEffect(effectParentnow, mSVo.effect + string.Empty, effectGonow);
            }
            else
            {
                effectGonow.SetActive(true);
            }
            
            // The cost block runs only while the level has a cost row. Otherwise the crystal label
            // keeps its previous text and color.
            if (ClickSoulData.lvl <= mSVo.cost.Length)
            {
                uint cost = mSVo.cost[ClickSoulData.lvl - 1][1];
                if (cost <= MeVo.instance.magicCrystal)
                {
                    hunjinglabel.color = ColorConst.Color1_color;
                }
                else
                {
                    hunjinglabel.color = ColorConst.RED_COLOR;
                }
                // Above 100000 on either side, both numbers are divided by 10000 with integer
                // division and formatted by a language word. Example: 250000 crystals and a cost
                // of 30000 show 25 and 3.
                if (MeVo.instance.magicCrystal > 100000 || cost > 100000)
                    hunjinglabel.text = string.Format(LanguageManager.GetWord("SoulView_1700"), MeVo.instance.magicCrystal / 10000, cost / 10000);
                else
                    hunjinglabel.text = MeVo.instance.magicCrystal + "/" + cost;
            }

            // Visibility is reset before branching, so only a max-level soul with no successor
            // ends up showing the "none" panel.
            none.SetActive(false);
            iconup.SetActive(true);
            hunjinglabel.gameObject.SetActive(true);
            btn_SoulUp.SetActive(true);
            if (mSVo.lvl_max == souldata.lvl)
            {
                // A next of 0 means no successor, so the upgrade preview, cost and button are
                // hidden and the method returns early.
                if (mSVo.next == 0)
                {
                    none.SetActive(true);
                    iconup.SetActive(false);
                    hunjinglabel.gameObject.SetActive(false);
                    btn_SoulUp.SetActive(false);
                    return;
                }
                btn_SoulUp.label.text = LanguageManager.GetWord("SoulView_1600");
                SysSoul mSVo2 = BaseDataMgr.instance.GetDataById<SysSoul>(mSVo.next);
                 color = ColorUtils.ColorStrings[(int)(mSVo2.color - 1)];

                namelabelup.text = ColorUtils.GetColorText(color, mSVo2.name + "+1");
                attrlabelup.text = ColorConst.Color4Text(PlayerConst.getPropertyNameById((PropertyConst)mSVo2.grow[0][0][0]) + " ：")
                + ColorConst.Color1Text(mSVo2.grow[0][0][1].ToString());
                // Gain is the successor's level-1 value minus the current value. Example: 120 at
                // max level and a successor starting at 150 show +30.
                addlabelup.text = ColorConst.GreenText("+" + (mSVo2.grow[0][0][1] - mSVo.grow[0][0][(int)souldata.lvl]).ToString());
                if (effectGoup == null || effectGoup.name != mSVo2.effect + string.Empty)
                {
                    loadEffect(effectParentup, mSVo2.effect + string.Empty, effectGoup);
                }
                else
                {
                    effectGoup.SetActive(true);
                }
            }
            else
            {
                btn_SoulUp.label.text = LanguageManager.GetWord("SoulView_1500");
                // Below max level the preview is the same soul at lvl+1, so grow must have an
                // entry at index lvl+1.
                namelabelup.text = ColorUtils.GetColorText(color, mSVo.name + "+" + (souldata.lvl + 1));
                attrlabelup.text = ColorConst.Color4Text(PlayerConst.getPropertyNameById((PropertyConst)mSVo.grow[0][0][0]) + " ：")
                + ColorConst.Color1Text(mSVo.grow[0][0][(int)souldata.lvl + 1].ToString());
                addlabelup.text = ColorConst.GreenText("+" + (mSVo.grow[0][0][(int)souldata.lvl + 1] - mSVo.grow[0][0][(int)souldata.lvl]).ToString());
                if (effectGoup == null || effectGoup.name != mSVo.effect + string.Empty)
                {
                    loadEffect(effectParentup, mSVo.effect + string.Empty, effectGoup);
                }
                else
                {
                    effectGoup.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Clears the parent's children, then loads the effect asynchronously. The callback does
        /// nothing once the parent is gone, and otherwise places the instance under the parent at
        /// local z 360 with the prefab's own scale.
        /// </summary>
        private void loadEffect(GameObject parent, string effectId, GameObject effectGo)
        {
            destoryEffectGo(parent, effectGo);
            string effectUrl = UrlUtils.GetUIEffectUrl(effectId);
            AssetManager.Instance.LoadAsset<GameObject>(effectUrl, (GameObject obj1) =>
            {
                if (parent == null)
                {
                    return;
                }
                if (obj1 != null)
                {
                    // Children are cleared again inside the callback, so a load that finished in
                    // between doesn't leave two effects under one parent.
                    destoryEffectGo(parent, effectGo);
                    GameObject effect = (GameObject)GameObject.Instantiate(obj1);
                    CommonEffectControler.DoGameObject(effect, effectUrl);
                    NGUITools.SetLayer(effect, parent.layer);
                    effect.SetActive(false);
                    effect.name = effectId;
                    Vector3 scale = effect.transform.localScale;
                    effect.transform.parent = parent.transform;
                    effect.transform.localPosition = new Vector3(0, 0, 360);
                    effect.transform.localScale = scale;
                    effect.transform.localEulerAngles = Vector3.zero;
                    effect.SetActive(true);
                    effectGo = effect;
                    // Scales particles by aspect ratio relative to 4:3, times 0.8. Example:
                    // 1024x768 gives 0.8, and 1920x1080 gives about 1.333 * 0.8 = 1.067.
                    float scaleFactor = ((float)Screen.width / ((float)Screen.height * 1.0f) / (4.0f / 3)) * 0.8f;
                    // Every particle system under the parent is rescaled, inactive ones included.
                    ParticleSystem[] particleSystems = parent.GetComponentsInChildren<ParticleSystem>(true);
                    foreach (ParticleSystem p in particleSystems)
                    {
                        p.Stop();
                        p.startSize *= scaleFactor;
                        p.startSpeed *= scaleFactor;
                        p.Play();
                    }

                    UIRQControl rq = NGUITools.AddMissingComponent<UIRQControl>(effectGo);
                    // Binds the render-queue control to the widget around the "effectbg" child of
                    // the parent's parent. The callback needs that child to exist.
                    rq.bg = NGUITools.FindChild(parent.transform.parent.gameObject, "effectbg").GetComponentInParent<UIWidget>();
                }
            }, null, true, true);
        }

        /// <summary>
        /// Destroys every child of the parent. GameObject.Destroy is deferred to the end of the
        /// frame, so childCount stays steady while the loop runs.
        /// </summary>
        private void destoryEffectGo(GameObject effectParent, GameObject effectGo)
        {
            if (effectParent != null)
            {
                for (int i = 0; i < effectParent.transform.childCount; i++)
                {
                    GameObject.Destroy(effectParent.transform.GetChild(i).gameObject);
                }
            }
            effectGo = null;
        }

        protected override void HandleBeforeCloseView()
        {
            // isDestroy is false, so the view outlives its closing, and clearing both effect
            // parents here stops effects from lingering into the next opening.
            destoryEffectGo(effectParentnow, effectGonow);
            destoryEffectGo(effectParentup, effectGoup);
        }

        void UpdateSoulUp()
        {
            // Advances the soul in place inside SoulMode's list. At max level with a successor it
            // becomes level 1 of the next id, and otherwise its level rises by one. Example:
            // lvl_max 10, lvl 10 and next 205 give soulId 205 at lvl 1. Both panels are then
            // redrawn.
            PCustomDataType.PSoul soulInfo = Singleton<SoulMode>.Instance.m_AllSoulInfo[m_curEquipPos.pos].Find(o => o.pos == ClickSoulData.pos);
            SysSoul mSVo = BaseDataMgr.instance.GetDataById<SysSoul>(ClickSoulData.soulId);

            if (soulInfo.lvl == mSVo.lvl_max && mSVo.next > 0)
            {
                soulInfo.lvl = 1;
                soulInfo.soulId = mSVo.next;
            }
            else
            {
                soulInfo.lvl += 1;
            }
            UpdateSoulInfo(m_curEquipPos.pos);
            UpdateLeftInfo(soulInfo);
        }
        #endregion
    }
}
