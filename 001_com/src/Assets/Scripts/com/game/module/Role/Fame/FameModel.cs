/*
 * Holds the player's fame point total and decides whether the level-up tip should show. It does
 * this by comparing those points with the fame requirement of the title after the current one. The
 * level cap is the number of fame table rows, counted once when the model is built. It also sends
 * the level-up request to the server.
 */
using UnityEngine;
using XLua;
using com.game.consts;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game;
using com.game.utils;
using com.game.vo;


namespace Assets.Scripts.com.game.module.Role.Fame
{
	public class FameModel : BaseMode<FameModel>
	{
		public readonly int FameLvlMax;

		private uint	myPoint;
		public uint MyPoint
		{
			get
			{
				return myPoint;
			}
			set
			{
				myPoint = value;
			}
		}


		public bool _showTips = false;
		public override bool ShowTips
		{
			get
			{
				return _showTips;
			}
			set
			{
				_showTips = value;
			}
		}
		public const int UPDATE_fameValue = 1;
		public const int UPDATE_lvl = 2;

		public FameModel()
		{
			FameLvlMax = BaseDataMgr.instance.GetDataListByType<SysfameVo>().Count;
			
		}

		public void updateShowTips()
		{
			// At or past the cap there is no next row to read, so the tip is switched off before
			// the id + 1 lookup.
			if(MeVo.instance.FameTitleId >= FameLvlMax)
			{
				_showTips = false;
				return;
			}
			SysfameVo vo = BaseDataMgr.instance.GetDataById<SysfameVo>((uint)(MeVo.instance.FameTitleId +1));
			// For example, 300 points against a next-title requirement of 300 shows the tip, and
			// 299 hides it.
			if (MyPoint >= vo.fame)
			{
				_showTips = true;
			}
			else
			{
				_showTips = false;
			}
		}

		public void request84_2LvlUp()
		{
			 System.IO.MemoryStream ms =  Proto.Module_84.write_84_2();
			AppNet.gameNet.send(ms);
		}
	}
}
