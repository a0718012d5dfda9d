/*
 * Shows the partner skills as a selectable list on the left and the selected skill's details on
 * the right, and lets the player upgrade or feed that skill once or in an automatic loop.
 * initItems clones a template toggle for each skill and names each clone by its list index.
 * Selecting a toggle calls updateDetail, which stores curVO for the click handlers. Opening the
 * view hides it and requests skill info. LoveMode then raises code 24 to build the list and show
 * the view, 25 to refresh the detail and red dots, and 26 to refresh one skill. While auto mode is
 * on, each 25 or 26 update calls OnAutoClick again, so one request follows another.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using com.game.utils;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;

namespace Assets.Scripts.com.game.module.Love
{
	class LoveSkillView : BaseView<LoveSkillView>
	{
		private Button btn;
		private Button btn_auto ;
		private Button btn_stop;
		private UILabel skillName;
		private UILabel skillDesc1;
		private UILabel skillDesc2;
		private UILabel needNum;
		private UILabel itemNum;
		private UILabel btnLabel;
		private UILabel btnAutoLabel;
		private UISprite progress;

		private Dictionary<uint, object> loveTaskVos;
		private PartnerSkillVO curVO;
		private ItemContainer itemIc;
		/// <summary>
		/// True while the auto loop runs; DataUpdatedWithParam reads it to decide whether to send
		/// the next request.
		/// </summary>
		bool m_IsAtuojj = false;
		/// <summary>
		/// Lets only the first OnAutoClick of a loop switch the buttons into auto mode; OnStopClick
		/// sets it back.
		/// </summary>
		private bool buttonac = true;

		public LoveSkillView()
		{

		}
		private UIPanel parentPanel;
		public override bool isDestroy { get { return false; } }
		protected override void Init()
		{
			initItems();
			ViewManager.UnRegister(this);
			skillName = FindInChild<UILabel>("skillName");
			skillDesc1 = FindInChild<UILabel>("skillDesc1");
			skillDesc2 = FindInChild<UILabel>("skillDesc2");
			needNum = FindInChild<UILabel>("needNum");
			itemNum = FindInChild<UILabel>("itemNum");
			itemNum.SetActive(false);
			itemIc = FindChild("item").AddComponent<ItemContainer>().initContainer();
			progress = FindInChild<UISprite>("progress");
			btn = FindInChild<Button>("btn");
			btnLabel = FindInChild<UILabel>("btn/label");
			btn.onClick = onClick;
			btn_auto = FindInChild<Button>("btn_auto");
			btn_auto.onClick = OnAutoClick;
			btn_stop = FindInChild<Button>("btn_stop");
			btn_stop.onClick = OnStopClick;
			btnAutoLabel = FindInChild<UILabel>("btn_auto/label");
			Button btnRule = FindInChild<Button>("rules");
			btnRule.onClick = delegate(GameObject e)
			{
				global::com.game.Public.Rules.RulesView.instance.ShowWindow(289,null);
			};
		}

		void UpdateButton()
		{
			// Unity's bool check is false for destroyed objects, so a stop arriving from
			// HandleBeforeCloseView after teardown does nothing here.
			if (!gameObject || !btn_stop)
			{
				return;
			}
			// Shows exactly one of two states: the stop button alone, or the manual and auto
			// buttons.
			btn_stop.SetActive(m_IsAtuojj);
			btn.SetActive(!m_IsAtuojj);
			btn_auto.SetActive(!m_IsAtuojj);
		}

		public void OnStopClick(UnityEngine.GameObject obj)
		{
			m_IsAtuojj = false;
			UpdateButton();
			buttonac = true;
		}

		/// <summary>
		/// The auto button calls this with its sender, and the data handlers call it with null to
		/// continue the loop, so each server update sends at most one new request.
		/// </summary>
		void OnAutoClick(UnityEngine.GameObject go)
		{
			if (curVO == null)
			{
				return;
			}
            if (buttonac)
            {
                m_IsAtuojj = true;
                UpdateButton();
                buttonac = false;
            }
			// Each step first checks the bag count of goods 100250; zero ends the loop.
			if(Singleton<GoodsMode>.Instance.getGoodsCountInBag(100250) == 0)
			{
				// Only a real click opens the get-item guide; a loop that runs out of items just
				// stops.
				if (null != go) {
					Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100250);
				}
				OnStopClick(null);
				return;
            }

			// Upgrade takes priority over feeding, and each branch returns so one call sends one
			// request.
			if (curVO.canUpgrade)
			{
				Singleton<LoveControl>.Instance.requestSkillUpgrade((byte)curVO.id);
				return;
			}
			if (curVO.canFeed)
			{
				Singleton<LoveControl>.Instance.requestSkillFeed((byte)curVO.id, (uint)1);
				return;
			}
			// When the skill can neither upgrade nor feed, auto mode ends.
			OnStopClick(null);
		}

		void onClick(UnityEngine.GameObject go)
		{
			if (curVO == null)
			{
				return;
			}
			// Unlike the auto path, opening the guide does not return, so an upgrade or feed
			// request can still be sent.
			if(Singleton<GoodsMode>.Instance.getGoodsCountInBag(100250) == 0)
			{
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100250);
            }

			if (curVO.canUpgrade)
			{
				Singleton<LoveControl>.Instance.requestSkillUpgrade((byte)curVO.id);
				return;
			}
			if (curVO.canFeed)
			{
				Singleton<LoveControl>.Instance.requestSkillFeed((byte)curVO.id, (uint)1);
				return;
			}
		}

		void initItems()
		{
			// Child "0" is the template, and clones are named 1 to Count-1, so each name is the
			// index into getPartnerSkills. OnStateChange parses it back, and updateItem uses it in
			// its path.
			GameObject go = NGUITools.FindChild(gameObject, "SpriteLeft/list/Grid/0");
			NGUITools.FindInChild<UIToggle>(go).onStateChange = OnStateChange;

			List<PartnerSkillVO> partnerSkills = Singleton<LoveMode>.Instance.getPartnerSkills();
			// Starts at 1 because the template already stands for skill 0; with 4 skills the grid
			// holds children 0, 1, 2 and 3.
			for (int i = 1; i < partnerSkills.Count; i++)
			{
				var child = NGUITools.AddChild(go.transform.parent.gameObject, go);
				child.name = i.ToString();
				NGUITools.FindInChild<UIToggle>(child).value = false;
				NGUITools.FindInChild<UIToggle>(child).onStateChange = OnStateChange;
			}
			FindInChild<UIGrid>("SpriteLeft/list/Grid").Reposition();

			// Selected after the grid is repositioned so the first skill shows in the detail
			// panel.
			NGUITools.FindInChild<UIToggle>(go).value = true;
		}

		private void OnStateChange(bool state)
		{
			// Any toggle change, even a deselection, stops auto mode so the loop cannot carry over
			// to another skill.
			if(m_IsAtuojj)
			{
				OnStopClick(null);
			}
			// The toggle being switched off fires too; only the newly selected one refreshes the
			// detail.
			if (!state)
			{
				return;
			}
			var button = UIToggle.current;
			var name = button.gameObject.name;
			int index = int.Parse(name);
			List<PartnerSkillVO> pskills = Singleton<LoveMode>.Instance.getPartnerSkills();
			PartnerSkillVO vo = pskills[index];
			if (vo != null)
			{
				updateDetail(vo);
			}
		}

		private void OnBtnClick(UnityEngine.GameObject obj)
		{
		}

		public void OpenView(UIPanel parentPanel)
		{
			this.parentPanel = parentPanel;
			base.OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			// Stays hidden until the skill list arrives; upateSkillList shows it again.
			gameObject.SetActive(false);
			Singleton<LoveControl>.Instance.requestSkillInfo();
		}

		protected override void HandleBeforeCloseView()
		{
			OnStopClick(null);
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<LoveMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(DataUpdatedWithParam);
		}

		public override void CancelUpdateHandler()
		{
			Singleton<LoveMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(DataUpdatedWithParam);
		}

		public void DataUpdatedWithParam(object sender, int code, object param)
		{
			switch (code)
			{
				case 25: //更新伴侣技能
					if (curVO != null)
					{
						updateDetail(curVO);
						if(m_IsAtuojj)
						{
							// Continues the auto loop after the server answers.
							OnAutoClick(null);
						}
					}
					updateHHHD();
					break;
				case 24: //更新左侧技能列表
					upateSkillList();
					break;
				case 26: //更新一个技能
					// The param must be a PartnerSkillVO; updateSkill finds its row through
					// IndexOf in the model's list.
					PartnerSkillVO vo = (PartnerSkillVO)param;
					updateSkill(vo);
					if (m_IsAtuojj)
					{
						OnAutoClick(null);
					}
					break;
			}
		}

		void updateItem(int index, PartnerSkillVO vo)
		{
			var item = FindChild("SpriteLeft/list/Grid/" + index);
			UISprite spr_icon = NGUITools.FindInChild<UISprite>(item, "spr_icon");
			UISprite spr_lock = NGUITools.FindInChild<UISprite>(item, "spr_lock");
			UISprite spr_hhhd = NGUITools.FindInChild<UISprite>(item, "spr_hhhd");
			UILabel skname = NGUITools.FindInChild<UILabel>(item, "skillName");
			UILabel sktips = NGUITools.FindInChild<UILabel>(item, "skillTips");
			spr_icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
			spr_icon.spriteName = vo.skillIcon.ToString();
			sktips.SetActive(vo.isLocked);
			spr_lock.SetActive(vo.isLocked);
			if (vo.isLocked)
			{
				sktips.text = string.Format(LanguageManager.GetWord("LoveSkillView_100"), vo.unLockLoveValue);
			}
			// The red dot shows when the skill can be upgraded or fed.
			spr_hhhd.SetActive((vo.canUpgrade || vo.canFeed));
			skname.text = $"{vo.skillName}LV.{vo.skillLevel}";
			// Only the selected row refreshes the detail, so a list or single-skill update also
			// refreshes the right panel.
			if (NGUITools.FindInChild<UIToggle>(item).value)
			{
				updateDetail(vo);
			}
		}

		void updateHHHD()
		{
			List<PartnerSkillVO> partnerSkills = Singleton<LoveMode>.Instance.getPartnerSkills();
			for (int i = 0; i < partnerSkills.Count; i++)
			{
				PartnerSkillVO pskillVO = partnerSkills[i];
				var item = FindChild("SpriteLeft/list/Grid/" + i);
				UISprite spr_hhhd = NGUITools.FindInChild<UISprite>(item, "spr_hhhd");
				spr_hhhd.SetActive(pskillVO.canUpgrade || pskillVO.canFeed);
			}
		}

		void updateDetail(PartnerSkillVO vo)
		{
			// curVO set here is the skill that the click handlers and code 25 act on.
			curVO = vo;
			skillName.text = $"{vo.skillName}LV.{vo.skillLevel}";
			skillDesc1.text = vo.skillDesc;
			// A null next description falls back to the LoveSkillView_200 text.
			skillDesc2.text = vo.nextSkillDesc ?? LanguageManager.GetWord("LoveSkillView_200");
			needNum.text = vo.needConsumeItemNum.ToString();
			uint itemId = vo.consumeItemId;
			// The cost item icon is hidden when consumeItemId is 0.
			itemIc.SetActive(itemId != 0);

			if (itemId != 0)
			{
				SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId);
				string icon = item.icon.ToString();

				int cnt = Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemId);
				itemIc.setGoods(itemId, 0, true, 0);
				itemIc.labelNumber.text = $"{cnt}/{1}";
				itemIc.updateGoodsSprite(true);
			}

			progress.fillAmount = vo.curProgress;
			// The button shows the LoveSkillView_300 text when an upgrade is possible and the
			// LoveSkillView_400 text otherwise.
			if (vo.canUpgrade)
			{
				btn.isEnabled = true;
				btnLabel.text = LanguageManager.GetWord("LoveSkillView_300");
				return;
			}
			btnLabel.text = LanguageManager.GetWord("LoveSkillView_400");
			if (vo.canFeed)
			{
				btn.isEnabled = true;
				return;
			}
		}

		void upateSkillList()
		{
			if (!gameObject.activeSelf)
			{
				gameObject.SetActive(true);
			}
			List<PartnerSkillVO> partnerSkills = Singleton<LoveMode>.Instance.getPartnerSkills();
			for (int i = 0; i < partnerSkills.Count; i++)
			{
				updateItem(i, partnerSkills[i]);
			}
		}

		void updateSkill(PartnerSkillVO vo)
		{
			List<PartnerSkillVO> partnerSkills = Singleton<LoveMode>.Instance.getPartnerSkills();
			// A skill not found in the list is ignored.
			int index = partnerSkills.IndexOf(vo);
			if (index >= 0)
			{
				updateItem(index, vo);
			}
		}

	}
}
