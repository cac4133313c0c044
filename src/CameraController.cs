/*
 * Picks the tk2d camera's auto-scale mode in Awake from the screen's aspect ratio.
 */
using UnityEngine;

/**
 * 
 * 摄像机控制;
 * 
 */
public class CameraController : MonoBehaviour
{
    private tk2dCamera mainCamera;
    public static CameraController instance;

    void Awake()
    {
        // Threshold is 2:3 in portrait and 3:2 in landscape; e.g. 1280x720 gives 1.78 ≥ 1.5, so
        // FitHeight, while 720x1280 gives 0.56 < 0.667, so FitWidth. Only resolution override 0 is
        // changed.
        float aspect=0.6666667f;
        if (Screen.width > Screen.height) {
            aspect = 1.5f;
        }

        mainCamera = this.gameObject.GetComponent<tk2dCamera>();
        if ((float)camera.pixelWidth / camera.pixelHeight >= aspect)
        {
            mainCamera.resolutionOverride[0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitHeight;

        }
        else
        {
            mainCamera.resolutionOverride[0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitWidth;
        }
    }
}
