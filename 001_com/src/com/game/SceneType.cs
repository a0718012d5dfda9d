namespace com.game
{
    /// <summary>Subtypes of the field maps (MapType.SCENE).</summary>
    public static class SceneType
    {
        public const int PRACTICE_PLACE = 8;
    }
}
