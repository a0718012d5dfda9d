/*
 * Mark view for one trump, opened with that trump's TrumpVo.
 */
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Trump
{
    internal class TrumpMarkView : BaseView<TrumpMarkView>
    {
        public void OpenView(TrumpVo vo)
        {
        }
    }
}
