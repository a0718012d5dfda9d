namespace Proto
{
    /// <summary>
    /// Command ids by message name (module * 256 + sub) that HolidayCelebrationsControl registers.
    /// </summary>
    public enum EnumMsgType : ushort
    {
        GiftHolidayTaskMsg = 29 * 256 + 100,
        GiftHolidayTaskRewardMsg = 29 * 256 + 101
    }
}
