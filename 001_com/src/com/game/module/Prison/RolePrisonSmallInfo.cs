namespace com.game.module.Prison
{
    /// <summary>A role seen in the prison lists: isFriend 1 puts it with the friendly side, 0 with the evil side.</summary>
    public class RolePrisonSmallInfo
    {
        public byte isFriend;
    }
}
