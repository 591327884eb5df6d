using Common;

namespace InGame
{
    /// <summary>
    /// The player's avatar in the stage: abilities from the avatar, its equipment properties and
    /// the skill being played.
    /// </summary>
    public interface PlayerActor : Actor
    {
        AvatarInfo avatarInfo { get; }
        PlayerActorProperty property { get; }

        void ApplySkillAbility(SkillInfo info);
        void UnapplySkillAbility(SkillInfo info);
    }
}
