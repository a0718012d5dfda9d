/*
 * Slides a tip panel in with tweens and loads a job-specific model into it. After 10 seconds it
 * plays the tweens back, and at 12 seconds it closes. Clicking the mask opens the mall on the
 * first-pay page, or on the pay page when MallMode.isGetFirstPay is 3, then closes the tip.
 */
using UnityEngine;
using com.game.module.Mall;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.vo;

namespace com.game.module.main
{
	public class VipTipsView :BaseView<VipTipsView>
	{
		public override ViewLayer layerType {
			get {
				return ViewLayer.NoneLayer;
			}
		}
		
        GameObject mode;
		GameObject modeParent;
		private GameObject container;
		
		private Button btn;
		
		protected override void Init ()
		{
			modeParent = FindChild("container/item/icon");
			btn  = this.FindInChild<Button>("container/mask");
			container = FindChild("container");
			
			btn.onClick = delegate(GameObject go) {
				if (Singleton<MallMode>.Instance.isGetFirstPay != 3) {
					Singleton<MallMainView>.Instance.OpenView (MallMainView.OpenType.FirstPay);
				} else {
					Singleton<MallMainView>.Instance.OpenView (MallMainView.OpenType.Pay);
				}
				
				CloseView ();
			};

		}

		protected override void HandleAfterOpenView ()
		{
			container.GetComponent<TweenPosition>().PlayForward();
			container.GetComponent<TweenScale>().PlayForward();
			
			// The asset name joins the player's job with "0441". The callback destroys any earlier
			// model and discards the new one if the view has closed meanwhile. Otherwise it places
			// the model using the job's SysInitialCharge row, with model_little as the y offset
			// and model_size as the x and y scale.
			BatchLoader.LoadUnit("Effect/UI/"+MeVo.instance.job+"0441.assetbundle", null,
			(go)=>		
			{
				if(mode!=null)
				{
					GameObject.Destroy(mode);
				}
				if(!IsOpened)
				{
					GameObject.Destroy(go);
					return;
				}
				mode = go as GameObject;
				mode.transform.parent = modeParent.transform; 
				var bc = mode.AddMissingComponent<BoxCollider>();
				bc.size = new UnityEngine.Vector3(0,0,0);
				var initialCharge = BaseDataMgr.instance.GetDataById<SysInitialCharge>((uint)MeVo.instance.job);
				mode.transform.localPosition = new Vector3(-11, (float)initialCharge.model_little, 0);
				mode.transform.rotation = Quaternion.Euler(0f,0f,0f);
				mode.transform.localScale = new UnityEngine.Vector3((float)initialCharge.model_size,(float)initialCharge.model_size,1);
			});
			// Both timers start on every open, so the reverse tweens get 2 seconds before the
			// close.
			vp_Timer.In(10f, PlayRevers);
			vp_Timer.In(12f, CloseView);
		}
		
		void PlayRevers(){
			container.GetComponent<TweenPosition>().PlayReverse();
			container.GetComponent<TweenScale>().PlayReverse();	
		}
		
		protected override void HandleBeforeCloseView ()
		{
			// Cancels the pending timers registered under these names so they do not fire after
			// the view closes.
			vp_Timer.CancelAll ("PlayRevers");
			vp_Timer.CancelAll ("CloseView");
		}
	}
}
