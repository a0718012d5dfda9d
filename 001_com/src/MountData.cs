/*
 * Keeps one player mount's owned state, star, experience, level and attribute rows. Its properties
 * derive display values from these fields. canCompound checks whether the bag holds at least the
 * soul items the static mount config asks for. AllTalent sums the attribute rows, and QualSp and
 * PZK turn that total into a letter and a number using the same three thresholds.
 */
using com.game.data;
using com.game.module.test;
using Com.Game.Module.Role;

public class MountData{
	public bool hav = false;
	public uint mountId;
	public byte state;
	public byte grade;
	public uint exp;//当前星级经验值
	public byte star;
	public uint fightPoint;
    public ushort lvl = 1;//突破等级
	public uint[][] attrs;
    public bool canCompound//可否合成
    {
        get
        {
            if (sysMount != null)
            {
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(sysMount.soul_id);
               return  count >= sysMount.compound_soul;
            }
            return false;
        }
    }
    public com.game.data.SysMount sysMount;
    public byte reborn;  //转生等级
    public int imageIndex  //显示图片索引
    {
        // Star is turned into a grade and shifted to a zero-based index, so grade 1 selects image
        // 0.
        get { return MountMode.GetGradeFromStar(mountId, star) - 1; }
    }
    public uint AllTalent//总天赋
    {
        get
        {
            uint t=0u;
            if (attrs != null && attrs.Length>0)
            {
                foreach (var item in attrs)
                {
                    // Only column 1 of each row counts toward the total, so rows {a,1000} and
                    // {b,1200} give 2200.
                    t += item[1];
                }
            }
            return t;
        }
    }
    public string QualSp//品质
    {
        get
        {
            uint t = AllTalent;
            // The comparisons are strict, so a total of exactly 3200 rates "A" and exactly 1600
            // rates "C".
            if(t>3200)
            {
                return "S";
            }else if(t>2000)
            {
                return "A";
            }else if(t>1600)
            {
                return "B";
            }
            return "C";
        }
    }
    public int PZK
    {
        get
        {
            uint t = AllTalent;
            if (t > 3200)
            {
                // These steps line up with QualSp: S=5, A=4, B=3, C=2.
                return 5;
            }
            else if (t > 2000)
            {
                return 4;
            }
            else if (t > 1600)
            {
                return 3;
            }
            return 2;
        }
    }
}
