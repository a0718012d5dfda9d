/*
 * Runs a screen that combines four elves of one quality into a single request, keeping local
 * selection state until it is sent. The screen lists idle elves from the ElfMode store under a
 * quality filter, and tapping an elf puts its id in m_SelectList and places it in the lowest free
 * slot of m_Melting. UpdateElfInfo redraws the four slots and the hint text after every change,
 * while UpdateInfo rebuilds the store list. Melting checks the four slots, sends the requests
 * through ElfControl and clears the selection. Each method first checks its static DelegateBridge
 * and, when one is set, hands the whole call to it instead of running its own body.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Rules;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;


namespace Com.Game.Module.Elf
{
  public class ElfMelting : BaseView<ElfMelting>
  {
    /// <summary>
    /// Instance ids (PElf.id) of the chosen elves, in the order they were picked; never more than
    /// four, and kept in step with m_Melting.
    /// </summary>
    private List<uint> m_SelectList = new List<uint>();
    /// <summary>
    /// Slot widgets keyed 0..3, built once in Init from the children item0..item3.
    /// </summary>
    private Dictionary<uint, ElfItem> m_Elfs = new Dictionary<uint, ElfItem>();
    /// <summary>
    /// Slot key 0..3 to the elf placed there; an empty slot has no key. Every add or remove here is
    /// paired with one on m_SelectList, so four selected means keys 0..3 are all present.
    /// </summary>
    private Dictionary<uint, PElf> m_Melting = new Dictionary<uint, PElf>();
    /// <summary>
    /// Reused buffer of key/value pairs for Send_110_16; Melting clears and refills it for each
    /// elf.
    /// </summary>
    private List<PKeyValue> list = new List<PKeyValue>();
    private ElfStoreScroll m_Scroll;
    /// <summary>
    /// Quality filter taken from the toggle's name: 0 shows all qualities, any other value shows
    /// only elves whose qlty equals it.
    /// </summary>
    private int m_Curfilter;
    private SysElfVo m_CurElfVo;
    private PElf m_CurPElfVo;
    /// <summary>
    /// Store elves that pass the filter, sorted for the scroll view by UpdateInfo.
    /// </summary>
    private List<PElf> m_list;
    private GameObject m_none;
    private UILabel Lab_desc;
    private static DelegateBridge _c__Hotfix0_ctor;
    private static DelegateBridge __Hotfix0_get_panelID;
    private static DelegateBridge __Hotfix0_get_layerType;
    private static DelegateBridge __Hotfix0_get_isDestroy;
    private static DelegateBridge __Hotfix0_Init;
    private static DelegateBridge __Hotfix0_Clues;
    private static DelegateBridge __Hotfix0_OnItemClick;
    private static DelegateBridge __Hotfix0_OnItemArrayClick;
    private static DelegateBridge __Hotfix0_FastInto;
    private static DelegateBridge __Hotfix0_fastList;
    private static DelegateBridge __Hotfix0_Melting;
    private static DelegateBridge __Hotfix0_InitPage;
    private static DelegateBridge __Hotfix0_UpdateInfo;
    private static DelegateBridge __Hotfix0_UpdateElfInfo;
    private static DelegateBridge __Hotfix0_HandleAfterOpenView;
    private static DelegateBridge __Hotfix0_HandleBeforeCloseView;
    private static DelegateBridge __Hotfix0_DataUpdated;
    private static DelegateBridge __Hotfix0_RegisterUpdateHandler;
    private static DelegateBridge __Hotfix0_CancelUpdateHandler;

    /// <summary>
    /// Runs no code of its own unless a hotfix delegate is set.
    /// </summary>
    public ElfMelting()
    {
      DelegateBridge hotfixDelegateBridge = ElfMelting._c__Hotfix0_ctor;
      if (hotfixDelegateBridge == null) {
        return;
      }

      hotfixDelegateBridge.__Gen_Delegate_Imp16(this);
    }

    public override int panelID
    {
      get
      {
        DelegateBridge hotfixDelegateBridge = ElfMelting.__Hotfix0_get_panelID;
        return hotfixDelegateBridge == null ? 308 : hotfixDelegateBridge.__Gen_Delegate_Imp57(this);
      }
    }

    public override ViewLayer layerType
    {
      get
      {
        DelegateBridge hotfixDelegateBridge = ElfMelting.__Hotfix0_get_layerType;
        return hotfixDelegateBridge == null ? ViewLayer.NoneLayer : hotfixDelegateBridge.__Gen_Delegate_Imp33(this);
      }
    }

    public override bool isDestroy
    {
      get
      {
        DelegateBridge hotfixDelegateBridge = ElfMelting.__Hotfix0_get_isDestroy;
        // Without a hotfix this is false.
        return hotfixDelegateBridge != null && hotfixDelegateBridge.__Gen_Delegate_Imp34(this);
      }
    }

    protected override void Init()
    {
      DelegateBridge hotfixDelegateBridge = ElfMelting.__Hotfix0_Init;
      if (hotfixDelegateBridge != null) {
        hotfixDelegateBridge.__Gen_Delegate_Imp16(this);
      } else {
        // Wires the buttons, scroll, filter toggles and four slot widgets, then fills the list.
        // Slots must be built before any UpdateElfInfo call, since that method reads m_Elfs[0..3].
        this.FindInChild<Button>("rule").onClick = (UIWidgetContainer.VoidDelegate) (o => RulesView.instance.ShowWindow(this.panelID, (ClosedCallback) null));
        this.FindInChild<Button>("body/rongling/btn_rongling").onClick = new UIWidgetContainer.VoidDelegate(this.Melting);
        this.FindInChild<Button>("body/rongling/btn_auto").onClick = new UIWidgetContainer.VoidDelegate(this.FastInto);
        this.Lab_desc = this.FindInChild<UILabel>("body/rongling/desc");
        this.m_Scroll = new ElfStoreScroll();
        this.m_Scroll.gameobject = this.FindChild("body/storelist");
        this.m_Scroll.OnClickElf = new ElfStoreScroll.DelegateOnclick(this.OnItemClick);
        this.m_none = this.FindChild("body/none");
        this.m_none.SetActive(false);
        // The toggles are named "0" to "4", and their names are parsed into m_Curfilter. The
        // handler ignores the "off" change, so switching filters rebuilds the page once.
        for (int index = 0; index < 5; ++index) {
          UIToggle component = this.FindInChild<UIToggle>("body/tog/" + index);
          component.onStateChange = (UIToggle.OnStateChange) (o => {
            if (!o) {
              return;
            }
            this.m_Curfilter = int.Parse(UIToggle.current.gameObject.name);
            this.InitPage();
          });
        }
        this.m_Elfs.Clear();
        for (uint key = 0; key < 4U; ++key) {
          ElfItem elfItem = new ElfItem();
          elfItem.gameobject = this.FindChild("body/rongling/items/item" + key);
          elfItem.gameobject.GetComponent<Button>().onClick = new UIWidgetContainer.VoidDelegate(this.OnItemArrayClick);
          this.m_Elfs.Add(key, elfItem);
        }
        this.InitPage();
      }
    }

    /// <summary>
    /// Sets the hint label from the current selection. Entries 1..3 are compared with entry 0's
    /// quality, and the loop stops at the first mismatch, so num reaches 3 only when all four
    /// match. For example, qualities 3,3,2,3 stop at index 2 with num 1, which gives key
    /// ElfMelting_400.
    /// </summary>
    private void Clues()
    {
      DelegateBridge hotfixDelegateBridge = ElfMelting.__Hotfix0_Clues;
      if (hotfixDelegateBridge != null) {
        hotfixDelegateBridge.__Gen_Delegate_Imp16(this);
      } else {
        if (this.m_SelectList.Count < 4) {
          this.Lab_desc.text = LanguageManager.GetWord("ElfMelting_100");
        } else {
          SysElfVo dataById1 = BaseDataMgr.instance.GetDataById<SysElfVo>(Singleton<ElfMode>.Instance.GetElfByID(this.m_SelectList[0]).elfId);
          int num = 0;
          for (int index = 1; index < this.m_SelectList.Count; ++index) {
            SysElfVo dataById2 = BaseDataMgr.instance.GetDataById<SysElfVo>(Singleton<ElfMode>.Instance.GetElfByID(this.m_SelectList[index]).elfId);
            if ((int) dataById2.qlty != (int) dataById1.qlty) {
              break;
            }
            ++num;
          }
          if (num == 3) {
            if ((int) dataById1.qlty == 2)
              this.Lab_desc.text = LanguageManager.GetWord("ElfMelting_200");
            else
              this.Lab_desc.text = LanguageManager.GetWord("ElfMelting_300");
          } else
            this.Lab_desc.text = LanguageManager.GetWord("ElfMelting_400");
        }
      }
    }

    /// <summary>
    /// Adds a tapped store elf to the lowest free slot. For example, with slots 0, 2 and 3 filled,
    /// the new elf goes to slot 1. Taps are ignored once four are chosen, and re-tapping a chosen
    /// elf adds nothing but still redraws.
    /// </summary>
    private void OnItemClick(ElfItem sel)
    {
      DelegateBridge hotfixDelegateBridge = ElfMelting.__Hotfix0_OnItemClick;
      if (hotfixDelegateBridge != null) {
        hotfixDelegateBridge.__Gen_Delegate_Imp29(this, sel);
      } else {
        ElfItem elfItem = sel;
        if (this.m_SelectList.Count >= 4)
          return;
        if (!this.m_SelectList.Contains(elfItem.m_ElfVo.id)) {
          this.m_SelectList.Add(elfItem.m_ElfVo.id);
          for (uint key = 0; key < 4U; ++key) {
            if (!this.m_Melting.ContainsKey(key)) {
              this.m_Melting.Add(key, elfItem.m_ElfVo);
              break;
            }
          }
        }
        this.UpdateElfInfo();
      }
    }

    /// <summary>
    /// Slot objects are named "item" plus their key, so removing the first four characters gives
    /// the slot. For example, "item2" becomes 2. Tapping an empty slot changes nothing.
    /// </summary>
    private void OnItemArrayClick(GameObject go)
    {
      DelegateBridge hotfixDelegateBridge = ElfMelting.__Hotfix0_OnItemArrayClick;
      if (hotfixDelegateBridge != null) {
        hotfixDelegateBridge.__Gen_Delegate_Imp29(this, go);
      } else {
        int index = int.Parse(go.gameObject.name.Remove(0, 4));
        if (this.m_Melting.ContainsKey((uint) index)) {
          this.m_SelectList.Remove(this.m_Melting[(uint) index].id);
          this.m_Melting.Remove((uint) index);
        }
        this.UpdateElfInfo();
      }
    }

    /// <summary>
    /// Auto-fill builds two candidate lists of idle elves (state 0), one of quality 2 and one of
    /// quality 3. With a selection already made, the first pick's quality chooses the list: 2 picks
    /// the first list and any other value the second. With no selection, quality 2 is tried before
    /// quality 3.
    /// </summary>
    private void FastInto(GameObject go)
    {
      DelegateBridge hotfixDelegateBridge = ElfMelting.__Hotfix0_FastInto;
      if (hotfixDelegateBridge != null) {
        hotfixDelegateBridge.__Gen_Delegate_Imp29(this, go);
      } else {
        List<PElf> pelfList1 = new List<PElf>();
        List<PElf> pelfList2 = new List<PElf>();
        if (Singleton<ElfMode>.Instance.m_ElfStoreList != null) {
          pelfList1 = Singleton<ElfMode>.Instance.m_ElfStoreList.FindAll((Predicate<PElf>) (o => {
            if (o.state != 0)
              return false;
            return (int) BaseDataMgr.instance.GetDataById<SysElfVo>(o.elfId).qlty == 2;
          }));
          pelfList2 = Singleton<ElfMode>.Instance.m_ElfStoreList.FindAll((Predicate<PElf>) (o => {
            if (o.state != 0)
              return false;
            return (int) BaseDataMgr.instance.GetDataById<SysElfVo>(o.elfId).qlty == 3;
          }));
        }
        if (this.m_SelectList.Count > 0) {
          SysElfVo dataById = BaseDataMgr.instance.GetDataById<SysElfVo>(Singleton<ElfMode>.Instance.GetElfByID(this.m_SelectList[0]).elfId);
          if ((int) dataById.qlty == 2) {
            // A list is used only if it holds at least four elves; otherwise a message is shown
            // and the selection is left as it was.
            if (pelfList1.Count >= 4)
              this.fastList(pelfList1);
            else
              MessageManager.Show(LanguageManager.GetWord("ElfMelting_500"), MessageManager.ShowType.NORMAL);
          } else if (pelfList2.Count >= 4)
            this.fastList(pelfList2);
          else
            MessageManager.Show(LanguageManager.GetWord("ElfMelting_600"), MessageManager.ShowType.NORMAL);
        } else if (pelfList1.Count >= 4)
          this.fastList(pelfList1);
        else if (pelfList2.Count >= 4)
          this.fastList(pelfList2);
        else
          MessageManager.Show(LanguageManager.GetWord("ElfMelting_700"), MessageManager.ShowType.NORMAL);
        this.UpdateElfInfo();
      }
    }

    /// <summary>
    /// Considers only IntoElf[0..3], so the caller must pass at least four entries. It stops adding
    /// once four are selected. With an empty selection, the first candidate is taken without a
    /// check, and later ones must match its quality. For example, if the single pre-selected elf is
    /// IntoElf[2], entries 0, 1 and 3 are added, making four.
    /// </summary>
    public void fastList(List<PElf> IntoElf)
    {
      DelegateBridge hotfixDelegateBridge = ElfMelting.__Hotfix0_fastList;
      if (hotfixDelegateBridge != null) {
        hotfixDelegateBridge.__Gen_Delegate_Imp29(this, IntoElf);
      } else {
        for (int index = 0; index < 4; ++index) {
          if (this.m_SelectList.Count < 4) {
            if (this.m_SelectList.Count > 0) {
              if (!this.m_SelectList.Contains(IntoElf[index].id)) {
                PElf elfByID = Singleton<ElfMode>.Instance.GetElfByID(this.m_SelectList[0]);
                SysElfVo dataById1 = BaseDataMgr.instance.GetDataById<SysElfVo>(elfByID.elfId);
                SysElfVo dataById2 = BaseDataMgr.instance.GetDataById<SysElfVo>(IntoElf[index].elfId);
                if ((int) dataById1.qlty == (int) dataById2.qlty) {
                  this.m_SelectList.Add(IntoElf[index].id);
                  for (uint key = 0; key < 4U; ++key) {
                    if (!this.m_Melting.ContainsKey(key)) {
                      this.m_Melting.Add(key, IntoElf[index]);
                      break;
                    }
                  }
                }
              }
            } else {
              this.m_SelectList.Add(IntoElf[index].id);
              for (uint key = 0; key < 4U; ++key) {
                if (!this.m_Melting.ContainsKey(key)) {
                  this.m_Melting.Add(key, IntoElf[index]);
                  break;
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Does nothing beyond redrawing unless exactly four elves are chosen. The slot-by-slot walk
    /// relies on keys 0..3 all being present at that count.
    /// </summary>
    private void Melting(GameObject go)
    {
      DelegateBridge hotfixDelegateBridge = ElfMelting.__Hotfix0_Melting;
      if (hotfixDelegateBridge != null) {
        hotfixDelegateBridge.__Gen_Delegate_Imp29(this, go);
      } else {
        if (this.m_SelectList.Count == 4) {
          byte qlty = BaseDataMgr.instance.GetDataById<SysElfVo>(this.m_Melting[0U].elfId).qlty;
          for (uint index = 0; (long) index < (long) this.m_SelectList.Count; ++index) {
            // Each slot's quality must equal slot 0's, and quality 4 is rejected outright. Either
            // case shows a message and returns before any request is sent.
            if ((int) qlty != (int) BaseDataMgr.instance.GetDataById<SysElfVo>(this.m_Melting[index].elfId).qlty) {
              MessageManager.Show(LanguageManager.GetWord("ElfMelting_800"), MessageManager.ShowType.NORMAL);
              return;
            }
            if ((int) qlty == 4) {
              MessageManager.Show(LanguageManager.GetWord("ElfMelting_900"), MessageManager.ShowType.NORMAL);
              return;
            }
          }
          // For each chosen elf whose list is non-empty, first sends Send_110_16 with soulNum
          // pairs, keys 0..soulNum-1, all with value 0. For example, soulNum 3 sends {0:0, 1:0,
          // 2:0}. Only after that is Send_110_17 sent with the four ids.
          for (int index1 = 0; index1 < this.m_SelectList.Count; ++index1) {
            PElf elfByID = Singleton<ElfMode>.Instance.GetElfByID(this.m_SelectList[index1]);
            if (elfByID.list.Count > 0) {
              this.list.Clear();
              for (int index2 = 0; (long) index2 < (long) elfByID.soulNum; ++index2) {
                PKeyValue pkeyValue = new PKeyValue();
                pkeyValue.key = (uint) index2;
                pkeyValue.val = 0U;
                this.list.Add(pkeyValue);
              }
              Singleton<ElfControl>.Instance.Send_110_16(elfByID.id, this.list);
            }
          }
          Singleton<ElfControl>.Instance.Send_110_17(this.m_SelectList);
          // The local selection is cleared right after sending. The store list is refreshed later
          // through DataUpdated.
          this.m_SelectList.Clear();
          this.m_Melting.Clear();
        }
        this.UpdateElfInfo();
      }
    }

    private void InitPage()
    {
      DelegateBridge hotfixDelegateBridge = ElfMelting.__Hotfix0_InitPage;
      if (hotfixDelegateBridge != null)
        hotfixDelegateBridge.__Gen_Delegate_Imp16(this);
      else
        this.UpdateInfo();
    }

    /// <summary>
    /// Rebuilds m_list from the store. The filter keeps only idle elves (state 0) and, when
    /// m_Curfilter is non-zero, only that quality.
    /// </summary>
    private void UpdateInfo()
    {
      DelegateBridge hotfixDelegateBridge = ElfMelting.__Hotfix0_UpdateInfo;
      if (hotfixDelegateBridge != null) {
        hotfixDelegateBridge.__Gen_Delegate_Imp16(this);
      } else {
        if (Singleton<ElfMode>.Instance.m_ElfStoreList != null) {
          this.m_list = Singleton<ElfMode>.Instance.m_ElfStoreList.FindAll((Predicate<PElf>) (o => {
            SysElfVo dataById = BaseDataMgr.instance.GetDataById<SysElfVo>(o.elfId);
            if (o.state != 0)
              return false;
            if (this.m_Curfilter == 0)
              return true;
            return (int) dataById.qlty == this.m_Curfilter;
          }));
        }
        // The comparer's parameters are named in reverse order. As a result, elves for which
        // IsElfGroupById is true come first, and the rest follow by quality, then star, then
        // level, then id, all descending. For example, qualities 2 and 3 compare as 3 - 2 = 1, so
        // the quality-3 elf comes first.
        this.m_list.Sort((Comparison<PElf>) ((o2, o1) => {
          bool flag1 = Singleton<ElfMode>.Instance.IsElfGroupById((int) o1.id);
          bool flag2 = Singleton<ElfMode>.Instance.IsElfGroupById((int) o2.id);
          if (flag1 != flag2)
            return flag1 ? 1 : -1;
          SysElfVo dataById1 = BaseDataMgr.instance.GetDataById<SysElfVo>(o1.elfId);
          SysElfVo dataById2 = BaseDataMgr.instance.GetDataById<SysElfVo>(o2.elfId);
          if ((int) dataById1.qlty != (int) dataById2.qlty)
            return (int) dataById1.qlty - (int) dataById2.qlty;
          if ((int) o1.star != (int) o2.star)
            return (int) o1.star - (int) o2.star;
          if ((int) o1.lvl != (int) o2.lvl)
            return (int) o1.lvl - (int) o2.lvl;
          return (int) o1.id - (int) o2.id;
        }));
        this.m_none.SetActive(this.m_list.Count <= 0);
        // The current selection is handed to the scroll so chosen elves can be marked on the
        // rebuilt page.
        this.m_Scroll.SetSelect(this.m_SelectList);
        this.m_Scroll.SetInfo(this.m_list, null, true, true);
        this.m_Scroll.SetCurPage(true);
        this.Lab_desc.text = LanguageManager.GetWord("ElfMelting_1000");
        // Scrolling is switched off when fewer than 12 elves are listed.
        if (this.m_list.Count < 12)
          this.m_Scroll.gameobject.GetComponent<UIScrollView>().enabled = false;
        else
          this.m_Scroll.gameobject.GetComponent<UIScrollView>().enabled = true;
      }
    }

    /// <summary>
    /// Redraws all four slots from m_Melting, then refreshes the hint text through Clues.
    /// </summary>
    private void UpdateElfInfo()
    {
      DelegateBridge hotfixDelegateBridge = ElfMelting.__Hotfix0_UpdateElfInfo;
      if (hotfixDelegateBridge != null) {
        hotfixDelegateBridge.__Gen_Delegate_Imp16(this);
      } else {
        // Slots are keyed 0..3, in the same order as the m_Elfs count. The "melmeza" marker shows only
        // on empty slots.
        for (uint index = 0; (long) index < (long) this.m_Elfs.Count; ++index) {
          NGUITools.FindChild(this.m_Elfs[index].gameobject, "melmeza").SetActive(false);
          if (this.m_Melting.ContainsKey(index)) {
            this.m_Elfs[index].SetPElfVo(this.m_Melting[index]);
          } else {
            NGUITools.FindChild(this.m_Elfs[index].gameobject, "melmeza").SetActive(true);
            this.m_Elfs[index].SetPElfVo();
          }
        }
        this.Clues();
      }
    }

    protected override void HandleAfterOpenView()
    {
      DelegateBridge hotfixDelegateBridge = ElfMelting.__Hotfix0_HandleAfterOpenView;
      if (hotfixDelegateBridge != null) {
        hotfixDelegateBridge.__Gen_Delegate_Imp16(this);
      } else {
        // Setting toggle 0 may raise its onStateChange, which resets the filter to 0 and rebuilds
        // the page again.
        this.InitPage();
        this.UpdateElfInfo();
        this.FindInChild<UIToggle>("body/tog/0").value = true;
      }
    }

    protected override void HandleBeforeCloseView()
    {
      DelegateBridge hotfixDelegateBridge = ElfMelting.__Hotfix0_HandleBeforeCloseView;
      if (hotfixDelegateBridge == null) {
        return;
      }

      hotfixDelegateBridge.__Gen_Delegate_Imp16(this);
    }

    /// <summary>
    /// Reacts only to ElfMode updates with code 16 or 17. It rebuilds both the store list and the
    /// slots, so elves used in a combine drop out of view.
    /// </summary>
    public override void DataUpdated(object sender, int code)
    {
      DelegateBridge hotfixDelegateBridge = ElfMelting.__Hotfix0_DataUpdated;
      if (hotfixDelegateBridge != null) {
        hotfixDelegateBridge.__Gen_Delegate_Imp44(this, sender, code);
      } else {
        if (sender != (object) Singleton<ElfMode>.Instance || code != 17 && code != 16)
          return;
        this.UpdateInfo();
        this.UpdateElfInfo();
      }
    }

    /// <summary>
    /// Subscribes to ElfMode updates; CancelUpdateHandler removes the same handler, and the two
    /// calls must stay paired so the handler is not left attached.
    /// </summary>
    public override void RegisterUpdateHandler()
    {
      DelegateBridge hotfixDelegateBridge = ElfMelting.__Hotfix0_RegisterUpdateHandler;
      if (hotfixDelegateBridge != null) {
        hotfixDelegateBridge.__Gen_Delegate_Imp16(this);
      } else {
        Singleton<ElfMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
      }
    }

    public override void CancelUpdateHandler()
    {
      DelegateBridge hotfixDelegateBridge = ElfMelting.__Hotfix0_CancelUpdateHandler;
      if (hotfixDelegateBridge != null) {
        hotfixDelegateBridge.__Gen_Delegate_Imp16(this);
      } else {
        Singleton<ElfMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
      }
    }
  }
}
