using UnityEngine;

namespace InGame
{
    /// <summary>
    /// The camera of the stage clear result, placed at a target point.
    /// </summary>
    public interface StageClearResultCameraController : CameraController
    {
        Vector3 targetPosition { get; set; }
        Quaternion targetRotation { get; set; }
    }
}
