namespace com.game.consts
{
    public static class ActorData
    {
        /// <summary>The element of an attack (elem in the skill tables): 1 physical, 2 magic, 3 both.</summary>
        public enum RoleElementType_1
        {
            PHY = 1,
            MAG = 2,
            BOTH = 3
        }
    }
}
