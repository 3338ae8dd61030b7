/*
 * Runs the options panel: it shows and hides the panel, holds three sound on/off switches and two
 * 0 to 100 volume levels, and passes each change on to the AudioController. Start wires the
 * buttons and input fields and sends the starting volumes. After that, the hold-to-repeat steps,
 * the typed input and the Set methods all route volume changes through ChangeSoundVolume or
 * ChangeMusicVolume. The private flags and volumes are the state that the Get methods expose for
 * saving and the Set methods overwrite on load. The save buttons hand off to SaveManager, and
 * deletion sits behind a confirmation panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//This script manages the display of the options menu.

public class OptionsHandler : MonoBehaviour
{
    [Header("General")]
    public Button showOptionsButton; //The button to show options.
    public CanvasGroup optionsCanvasGroup; //Used to show the options menu.
    public AudioController audioController;
    public SaveManager saveManager;

    [Header("Enable/Disable buttons")]
    public Button moneySoundButton;
    public Button rotationSoundButton;
    public Button buttonSoundButton;
    public TextMeshProUGUI moneySoundButtonText;
    public TextMeshProUGUI rotationSoundButtonText;
    public TextMeshProUGUI buttonSoundButtonText;

    [Header("Sound volume")]
    public Button decreaseSoundVolumeButton; //Decrease sound volume button.
    public Button increaseSoundVolumeButton; //Increase sound volume button.
    public TMP_InputField soundVolumeInputField; //Displays the sound volume percentage and can be used for input.

    [Header("Music volume")]
    public Button decreaseMusicVolumeButton; //Decrease music volume button.
    public Button increaseMusicVolumeButton; //Increase music volume button.
    public TMP_InputField musicVolumeInputField; //Displays the music volume percentage and can be used for input.

    [Header("Save data")]
    public Button saveButton;
    public Button deleteSaveButton;
    public CanvasGroup confirmDeleteCanvasGroup;
    public Button confirmDeleteButton;
    public Button cancelDeleteButton;

    /// <summary>
    /// DisplayOptions is a single toggle bound to one button, so this flag is what decides whether
    /// a press opens or closes the panel.
    /// </summary>
    private bool optionsDisplayed = false; //To check if the options are displayed.

    /// <summary>
    /// These flags start true and are changed only inside the Toggle methods, which keep the flag,
    /// the button label and the audio source in step.
    /// </summary>
    private bool moneySoundEnabled = true;
    private bool rotationSoundEnabled = true;
    private bool buttonSoundEnabled = true;

    /// <summary>
    /// Volumes are whole percentages; the step and typed-input paths keep them within 0 to 100.
    /// </summary>
    private int soundVolume = 100;
    private int musicVolume = 100;

    private void Start()
    {
        #region General

        //Beginning settings for the panel.
        showOptionsButton.onClick.AddListener(DisplayOptions);

        #endregion

        #region Sounds

        //Add listeners to sound buttons.
        moneySoundButton.onClick.AddListener(ToggleMoneySound);
        rotationSoundButton.onClick.AddListener(ToggleRotationSound);
        buttonSoundButton.onClick.AddListener(ToggleButtonSound);

        //Add listeners for the input fields.
        soundVolumeInputField.text = soundVolume.ToString();
        soundVolumeInputField.onEndEdit.AddListener(InputSoundVolume);

        // Sends the starting volume straight to the audio controller so its level matches the
        // field from the first frame.
        audioController.SetSoundVolume(soundVolume);

        #endregion

        #region Music

        musicVolumeInputField.text = musicVolume.ToString();
        musicVolumeInputField.onEndEdit.AddListener(InputMusicVolume);

        audioController.SetMusicVolume(musicVolume);

        #endregion

        #region Save

        saveButton.onClick.AddListener(SaveGame);
        deleteSaveButton.onClick.AddListener(OpenDeletePanel);

        confirmDeleteButton.onClick.AddListener(ConfirmDelete);
        cancelDeleteButton.onClick.AddListener(CancelDelete);

        #endregion
    }


    #region Open/close main panel

    private void DisplayOptions()
    {
        //Display/hide the options panel.
        if (optionsDisplayed)
        {
            //Hide the options panel.
            optionsDisplayed = false;
            // Alpha alone only makes the panel invisible; turning off blocksRaycasts and
            // interactable also stops its hidden controls from taking clicks.
            optionsCanvasGroup.alpha = 0.0f;

            optionsCanvasGroup.blocksRaycasts = false;
            optionsCanvasGroup.interactable = false;
        }
        else
        {
            //Show the options panel.
            optionsDisplayed = true;
            optionsCanvasGroup.alpha = 1;

            optionsCanvasGroup.blocksRaycasts = true;
            optionsCanvasGroup.interactable = true;
        }
    }

    #endregion

    #region Sounds

    private void ToggleMoneySound()
    {
        // Each branch flips the flag, relabels the button and switches the money audio source
        // together, so two calls return all three to where they began.
        if(moneySoundEnabled)
        {
            moneySoundEnabled = false;
            moneySoundButtonText.text = "Disabled";
            audioController.SetActiveMoneyAS(false);
        }
        else
        {
            moneySoundEnabled = true;
            moneySoundButtonText.text = "Enabled";
            audioController.SetActiveMoneyAS(true);
        }
    }

    private void ToggleRotationSound()
    {
        if (rotationSoundEnabled)
        {
            rotationSoundEnabled = false;
            rotationSoundButtonText.text = "Disabled";
            audioController.SetActiveRotationAS(false);
        }
        else
        {
            rotationSoundEnabled = true;
            rotationSoundButtonText.text = "Enabled";
            audioController.SetActiveRotationAS(true);
        }
    }

    private void ToggleButtonSound()
    {
        if (buttonSoundEnabled)
        {
            buttonSoundEnabled = false;
            buttonSoundButtonText.text = "Disabled";
            audioController.SetActiveButtonAS(false);
        }
        else
        {
            buttonSoundEnabled = true;
            buttonSoundButtonText.text = "Enabled";
            audioController.SetActiveButtonAS(true);
        }
    }

    #endregion

    #region Sound volume

    public void StartDecreaseSoundVolume()
    {
        // Calls DecreaseSoundVolume by name at once and then every 0.1 seconds until
        // StopDecreaseSoundVolume cancels it, so holding steps about 10 points per second; the
        // string must match the method name exactly.
        InvokeRepeating("DecreaseSoundVolume", 0.0f, 0.1f);
    }

    public void StopDecreaseSoundVolume()
    {
        CancelInvoke("DecreaseSoundVolume");
    }

    private void DecreaseSoundVolume()
    {
        // At 0 the repeating call keeps firing but changes nothing, so the volume stays at the
        // bound without the repeat being cancelled.
        if (soundVolume > 0)
        {
            soundVolume--;
            soundVolumeInputField.text = soundVolume.ToString();
            ChangeSoundVolume();
        }
    }

    public void StartIncreaseSoundVolume()
    {
        InvokeRepeating("IncreaseSoundVolume", 0.0f, 0.1f);
    }

    public void StopIncreaseSoundVolume()
    {
        CancelInvoke("IncreaseSoundVolume");
    }

    private void IncreaseSoundVolume()
    {
        // Stops at 100 the same way the decrease stops at 0; the field text is rewritten on each
        // step so it always shows the current volume.
        if (soundVolume < 100)
        {
            soundVolume++;
            soundVolumeInputField.text = soundVolume.ToString();
            ChangeSoundVolume();
        }
    }

    public void InputSoundVolume(string value)
    {
        // An empty field, or one that holds no whole number that fits an int, keeps the previous
        // volume and shows it again.
        if (value.Length > 0 && int.TryParse(value, out int num))
        {
            //Get and check input value.

            if (num > 100) num = 100;

            // Out-of-range numbers are clamped: typing 150 stores 100 and typing -5 stores 0.
            if (num < 0) num = 0;

            soundVolume = num;
        }

        //Display input value.
        soundVolumeInputField.text = soundVolume.ToString();

        // Runs even when the input was rejected, so the controller is sent the unchanged volume
        // again.
        ChangeSoundVolume();
    }

    private void ChangeSoundVolume()
    {
        audioController.SetSoundVolume(soundVolume);
    }

    #endregion

    #region Music volume

    public void StartDecreaseMusicVolume()
    {
        // Music uses the same hold-to-repeat timing as sound: one step at once, then one every 0.1
        // seconds until the matching Stop call.
        InvokeRepeating("DecreaseMusicVolume", 0.0f, 0.1f);
    }

    public void StopDecreaseMusicVolume()
    {
        CancelInvoke("DecreaseMusicVolume");
    }

    public void DecreaseMusicVolume()
    {
        if (musicVolume > 0)
        {
            musicVolume--;
            musicVolumeInputField.text = musicVolume.ToString();
            ChangeMusicVolume();
        }
    }

    public void StartIncreaseMusicVolume()
    {
        InvokeRepeating("IncreaseMusicVolume", 0.0f, 0.1f);
    }

    public void StopIncreaseMusicVolume()
    {
        CancelInvoke("IncreaseMusicVolume");
    }

    private void IncreaseMusicVolume()
    {
        if (musicVolume < 100)
        {
            musicVolume++;
            musicVolumeInputField.text = musicVolume.ToString();
            ChangeMusicVolume();
        }
    }

    public void InputMusicVolume(string value)
    {
        // Same rules as the sound input: "abc" or an empty field keeps the previous music volume,
        // and "250" becomes 100.
        if (value.Length > 0 && int.TryParse(value, out int num))
        {
            //Get and check input value.

            if (num > 100) num = 100;

            if (num < 0) num = 0;

            musicVolume = num;
        }

        //Display input value.
        musicVolumeInputField.text = musicVolume.ToString();

        ChangeMusicVolume();
    }

    private void ChangeMusicVolume()
    {
        audioController.SetMusicVolume(musicVolume);
    }

    #endregion

    #region Save

    private void SaveGame()
    {
        saveManager.SaveGame();
    }

    private void OpenDeletePanel()
    {
        // Showing the confirmation sets all three values, as DisplayOptions does, so the panel
        // both appears and accepts clicks.
        confirmDeleteCanvasGroup.blocksRaycasts = true;
        confirmDeleteCanvasGroup.interactable = true;
        confirmDeleteCanvasGroup.alpha = 1;
    }

    private void ConfirmDelete()
    {
        // The confirmation panel is not hidden here because DeleteGame ends by restarting the main
        // scene through SceneChanger.
        saveManager.DeleteGame();
    }

    private void CancelDelete()
    {
        confirmDeleteCanvasGroup.blocksRaycasts = false;
        confirmDeleteCanvasGroup.interactable = false;
        confirmDeleteCanvasGroup.alpha = 0;
    }

    /// <summary>
    /// These getters feed SaveManager.SaveGame, which stores the volumes as they are and the
    /// switches as 0 for enabled and 1 for disabled.
    /// </summary>
    public int GetSoundVolume()
    {
        return soundVolume;
    }

    public int GetMusicVolume()
    {
        return musicVolume;
    }

    public bool GetMoneySoundEnabled()
    {
        return moneySoundEnabled;
    }

    public bool GetRotationSoundEnabled()
    {
        return rotationSoundEnabled;
    }

    public bool GetButtonSoundEnabled()
    {
        return buttonSoundEnabled;
    }

    public void SetSoundVolume(int volume)
    {
        // Unlike the typed input, this stores the value without clamping, so callers must pass 0
        // to 100; it also refreshes the field and the audio controller.
        soundVolume = volume;
        soundVolumeInputField.text = volume.ToString();
        ChangeSoundVolume();
    }

    public void SetMusicVolume(int volume)
    {
        musicVolume = volume;
        musicVolumeInputField.text = volume.ToString();
        ChangeMusicVolume();
    }

    public void SetMoneySoundEnabled(bool isEnabled)
    {
        // Toggles only when the wanted state differs, so the label and audio source change along
        // the same path as a button press, and a matching state leaves everything untouched.
        if(moneySoundEnabled != isEnabled)
        {
            ToggleMoneySound();
        }
    }

    public void SetRotationSoundEnabled(bool isEnabled)
    {
        if (rotationSoundEnabled != isEnabled)
        {
            ToggleRotationSound();
        }
    }

    public void SetButtonSoundEnabled(bool isEnabled)
    {
        if (buttonSoundEnabled != isEnabled)
        {
            ToggleButtonSound();
        }
    }

    #endregion
}
