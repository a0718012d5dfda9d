namespace com.u3d.bases.display.character
{
    /// <summary>
    /// Whom a transformation (DisplayVo.ChangedTargetType) shows on: everyone, the player alone (the
    /// npc row's model_url 2) or the pet; 0 is no transformation.
    /// </summary>
    public static class ChangeTargetType
    {
        public const int ALL = 1;
        public const int MEONLY = 2;
        public const int PET = 3;
    }
}
