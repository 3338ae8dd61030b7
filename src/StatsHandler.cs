using UnityEngine;
using UnityEngine.UI;
using TMPro;

//This script manages the display of stats.

public class StatsHandler : MonoBehaviour
{
    public GameManager gameManager;

    public Button showStatsButton; //The button to show stats.
    public CanvasGroup statsGroup; //Used to show the stats menu.
    public TextMeshProUGUI moneyPerWorkText; //Text displaying how much you make on a work click.
    public TextMeshProUGUI idleWorkersText; //Text displaying the number of idle workers.
    public TextMeshProUGUI moneyPerIdleWorkerText; //Text displaying the money each idle worker makes.
    public TextMeshProUGUI moneyPerSecondText; //Text displaying the number of money per second from idle workers.
    public TextMeshProUGUI pushStrengthText; //Text display push strength.
    public TextMeshProUGUI idlePushersText; //Text displaying the number of idle pushers;
    public TextMeshProUGUI idlePushStrengthText; //Text displaying the strength of idle pushers.
    public TextMeshProUGUI squareResistanceText; //Text displaying the resistance.
    public TextMeshProUGUI rotationsPerMinuteText; //Text displaying how many rotations the player got in the past minute.
    public TextMeshProUGUI spectatorsText; //Text displaying the number of current spectators.
    public TextMeshProUGUI moneyPerSpectatorText; //Text displaying the money a spectator gives per rotation.
    public TextMeshProUGUI moneyPerRotationText; //Text displaying the amount of money made per rotation.

    private bool statsDisplayed = false; //To check if the stats are displayed.

    private void Start()
    {
        showStatsButton.onClick.AddListener(DisplayStats);

        UpdateStats();
    }

    /// <summary>
    /// Only alpha changes here, so the hidden panel still blocks raycasts and stays interactable,
    /// unlike the options panel.
    /// </summary>
    private void DisplayStats()
    {
        if (statsDisplayed)
        {
            //Hide the stats panel.
            statsDisplayed = false;
            statsGroup.alpha = 0;
        }
        else
        {
            //Show the stats panel.
            statsDisplayed = true;
            statsGroup.alpha = 1;
        }
    }

    public void UpdateStats()
    {
        int activeMoneyPerWork = gameManager.GetActiveWorkMoney();
        // The "N0" format adds group separators and no decimals, so 1234567 is shown as
        // "1,234,567".
        string activeMoneyPerWorkString = activeMoneyPerWork.ToString("N0");
        moneyPerWorkText.text = "Money per work button press: " + activeMoneyPerWorkString + " $";

        int idleWorkers = gameManager.GetIdleWorkers();
        idleWorkersText.text = "Number of idle workers: " + idleWorkers;

        int moneyPerWorker = gameManager.GetMoneyPerIdleWorker();
        string moneyPerWorkerString = moneyPerWorker.ToString("N0");
        moneyPerIdleWorkerText.text = "Money per idle worker: " + moneyPerWorkerString + " $";

        int moneyPerSecond = gameManager.GetMoneyPerSecond();
        string moneyPerSecondString = moneyPerSecond.ToString("N0");
        moneyPerSecondText.text = "Total idle money per second: " + moneyPerSecondString + " $";

        int activePushStrength = gameManager.GetActivePushStrength();
        pushStrengthText.text = "Push strength: " + activePushStrength;

        int idlePushers = gameManager.GetIdlePushers();
        idlePushersText.text = "Number of idle pushers: " + idlePushers;

        int idlePushStrength = gameManager.GetIdlePushStrength();
        idlePushStrengthText.text = "Idle pushers' strength: " + idlePushStrength;

        float resistance = gameManager.GetSquareResistance();
        squareResistanceText.text = "Square resistance: " + resistance;

        int spectators = gameManager.GetSpectators();
        spectatorsText.text = "Number of spectators: " + spectators;

        int moneyPerSpectator = gameManager.GetMoneyPerSpectator();
        string moneyPerSpectatorString = moneyPerSpectator.ToString("N0");
        moneyPerSpectatorText.text = "Money per spectator: " + moneyPerSpectatorString + " $";

        int moneyPerRotation = gameManager.GetMoneyPerRotation();
        string moneyPerRotationString = moneyPerRotation.ToString("N0");
        moneyPerRotationText.text = "Total money per rotation: " + moneyPerRotationString + " $";
    }

    /// <summary>
    /// The rotations per minute stat is refreshed on its own, separately from UpdateStats.
    /// </summary>
    public void UpdateRPMStats()
    {
        float rotationsPerMinute = gameManager.GetRotationsPerMinute();
        string rotationsPerMinuteString = rotationsPerMinute.ToString("N0");

        rotationsPerMinuteText.text = "Rotations per minute: " + rotationsPerMinuteString;
    }
}
