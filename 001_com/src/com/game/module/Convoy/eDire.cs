using com.u3d.bases.consts;

namespace com.game.module.Convoy
{
    /// <summary>A display's facing as ConvoyItem names it: Dire_RB, right and down (Directions.DownRight).</summary>
    public enum eDire
    {
        Dire_RB = Directions.DownRight
    }
}
