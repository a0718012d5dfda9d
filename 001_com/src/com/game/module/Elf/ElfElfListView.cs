/*
 * Shows the creatures from the SysElfVo config table as a filterable list, with a detail panel, a
 * 3D model and a button that sends the shown creature's id to ElfControl. Five toggles set a
 * quality filter. UpdateListInfo then refills the pooled list items for that filter and picks the
 * selected id, and UpdateElfInfo fills the labels, stars, skill and model for that id. ElfMode's
 * earn list decides which items get a zhezhao mask, and that mask in turn decides whether btn_h is
 * shown. While the view is registered, ElfMode update events refresh the masks and the btn_h
 * label.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using UnityEngine;
using PCustomDataType;
using System.Collections.Generic;
using System;
using Assets.Scripts.com.game.consts;

namespace Com.Game.Module.Elf
{
    class ElfElfListView : BaseView<ElfElfListView>
    {
        UIScrollView storelist;
        UIGrid m_ListGrid;
        /// <summary>
        /// Template item already placed under the grid; it becomes pool entry 0 and is the source
        /// for every clone.
        /// </summary>
        GameObject m_ElfItemObj;  

        /// <summary>
        /// Pool of list items reused across refreshes; entries past the filtered count are hidden,
        /// not removed.
        /// </summary>
        List<ElfItem> m_ElfItems;
        Button pop_elftype;

        /// <summary>
        /// Quality filter from the toggles: 0 keeps every creature, and any other value keeps only
        /// rows whose qlty equals it.
        /// </summary>
        int m_Curfilter = 0;

        UILabel lab_name;
        UILabel lab_qlty;
        UILabel lab_skillname;
        UILabel lab_skilltxt;
        UILabel lab_zhanli;
        UILabel lab_arr;

        UISprite spr_type;
        UISprite spr_skillicon;

        UIGrid m_StarGrid;

        /// <summary>
        /// Id of the creature in the detail panel; while it is 0, UpdateElfInfo does nothing.
        /// </summary>
        uint m_CurElfID = 0;
        SysElfVo m_CurElfVo;

        GameObject m_ModelContainer;

        GameObject m_listpost;

        Button btn_get;
        Button btn_h;

        /// <summary>
        /// True when the chosen item's zhezhao mask is hidden; UpdateElfInfo uses it to show or
        /// hide btn_h.
        /// </summary>
        bool isJiHuo = false;

        /// <summary>
        /// 精灵显示
        /// </summary>
        private ElfNDisplay elfDisplay;
        public override int panelID
        {
            get
            {
                return 308;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
        protected override void Init()
        {
            FindInChild<Button>("rule").onClick = (o) =>
            {
                // The panel id doubles as the key for which rules the rules window shows.
                com.game.Public.Rules.RulesView.instance.ShowWindow(this.panelID);
            };
            btn_get = FindInChild<Button>("btn_get");
            btn_get.onClick = (o) =>
            {
                // Reads m_CurElfVo, so UpdateElfInfo must already have run with a nonzero id.
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView((uint)m_CurElfVo.item_id);
            };
            btn_h = FindInChild<Button>("btn_h");
            btn_h.onClick = (o) =>
            {
                // For the creature ElfMode already holds as elfID this sends 0; for any other
                // creature it clears ElfMode.ID and sends that creature's id.
                if (Singleton<ElfMode>.Instance.elfID == m_CurElfVo.id)
                {
                    Singleton<ElfControl>.Instance.Send_110_15(0);
                }
                else
                {
                    Singleton<ElfMode>.Instance.ID = 0;
                    Singleton<ElfControl>.Instance.Send_110_15(m_CurElfVo.id);
                }
            };
            // Stays hidden until UpdateElfInfo shows it according to isJiHuo.
            btn_h.gameObject.SetActive(false);
            m_ModelContainer = FindChild("modecontrol");

            lab_zhanli = FindInChild<UILabel>("power");
            lab_arr = FindInChild<UILabel>("arr");

            lab_name = FindInChild<UILabel>("lab_name");
            lab_qlty = FindInChild<UILabel>("lab_qlty");
            spr_type = FindInChild<UISprite>("lab_qlty/spr_type");
            m_StarGrid = FindInChild<UIGrid>("stars");
            pop_elftype = FindInChild<Button>("btn_elftype");
            storelist = FindInChild<UIScrollView>("storelist");
            m_ListGrid = FindInChild<UIGrid>("storelist/grid");
            m_ElfItemObj = m_ListGrid.gameObject.FindChild("item");
            lab_skillname = FindInChild<UILabel>("skill/lab_name");
            lab_skilltxt = FindInChild<UILabel>("skill/lab_txt");
            spr_skillicon = FindInChild<UISprite>("skill/icon");

            spr_skillicon.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("SkillIcon");

            // The scene's own item is pool entry 0, so GetElfItem(0) reuses it and clones only
            // start from entry 1.
            m_ElfItems = new List<ElfItem>();
            ElfItem elf = new ElfItem();
            elf.gameobject = m_ElfItemObj;
            m_ElfItems.Add(elf);

            // Toggles are named tog/0 to tog/4, and each handler takes the filter from its own
            // object name; for example, toggle 3 sets m_Curfilter to 3.
            for (int i = 0; i < 5; i++)
            {
                var tog = FindInChild<UIToggle>("tog/" + i);
                tog.onStateChange = (o) =>
                {
                    // Only the toggle that becomes on does any work.
                    if (o)
                    {
                        int index = int.Parse(UIToggle.current.gameObject.name);
                        m_Curfilter = index;
                        // The id from before the rebuild is kept to tell whether UpdateListInfo
                        // picked a different first creature.
                        uint shownID = m_CurElfID;
                        UpdateListInfo();
                        // Masks are applied again because the pooled items now hold different
                        // creatures.
                        UpdateEarn();
                        // The shown creature changes only when the tier's first one differs; an
                        // empty tier keeps it.
                        if (m_CurElfID != shownID)
                        {
                            // Entry 0 now holds the new first creature, so its mask decides
                            // isJiHuo.
                            isJiHuo = !m_ElfItems[0].gameobject.FindChild("zhezhao").activeSelf;
                            UpdateElfInfo();
                        }

                        storelist.ResetPosition();
                    }
                };            
            }
        }

        protected override void HandleBeforeCloseView()
        {

        }
        public void TopAfterOpenView()
        {
            FindInChild<UIToggle>("tog/0").value = true;
        }

        /// <summary>
        /// 打开界面后事件
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // The list runs first because it sets the m_CurElfID that UpdateElfInfo reads;
            // ElfControl.Send_110_14 follows.
            UpdateListInfo();
            UpdateElfInfo();

            Singleton<ElfControl>.Instance.Send_110_14();
        }

        /// <summary>
        /// Walks the config list in table order. Each creature that passes the filter goes into the
        /// next pooled item, with a click bound to select it. Example: filter 2 with three matching
        /// rows fills entries 0 to 2, hides the rest, and sets m_CurElfID to the first match's id.
        /// </summary>
        void UpdateListInfo()
        {
            List<SysElfVo> list = BaseDataMgr.instance.GetDataListByType<SysElfVo>();

            int curise = 0;
            uint firstID = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (m_Curfilter != 0 && list[i].qlty != m_Curfilter)
                {
                    continue;
                }
                if (curise == 0)
                {
                    firstID = list[i].id;
                }
                isJiHuo = !GetElfItem(0).gameobject.FindChild("zhezhao").activeSelf;
                // Copied into a per-iteration local so each click closure keeps its own row's
                // value.
                var tempID = list[i].unikey;
                ElfItem elfitem = GetElfItem(curise++);
                elfitem.SetSysElfVo(list[i]);
                elfitem.m_button.onClick = (o) =>
                {
                    isJiHuo = !elfitem.gameobject.FindChild("zhezhao").activeSelf;
                    m_CurElfID = tempID;
                    UpdateElfInfo();
                };
            }

            // Entries left over from a longer earlier list are hidden.
            for (; curise < m_ElfItems.Count; curise++)
            {
                m_ElfItems[curise].gameobject.SetActive(false);
            }
            m_ListGrid.Reposition();
            // Selection falls back to the first creature that passed the filter. If none passed,
            // the current selection is kept.
            if (firstID != 0)
            {
                m_CurElfID = firstID;
            }
        }

        /// <summary>
        /// With a nonzero id, reloads that creature's config row and redraws the fight value,
        /// attribute line, name, quality, type icon, button, stars, skill and model.
        /// </summary>
        void UpdateElfInfo()
        {
            if (m_CurElfID != 0)
            {
                m_CurElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(m_CurElfID);
                SysSkillBaseVo skillvo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)m_CurElfVo.skill);

                Dictionary<PropertyConst, int> Dictionary = new Dictionary<PropertyConst, int>();
                // The base properties feed both the fight value and the attribute line.
                Dictionary = ElfMode.ClaceElfBaseProperty(m_CurElfVo);
                lab_zhanli.text = string.Format(LanguageManager.GetWord("ElfStoreView_300"), Singleton<ElfMode>.Instance.FightValueCC(Dictionary, m_CurElfVo));

                int cisie = 0;
                // Only the first entry of the property dictionary reaches lab_arr; later entries
                // are counted and skipped.
                foreach (KeyValuePair<PropertyConst, int> kv in Dictionary)
                {
                    if (cisie++ == 0)
                    {
                        lab_arr.text = string.Format("[675446]{0}:[-][291E1C]{1}[-]", VoUtils.GetRoleAttr((int)kv.Key), kv.Value);
                    }
                }

                lab_name.text = m_CurElfVo.name;
                lab_qlty.text = ElfMode.GetElfQlty(m_CurElfVo.qlty);
                spr_type.spriteName = ElfMode.ElfTypeIconByType(m_CurElfVo.type);

                // The button appears only when the shown creature's list item is unmasked.
                btn_h.SetActive(isJiHuo);

                // When the shown creature matches ElfMode.elfID, the button is disabled with the
                // _100 text; other creatures get the _200 text and stay pressable.
                if (Singleton<ElfMode>.Instance.elfID == m_CurElfID)
                {
                    FindInChild<UILabel>("btn_h/label").text = LanguageManager.GetWord("ElfElfListView_100");
                    btn_h.isEnabled = false;
                }
                else
                {
                    FindInChild<UILabel>("btn_h/label").text = LanguageManager.GetWord("ElfElfListView_200");
                    btn_h.isEnabled = true;
                }


                // Lights as many stars as initial. Example: initial 3 over 5 star children gives 3
                // star02 and 2 star01.
                for (int i = 0; i < m_StarGrid.transform.childCount; i++)
                {
                    if (i < m_CurElfVo.initial)
                        m_StarGrid.transform.GetChild(i).gameObject.FindInChild<UISprite>().spriteName = "star02";
                    else
                        m_StarGrid.transform.GetChild(i).gameObject.FindInChild<UISprite>().spriteName = "star01";
                }
                spr_skillicon.SetActive(m_CurElfVo.qlty != 2);

                if (skillvo != null)
                {
                    lab_skillname.text = skillvo.name;
                    lab_skilltxt.text = skillvo.desc;
                    spr_skillicon.spriteName = skillvo.icon.ToString();
                    // The click is bound again on each refresh so the tip opens for the skill now
                    // shown.
                    spr_skillicon.gameObject.FindInChild<Button>().onClick = (o) =>
                    {
                        Singleton<ElfSkillTips>.Instance.OpenView((uint)skillvo.id, true, false);
                    };
                }

                LoadModel();
            }
        }

        /// <summary>
        /// Disposes the current model before asking for a new one, so the view owns one display at
        /// a time; the loaded display arrives in LoadModelComplete.
        /// </summary>
        void LoadModel()
        {
            DestoryModel();

            ElfNVo nVo = new ElfNVo();
            nVo.m_ElfId = m_CurElfID;
            nVo.ModelLoadCallBack = LoadModelComplete;
            elfDisplay = DisplayCreater.CreateElfN(nVo, false, false, 10704);
        }

        /// <summary>
        /// If the view closed meanwhile, or the object is not an ElfNDisplay, the object is
        /// disposed and not shown. Otherwise it is parented under modecontrol, raised by
        /// height_show, scaled evenly by model_show and put on the Mode layer.
        /// </summary>
        private void LoadModelComplete(com.u3d.bases.display.BaseDisplay obj)
        {
            elfDisplay = obj as ElfNDisplay;
            if (!IsOpened || elfDisplay == null)
            {
                obj.Dispose();
                return;
            }
            elfDisplay.GoBase.transform.parent = m_ModelContainer.transform;
            elfDisplay.GoBase.transform.localPosition = new Vector3(0, m_CurElfVo.height_show, 0);
            float scale = m_CurElfVo.model_show;
            elfDisplay.GoBase.transform.localScale = new Vector3(scale, scale, scale);
            NGUITools.SetLayer(elfDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            elfDisplay.ChangeDire(3);
            elfDisplay.PlayUIShow(null, true);
        }

        /// <summary>
        /// Clears the field after disposing, so a second call does nothing.
        /// </summary>
        private void DestoryModel()
        {
            if (elfDisplay != null)
            {
                elfDisplay.Dispose();
                elfDisplay = null;
            }
        }

        public override void Destroy()
        {
            // The model is disposed before the base teardown runs.
            DestoryModel();

            base.Destroy();
        }

        //获取ICON在隐藏时，用这种方法
        ElfItem GetElfItem(int index)
        {
            if (m_ElfItems.Count <= index)
            {
                ElfItem elf = new ElfItem();
                elf.gameobject = NGUITools.AddChild(m_ListGrid.gameObject, m_ElfItemObj);
                m_ElfItems.Add(elf);
            }
            m_ElfItems[index].gameobject.SetActive(true);
            return m_ElfItems[index];
        }
        //隐藏所有item
        void HideElfItem()
        {
            foreach (ElfItem elf in m_ElfItems)
            {
                elf.gameobject.SetActive(false);
            }
        }

        // ######################## 注册更新事件 ########################        
        public override void RegisterUpdateHandler()
        {
            // Pairs with CancelUpdateHandler, which detaches the same method.
            Singleton<ElfMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ElfMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Events from any other sender are ignored.
            if (Singleton<ElfMode>.Instance == sender)
            {
                if (code == ElfMode.UPDATE_ELF_EARN_LIST)
                {
                    UpdateEarn();
                }
                // Here the button takes the _300 or _400 text, not the _100 or _200 text set by
                // UpdateElfInfo.
                if (code == ElfMode.UPDATE_ELF_EARN_FIGURE)
                {
                    if (Singleton<ElfMode>.Instance.elfID == m_CurElfID)
                    {
                        FindInChild<UILabel>("btn_h/label").text = LanguageManager.GetWord("ElfElfListView_300");
                        btn_h.isEnabled = false;
                    }
                    else
                    {
                        FindInChild<UILabel>("btn_h/label").text = LanguageManager.GetWord("ElfElfListView_400");
                        btn_h.isEnabled = true;
                    }
                }
            }
        }

        //更新可捕捉信息
        public void UpdateEarn()
        {
            if (Singleton<ElfMode>.Instance.m_Earn != null)
            {
                List<uint> list = Singleton<ElfMode>.Instance.m_Earn.list;
                foreach (ElfItem info in m_ElfItems)
                {
                    info.SetZheZhao(list.IndexOf(info.m_SysElfVo.id) < 0);
                }
            }
        }
    }
}
