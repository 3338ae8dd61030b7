/*
 * Shakes the object's local position around where it was when enabled, for eight seconds after
 * ActivateCameraShake is called, then puts it back in place.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private float shakeDuration = 8f;
    private float shakeAmount = 0.2f;
    private float decreaseFactor = 1f;
    private bool activated;

    private Vector3 originalPos;

    private void OnEnable()
    {
        originalPos = transform.localPosition;
    }

    private void Update()
    {
        if (activated)
        {
            if (shakeDuration > 0)
            {
                transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
                // With decreaseFactor at 1, the timer counts down in real seconds, so the 8-second
                // duration lasts about 8 seconds.
                shakeDuration -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                shakeDuration = 0f;
                transform.localPosition = originalPos;
            }
        }
    }

    public void ActivateCameraShake()
    {
        activated = true;
    }
}
