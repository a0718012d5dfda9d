/// <summary>
/// Collect kinds: Trap is 1, so Monster is 2.
/// </summary>
public enum CollectType
{
    Trap = 1,
    Monster
}
