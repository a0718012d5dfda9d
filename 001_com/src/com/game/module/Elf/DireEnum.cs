using com.u3d.bases.consts;

namespace Com.Game.Module.Elf
{
    /// <summary>The display directions (Directions) under the name the elf views use.</summary>
    public class DireEnum : Directions
    {
    }
}
