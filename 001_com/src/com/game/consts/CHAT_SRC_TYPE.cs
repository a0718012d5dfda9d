namespace com.game.consts
{
    /// <summary>The chat channels whose voice messages can play by themselves (Com.Game.Module.Chat.ChatType values).</summary>
    public enum CHAT_SRC_TYPE : byte
    {
        worldSrc = 1,
        guildSrc = 3,
        teamSrc = 4,
        privateSrc = 7,
    }
}
