/*
 * Sets level 5 before base Init, selecting the level-5 slot layout.
 */
namespace com.game.module.SoulStar{

    public class Soul_5 : Soul_Button
    {
        public override void Init()
        {
            level = 5;
            base.Init();
        }
    }
}
