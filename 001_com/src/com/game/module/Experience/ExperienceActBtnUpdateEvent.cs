/*
 * Carries a type number and an on/off state for an experience activity button update.
 */
namespace com.game.module.Experience
{
    public class ExperienceActBtnUpdateEvent
    {
        public int type;
        public bool state;
        public ExperienceActBtnUpdateEvent(int type, bool state)
        {
            this.type = type;
            this.state = state;
        }
    }
}
