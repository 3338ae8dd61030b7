/*
 * Plays hover and press sounds for a UI button by passing pointer events to the AudioController,
 * which Start finds by tag when no reference is set. A press sounds once until the pointer is
 * released. Upgrade buttons play the blocked sound instead of the click while their UpgradeButton
 * reports disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSounds : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler, IPointerUpHandler
{
    public AudioController audioController;
    public bool isUpgradeButton;

    private bool canPlaySound = true;

    private void Start()
    {
        if (audioController == null)
        {
            audioController = GameObject.FindGameObjectWithTag("AudioController").GetComponent<AudioController>();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        audioController.PlayHoverSound();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (canPlaySound)
        {
            canPlaySound = false;
            if (!isUpgradeButton)
            {
                audioController.PlayClickSound();
            }
            else
            {
                // When isUpgradeButton is set, the same GameObject must also carry an
                // UpgradeButton component.
                if (GetComponent<UpgradeButton>().GetEnabled())
                {
                    audioController.PlayClickSound();
                }
                else
                {
                    audioController.PlayBlockedSound();
                }
            }
        }

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        canPlaySound = true;
    }
}
