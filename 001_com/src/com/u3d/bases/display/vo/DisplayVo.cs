/*
 * Holds how a displayable unit looks and turns equipment ids into asset bundle paths at the moment
 * they are assigned. The setters for mount, weapon, fashion, mask and wing look up config rows
 * through BaseDataMgr or DisplayCreater, then fill the matching url and mapping properties, which
 * have private setters. Set order matters. fashionId reads ModelID and job, and WeaponId reads job
 * and Type, so those must be set first. FashionStar reads the current fashionId. MountGrade
 * rebuilds its results by reassigning MountId.
 */
using System;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.u3d.bases.display.character;

namespace com.u3d.bases.display.vo
{
	public class DisplayVo
	{
		public uint dropId;

		public ulong Id;

		public string Name;

		public string ClothUrl;

		public string ModelID;

		public string Mapping;

		public bool NeedActionReplace;

		public byte job;

		public bool NpcUseRoleMode;

		public byte MountStar;

		public ushort Refine;

		private float _mountSpeed;

		public int Type;

		private byte _mountGrade;

		private uint _mountRatio;

		private uint _mountId;

		private uint _weaponId;

		private uint _fashionId;

		private uint _wingId;

		private uint _maskId;

		public bool ChangedBody;

		public int ChangedTriggerType;

		public int ChangedTargetType;

		public uint ChangeId;

		public uint ChangeAttackRadio;

		public uint OrgFashionId;

		public uint OrgWeaponId;

		public uint OrgWingId;

		public uint OrgMountId;

		public byte OrgMountGrade;

		public uint OrgMaskId;

		private bool _WeaponFlowVisible;

		public Action UpdateWeaponFlow;

		private byte _fashionStar;

		private byte _weaponStar;

		private byte _wingStar;

		public Action<BaseDisplay> ModelLoadCallBack;

		/// <summary>
		/// The `as` cast gives null when this instance is not a BaseRoleVo.
		/// </summary>
		public BaseRoleVo roleVo
		{
			get
			{
				return this as BaseRoleVo;
			}
		}

		public string weaponUrl { get; private set; }

		public string weaponEffectUrl { get; private set; }

		public string wingModelUrl { get; private set; }

		public string wingMapping { get; private set; }

		public string maskModelUrl { get; private set; }

		public string maskMapping { get; private set; }

		public string mountUrl { get; private set; }

		public string mountMapping { get; private set; }

		public string mountBonePath { get; private set; }

		public string mountBonePath1 { get; private set; }

		/// <summary>
		/// Returns 0 whenever no mount is set, so a leftover stored speed has no effect after the
		/// mount is removed.
		/// </summary>
		public float MountSpeed
		{
			get
			{
				if (_mountId > 0)
				{
					return _mountSpeed;
				}
				return 0f;
			}
			set
			{
				_mountSpeed = value;
			}
		}

		public float BuffMoveSpeedEndTime { get; set; }

		public float BuffMoveSpeedRate { get; set; }

		public byte mountType { get; private set; }

		public uint mountEffect { get; private set; }

		/// <summary>
		/// Joins Type and Id, so Type 100 with Id 7 gives "100_7". Subclasses may override it.
		/// </summary>
		public virtual string Key
		{
			get
			{
				return Type + "_" + Id;
			}
		}

		public float X { get; set; }

		public float Y { get; set; }

		public uint MountId
		{
			get
			{
				return _mountId;
			}
			// Every assignment rebuilds all mount paths, speed, ratio and effect from config,
			// using the current _mountGrade.
			set
			{
				_mountId = value;
				if (_mountId <= 0)
				{
					MountSpeed = 0f;
					mountUrl = null;
					mountMapping = null;
					mountEffect = 0u;
				}
				else
				{
					SysMount dataById = BaseDataMgr.instance.GetDataById<SysMount>(_mountId);
					// When there is a SysMount row, the grade picks the index into its per-grade
					// arrays. With no row, the SysMountAdvance table is used instead.
					if (dataById != null)
					{
						mountType = dataById.type;
						mountUrl = "Model/Monster/" + dataById.model[0] + "/Model/" + dataById.model[0] + ".assetbundle";
						mountBonePath = dataById.bone_path;
						mountBonePath1 = dataById.bone_path1;
						// Grade 0 keeps the base model[0] url but sets no material mapping, zero
						// speed and a ratio of 1.
						if (_mountGrade > 0)
						{
							// The grade is 1-based. For example, grade 3 reads index 2 of model,
							// speed, mount_res and model_ratio, unless isDouble forces index 0.
							// Speed is stored in ten-thousandths, so a value of 15000 becomes 1.5.
							int num = _mountGrade - 1;
							if (dataById.isDouble)
							{
								num = 0;
							}
							mountUrl = "Model/Monster/" + dataById.model[num] + "/Model/" + dataById.model[num] + ".assetbundle";
							MountSpeed = (float)dataById.speed[num] / 10000f;
							mountMapping = "Model/Monster/" + dataById.model[num] + "/FBX/Materials/" + dataById.mount_res[num] + ".assetbundle";
							_mountRatio = (uint)dataById.model_ratio[num];
							// An empty effect array means no effect. Otherwise the effect is read
							// at the same grade index.
							if (dataById.effect.Length > 0)
							{
								mountEffect = dataById.effect[num];
							}
							else
							{
								mountEffect = 0u;
							}
						}
						else
						{
							mountEffect = 0u;
							MountSpeed = 0f;
							mountMapping = null;
							_mountRatio = 1u;
						}
					}
					else
					{
						// The advance table has one model and one speed per row, no second bone
						// path, and a fixed ratio of 100.
						SysMountAdvance dataById2 = BaseDataMgr.instance.GetDataById<SysMountAdvance>(_mountId);
						mountType = dataById2.type;
						mountUrl = "Model/Monster/" + dataById2.mount + "/Model/" + dataById2.mount + ".assetbundle";
						mountBonePath = dataById2.bone_path;
						mountBonePath1 = string.Empty;
						MountSpeed = (float)dataById2.speed / 10000f;
						mountMapping = "Model/Monster/" + dataById2.mount + "/FBX/Materials/" + dataById2.mount_res + ".assetbundle";
						_mountRatio = 100u;
						mountEffect = 0u;
					}
				}
			}
		}

		public byte MountGrade
		{
			get
			{
				return _mountGrade;
			}
			set
			{
				_mountGrade = value;
				// With a mount set, this re-runs the MountId setter so the paths follow the new
				// grade.
				if (_mountId <= 0)
				{
					mountUrl = null;
					mountMapping = null;
				}
				else
				{
					MountId = _mountId;
				}
			}
		}

		public uint MountRatio
		{
			get
			{
				return _mountRatio;
			}
			set
			{
				_mountRatio = value;
			}
		}

		public bool WeaponFlowVisible
		{
			get
			{
				return _WeaponFlowVisible;
			}
			set
			{
				// The callback fires only on a real change, so setting the same value again does
				// nothing.
				if (value != _WeaponFlowVisible)
				{
					_WeaponFlowVisible = value;
					if (UpdateWeaponFlow != null)
					{
						UpdateWeaponFlow();
					}
				}
			}
		}

		public int WeaponSpcID { get; private set; }

		public int[] WeaponSpcArg { get; private set; }

		public uint WeaponId
		{
			get
			{
				return _weaponId;
			}
			set
			{
				// The special fields are cleared on each weapon assignment.
				WeaponSpcID = 0;
				WeaponSpcArg = null;
				_weaponId = value;
				// Players, unit types 100, 101 and 405, and robot monsters resolve weapon and
				// effect urls through DisplayCreater using job. All other units get a direct path
				// built from the id.
				if (this is PlayerVo || Type == 100 || Type == 101 || Type == 405 || (this is MonsterVo && (this as MonsterVo).isRobot))
				{
					weaponUrl = DisplayCreater.getWeaponUrl(_weaponId, job);
					weaponEffectUrl = DisplayCreater.getWeaponEffectUrl(_weaponId);
				}
				else
				{
					weaponUrl = "Model/Weapon/" + _weaponId + ".assetbundle";
				}
			}
		}

		public uint fashionId
		{
			get
			{
				return _fashionId;
			}
			set
			{
				_fashionId = value;
				NeedActionReplace = false;
				// Nothing is resolved while ModelID is null or empty.
				if (ModelID != null && ModelID.Length > 0)
				{
					SysWardrobeVo dataById = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(_fashionId);
					// An unknown nonzero id is logged and then falls back to the default ModelID
					// paths, whose material name ends in "01".
					if (_fashionId > 0 && dataById == null)
					{
						UnityEngine.Debug.LogError("无效的fashionId：" + fashionId);
					}
					if (_fashionId > 0 && dataById != null)
					{
						Mapping = "Model/Role/" + dataById.resource_id + "/FBX/Materials/" + dataById.print + ".assetbundle";
						ClothUrl = "Model/Role/" + dataById.resource_id + "/Model/" + dataById.resource_id + ".assetbundle";
						// Only job 3 marks a real fashion as needing action replacement.
						if (job == 3)
						{
							NeedActionReplace = true;
						}
					}
					else
					{
						Mapping = "Model/Role/" + ModelID + "/FBX/Materials/" + ModelID + "01.assetbundle";
						ClothUrl = "Model/Role/" + ModelID + "/Model/" + ModelID + ".assetbundle";
					}
				}
			}
		}

		public string FashionStrenEffectId { get; private set; }

		public string WeaponStrenEffectId { get; private set; }

		public byte FashionStar
		{
			get
			{
				return _fashionStar;
			}
			set
			{
				_fashionStar = value;
				if (this is PlayerVo || Type == 100 || Type == 101 || Type == 405)
				{
					// This uses whatever fashionId holds at this point, so fashionId should be
					// assigned first.
					FashionStrenEffectId = DisplayCreater.getFashionStrenEffectId(fashionId, _fashionStar);
				}
			}
		}

		public byte WeaponStar
		{
			get
			{
				return _weaponStar;
			}
			set
			{
				_weaponStar = value;
				if (this is PlayerVo || Type == 100 || Type == 101 || Type == 405)
				{
					// A star of 12 or higher shows the weapon flow. The change goes through
					// WeaponFlowVisible, so UpdateWeaponFlow fires only when visibility flips.
					WeaponFlowVisible = _weaponStar >= 12;
				}
			}
		}

		public byte WingStar
		{
			get
			{
				return _wingStar;
			}
			set
			{
				_wingStar = value;
			}
		}

		public uint MaskId
		{
			get
			{
				return _maskId;
			}
			set
			{
				_maskId = value;
				// Mask and wing urls are filled only for the same player-like unit types. Other
				// units keep their earlier values.
				if (this is PlayerVo || Type == 100 || Type == 101 || Type == 405)
				{
					maskModelUrl = DisplayCreater.getMaskModelUrl(_maskId);
					maskMapping = DisplayCreater.getMaskMappingUrl(_maskId);
				}
			}
		}

		public uint WingId
		{
			get
			{
				return _wingId;
			}
			set
			{
				_wingId = value;
				if (this is PlayerVo || Type == 100 || Type == 101 || Type == 405)
				{
					wingModelUrl = DisplayCreater.getWingModelUrl(_wingId);
					wingMapping = DisplayCreater.getWingMappingUrl(_wingId);
				}
			}
		}

		/// <summary>
		/// Flow visibility starts as true, so a first WeaponStar below 12 on a player-like unit
		/// flips it and fires UpdateWeaponFlow. ChangeAttackRadio starts at 1.
		/// </summary>
		public DisplayVo()
		{
			ChangeAttackRadio = 1u;
			_WeaponFlowVisible = true;
		}
	}
}
