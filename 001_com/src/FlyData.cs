/// <summary>
/// Bundles a target mapId, x and y, a needRandom flag and a task.
/// </summary>
internal class FlyData
{
    public uint mapId;
    public ushort x;
    public ushort y;
    public bool needRandom;
    public com.game.module.Task.TaskVo task;
}
