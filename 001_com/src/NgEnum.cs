using UnityEngine;

public  class  NgEnum  {
	
	//动画编辑窗口所用的控件类型集合 ，和PREFAB_TYPE值一致
	public enum  PREFAB_TYPE{
	    /// <summary>
	    /// 所有类型
	    /// </summary>
		All,
	    /// <summary>
	    /// Unity  3d 自带的粒子系统
	    /// </summary>
	    ParticleSystem,
	    /// <summary>
	    /// 3d 粒子
	    /// </summary>
	    LegacyParticle,
	    /// <summary>
	    /// 2d动画
	    /// </summary>
	    NcSpriteFactory,
	};
	
	
	public  enum  AXIS{
	    X, Y, Z
	};
	
	public  enum  TRANSFORM{
	    POSITION, ROTATION , SCALE
	};
	
	
	//用于图片合并的界面，合并文件的大小
	public static string[]  m_TextureSizeStrings = new string[]{"32","64","128","256","512","1024","2048","4096"};
	/// <summary>
	/// Must keep the same order and length as m_TextureSizeStrings, so one selected index maps to
	/// both; index 3 gives "256" and 256.
	/// </summary>
	public static int[]  m_TextureSizeIntters = new int[]{32, 64, 128, 256, 512, 1024, 2048, 4096};

    public NgEnum()
    {
    }
}
