/*
 * Drives the soul-star refining sub-panel. Ten position toggles pick an entry from the player's
 * equipped list, updateMaterials previews the experience and silver that the chosen materials
 * would add, and onStren sends their ids to SoulStarControl. When updateView next runs, it reloads
 * the data from SoulStarMode; if materials were pending, it animates the main progress bar from
 * its old value to the new one in a coroutine. A second popup lets the player pick a star or grade
 * filter, stored as 1-based indexes in SoulStarMode and shown through the stars and levels arrays.
 * The materials field links these steps: updateMaterials sets it, onStren reads it, and updateView
 * clears it to start the animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using PCustomDataType;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using com.game.consts;
using Assets.Scripts.com.game.module.Tips;
using com.game.module.SoulStar;
using com.game.utils;
using com.game.vo;

using com.game.Public.Rules;

namespace Assets.Scripts.com.game.module.SoulStar {
	public class SoulStarStren : SimpleView, ISoulStarSubView {
		// 界面上控件
		private UILabel posName;			// 位置名(吊坠...)
		private UILabel grade;				// 洗练等级
		private UILabel lvl1;
		private UILabel lvl2;
		private UILabel money;				// 材料洗练银币的数量
		private UILabel progressLabel;		// 进度条上的文本
		private UISlider progress1;			// 进度条(录入的邪器)
		private UISlider progress2;			// (增加的)
		private Button btn_oneKey;			// 一键放入
		private Button btn_tupo;			// 确定洗练
		private Button left;				// <
		private Button right;				// >

		private GameObject btn_tupo_hhhd;

		/// <summary>
		/// Starts at 0 and changes only when a different position toggle becomes active; it indexes
		/// equipPos directly.
		/// </summary>
		private int curIndex;				// 当前选择的位置 0~~9
		private List<PEquipPos> equipPos;	// 玩家身上的邪器列表
		private List<PGoods> materials;		// 选中的材料
		public SoulStarView parentView;		// 父级指针
		// 选择星级/品级
		private UILabel lbl_starName;		// 星级
		private UILabel lbl_levelName;		// 品级
		/// <summary>
		/// Decides which array the shared popup lists and which SoulStarMode selection selectColor
		/// writes.
		/// </summary>
		private bool isSelectStar = true;	// true是星选择 false品质选择
		private GameObject colorView;		// 界面
		private GameObject xz;				// 选中标示
		private Button btn_starSelect;		// 星选择按钮
		private Button btn_colorClose;		// 颜色选择里的确定按钮
		private Button btn_levelSelect;		// 品质选择按钮
		private UIGrid colorGrid;			// 颜色的Grid
		/// <summary>
		/// OpenSelectView flips this instead of setting it, so pressing either select button while
		/// the popup is open hides it.
		/// </summary>
		private bool openOrCloseColorView;	// 当前是否在选颜色
		// 数据
		string[] stars;
		string[] levels;
		/// <summary>
		/// Popup rows, cloned from the xz template on demand and reused on later opens; row i is
		/// named i+1.
		/// </summary>
		List<GameObject> selectToggles;

		public SoulStarStren() {
			// Five labels in each array; the SoulStarMode selections are 1-based indexes into
			// them, so they must lie in 1..5.
			stars = new string[] {
				LanguageManager.GetWord("SoulStarStren_200"),
				LanguageManager.GetWord("SoulStarStren_300"),
				LanguageManager.GetWord("SoulStarStren_400"),
				LanguageManager.GetWord("SoulStarStren_500"),
				LanguageManager.GetWord("SoulStarStren_600")
			};
			levels = new string[] {
				LanguageManager.GetWord("SoulStarStren_700"),
				LanguageManager.GetWord("SoulStarStren_800"),
				LanguageManager.GetWord("SoulStarStren_900"),
				LanguageManager.GetWord("SoulStarStren_1000"),
				LanguageManager.GetWord("SoulStarStren_1100")
			};
		}

		protected override void Init() {
			// The toggles are named 0 to 9, and onChangePos parses the active toggle's name back
			// into the position index.
			for (int i = 0; i < 10; ++i) {
				UIToggle toggle = this.FindInChild<UIToggle>("funtion/" + i);
				toggle.onStateChange = onChangePos;
			}
			// 洗练
			posName = this.FindInChild<UILabel>("posName");
			grade = this.FindInChild<UILabel>("grade");
			lvl1 = this.FindInChild<UILabel>("lvl1");
			money = this.FindInChild<UILabel>("money");
			progress1 = this.FindInChild<UISlider>("progress");
			progress2 = this.FindInChild<UISlider>("progress2");

			progressLabel = this.FindInChild<UILabel>("progress/value");

			btn_oneKey = this.FindInChild<Button>("btn_oneKey");
			btn_oneKey.onClick = onOneKey;
			btn_tupo = this.FindInChild<Button>("btn_tupo");
			btn_tupo.onClick = onStren;

			btn_tupo_hhhd = FindChild("btn_tupo/hhhd");

			this.FindInChild<Button>("rules").onClick = OpenDescView; 

			// 数据选择
			selectToggles = new List<GameObject>();
			colorView = FindChild("colorView");
			btn_starSelect = this.FindInChild<Button>("btn_starSelect");
			btn_levelSelect = this.FindInChild<Button>("btn_levelSelect");
			btn_starSelect.onClick = (go) => { OpenSelectView(true); };
			btn_levelSelect.onClick = (go) => { OpenSelectView(false); };
			lbl_starName = this.FindInChild<UILabel>("btn_starSelect/name");
			lbl_levelName = this.FindInChild<UILabel>("btn_levelSelect/name");
			// Reads SoulStarMode while initialising, so both stored selections must already be at
			// least 1.
			lbl_starName.text = stars[Singleton<SoulStarMode>.Instance.StarStrenStarSelect - 1];
			lbl_levelName.text = levels[Singleton<SoulStarMode>.Instance.StarStrenLevelSelect - 1];
			xz = FindChild("colorView/Grid/xz0");
			// xz serves only as a hidden template that OpenSelectView clones into colorGrid.
			xz.SetActive(false);
			colorGrid = this.FindInChild<UIGrid>("colorView/Grid");
			this.FindInChild<Button>("colorView/btn_close").onClick += closeColorView;
			this.FindInChild<UIWidgetContainer>("colorView/bg").onClick += closeColorView;
			colorView.SetActive(false);
		}

		// 星/品选择
		public void OpenSelectView(bool isStar) {
			// First click opens the popup (false to true), and the next click closes it, though
			// the hidden rows are still rebuilt.
			openOrCloseColorView = !openOrCloseColorView;
			colorView.SetActive(openOrCloseColorView);
			isSelectStar = isStar;
			// 根据类型确定数据列表
			string[] dataArray = isStar ? stars : levels;
			// 先关闭当前显示的
			for (int i = 0; i < selectToggles.Count; ++i) {
				selectToggles[i].SetActive(false);
			}
			// 然后重新构造
			for (int i = 0; i < dataArray.Length; ++i) {
				GameObject o = null;
				// Existing rows are reused, and only newly cloned rows get the selectColor
				// handler, so each row is subscribed once.
				if (i < selectToggles.Count) {
					// 取出来
					o = selectToggles[i];
				} else {
					// 重新构造
					o = NGUITools.AddChild(colorGrid.gameObject, xz);
					selectToggles.Add(o);
					UIToggle toggle = o.GetComponent<UIToggle>();
					toggle.onStateChange += selectColor;
				}
				o.SetActive(true);
				// The name carries the 1-based value that selectColor reads back with byte.Parse.
				o.name = (i + 1).ToString();
				NGUITools.FindInChild<UILabel>(o, "hh").text = dataArray[i];
			}
			colorGrid.Reposition();
			updateSelectState();
		}

		public void updateSelectState() {
			// 把当前选择状态重置
			int curIdx = isSelectStar ? Singleton<SoulStarMode>.Instance.StarStrenStarSelect - 1 : Singleton<SoulStarMode>.Instance.StarStrenLevelSelect - 1;
			selectToggles[curIdx].GetComponent<UIToggle>().value = true;
		}

		private void closeColorView(GameObject go) {
			openOrCloseColorView = false;
			colorView.SetActive(false);
		}

		// 颜色选择
		private void selectColor(bool state) {
			// Toggles report both switching on and off, so only the newly active row is handled;
			// UIToggle.current identifies it.
			if (state) {
				if (isSelectStar) {
					Singleton<SoulStarMode>.Instance.StarStrenStarSelect = byte.Parse(UIToggle.current.name);
					lbl_starName.text = stars[Singleton<SoulStarMode>.Instance.StarStrenStarSelect - 1];
				} else {
					Singleton<SoulStarMode>.Instance.StarStrenLevelSelect = byte.Parse(UIToggle.current.name);
					lbl_levelName.text = levels[Singleton<SoulStarMode>.Instance.StarStrenLevelSelect - 1];
				}
			} 
		}

		// 物品投放
		private void onOneKey(GameObject go) {
			Singleton<SoulStarView>.Instance.onStrenSelectAll();
		}

		private void OpenDescView(GameObject go) {
			RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 369);
		}

		public PEquipPos curEquipPos {
			get {
				return this._curEquipPos;
			}
			set {
				this._curEquipPos = value;
			}
		}

		// 改变邪器位置
		private void onChangePos(bool stare) {
			if (stare) {
				String index = UIToggle.current.name;
				int index2 = Int32.Parse(index);
				// Re-selecting the current position does nothing; a new index reloads the view for
				// that entry.
				if (index2 != curIndex) {
					curIndex = index2;
					updateView(null);
					// 设置界面模型
					parentView.changeEquip(curEquipPos);
				}
			}
		}

		protected override void OnRemove() {
			base.OnRemove();
			// Stops the progress tween so no coroutine keeps writing to progress1 after the view
			// is removed.
			destroy();
		}

		public void destroy() {
			stopTask();
		}

		// 材料放好后的显示
		public bool updateMaterials(List<PGoods> goods) {
			// 计算得到的经验
			int exp = 0;
			// 需要的银币
			int count = 0;
			// 如果这个星魂已经是最高级
			bool isMax = false;
			// onStren later reads this list, and its being non-null tells updateView to animate
			// rather than jump.
			materials = goods;
			foreach (PGoods goods2 in materials) {
				SysItemVo data = BaseDataMgr.instance.GetDataById<SysItemVo>(goods2.goodsId);
				// Each item adds goods_price times the smeltLvl of its first starSoul entry as
				// experience, plus its value times 1000 as silver; for example, price 50 and
				// smeltLvl 3 give 150 exp, and value "2" gives 2000 silver.
				exp += data.goods_price * goods2.starSoul[0].smeltLvl;
				count += Int32.Parse(data.value) * 1000;
			}
			// 增加的银币
			money.text = count.ToString();
			uint lvl = curEquipPos.starSoulLvl;
			lvl1.text = "Lv." + lvl;
			SysStarSoulExpVo next = BaseDataMgr.instance.GetDataById<SysStarSoulExpVo>(lvl);
			// With no experience row for the current level, the method returns true before
			// touching the progress bar or the grade label.
			if (next == null) {
				return true;
			}
			float totalExp = curEquipPos.starSoulExp + exp;
			// 显示进度条
			progressLabel.text = totalExp + "/" + next.exp;
			// The preview fraction is capped at 1; for example, 80 held plus 150 added against 200
			// needed gives 230/200, shown as full.
			float temp = totalExp / (float)next.exp;
			if (temp > 1) {
				temp = 1;
			}
			progress2.value = temp;
			// 计算可升到的等级
			SysStarSoulExpVo next1 = next;
			// Spends each level's requirement in turn; for example, level 5 needing 200 with 230
			// total leaves 30 at level 6 if that row exists. If the next row is missing, isMax is
			// set and the loop stops.
			while (totalExp >= next.exp) {
				totalExp -= next.exp;
				next = BaseDataMgr.instance.GetDataById<SysStarSoulExpVo>(lvl + 1);
				if (next == null) {
					isMax = true;
					break;
				}
				next1 = next;
				lvl++;
			}
			if (!isMax) {
				// Shows the reachable level and the percent of the last found row divided by 100,
				// wrapped in NGUI colour markup.
				grade.text = "[4e321e]Lv." + lvl + "([-][279800]+" + next1.percent / 100 + "%[-][4e321e])[-]";
			}
			return isMax;
		}

		// 点击洗练按钮
		private void onStren(GameObject go) {
			// With nothing selected, shows a message and sends no request.
			if (materials == null || materials.Count == 0) {
				MessageManager.Show(LanguageManager.GetWord("SoulStarStren_100"));
			} else {
				List<uint> slist = new List<uint>();
				foreach (PGoods goods in materials) {
					slist.Add(goods.id);
				}
				// Sends the instance ids of the goods, not their item ids, together with the
				// current position.
				Singleton<SoulStarControl>.Instance.requestStren(curEquipPos.pos, slist);
			}
		}

		// 刷新界面(data string)
		public void updateView(object data = null) {
			// Clears the silver and added-progress previews left over from updateMaterials.
			money.text = "0";
			progress2.value = 0;
			// 获取玩家邪器数据
			equipPos = Singleton<SoulStarMode>.Instance.getEquipPos();
			// curIndex indexes the freshly fetched list, which therefore needs more entries than
			// the selected position number.
			curEquipPos = equipPos[curIndex];
			// 设置界面模型
			parentView.changeEquip(curEquipPos);
			// 位置名
			posName.text = GoodsConst.GetEquipPosName(curEquipPos.pos);
			// 等级
			uint lvl = curEquipPos.starSoulLvl;
			lvl1.text = "Lv." + lvl;
			SysStarSoulExpVo next = BaseDataMgr.instance.GetDataById<SysStarSoulExpVo>(lvl);
			// With no row for the current level, the bar target stays at 1, so it shows full.
			float temp = 1F;
			if (next != null) {
				grade.text = "[4e321e]Lv." + lvl + "([-][279800]+" + next.percent / 100 + "%[-][4e321e])[-]";
				// 当前进度
				temp = (float)curEquipPos.starSoulExp * 1F / next.exp;
				progressLabel.text = curEquipPos.starSoulExp + "/" + next.exp;
			} else {
				grade.text = "[4e321e]Lv." + lvl + "[-]";
				progressLabel.text = curEquipPos.starSoulExp.ToString();
			}
			// Interrupting a running tween snaps the bar to its previous target before a new
			// animation starts from there.
			if (isRunning) {
				// 洗练动画正在运行时,停止动画
				progress1.value = toValue;
				isRunning = false;
				stopTask();
			}
			// A non-null value means a refine was requested since the last refresh; clearing it
			// makes the next plain refresh set the bar directly.
			if (materials != null) {
				// 洗练成功
				materials = null;
				toValue = temp;
				TweenTask = CoroutineManager.StartCoroutine(Tween(), true);
			} else {
				// 洗练还未开始
				progress1.value = temp;
			}
			// The hhhd child shows only when the current level has an experience row, gold is at
			// least 100000 and SoulStarMode.listCount is at least 10.
			btn_tupo_hhhd.SetActive(BaseDataMgr.instance.GetDataById<SysStarSoulExpVo>((uint)curEquipPos.starSoulLvl) != null
				&& MeVo.instance.gold >= 100000 && Singleton<SoulStarMode>.Instance.listCount >= 10);
		}

		// 停止缓动任务
		private void stopTask() {
			// Clearing the handle makes a second call do nothing.
			if (TweenTask != null) {
				CoroutineManager.StopCoroutine(TweenTask);
				TweenTask = null;
			}
		}

		private PEquipPos _curEquipPos;    // 当前邪器
		private CoroutineTask TweenTask;   // 动画任务
		private float toValue;             // 目标进度
		private bool isRunning;            // 动画是否在执行
		/// <summary>
		/// Moves progress1 by 0.02 per frame toward toValue. If the target is below the current
		/// value, as after a level-up, it first fills the bar, holds it full for one frame, resets
		/// it to 0 and then climbs; for example, 0.8 to 0.3 takes about 10 frames to fill, then
		/// about 15 to reach 0.3.
		/// </summary>
		IEnumerator Tween() {
			isRunning = true;
			if (toValue < progress1.value) {
				// 先走满进度条,再归零从头开始
				while (true) {
					float temp = progress1.value;
					temp += 0.02F;
					if (temp >= 1) {
						progress1.value = 1;
						yield return 0;
						progress1.value = 0;
						break;
					}
					// 动画继续
					progress1.value = temp;
					yield return 0;
				}
			}
			// Also ends when updateView clears isRunning from outside.
			while (isRunning) {
				float temp = progress1.value;
				temp += 0.02F;
				if (temp > toValue) {
					temp = toValue;
					isRunning = false;
				}
				progress1.value = temp;
				yield return 0;
			}
			yield break;
		}
	}
}
