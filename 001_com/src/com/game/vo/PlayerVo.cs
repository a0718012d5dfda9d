namespace com.game.vo
{
    public class PlayerVo : BaseRoleVo
    {
    }
}
