namespace com.game.module.RebornMask
{
    /// <summary>The three jobs as MeVo.job numbers them.</summary>
    public enum RoleEnum
    {
        JOB_1 = 1,
        JOB_2 = 2,
        JOB_3 = 3,
    }
}
