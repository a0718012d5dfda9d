namespace Com.Game.Module.Chat
{
    /// <summary>The channel of a ChatVo as the small chat view tests it (ChatType values).</summary>
    public enum ChatVoType : byte
    {
        CHAT_TYPE_GUILD = ChatType.Guild,
    }
}
