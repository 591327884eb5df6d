namespace InGame
{
    /// <summary>
    /// The play camera that follows the target actor.
    /// </summary>
    public interface ThirdPersonCameraController : CameraController
    {
        bool autoFollow { get; set; }

        void SetTargetActor(Actor target);
        void TouchEvent(bool touched);
        void CameraZoom(float distance, float speed);
        void CameraShake(float time, float distance);
    }
}
