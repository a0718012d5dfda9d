namespace Assets.Scripts.com.game.module.RedPacketReplay
{
    /// <summary>The red packet replay's windows, by their UI ids (UIGuideConst.UI_RED_PACKET_REPLAY_ROOM).</summary>
    public enum WindowID
    {
        WindowID_RedPacketReplayRoom = 197
    }
}
