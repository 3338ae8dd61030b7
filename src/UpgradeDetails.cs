/*
 * Fills an upgrade card's text fields from an UpgradeObject asset and keeps its value label in
 * step with the GameManager's current multipliers. InitializeDetails must run first, because it
 * stores both the asset and the GameManager reference that SetUnlocked and UpdateValue later read.
 * The cost label shows either a rotation requirement or a money price. The value label shows
 * additive amounts already scaled by live multipliers, and multiplicative factors as raw numbers.
 * UpdateValue redoes only the scaled additive labels, so it can be called again whenever
 * multipliers change.
 */
using UnityEngine;
using TMPro;

public class UpgradeDetails : MonoBehaviour
{
    public UpgradeObject upgradeObject;
    public TextMeshProUGUI upgradeName;
    public TextMeshProUGUI upgradeDescription;
    public TextMeshProUGUI upgradeCost;
    public TextMeshProUGUI upgradeValue;

    private GameManager gameManager;

    public void InitializeDetails(UpgradeObject uo)
    {
        // Looked up here, not in Awake, so the reference exists before the multiplier getters
        // below are called; UpdateValue depends on this having run.
        gameManager = FindObjectOfType<GameManager>();
        upgradeObject = uo;
        upgradeName.text = upgradeObject.upgradeName;
        upgradeDescription.text = upgradeObject.upgradeDescription;
        // A rotation requirement above zero replaces the price entirely, e.g. 10 gives "10
        // rotations"; otherwise a cost of 12500 shows as "12,500$" under an English culture, since
        // N0 adds group separators and no decimals.
        if (upgradeObject.rotationsRequired > 0)
        {
            upgradeCost.text = upgradeObject.rotationsRequired + " rotations";
        }
        else
        {
            upgradeCost.text = upgradeObject.cost.ToString("N0") + "$";
        }

        switch (upgradeObject.increaseType)
        {
            // Additive labels show the real gain: multiplication binds before string
            // concatenation, so an increaseValue of 5 with a work multiplier of 3 reads "Work
            // money +15$".
            case GameManager.IncreaseType.Additive:
                switch (upgradeObject.type)
                {
                    case GameManager.UpgradeType.ActiveWorkMoney:
                        upgradeValue.text = "Work money +" + upgradeObject.increaseValue * gameManager.GetActiveWorkMultiplier() + "$";
                        break;
                    case GameManager.UpgradeType.ActivePushStrength:
                        upgradeValue.text = "Push strength +" + upgradeObject.increaseValue * gameManager.GetActivePushMultiplier();
                        break;
                    // Scaled by the idle worker count as well, so the label shows the total for
                    // all workers: 2 per worker with 4 workers and multiplier 1 reads "+8$".
                    case GameManager.UpgradeType.IdleWorkMoney:
                        upgradeValue.text = "Idle work money +" + upgradeObject.increaseValue * gameManager.GetIdleWorkers() * gameManager.GetIdleWorkMultiplier() + "$";
                        break;
                    case GameManager.UpgradeType.IdlePushStrength:
                        upgradeValue.text = "Idle push strength +" + upgradeObject.increaseValue * gameManager.GetIdlePushMultiplier();
                        break;
                    // Counts of workers, pushers and spectators are shown unscaled, and
                    // UpdateValue leaves them alone for that reason.
                    case GameManager.UpgradeType.IdleWorker:
                        upgradeValue.text = "Idle workers +" + upgradeObject.increaseValue;
                        break;
                    case GameManager.UpgradeType.IdlePusher:
                        upgradeValue.text = "Idle pushers +" + upgradeObject.increaseValue;
                        break;
                    case GameManager.UpgradeType.Spectator:
                        upgradeValue.text = "Spectators +" + upgradeObject.increaseValue;
                        break;
                    case GameManager.UpgradeType.SpectatorMoney:
                        upgradeValue.text = "Spectator money +" + upgradeObject.increaseValue * gameManager.GetSpectatorMoneyMultiplier() + "$";
                        break;
                    // Any type not listed in either inner switch assigns no text, so upgradeValue
                    // keeps whatever it held before.
                    case GameManager.UpgradeType.PoliticUpgrades:
                        upgradeValue.text = "Unlock new upgrades";
                        break;
                }
                break;
            // Multiplicative factors are printed as stored, without reference to current
            // multipliers.
            case GameManager.IncreaseType.Multiplicative:
                switch (upgradeObject.type)
                {
                    case GameManager.UpgradeType.ActiveWorkMoney:
                        upgradeValue.text = "Work money x" + upgradeObject.increaseValue;
                        break;
                    case GameManager.UpgradeType.ActivePushStrength:
                        upgradeValue.text = "Push strength x" + upgradeObject.increaseValue;
                        break;
                    case GameManager.UpgradeType.IdleWorkMoney:
                        upgradeValue.text = "Idle work money x" + upgradeObject.increaseValue;
                        break;
                    case GameManager.UpgradeType.IdlePushStrength:
                        upgradeValue.text = "Idle push strength x" + upgradeObject.increaseValue;
                        break;
                    case GameManager.UpgradeType.BaseRotation:
                        // Shown as a divisor rather than a factor, so a value of 2 reads "Square
                        // resistance /2".
                        upgradeValue.text = "Square resistance /" + upgradeObject.increaseValue;
                        break;
                    case GameManager.UpgradeType.SpectatorMoney:
                        upgradeValue.text = "Spectator money x" + upgradeObject.increaseValue;
                        break;
                }
                break;
        }
    }

    public void SetUnlocked()
    {
        // Only spectator upgrades relabel their cost; every other type keeps the cost text set in
        // InitializeDetails.
        if (upgradeObject.type == GameManager.UpgradeType.Spectator)
        {
            upgradeCost.text = "Unlock";
        }
    }

    /// <summary>
    /// Refreshes only the additive-style text whose numbers depend on multipliers; a
    /// multiplicative upgrade keeps its "x" label.
    /// </summary>
    public void UpdateValue()
    {
        if (upgradeObject.increaseType != GameManager.IncreaseType.Additive)
        {
            return;
        }
        // Only the cases whose text uses GameManager multipliers are repeated here, with the same
        // formulas as InitializeDetails so the two labels stay identical.
        switch (upgradeObject.type)
        {
            case GameManager.UpgradeType.ActiveWorkMoney:
                upgradeValue.text = "Work money +" + upgradeObject.increaseValue * gameManager.GetActiveWorkMultiplier() + "$";
                break;
            case GameManager.UpgradeType.ActivePushStrength:
                upgradeValue.text = "Push strength +" + upgradeObject.increaseValue * gameManager.GetActivePushMultiplier();
                break;
            case GameManager.UpgradeType.IdleWorkMoney:
                upgradeValue.text = "Idle work money +" + upgradeObject.increaseValue * gameManager.GetIdleWorkers() * gameManager.GetIdleWorkMultiplier() + "$";
                break;
            case GameManager.UpgradeType.IdlePushStrength:
                upgradeValue.text = "Idle push strength +" + upgradeObject.increaseValue * gameManager.GetIdlePushMultiplier();
                break;
            case GameManager.UpgradeType.SpectatorMoney:
                upgradeValue.text = "Spectator money +" + upgradeObject.increaseValue * gameManager.GetSpectatorMoneyMultiplier() + "$";
                break;
        }
    }
}
