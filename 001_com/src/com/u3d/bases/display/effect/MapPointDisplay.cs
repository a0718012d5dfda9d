/*
 * Displays a map transfer point. When its script is added, it attaches a MapPointController to the
 * object. After a one-second delay, it looks up transfer-position data by the vo id and hangs a
 * name label, and optionally a player-count label, under a child of the controller. ShowRoleNum
 * later writes text into that count label.
 */
using System.Collections;
using com.game.data;
using com.game.manager;
using com.u3d.bases.controller;
using UnityEngine;

namespace com.u3d.bases.display.effect
{
	public class MapPointDisplay : BaseDisplay
	{
		public string mapId;

		public uint jumpMapId;

		private MapPointController _mapPointControl;

		private UILabel fb_numlbl;

		public override void Dispose()
		{
			if (_mapPointControl != null)
			{
				_mapPointControl.Dispose();
			}
			base.Dispose();
		}

		protected override void AddScript(GameObject go)
		{
			base.AddScript(go);
			// AddMissingComponent reuses a controller already on the object rather than adding a
			// second one.
			_mapPointControl = NGUITools.AddMissingComponent<MapPointController>(go);
			_mapPointControl.SetDisplay(this);
			Controller.StartCoroutine(showNPCHeadInfo());
		}

		private IEnumerator showNPCHeadInfo()
		{
			yield return new WaitForSeconds(1);
			SysTransPosVo vo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)GetVo().Id);
			// A null lookup result fails this check, so no labels are built.
			if (vo is SysTransPosVo)
			{
				GameObject showInfo = NGUITools.AddChild(Controller.gameObject);
				showInfo.name = "name";
				Transform target = showInfo.transform;
				target.localPosition = new Vector3(0, -0, 0);

				//显示名字
				GameObject headObj = HudView.Instance.AddItem(vo.name, target,
				HudView.Type.MapPoint, 18);
				Controller.GoName = headObj; ;

				//人数
				if (vo.show)
				{
					// The count label exists only when vo.show is set.
					GameObject numObj = HudView.Instance.AddItem("player_num", target,
					HudView.Type.MapPoint, 18);
					Controller.GoNpcNum = numObj;
				}
			}
		}

		public void ShowRoleNum(string str)
		{
			// Finds the "label" child once and caches it. Calls made before the delayed count
			// label exists change nothing.
			if (fb_numlbl == null && Controller != null && Controller.GoNpcNum != null)
			{
				fb_numlbl = Controller.GoNpcNum.FindInChild<UILabel>("label");
			}
			if (fb_numlbl != null)
			{
				fb_numlbl.text = str;
			}
		}
	}
}
