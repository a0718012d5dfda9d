/*
 * Shows a kill-streak count with a countdown fill, polled every Update from SkillMode.SeqKill, and
 * replays an effect when SkillMode sends code 9. Init loads that effect asynchronously and parents
 * it, hidden, under the time sprite. The view hides itself right after opening and lets Update
 * decide whether it is visible. UpdateBuffList tracks the level of buff 100091 among the player's
 * global buffs and plays an effect on the display object when that level rises after the first
 * scan.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.Buff;
using com.game.manager;
using com.game.utils;
using com.game.vo;

namespace com.game.module.main
{
	class SeqKillView : BaseView<SeqKillView>
	{
		private UILabel labKill;
		private UILabel labBuff;
		private UISprite sliderTime,lv;
		private GameObject seqEffect;

        private GameObject disPlay;
        private   com.game.module.effect.EffectControler _effectBgControler;
		#region buff list
        private bool is_haveBuff = false;
		private List<BuffData> buffVolist;
		/// <summary>
		/// Holds -1 before the first scan, 0 when the buff is absent, and otherwise the level last
		/// seen.
		/// </summary>
		private int curBuffLvl = -1;//0   curBuffLvl==-1表示第一次加载界面
		#endregion

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		protected override void Init()
		{
			labKill = this.FindInChild<UILabel>("seq");
			labBuff = this.FindInChild<UILabel>("buff");
			sliderTime = this.FindInChild<UISprite>("time");
			lv = this.FindInChild<UISprite>("lv");
			// The asset loads only while seqEffect is unset. The callback assigns seqEffect later,
			// when the asset arrives.
			if (!seqEffect) 
			{
				AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("40701"),
				(obj)=>
				{
					seqEffect = GameObject.Instantiate(obj) as GameObject;
					com.game.module.effect.CommonEffectControler.DoGameObject(seqEffect, UrlUtils.GetUIEffectUrl("40701"));
					seqEffect.transform.parent = sliderTime.transform;
					seqEffect.transform.localPosition = Vector3.zero;
					seqEffect.transform.localScale = Vector3.one;
					seqEffect.SetActive(false);
					NGUITools.SetLayer(seqEffect, sliderTime.gameObject.layer);
				});
			}
		}
		protected override void HandleAfterOpenView()
		{
			gameObject.SetActive(false);
		}
		public override void RegisterUpdateHandler()
		{
			Singleton<SkillMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
		}
		public override void CancelUpdateHandler()
		{
			Singleton<SkillMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
		}
		private void DataUpdatedWithParam(object sender, int code, object param)
		{
			if (code == 9)
			{
				// Turning the effect off before on makes it re-enable even when it is already
				// active.
				seqEffect.SetActive(false);
				seqEffect.SetActive(true);
				labKill.text = null;
                NGUITools.SetActive(lv,false);
				labBuff.text = null;
			}
		}

		#region buff list
		/// <summary>
		/// 更新角色buff list
		/// </summary>
		public void UpdateBuffList ()
		{
			is_haveBuff = false;

			this.buffVolist = MeVo.instance.FindtBuffAll (e => e.pBuff.IsGlobalBuff ());
			for (int i = 0; i < buffVolist.Count; i++) {
				// Suppose the first scan finds level 2: it stores 2 and returns with no effect. A
				// later level 3 plays the effect and stores 3, while a repeated 3 only re-stores
				// it. If the buff is absent the level resets to 0, so reappearing at level 1 or
				// higher plays the effect.
				if (buffVolist [i].id == 100091 && curBuffLvl < buffVolist [i].pBuff.lvl) {
						if (curBuffLvl == -1) {
						curBuffLvl = buffVolist [i].pBuff.lvl;
							// Returning here skips the rest of the scan, so the first sighting
							// only records the level.
							return;
						}
						curBuffLvl = buffVolist [i].pBuff.lvl;
						
                        // The display object is looked up by name each time an effect plays.
                        disPlay = GameObject.Find("MeDisplay");
                        var effect = new com.game.module.effect.Effect()
                        {
                            URL = com.game.utils.UrlUtils.GetMainEffectUrl("66951"),
                            BasePosition = disPlay.transform.position,
                            Target = disPlay,
                        };
                        
                        com.game.module.effect.EffectMgr.Instance.CreateSkillEffect(effect, false);
				}
				if (buffVolist [i].id == 100091) {
                    is_haveBuff = true;
					curBuffLvl = buffVolist [i].pBuff.lvl;
				}
			}
			if(!is_haveBuff)
			{
				curBuffLvl=0;
			}
		}
		#endregion	
		private void UpdateSeqKill(SeqKillData seqKill)
		{
			// The view hides when there is no streak, the count is zero or less, or the end time
			// has passed.
			if (seqKill == null || seqKill.count <= 0 || seqKill.endTime < Time.realtimeSinceStartup)
			{
				gameObject.SetActive(false);
				return;
			}
			gameObject.SetActive(true);
			labKill.text = seqKill.count.ToString();
			// The fill is remaining time over cd. With endTime 10 s ahead and cd 20, it is 0.5.
			sliderTime.fillAmount = (seqKill.endTime - Time.realtimeSinceStartup) / seqKill.cd;
		}

		public override void Update ()
		{
			UpdateSeqKill(Singleton<SkillMode>.Instance.SeqKill);
		}
	}
}
