/*
 * Holds fixed title ids as uint and one title type as int; nothing here computes or checks them.
 */
namespace com.game.consts
{
	public class TitleConst
    {
        public const uint MARRY_TITLE = 30005;  //爱之契约伴侣称号,刷新活动称号需要跟策划确认

        public const uint RANK_FIRST = 20301; //排行榜第一名称号ID

        public const uint SUGAR = 20419;  //客服发放的测试称号：糖

        public const uint SALT = 20420;  //客服发放的测试称号：盐

        public const int TYPE_LUANDOU = 6; //狂乱


    }
}
