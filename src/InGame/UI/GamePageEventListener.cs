using Common.UI;

namespace InGame.UI
{
    /// <summary>
    /// The game page's input: pause, touches, skill and potion buttons.
    /// </summary>
    public interface GamePageEventListener : PageEventListener
    {
        void OnPause();
        void OnTouchEvent(TouchEventType type, bool touched);
        void OnExecuteSkill(Skill skill);
        void OnExecutePotion(Potion potion);
    }
}
