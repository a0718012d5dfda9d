namespace Proto
{
    /// <summary>
    /// The module-14 command id that ContractControl registers (its handler is Func_14_31).
    /// </summary>
    public enum CMD14 : uint
    {
        CMD_SmeltOneKeyMerge = 3615
    }
}
