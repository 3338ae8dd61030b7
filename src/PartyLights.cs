using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//This script controls an image that has random changing colors to act as party lights.

public class PartyLights : MonoBehaviour
{
    public Image colorPanel; //The image that needs to be controlled.

    public float changeTime = 1; //How long it takes for the previous color to become the new color.
    public float smoothness = 0.05f; //How smoothly the new color starts appearing i.e. the lower the value the smoother the lerp.
    public float imageAlpha = 0.5f; //What alpha is used for the image.

    private Color currentColor; //The last chosen color.
    private Color nextColor; //The chosen random color to display.
    private Color lerpedColor; //The current color to display.

    private void Start()
    {
        currentColor = Random.ColorHSV();
        currentColor.a = imageAlpha;

        nextColor = Random.ColorHSV();
        nextColor.a = imageAlpha;

        StartCoroutine(ChangeColor());
    }

    IEnumerator ChangeColor()
    {
        float progress = 0.0f;
        // With the defaults (smoothness 0.05, changeTime 1) there are 20 steps of 0.05 seconds
        // each, so one fade from color to color takes about 1 second.
        float increment = smoothness / changeTime;

        while (true)
        {
            lerpedColor = Color.Lerp(currentColor, nextColor, progress);
            colorPanel.color = lerpedColor;

            progress += increment;

            if(progress >= 1.0f)
            {
                RandomColor();
                // The new fade starts from the color that was just reached, so there is no visible
                // jump.
                progress = 0;
            }

            yield return new WaitForSeconds(smoothness);
        }
    }

    private void RandomColor()
    {
        currentColor = nextColor;

        nextColor = Random.ColorHSV();
        nextColor.a = imageAlpha;

    }
}
