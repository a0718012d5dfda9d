namespace Proto
{
    /// <summary>
    /// Command ids of module 86 (contract) that ContractControl registers.
    /// </summary>
    public enum CMD86 : uint
    {
        CMD_ContractInfo = 22017,
        CMD_ContractDo = 22018
    }
}
