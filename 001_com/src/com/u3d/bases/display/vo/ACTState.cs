namespace com.u3d.bases.display.vo
{
    /// <summary>The action states (ActionMgr.State) that BaseRoleVo switches between for online hook.</summary>
    public static class ACTState
    {
        public const int idle = ActionState.IDLE;
        public const int sit = ActionState.UIONLINEHOOK;
    }

    /// <summary>
    /// The bits of BaseRoleVo's state flag, as BuffMode.InitConfig sets them for the buff attributes
    /// of PropertyConst (dizzy 3, silence 2, sleep 7, petrify 19, hidden 8, god 16, bondage 1, charm
    /// 32, immunity 64, normalAttack 512 ... petCanAttack 8192); the states the server alone sets
    /// take the free bits.
    /// </summary>
    public enum PlayerState : uint
    {
        eNoMove = 1,
        eNoUseSkill = 2,
        eSleep = 4,
        eHide = 8,
        eNoBeAttack = 16,
        eCharm = 32,
        eImmunity = 64,
        eOnlineHook = 128,
        eCollecting = 256,
        eNormalAttack = 512,
        eNousepotion = 1024,
        eNouseHp = 2048,
        eNouseMp = 4096,
        ePetCanAttack = 8192,
        eMeditation = 16384
    }
}
