namespace InGame
{
    /// <summary>
    /// State events of an actor. The names are the Animator trigger names (ToString is passed to
    /// SetTrigger/ResetTrigger).
    /// </summary>
    public enum ActorStateEventType
    {
        Unknown,
        STOP_MOVE,
        DAMAGE,
        STRONG_DAMAGE,
        DIE,
        COMBO_ATTACK1,
        COMBO_ATTACK2,
        COMBO_ATTACK3,
        DASH_ATTACK,
        DODGE,
        DEFENCE,
        COUNTER_ATTACK,
        STRONG_ATTACK,
        AREA_ATTACK,
    }
}
