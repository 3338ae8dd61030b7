/*
 * Plays the game's sound effects and music through five audio sources, one per category, so each
 * category can be muted or turned down on its own. Other components call the Play methods when
 * things happen. The money, rotation and button methods skip playing while their source is
 * disabled by the Set methods or inactive. A click raises a flag that silences hover sounds until
 * a delayed call clears it 0.2 seconds later. Volume setters take a value from 0 to 100.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    [Header("Main")]
    public GameManager gameManager;

    [Header("Sources")]
    public AudioSource musicAS;
    public AudioSource moneyAS;
    public AudioSource rotationAS;
    public AudioSource buttonAS;
    public AudioSource endingAS;

    [Header("Clips")]
    public AudioClip moneyEarnSound;
    public AudioClip moneySpendSound;
    public AudioClip rotationSound;
    public AudioClip hoverSound;
    public AudioClip clickSound;
    public AudioClip blockedSound;
    public AudioClip crackSound;
    public AudioClip warpSound;

    /// <summary>
    /// True for 0.2 seconds after a click. While it is set, PlayHoverSound does nothing, so a click
    /// is not followed by a hover blip.
    /// </summary>
    private bool clickSoundPlaying;

    #region Play
    public void PlayMusic()
    {
        musicAS.Play();
    }

    public void PlayEarnMoneySound()
    {
        if (moneyAS.isActiveAndEnabled)
        {
            moneyAS.pitch = Random.Range(0.8f, 1.2f);
            moneyAS.PlayOneShot(moneyEarnSound);
        }
    }

    public void PlaySpendMoneySound()
    {
        if (moneyAS.isActiveAndEnabled)
        {
            moneyAS.PlayOneShot(moneySpendSound);
            moneyAS.pitch = Random.Range(0.6f, 0.7f);
        }
    }

    public void PlayRotationSound()
    {
        if (rotationAS.isActiveAndEnabled)
        {
            // Pitch rises by 0.002 for each rotation per minute: at 250 RPM the pitch is 1 + 500 /
            // 1000 = 1.5.
            float pitch = 1 + ((gameManager.GetRotationsPerMinute() * 2) / 1000);
            rotationAS.pitch = pitch;
            rotationAS.PlayOneShot(rotationSound);
        }
    }

    public void PlayHoverSound()
    {
        if (buttonAS.isActiveAndEnabled && !clickSoundPlaying)
        {
            buttonAS.PlayOneShot(hoverSound);
            buttonAS.pitch = Random.Range(0.95f, 1.05f);
        }
    }

    public void PlayClickSound()
    {
        if (buttonAS.isActiveAndEnabled)
        {
            buttonAS.pitch = Random.Range(0.95f, 1.05f);
            buttonAS.PlayOneShot(clickSound);
            clickSoundPlaying = true;
            // Invoke finds the method by its name string, so renaming EnableHoverSound breaks this
            // without any compile error.
            Invoke("EnableHoverSound", 0.2f);
        }
    }

    public void PlayBlockedSound()
    {
        if (buttonAS.isActiveAndEnabled)
        {
            buttonAS.PlayOneShot(blockedSound);
            buttonAS.pitch = Random.Range(0.98f, 1.02f);
        }
    }

    public void PlayCrackSound()
    {
        endingAS.PlayOneShot(crackSound);
    }

    public void PlayWarpSound()
    {
        endingAS.PlayOneShot(warpSound);
    }

    private void EnableHoverSound()
    {
        CancelInvoke("PlayClickSound");
        clickSoundPlaying = false;
    }
    #endregion

    #region Set
    public void SetActiveMoneyAS(bool isActive)
    {
        moneyAS.enabled = isActive;
    }

    public void SetActiveRotationAS(bool isActive)
    {
        rotationAS.enabled = isActive;
    }

    public void SetActiveButtonAS(bool isActive)
    {
        buttonAS.enabled = isActive;
    }

    /// <summary>
    /// Values from 0 to 100 map to AudioSource volume from 0 to 1, so 40 gives 0.4. Music has its
    /// own setter and is not changed here.
    /// </summary>
    public void SetSoundVolume(float value)
    {
        moneyAS.volume = value / 100f;
        rotationAS.volume = value / 100f;
        buttonAS.volume = value / 100f;
        endingAS.volume = value / 100f;
    }

    public void SetMusicVolume(float value)
    {
        musicAS.volume = value / 100f;
    }
    #endregion
}
