namespace Com.Game.Module.Trump
{
    public class TrumpConst
    {
        /// <summary>How a trump model is loaded for a preview; passed where CreateTrumpVo takes its grade.</summary>
        public enum TrumpLoadType : byte
        {
            NoAction = 1,
        }
    }
}
