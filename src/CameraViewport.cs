/*
 * At Start, letterboxes or pillarboxes the camera so the drawn area keeps a 16:9 shape centred on
 * any screen.
 */
using UnityEngine;

public class CameraViewport : MonoBehaviour
{
    private void Start()
    {
        float viewportRatio = 16f / 9f;
        float ratio = (float)Screen.width / Screen.height / viewportRatio;
        Camera cam = GetComponent<Camera>();
        var cameraRect = cam.rect;

        // On a 4:3 screen, ratio is 1.333 / 1.778 = 0.75, which gives a full-width band 0.75 high
        // starting at y 0.125.
        if (ratio < 1f)
        {
            cameraRect.width = 1f;
            cameraRect.height = ratio;
            cameraRect.x = 0f;
            cameraRect.y = (1f - ratio) / 2f;
            cam.rect = cameraRect;
        }
        else
        {
            float scaleWidth = 1f / ratio;
            cameraRect.width = scaleWidth;
            cameraRect.height = 1f;
            cameraRect.x = (1f - scaleWidth) / 2f;
            cameraRect.y = 0f;
            cam.rect = cameraRect;
        }
    }
}
