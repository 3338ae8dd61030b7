using UnityEngine;
using UnityEngine.EventSystems;

//This script registers when a player presses the push button to send it to GameManager.

public class PushButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public GameManager gameManager;

    /// <summary>
    /// Pushing lasts from the press to the release. A release that never arrives would leave
    /// pushing active.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        gameManager.StartPush();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        gameManager.StopPush();
    }
}
