/*
 * Sets level 1 before base Init, selecting the level-1 slot layout.
 */
namespace com.game.module.SoulStar{

    public class Soul_1 : Soul_Button
    {
        public override void Init()
        {
            level = 1;
            base.Init();
        }
    }
}
