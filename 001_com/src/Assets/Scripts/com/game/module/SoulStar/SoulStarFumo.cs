  /*
   * Drives the star-soul refine panel: it shows the selected item's name, star count, base
   * attribute now and after one more refine level, material and gold cost, success rate and lock
   * state, and it sends single or repeated refine requests. A caller hands in the item through
   * updateView, which fills every widget through onSelect. Model events then keep the panel
   * current: goods changes re-run onSelect, and star-soul events replace the item, update the
   * lock, or clear the in-flight flag after a refine reply. Repeated refining works as a small
   * state machine in UpdateAutoRefine, which must be ticked repeatedly with Time.deltaTime, and it
   * only starts while another refine level is available. The replace-colour picker stores a
   * 1-based colour that is sent with auto-mode requests.
   */
  using System.Collections.Generic;
  using com.game.Public.Confirm;
  using com.game.Public.Message;
  using com.game.Public.Rules;
  using com.game.cmd;
  using com.game.data;
  using com.game.manager;
  using com.game.module;
  using com.game.module.Mall;
  using com.game.module.SoulStar;
  using com.game.module.test;
  using com.game.utils;
  using com.game.vo;
  using Com.Game.Module.Manager;
  using Com.Game.Module.Role;
  using Com.Game.Module.Waiting;
  using PCustomDataType;
  using UnityEngine;
  using Assets.Scripts.com.game.module.Role.Goods;
  using Assets.Scripts.com.game.module.SoulStar;
  
  
  namespace Assets.Scripts.com.game.module.SoulStar
  {
      public class SoulStarFumo : SimpleView, ISoulStarSubView
      {
          private UILabel soulName;
          
          private UILabel curBaseAttr;
          
          private UILabel nextBaseAttr;
          
          private UILabel attachAttr;
          
          private UILabel stoneNum;
          
          private UILabel money;
          
          private UILabel rate;
          
          private List<UISprite> stars;
          
          private UISprite icon;
          
          private UISprite lockIcon;
          
          private UILabel lockLabel;
          
          private UIToggle autoBuy;
          
          private UIToggle autoReplace;
          
          private Button btn;
          
          private Button btn_lock;
          
          private GameObject btn_hhhd;
          
          private Button btn_Auto;
          
          /// <summary>
          /// Item currently shown; null after updateView(null), which makes the lock, refine and
          /// event handlers do nothing.
          /// </summary>
          private PGoods goods;
          
          /// <summary>
          /// True when the bag count of the refine material is at least the amount the star-change
          /// row needs; recomputed on every onSelect.
          /// </summary>
          private bool isEnough;
          
          /// <summary>
          /// Item id of the refine material, taken from the first entry of goods_re on the
          /// star-change row for the item's star count.
          /// </summary>
          private uint materialId;
          
          private UIGrid starGrid;
          
          private GameObject bottom;
          
          private GameObject infoPanel;
          
          /// <summary>
          /// True while the refine row for the current star and level has a nonzero gold cost; both
          /// refine buttons refuse to start when it is false.
          /// </summary>
          private bool isfull;
          
          private UILabel lbl_replaceColorName;
          
          /// <summary>
          /// 1-based colour chosen in the picker, so 3 selects colores[2]; selectColor keeps it in
          /// 1..6 by parsing the toggle names "1" to "6".
          /// </summary>
          private byte replaceColor = 3;
          
          private GameObject colorView;
          
          private GameObject xz;
          
          private Button btn_colorSelect;
          
          private Button btn_colorClose;
          
          private UIGrid colorGrid;
          
          private bool openOrCloseColorView;
          
          /// <summary>
          /// Six localized colour names; index is replaceColor minus one, and Init builds one
          /// toggle per entry.
          /// </summary>
          private string[] colores = new string[] {
                  LanguageManager.GetWord("SoulStarFumo_1800"),
                  LanguageManager.GetWord("SoulStarFumo_1900"),
                  LanguageManager.GetWord("SoulStarFumo_2000"),
                  LanguageManager.GetWord("SoulStarFumo_2100"),
                  LanguageManager.GetWord("SoulStarFumo_2200"),
                  LanguageManager.GetWord("SoulStarFumo_2400")};
          
          /// <summary>
          /// Toggles cloned in Init, in the same order as colores, so colorToges[c - 1] belongs to
          /// colour c.
          /// </summary>
          private UIToggle[] colorToges = new UIToggle[6];
          
          private UIGrid attachAttrGrid;
          
          private GameObject attachAttrbg;

          private bool b_IsAuto;   //是否在自动熔炼中
          private bool b_IsSend;   //是否发送熔炼请求
          private float f_AutoTime;  //自动熔炼间隔
          private bool b_showAdd;   //自动熔炼时显示成功
          private float f_ShowAddTime;  //显示间隔
          private int showAddIndex = -1; //显示成功的下标
          private int showAddNum;   //显示增加数字

          protected override void Init()
          {
              infoPanel = FindChild("infoPanel");
              bottom = this.FindChild("infoPanel/bottom");
              this.soulName = this.FindInChild<UILabel>("infoPanel/soulName");
              this.stoneNum = this.FindInChild<UILabel>("infoPanel/bottom/stoneNum");
              this.rate = this.FindInChild<UILabel>("infoPanel/bottom/rate");
              this.money = this.FindInChild<UILabel>("infoPanel/bottom/money");
              this.starGrid = this.FindInChild<UIGrid>("infoPanel/grid");
              this.stars = new List<UISprite>();
              // The prefab holds eight star sprites named star1 to star8; onSelect shows the first
              // N of them for an N-star item.
              for (int i = 1; i <= 8; i++)
              {
                  this.stars.Add(this.FindInChild<UISprite>("infoPanel/grid/star" + i));
              }

              this.curBaseAttr = this.FindInChild<UILabel>("infoPanel/curBaseAttr");
              this.nextBaseAttr = this.FindInChild<UILabel>("infoPanel/nextBaseAttr");
              this.attachAttr = this.FindInChild<UILabel>("infoPanel/attrsPanel/attachAttr");
              this.attachAttrGrid = this.FindInChild<UIGrid>("infoPanel/attrsPanel/attachAttr/Grid");
              this.attachAttrbg = this.FindChild("infoPanel/attrsPanel/attachAttr/Grid/bg");
              this.icon = this.FindInChild<UISprite>("infoPanel/bottom/icon1");
              this.autoBuy = this.FindInChild<UIToggle>("infoPanel/bottom/autoBuy");
              this.autoReplace = this.FindInChild<UIToggle>("infoPanel/bottom/autoReplace");
              this.autoReplace.gameObject.FindInChild<UILabel>("hh").text = LanguageManager.GetWord("SoulStarFumo_2300");
              this.btn = this.FindInChild<Button>("btn_fumo");
              this.btn.onClick = this.onClickRefine;
              this.btn_hhhd = this.FindChild("btn_fumo/hhhd");

              this.btn_Auto = this.FindInChild<Button>("btn_autofumo");
              this.btn_Auto.onClick = OnClickAutoRefine;
              this.btn_lock = this.FindInChild<Button>("infoPanel/btn_lock");
              this.btn_lock.onClick = this.onLockClick;
              this.lockIcon = this.FindInChild<UISprite>("infoPanel/btn_lock/lock");
              this.lockLabel = this.FindInChild<UILabel>("infoPanel/btn_lock/label");
              
              FindInChild<Button>("rules").onClick = OpenDescView;

              // 洗练颜色
              colorView = FindChild("infoPanel/colorView");
              // Opening the picker first sets the toggle for the stored colour, so the highlighted
              // entry matches replaceColor before the view becomes visible.
              btn_colorSelect = this.FindInChild<Button>("infoPanel/bottom/btn_colorSelect");
              btn_colorSelect.onClick = (go) =>
              {
                  openOrCloseColorView = !openOrCloseColorView;
                  updateColorState(replaceColor);
                  colorView.SetActive(openOrCloseColorView);

              };
              lbl_replaceColorName = this.FindInChild<UILabel>("infoPanel/bottom/colorName");
              // The starting colour 3 labels the picker with the third name before any toggle is
              // clicked.
              lbl_replaceColorName.text = colores[replaceColor - 1];
              // xz0 is a hidden template; each clone is named with its 1-based colour so
              // selectColor can read the colour back from UIToggle.current.name.
              xz = FindChild("infoPanel/colorView/Grid/xz0");
              xz.SetActive(false);
              colorGrid = this.FindInChild<UIGrid>("infoPanel/colorView/Grid");
              for (int j = 0; j < colores.Length; j++)
              {
                  GameObject kkk = NGUITools.AddChild(colorGrid.gameObject, xz);
                  kkk.SetActive(true);
                  kkk.name = (j + 1).ToString();
                  kkk.FindInChild<UILabel>("hh").text = colores[j];
                  colorToges[j] = kkk.GetComponent<UIToggle>();
                  colorToges[j].onStateChange += this.selectColor;
              }
              colorGrid.Reposition();
              this.FindInChild<Button>("infoPanel/colorView/btn_close").onClick += this.closeColorView;
              // Both the close button and the backdrop share closeColorView, which also resets the
              // open flag so the next select click opens the view again.
              this.FindInChild<UIWidgetContainer>("infoPanel/colorView/bg").onClick += this.closeColorView;
              colorView.SetActive(false);
          }
          
          private void closeColorView(GameObject go)
          {
              openOrCloseColorView = false;
              colorView.SetActive(false);
          }
          private void selectColor(bool state)
          {
              if (state)
              {
                  // Only the toggle that turns on updates the colour, so the toggle turning off
                  // during the same switch is ignored.
                  replaceColor = byte.Parse(UIToggle.current.name);
                  lbl_replaceColorName.text = colores[replaceColor - 1];
              }
          }
          private void updateColorState(byte color)
          {
              // Expects color in 1..6; a value of 0 would index before the array.
              colorToges[color - 1].value = true;
          }
          private void OpenDescView(GameObject go)
          {
              RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 370, null);
          }
          protected override void OnRegiest()
          {
              Singleton<SoulStarMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
              Singleton<GoodsMode>.Instance.dataUpdated += this.UpdateItemHander;
          }
          
          protected override void OnRemove()
          {
              Singleton<SoulStarMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
              Singleton<GoodsMode>.Instance.dataUpdated -= this.UpdateItemHander;
          }
          
          private void UpdateItemHander(object sender, int code)
          {
              // Only the goods model's UPDATE_GOODS code causes a redraw, which refreshes material
              // counts and the cost colours after the bag changes.
              if (sender == Singleton<GoodsMode>.Instance)
              {
                  if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS && this.goods != null)
                  {
                      this.onSelect(this.goods);
                  }
              }
          }

          public override void Show()
          {
              // 换装备 关掉
              b_IsAuto = false;
              // The pending success refresh is dropped too, so it cannot redraw rows for a
              // different item.
              b_showAdd = false;
              base.Show();
          }
          
          private void DataUpdatedWithParam(object sender, int code, object data)
          {
              if (goods != null)
              {
                  switch (code)
                  {
                      // Code 5 carries the changed item; it replaces the stored one only when the
                      // id matches, then redraws just the lock icon and label rather than the
                      // whole panel.
                      case 5:
                          PGoods tmp = (PGoods)data;
                          if (tmp.id == goods.id)
                          {
                              this.setGoods(tmp);
                              if (goods.starSoul[0].isLocked)
                              {
                                  lockIcon.spriteName = "frame_menu_Lock";
                                  lockIcon.SetDimensions(20, 22);
                                  lockLabel.text = LanguageManager.GetWord("SoulStarFumo_800");
                              }
                              else
                              {
                                  lockIcon.spriteName = "frame_menu_Lock1";
                                  lockIcon.SetDimensions(26, 24);
                                  lockLabel.text = LanguageManager.GetWord("SoulStarFumo_900");
                              }
                          }
                          break;
                      // Codes 3 and 7 clear the in-flight flag so the next auto tick may send
                      // again; code 7 also stops auto mode.
                      case 3:
                          b_IsSend = false;
                          break;
                      case 7:
                          ushort num = (ushort)data;
                          b_IsSend = false;
                          b_IsAuto = false;
                          //熔炼失败
                          break;
                      // Code 8 is a success reply carrying a 1-based index, stored zero-based in
                      // showAddIndex; the next UpdateAutoRefine call redraws the attached
                      // attributes, and auto mode goes on only while auto replace is ticked.
                      case 8:
                          b_showAdd = true;
                          showAddIndex = (int)data - 1;
                          showAddNum = 1;
                          f_ShowAddTime = 0;
                          b_IsSend = false;
                          if (!autoReplace.value)
                          {
                              b_IsAuto = false;
                          }
                          break;
                  }
              }
          }
          
          private void onLockClick(GameObject go)
          {
              if (goods == null)
              {
                  return;
              }
              // The request asks for the opposite of the current lock state; the panel changes
              // only when the model answers with code 5.
              bool locked = !goods.starSoul[0].isLocked;
              Singleton<SoulStarControl>.Instance.requestLock(goods.id, locked);
          }
          
          /// <summary>
          /// 一键熔炼
          /// </summary>
          /// <param name="o"></param>
          public void OnClickAutoRefine(GameObject o)
          {
              // Starting requires another refine level to be available, but stopping is always
              // allowed, so a running loop can be turned off even after the item has reached its
              // limit.
              if (!isfull && !b_IsAuto)
              {
                  MessageManager.ShowError(LanguageManager.GetWord("SoulStarFumo_1000"));
                  return;
              }
              b_IsAuto = !b_IsAuto;
          }
          /// <summary>
          /// 自动熔炼
          /// </summary>
          public void UpdateAutoRefine()
          {
              // Runs on each tick: first applies a pending success redraw, then, in auto mode,
              // waits out a 0.2 second interval before trying another request.
              f_ShowAddTime -= Time.deltaTime;
              if (b_showAdd)
              {
                  attachAttr.text = Singleton<SoulStarMode>.Instance.getSmeltPropDesc(goods, "[ffffff]", "[7c7c7c]", -1, 0);
                  // Makes sure the attribute grid has five active rows, reusing existing children
                  // and cloning the bg template for any that are missing.
                  for (int j = 0; j < 5; j++)
                  {
                      if (attachAttrGrid.transform.childCount > j)
                      {
                          attachAttrGrid.transform.GetChild(j).gameObject.SetActive(true);
                      }
                      else
                      {
                          NGUITools.AddChild(attachAttrGrid.gameObject, attachAttrbg);
                      }
                  }
                  attachAttrGrid.Reposition();
                  b_showAdd = false;
              }
              if (b_IsAuto)
              {
                  f_AutoTime -= Time.deltaTime;
                  // A positive remaining interval means the tick only counts down; the button
                  // state is not refreshed on these ticks.
                  if (f_AutoTime > 0)
                  {
                      return;
                  }
                  f_AutoTime = 0.2f;
                  // While a request is in flight nothing new is sent; codes 3, 7 and 8 clear the
                  // flag when the reply arrives.
                  if (!b_IsSend)
                  {
                      Debug.Log("Send");
                      // Both flags are cleared before the checks so every early return leaves auto
                      // mode off; only a send path turns them back on.
                      b_IsSend = false;
                      b_IsAuto = false;
                      if (!isfull)
                      {
                          MessageManager.ShowError(LanguageManager.GetWord("SoulStarFumo_1100"));
                          b_IsAuto = false;
                          return;
                      }
                      if (goods == null)
                      {
                          return;
                      }
                      bool isAuto = autoBuy.value;
                      byte color = 0;
                      // A colour is sent only with auto replace ticked; otherwise 0 is sent in its
                      // place.
                      if (autoReplace.value)
                      {
                          color = replaceColor;
                      }
                      // With auto-buy ticked and too little material, the purchase dialog opens
                      // instead, and only its confirm callback re-enters auto mode and sends the
                      // refine.
                      if (isAuto && (!isEnough))
                      {
                          Singleton<MallMode>.Instance.ShowAutoBuyView(materialId, "soul_star_fumo" + materialId, true,
                              delegate
                              {
                                  b_IsAuto = true;
                                  b_IsSend = true;
                                  Singleton<SoulStarControl>.Instance.requestFumo(goods.id, isAuto, color);
                              }, null);
                      }
                      else
                      {
                          // Without auto-buy, a shortage shows an error and ends auto mode rather
                          // than opening a purchase.
                          if (!isEnough)
                          {
                              MessageManager.ShowError(LanguageManager.GetWord("SoulStarFumo_1200"));
                              b_IsAuto = false;
                              return;
                          }
                          b_IsAuto = true;
                          b_IsSend = true;
                          Singleton<SoulStarControl>.Instance.requestFumo(goods.id, isAuto, color);
                      }
                  }
              }
              else
              {
                  // Outside auto mode the in-flight flag is always reset, so a later start does
                  // not wait on an old request.
                  b_IsSend = false;
              }
              UpdateAutoRefineState();
          }
          public void UpdateAutoRefineState()
          {
              // While auto mode runs, the single refine button is hidden, so a manual request
              // cannot overlap the loop.
              if (b_IsAuto)
              {
                  btn_Auto.label.text = LanguageManager.GetWord("SoulStarFumo_1300"); //正在熔炼
                  btn.SetActive(false);
                  return;
              }
              else
              {
                  btn.SetActive(true);
                  btn_Auto.label.text = LanguageManager.GetWord("SoulStarFumo_1400"); //一键熔炼
                  return;
              }
          }
          private void onClickRefine(GameObject go)
          {
              {
                  // Single refine checks the same limit and material rules as the auto loop, but a
                  // shortage without auto-buy opens the where-to-get view for the material instead
                  // of an error.
                  if (!isfull)
                  {
                      MessageManager.ShowError(LanguageManager.GetWord("SoulStarFumo_1500"));
                      return;
                  }
                  if (goods == null)
                  {
                      return;
                  }
                  bool isAuto = autoBuy.value;
                  
                  if (isAuto && (!isEnough))
                  {
                      Singleton<MallMode>.Instance.ShowAutoBuyView(materialId, "soul_star_fumo" + materialId, true,
                          delegate
                          {
                              // The waiting view receives the refine button, so it can hold off
                              // repeated clicks until the request is done; the colour argument is
                              // always 0 here.
                              Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btn });
                              Singleton<SoulStarControl>.Instance.requestFumo(goods.id, isAuto, 0);
                          }, null);
                  }
                  else
                  {
                      if (!isEnough)
                      {
                          Singleton<GoodsGuideToGetView>.Instance.OpenTheView(materialId);
                          return;
                      }
                      Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btn });
                      Singleton<SoulStarControl>.Instance.requestFumo(goods.id, isAuto, 0);
                  }
              }
          }
          
          public void updateView(object data = null)
          {
              // Null hides the whole info panel and forgets the item; any other value must be a
              // PGoods.
              if (data == null)
              {
                  goods = null;
                  infoPanel.SetActive(false);
              }
              else
              {
                  this.onSelect((PGoods)data);
              }
          }
          
          private void setGoods(PGoods goods)
          {
              this.goods = goods;
              if (this.goods != null)
              {
                  // The lock button is shown only for items the star-soul model does not report as
                  // equipped.
                  btn_lock.SetActive(!Singleton<SoulStarMode>.Instance.IsEquiped(goods));
              }
          }

          /// <summary>
          /// Bag count of the refine material, updated by onSelect only while another level is
          /// available.
          /// </summary>
          public int count;

          /// <summary>
          /// Material amount one refine needs, taken from the second entry of goods_re.
          /// </summary>
          public uint need;

          /// <summary>
          /// 选择星魂
          /// </summary>
          /// <param name="goods"></param>
          public void onSelect(PGoods goods)
          {
              infoPanel.SetActive(true);
              this.setGoods(goods);
              
              SysItemVo sysItem = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
              int lvl = goods.starSoul[0].smeltLvl;
              // The star count is parsed from the item's value field and used both for the visible
              // stars and as the key for the refine and star-change rows.
              uint star = uint.Parse(sysItem.value);
              soulName.text = Singleton<SoulStarMode>.Instance.GetSoulName(goods);
              for (int i = 0; i < 8; i++)
              {
                  NGUITools.SetActive(stars[i], i < star);
              }
              starGrid.Reposition();
              int[] attrs = sysItem.attr.GetArrayStringToInt();
              // The current bonus is the per-level amount times the level times the carve-colour
              // rate, rounded; with 20 per level, level 3 and rate 1.5 this shows +90.
              curBaseAttr.text = string.Format("{0}：+{1}", VoUtils.GetRoleAttr(attrs[0]), Mathf.RoundToInt((attrs[1] * lvl) *
                  Singleton<SoulStarMode>.Instance.getCarveRate(goods.starSoul[0].carveColor)));
              int num = 0;
              SysStarSoulRefineVo refineVo = Singleton<SoulStarMode>.Instance.getRefineVo(int.Parse(sysItem.value), lvl);
              // A refine row whose gold cost is 0 marks the last level: the next value becomes a
              // fixed text and the cost section is hidden.
              isfull = refineVo.gold != 0;
              SysStarSoulChangeVo starVo = BaseDataMgr.instance.GetDataById<SysStarSoulChangeVo>(star);
              if (isfull)
              {
                  // The next bonus is the per-level amount times level plus one, without the carve
                  // rate; 20 per level at level 3 shows +80.
                  num = attrs[1] + attrs[1] * lvl;
                  nextBaseAttr.text = string.Format("{0}：+{1}", VoUtils.GetRoleAttr(attrs[0]), num);
                  SysItemVo gVo = BaseDataMgr.instance.GetDataById<SysItemVo>(starVo.goods_re[0]);
                  string iconName = gVo.icon.ToString();
                  icon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId((uint)gVo.icon);
                  icon.spriteName = iconName;
                  icon.SetDimensions(35, 35);
                  materialId = starVo.goods_re[0];
                  count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(materialId, -1);
                  need = starVo.goods_re[1];
                  isEnough = count >= need;
                  // The marker on the refine button appears only with at least 10 materials in the
                  // bag and enough gold for the star-change cost.
                  btn_hhhd.SetActive(count >= 10 && MeVo.instance.gold >= starVo.gold);
						
                  // The count is green when it covers the need and red otherwise, with the needed
                  // amount in brown after the slash, such as 4/6 in red.
                  if (isEnough)
                  {
                      this.stoneNum.text = string.Format("[279800]{0}[-][4e321e]/{1}[-]", count, need);
                  }
                  else
                  {
                      this.stoneNum.text = string.Format("[ff0000]{0}[-][4e321e]/{1}[-]", count, need);
                  }
                  money.text = starVo.gold.ToString();
                  // proAdd is stored in hundredths of a percent: 250 shows as +2.5% after the base
                  // rate, and a zero bonus adds no suffix.
                  float add = (float)goods.starSoul[0].proAdd/100;
                  // The base rate is pro divided by 100, so 5000 is passed to the localized format
                  // as 50.
                  string text = string.Format("[ba926e]{0}[-]",string.Format(LanguageManager.GetWord("SoulStarRefine_200"), (starVo.pro/100)));
                  if (add != 0f)
                  {
                      text += string.Format("[09C600]{0}[-]", "+" + add + "%");
                  }
                  rate.text = text;
                  bottom.SetActive(true);
              }
              else
              {
                  nextBaseAttr.text = LanguageManager.GetWord("SoulStarRefine_100");
                  bottom.SetActive(false);
              }
              // The attached attribute text and the five grid rows are refreshed on every
              // selection, including at the last level.
              attachAttr.text = Singleton<SoulStarMode>.Instance.getSmeltPropDesc(goods, "[ffffff]", "[7c7c7c]", -1, 0);
              for (int j = 0; j < 5; j++)
              {
                  // The bg template sits inside the grid itself, so it counts as the first child
                  // and is reused as a row rather than cloned.
                  if (attachAttrGrid.transform.childCount > j)
                  {
                      attachAttrGrid.transform.GetChild(j).gameObject.SetActive(true);
                  }
                  else
                  {
                      NGUITools.AddChild(attachAttrGrid.gameObject, attachAttrbg);
                  }
              }

              // This lock state uses the SoulStarFumo_1600 and SoulStarFumo_1700 words, while a
              // code 5 update uses SoulStarFumo_800 and SoulStarFumo_900 for the same two states.
              if (goods.starSoul[0].isLocked)
              {
                  lockIcon.spriteName = "frame_menu_Lock";
                  lockIcon.SetDimensions(20, 22);
                  lockLabel.text = LanguageManager.GetWord("SoulStarFumo_1600");
              }
              else
              {
                  lockIcon.spriteName = "frame_menu_Lock1";
                  lockIcon.SetDimensions(26, 24);
                  lockLabel.text = LanguageManager.GetWord("SoulStarFumo_1700");
              }
          }
      }
  }
