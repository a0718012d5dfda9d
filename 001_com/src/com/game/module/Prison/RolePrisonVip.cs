namespace com.game.module.Prison
{
    /// <summary>The VIP entry kept with a role of the prison lists (PrisonModel.SetEvil_Friendlys).</summary>
    public class RolePrisonVip
    {
    }
}
