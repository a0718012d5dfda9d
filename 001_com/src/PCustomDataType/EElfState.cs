namespace PCustomDataType
{
    /// <summary>PElf.state: the elf fights, or holds a place in a group.</summary>
    public enum EElfState
    {
        BATTLE = 1,
        GROUPHOLD = 2,
    }
}
