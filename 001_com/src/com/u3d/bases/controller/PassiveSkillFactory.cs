/*
 * Maps a skill's special ID to a new passive action. IDs 37 and 45 get buff-applying subclasses,
 * and IDs 13, 35, 36 and 38 get plain actions with no behaviour of their own; the controller reads
 * the records of 35, 36 and 38 by ID. Any other ID yields null, which Init skips.
 */
using com.game.data;
using com.u3d.bases.controller.passiveSkill;

namespace com.u3d.bases.controller
{
    public class  PassiveSkillFactory {

        private static PassiveSkillFactory _instance;
        public static PassiveSkillFactory instance {
            get {
                if (_instance == null) {
                    _instance = new PassiveSkillFactory();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Each call builds a fresh instance, so no action is shared between controllers.
        /// </summary>
        public PassiveSkillBaseAction GetSkill(int type) {
            switch (type) {
                case 13:
                return new PassiveSkillBaseAction();
                case 37:
                return new PassiveSkillAddBuffAction();
                case 35:
                return new PassiveSkillBaseAction();
                case 36:
                return new PassiveSkillBaseAction();
                case 45:
                return new PassiveSkillHPChangAddBuff();
                case 38:
                return new PassiveSkillBaseAction();
            }
            return null;
        }
    }
}
