namespace InGame
{
    /// <summary>
    /// A camera mode of the stage; CameraControllerManager switches between them by type.
    /// </summary>
    public interface CameraController
    {
    }
}
