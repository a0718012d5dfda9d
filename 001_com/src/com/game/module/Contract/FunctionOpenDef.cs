namespace com.game.module.Contract
{
    /// <summary>The function ids (function switches, guide limits, panels) of the contract (the UIGuideConst id UI_Contract).</summary>
    public class FunctionOpenDef
    {
        public enum FUNCTION_ID
        {
            FUNCTION_contract = 373,
        }
    }
}
