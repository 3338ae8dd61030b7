/*
 * Saves the game through PlayerPrefs and restores it at startup. TryLoad checks a marker key.
 * Without the marker, CreateSave writes it, resets the upgrades and applies stored or default
 * options. With the marker, LoadSave resets the upgrades, restores money, rotations, angle,
 * options and timers, then buys again each upgrade flagged under its id. SaveGame writes
 * everything except upgrades, which SaveUpgrade records one at a time, and DeleteGame removes the
 * marker and game keys but not the option keys, then restarts the scene.
 */
using UnityEngine;

//This script manages the saving and loading of game data.

public class SaveManager : MonoBehaviour
{
    public GameManager gameManager;
    public OptionsHandler optionsHandler;
    public ListHandler listHandler;
    public SceneChanger sceneChanger;

    /// <summary>
    /// Upgrade count taken in Start; DeleteGame clears only the Upgrade_ keys for ids 0 up to this
    /// count minus one.
    /// </summary>
    private int listSize;

    private void Start()
    {
        listSize = listHandler.GetUpgradeCount();
    }

    public void TryLoad()
    {
        if(PlayerPrefs.GetString("SavedData", "none") == "none")
        {
            CreateSave();
        }
        else
        {
            LoadSave();
        }
    }

    private void CreateSave()
    {
        PlayerPrefs.SetString("SavedData", "data");
        listHandler.ResetUpgrades();

        //Set the default values for options if no save exists.
        optionsHandler.SetSoundVolume(PlayerPrefs.GetInt("SoundVolume", 100));
        optionsHandler.SetMusicVolume(PlayerPrefs.GetInt("MusicVolume", 100));

        // Option keys outlive a deleted save, so a new save still picks up earlier options; a
        // missing key reads 0, which means enabled.
        optionsHandler.SetMoneySoundEnabled(PlayerPrefs.GetInt("MoneySoundEnabled", 0) == 0);
        optionsHandler.SetRotationSoundEnabled(PlayerPrefs.GetInt("RotationSoundEnabled", 0) == 0);
        optionsHandler.SetButtonSoundEnabled(PlayerPrefs.GetInt("ButtonSoundEnabled", 0) == 0);
    }

    public void SaveGame()
    {
        //Main resources.
        PlayerPrefs.SetInt("Money", gameManager.GetMoney());
        PlayerPrefs.SetInt("Rotations", gameManager.GetRotations());

        //Current angle of the box.
        PlayerPrefs.SetFloat("CurrentAngle", gameManager.GetCurrentAngle());

        //Options.
        PlayerPrefs.SetInt("SoundVolume", optionsHandler.GetSoundVolume());
        PlayerPrefs.SetInt("MusicVolume", optionsHandler.GetMusicVolume());
        // Stored inverted, 0 for enabled and 1 for disabled, so a key that was never written, read
        // back with default 0, counts as enabled.
        PlayerPrefs.SetInt("MoneySoundEnabled", optionsHandler.GetMoneySoundEnabled() ? 0 : 1);
        PlayerPrefs.SetInt("RotationSoundEnabled", optionsHandler.GetRotationSoundEnabled() ? 0 : 1);
        PlayerPrefs.SetInt("ButtonSoundEnabled", optionsHandler.GetButtonSoundEnabled() ? 0 : 1);

        //Timed stats.
        PlayerPrefs.SetInt("Hours", gameManager.GetHours());
        PlayerPrefs.SetInt("Minutes", gameManager.GetMinutes());
        PlayerPrefs.SetInt("Seconds", gameManager.GetSeconds());
    }

    public void SaveUpgrade(UpgradeObject upgrade)
    {
        // Only purchases are written, as 1 under the upgrade's id; nothing here writes 0 back, so
        // these keys are cleared only by DeleteGame.
        PlayerPrefs.SetInt("Upgrade_" + upgrade.id, 1);
    }

    private void LoadSave()
    {
        // Resetting first returns every upgrade to its starting availability, so the purchases
        // replayed below begin from the same state as a new game.
        listHandler.ResetUpgrades();

        //Set the main resources.
        gameManager.SetMoney(PlayerPrefs.GetInt("Money", 0));
        gameManager.SetRotations(PlayerPrefs.GetInt("Rotations", 0));

        //Set the box angle.
        gameManager.SetCurrentAngle(PlayerPrefs.GetFloat("CurrentAngle", 0));

        //Set the options.
        optionsHandler.SetSoundVolume(PlayerPrefs.GetInt("SoundVolume", 100));
        optionsHandler.SetMusicVolume(PlayerPrefs.GetInt("MusicVolume", 100));

        optionsHandler.SetMoneySoundEnabled(PlayerPrefs.GetInt("MoneySoundEnabled", 0) == 0);
        optionsHandler.SetRotationSoundEnabled(PlayerPrefs.GetInt("RotationSoundEnabled", 0) == 0);
        optionsHandler.SetButtonSoundEnabled(PlayerPrefs.GetInt("ButtonSoundEnabled", 0) == 0);

        //Timed stats.
        gameManager.SetHours(PlayerPrefs.GetInt("Hours", 0));
        gameManager.SetMinutes(PlayerPrefs.GetInt("Minutes", 0));
        gameManager.SetSeconds(PlayerPrefs.GetInt("Seconds", 0));

        //Buy the saved upgrades.
        for (int i = 0; i < listHandler.GetUpgradeCount(); i++)
        {
            // Walks ids 0 to count minus one and looks each one up by id, so a stored key for an
            // id outside that range is ignored; BuyUpgrade gets true here, whereas a button click
            // passes false.
            if (PlayerPrefs.GetInt("Upgrade_" + i, 0) == 1)
            {
                gameManager.BuyUpgrade(listHandler.GetUpgradeObject(i), true);
            }
        }
    }

    public void DeleteGame()
    {
        PlayerPrefs.DeleteKey("SavedData");

        PlayerPrefs.DeleteKey("Money");
        PlayerPrefs.DeleteKey("Rotations");

        PlayerPrefs.DeleteKey("CurrentAngle");

        PlayerPrefs.DeleteKey("Hours");
        PlayerPrefs.DeleteKey("Minutes");
        PlayerPrefs.DeleteKey("Seconds");

        for (int i = 0; i < listSize; i++)
        {
            PlayerPrefs.DeleteKey("Upgrade_" + i);
        }

        sceneChanger.RestartGame();
    }
}
