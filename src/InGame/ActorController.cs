namespace InGame
{
    /// <summary>
    /// The control (player input or monster AI) of one actor, run by its controller FSM.
    /// </summary>
    public interface ActorController
    {
        Actor targetActor { get; set; }
    }
}
