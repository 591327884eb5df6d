/*
 * Camera modes: the third-person play view and the stage-clear result view.
 */
namespace InGame
{
    public enum CameraControllerType
    {
        ThirdPerson,
        StageClearResult,
    }
}
