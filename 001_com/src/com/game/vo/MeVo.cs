namespace com.game.vo
{
    public class MeVo : PlayerVo
    {
    }
}
