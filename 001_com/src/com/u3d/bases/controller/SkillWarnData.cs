/*
 * Plain data holder: an effect id, two scale values and a time.
 */
namespace com.u3d.bases.controller
{
    public class SkillWarnData
    {
        public string effectId;
        public float scaleX;
        public float scaleZ;
        public float warnTime;
    }
}
