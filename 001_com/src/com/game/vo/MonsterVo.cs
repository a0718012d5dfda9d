namespace com.game.vo
{
    public class MonsterVo : BaseRoleVo
    {
    }
}
