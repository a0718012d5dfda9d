namespace Proto
{
    /// <summary>
    /// Server-to-client command ids of module 129 (twelve holy war) that TwelveHolyWarControl
    /// registers: module * 256 + sub.
    /// </summary>
    public enum CommandID : ushort
    {
        SC_LEAVETWELVEHOLYWAR_TIP_129_1 = 129 * 256 + 1,
        SC_ENTERTWELVEHOLYWAR_INFO_129_2 = 129 * 256 + 2,
        SC_ENTERTWELVEHOLYWAR_RANKLIST_129_3 = 129 * 256 + 3,
        SC_STRATEGYANKANCARD_TIP_129_4 = 129 * 256 + 4,
        SC_STRATEGYANKANCARD_RESULT_129_5 = 129 * 256 + 5,
        SC_HOLYWARINFOMSG_129_6 = 129 * 256 + 6
    }
}
