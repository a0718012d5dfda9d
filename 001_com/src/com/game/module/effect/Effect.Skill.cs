using com.u3d.bases.controller;

namespace com.game.module.effect
{
    public partial class Effect
    {
        // The skills of the fighter whose skill this effect is.
        public SkillController SkillController;
    }
}
