/*
 * Runs the core loop of a game where the player spins a square. Each frame it turns the square
 * from held pushing and from idle pushers, and counts a rotation every 360 degrees. Repeating
 * invokes pay idle workers, turn the last second's degrees into rotations per minute, advance a
 * play clock and autosave every 15 seconds. BuyUpgrade raises base values or multipliers, unlocks
 * further groups and switches on scene props; it also replays saved upgrades when isLoading is
 * set. Reaching 1000 rotations per minute records the play time and loads the ending.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameManager : MonoBehaviour
{
    #region Enums
    /// <summary>
    /// Additive upgrades add their increaseValue to a base value. Multiplicative ones multiply a
    /// separate multiplier, and the base and multiplier are multiplied together when used.
    /// </summary>
    public enum IncreaseType { Additive, Multiplicative }
    public enum UpgradeType { ActiveWorkMoney, ActivePushStrength, IdleWorker, IdlePusher, IdleWorkMoney, IdlePushStrength, Spectator, BaseRotation, SpectatorMoney, PoliticUpgrades }

    public enum UpgradeGroup {
        Basic,
        Pushers,
        Workers,
        Spectators1,
        Spectators2,
        Spectators3,
        Spectators4,
        Spectators5,
        IdleWorkersAdvanced,
        SubWorkers,
        SubSubWorkers,
        ActiveWork1,
        ActiveWork2,
        WorkAdvanced,
        Politics,
        PoliticsAdvanced1,
        PoliticsAdvanced2,
        Presidential
    };

    /// <summary>
    /// The visible side effect an upgrade has after its values are applied, handled at the end of
    /// BuyUpgrade.
    /// </summary>
    public enum UpgradeInteraction { AddWorkers, SubWorkers, SubSubWorkers, AddPusher, AddSpectators, ActivatePlants, ActivateRug, ActivatePizza, ActivateMusic, ActivateLights }
    #endregion

    #region Vars
    [Header("Main")]
    public GameObject square;
    public AudioController audioController;
    public ListHandler listHandler;
    public StatsHandler statsHandler;
    public SaveManager saveManager;
    public SceneChanger sceneChanger;

    public EndingStats endingStats;

    [Header("Buttons")]
    public Button workButton;
    public Button pushButton;

    [Header("UI")]
    public Transform pusherList;
    public Transform spectatorList;
    public GameObject workerList;
    public GameObject subWorkerList;
    public GameObject subSubWorkerList;
    public Transform workerMoneySpawn;
    public TextMeshProUGUI moneyText;
    public TextMeshProUGUI rotationsText;
    public GameObject moneySpentEffect;
    public ParticleSystem rotationEffect;

    [Header("Resources")]
    private int money;
    private int rotations;
    /// <summary>
    /// Degrees turned since the last counted rotation. RotationActions brings it back below 360.
    /// </summary>
    private float currentAngle;
    private bool pushing;
    /// <summary>
    /// Degrees added this frame by pushing and by idle pushers. Both are reset at the start of each
    /// CalculateRotation.
    /// </summary>
    private float activeRotation;
    private float idleRotation;
    /// <summary>
    /// Worked out once a second by CalculateRPM. AudioController also reads it to set the rotation
    /// sound's pitch.
    /// </summary>
    private float rotationsPerMinute;

    [Header("Values")]
    private float idleActionTime = 1f;
    private int activeWorkMoney = 1;
    private int activeWorkMultiplier = 1;
    private int activePushStrength = 1;
    private int activePushMultiplier = 1;
    private int idleWorkMoney = 1;
    private int idleWorkMultiplier = 1;
    private int idlePushStrength = 1;
    private int idlePushMultiplier = 1;
    private int spectatorMoney = 5;
    private int spectatorMoneyMultiplier = 1;
    private int maxMoney = 1000000000;
    /// <summary>
    /// Running total of degrees turned since the last CalculateRPM call, which reads it and clears
    /// it each second.
    /// </summary>
    private float degreesPerSecond;
    private int idleWorkers;
    private int idlePushers;
    private int spectators;
    /// <summary>
    /// Makes sure the Spectators1 unlock happens only once, whether it comes from a loaded rotation
    /// count in Start or from the first rotation in RotationActions.
    /// </summary>
    private bool spectatorsEnabled = false;

    /// <summary>
    /// Degrees per second of a push when every value is 1. An idle pusher gives a tenth of this.
    /// </summary>
    private float baseRotation = 20f;
    /// <summary>
    /// Raised by BaseRotation upgrades. It multiplies both active and idle rotation, and
    /// GetSquareResistance reports its inverse.
    /// </summary>
    private int resistanceMultiplier = 1;

    [Header("Props")]
    public GameObject plantsObject;
    public GameObject pizzaObject;
    public GameObject rugObject;
    public GameObject boomboxObject;
    public GameObject partyLights;

    /// <summary>
    /// Play clock advanced once a second by CalculateTime and handed to EndingStats when the ending
    /// starts.
    /// </summary>
    private int seconds;
    private int minutes;
    private int hours;
    #endregion

    private void Awake()
    {
        // Loading here, before Start, lets Start build the UI text and check the spectator unlock
        // from the loaded values.
        saveManager.TryLoad();
    }

    private void Start()
    {
        // Each repeating call is found by its method name string, so these names must match the
        // methods below.
        InvokeRepeating("IdleActions", idleActionTime, idleActionTime);
        InvokeRepeating("CalculateRPM", 1f, 1f);
        InvokeRepeating("CalculateTime", 1f, 1f);
        InvokeRepeating("AutoSave", 15f, 15f);
        PrepareUI();

        if (rotations >= 1 && !spectatorsEnabled)
        {
            spectatorsEnabled = true;
            // Passes true, the same flag BuyUpgrade passes while loading. The unlock in
            // RotationActions passes false instead.
            listHandler.UnlockUpgrades(UpgradeGroup.Spectators1, true);
        }
    }


    private void Update()
    {
        CalculateRotation();
    }

    private void CalculateRotation()
    {
        activeRotation = 0;
        idleRotation = 0;

        if (pushing)
        {
            // At default values and 60 frames per second this is 20 * 1 * 1 * 1 / 60, about 0.33
            // degrees per frame or 20 degrees a second.
            activeRotation = baseRotation * resistanceMultiplier * activePushStrength * activePushMultiplier * Time.deltaTime;
            square.transform.Rotate(Vector3.back * activeRotation);
            currentAngle += activeRotation;
        }
            

        if (idlePushers > 0)
        {
            // Each idle pusher gives a tenth of a push, so three pushers at strength 1 give 20 *
            // 0.1 * 3 = 6 degrees a second.
            idleRotation = baseRotation * resistanceMultiplier * 0.1f * idlePushStrength * idlePushMultiplier * idlePushers * Time.deltaTime;
            square.transform.Rotate(Vector3.back * idleRotation);
            currentAngle += idleRotation;
        }

        // One call counts one rotation. The % 360 in RotationActions carries any remainder toward
        // the next rotation.
        if (currentAngle >= 360)
        {
            RotationActions();
        }

        // Summed every frame and cleared by CalculateRPM, so it holds the degrees turned during
        // the last second.
        degreesPerSecond += activeRotation + idleRotation;
    }

    private void PrepareUI()
    {
        moneyText.text = "<color=#00e0ff>Money: </color>" + money.ToString("N0") + " $";
        rotationsText.text = "<color=#00e0ff>Rotations: </color>" + rotations.ToString("N0");
    }

    private void CalculateTime()
    {
        // Called once a second. Seconds roll into minutes at 60, and minutes roll into hours at
        // 60.
        seconds++;

        if (seconds >= 60)
        {
            minutes++;
            seconds = 0;
        }

        if (minutes >= 60)
        {
            hours++;
            minutes = 0;
        }
    }

    private void AutoSave()
    {
        saveManager.SaveGame();
    }

    #region Update Values
    private void UpdateMoney(int amount)
    {
        // Earnings stop once money reaches maxMoney (it can still go over by the last amount added);
        // spending always goes through.
        if(money < maxMoney || amount < 0)
        {
            money += amount;
            moneyText.text = "<color=#00e0ff>Money: </color>" + money.ToString("N0") + " $";
            // Re-checks which upgrade buttons can be afforded after each change to money.
            listHandler.CheckAvailableButtons();
        }
    }

    private void IncreaseActiveWorkMoney(int value) { activeWorkMoney += value; }
    private void IncreaseActiveWorkMultiplier(int value) { activeWorkMultiplier *= value; }
    private void IncreaseActivePushStrength(int value) { activePushStrength += value; }
    private void IncreaseActivePushMultiplier(int value) { activePushMultiplier *= value; }
    private void IncreaseIdleWorkMoney(int value) { idleWorkMoney += value; }
    private void IncreaseIdleWorkMultiplier(int value) { idleWorkMultiplier *= value; }
    private void IncreaseIdlePushStrength(int value) { idlePushStrength += value; }
    private void IncreaseIdlePushMultiplier(int value) { idlePushMultiplier *= value; }
    private void IncreaseIdleWorkers(int value) { idleWorkers += value; }
    private void IncreaseIdlePushers(int value) { idlePushers += value; }
    private void IncreaseSpectators(int value) { spectators += value; }
    private void IncreaseResistanceMultiplier(int value) { resistanceMultiplier *= value; }
    private void IncreaseSpectatorMoney(int value) { spectatorMoney += value; }
    private void IncreaseSpectatorMoneyMultiplier(int value) { spectatorMoneyMultiplier *= value; }
    #endregion

    #region Actions
    public void ActiveWork()
    {
        // A click pays base times multiplier, so a base of 3 with a multiplier of 2 pays 6.
        int amount = activeWorkMoney * activeWorkMultiplier;
        UpdateMoney(amount);
        audioController.PlayEarnMoneySound();
    }

    private void IdleWork()
    {
        // Called once per idle interval, so this equals GetMoneyPerSecond: 2 workers at 1 x 1 pay
        // 2.
        int amount = idleWorkMoney * idleWorkers * idleWorkMultiplier;
        UpdateMoney(amount);
        audioController.PlayEarnMoneySound();
        string text = "<color=#55ff55>+" + amount.ToString("N0") + " $</color>";
        // Spawns a floating green label at the worker money spawn point, moving upward.
        CreateMoneyEffect(workerMoneySpawn, MoneyEffect.Direction.Up, text);
    }

    /// <summary>
    /// StartPush and StopPush bracket a hold. While pushing is set, CalculateRotation adds active
    /// rotation every frame.
    /// </summary>
    public void StartPush()
    {
        pushing = true;
    }

    public void StopPush()
    {
        pushing = false;
    }

    private void IdleActions()
    {
        if(idleWorkers > 0)
        {
            IdleWork();
        }
    }

    public void RotationActions()
    {
        // The modulo keeps the overshoot: an angle of 362.5 becomes 2.5, so no degrees are lost
        // between rotations.
        currentAngle = currentAngle % 360f;
        rotations += 1;
        rotationsText.text = "<color=#00e0ff>Rotations: </color>" + rotations.ToString("N0");
        listHandler.CheckAvailableButtons();
        rotationEffect.Play();
        audioController.PlayRotationSound();

        if (spectators > 0)
        {
            // Spectators pay on every rotation, so 4 spectators at 5 x 1 each pay 20.
            int amount = spectatorMoney * spectatorMoneyMultiplier * spectators;
            UpdateMoney(amount);
            string text = "<color=#55ff55>+" + amount.ToString("N0") + " $</color>";
            CreateMoneyEffect(moneyText.transform, MoneyEffect.Direction.Down, text);
        }

        if (rotations >= 1 && !spectatorsEnabled)
        {
            spectatorsEnabled = true;
            listHandler.UnlockUpgrades(UpgradeGroup.Spectators1, false);
        }
    }
    #endregion

    #region Buy Upgrades
    /// <summary>
    /// Applies an upgrade's effect. A normal purchase needs enough money, charges the cost, plays
    /// the spend sound and saves. With isLoading set, the cost check and all of those steps are
    /// skipped, so saved upgrades can be replayed to rebuild values and props.
    /// </summary>
    public void BuyUpgrade(UpgradeObject upgrade, bool isLoading)
    {
        if (money >= upgrade.cost || isLoading)
        {
            // Each upgrade type maps to its base value when additive and to its multiplier when
            // multiplicative. A type with no case under the chosen kind changes nothing.
            switch (upgrade.increaseType)
            {
                case IncreaseType.Additive:
                    switch (upgrade.type)
                    {
                        case UpgradeType.ActiveWorkMoney: IncreaseActiveWorkMoney(upgrade.increaseValue); break;
                        case UpgradeType.ActivePushStrength: IncreaseActivePushStrength(upgrade.increaseValue); break;
                        case UpgradeType.IdleWorkMoney: IncreaseIdleWorkMoney(upgrade.increaseValue); break;
                        case UpgradeType.IdlePushStrength: IncreaseIdlePushStrength(upgrade.increaseValue); break;
                        case UpgradeType.IdleWorker: IncreaseIdleWorkers(upgrade.increaseValue); break;
                        case UpgradeType.IdlePusher: IncreaseIdlePushers(upgrade.increaseValue); break;
                        case UpgradeType.Spectator: IncreaseSpectators(upgrade.increaseValue); break;
                        case UpgradeType.SpectatorMoney: IncreaseSpectatorMoney(upgrade.increaseValue); break;
                    }
                    break;
                case IncreaseType.Multiplicative:
                    switch (upgrade.type)
                    {
                        case UpgradeType.ActiveWorkMoney: IncreaseActiveWorkMultiplier(upgrade.increaseValue); break;
                        case UpgradeType.ActivePushStrength: IncreaseActivePushMultiplier(upgrade.increaseValue); break;
                        case UpgradeType.IdleWorkMoney: IncreaseIdleWorkMultiplier(upgrade.increaseValue); break;
                        case UpgradeType.IdlePushStrength: IncreaseIdlePushMultiplier(upgrade.increaseValue); break;
                        case UpgradeType.BaseRotation: IncreaseResistanceMultiplier(upgrade.increaseValue); break;
                        case UpgradeType.SpectatorMoney: IncreaseSpectatorMoneyMultiplier(upgrade.increaseValue); break;
                    }
                    break;
            }

            upgrade.bought = true;
            statsHandler.UpdateStats();

            if (!isLoading)
            {
                audioController.PlaySpendMoneySound();

                // Free upgrades skip the charge and its red label.
                if (upgrade.cost > 0)
                {
                    UpdateMoney(-upgrade.cost);
                    string text = "<color=#ff0000>-" + upgrade.cost.ToString("N0") + " $</color>";
                    CreateMoneyEffect(moneyText.transform, MoneyEffect.Direction.Down, text);
                }

                // Saved after the cost is taken, so the save holds the money that is left.
                saveManager.SaveUpgrade(upgrade);
                saveManager.SaveGame();
            }

            if (upgrade.unlocksUpgrades)
            {
                listHandler.UnlockUpgrades(upgrade.groupToUnlock, isLoading);
            }

            // Refreshes the button values after a multiplier or the worker count changes.
            if (upgrade.increaseType == IncreaseType.Multiplicative || upgrade.type == UpgradeType.IdleWorker)
            {
                listHandler.UpdateButtonsValue(isLoading);
            }

            if (upgrade.hasInteraction) {
                switch (upgrade.upgradeInteraction)
                {
                    case UpgradeInteraction.AddWorkers:
                        if (!workerList.activeSelf)
                        {
                            workerList.SetActive(true);
                        }
                        // Shows the first idleWorkers children, so workerList needs at least that
                        // many. Every shown worker restarts its animation at time 0, which keeps
                        // them all in step.
                        for(int i = 0; i < idleWorkers; i++)
                        {
                            workerList.transform.GetChild(i).gameObject.SetActive(true);
                            workerList.transform.GetChild(i).gameObject.GetComponent<Animator>().Play("Miner_animation", -1, 0f);
                        }
                        break;
                    case UpgradeInteraction.SubWorkers:
                        subWorkerList.SetActive(true);
                        // Restarts the main workers' animations at time 0 when the new list
                        // appears.
                        for (int i = 0; i < workerList.transform.childCount; i++)
                        {
                            workerList.transform.GetChild(i).gameObject.GetComponent<Animator>().Play("Miner_animation", -1, 0f);
                        }
                        break;
                    case UpgradeInteraction.SubSubWorkers:
                        subSubWorkerList.SetActive(true);
                        for (int i = 0; i < workerList.transform.childCount; i++)
                        {
                            workerList.transform.GetChild(i).gameObject.GetComponent<Animator>().Play("Miner_animation", -1, 0f);
                        }
                        for (int i = 0; i < subWorkerList.transform.childCount; i++)
                        {
                            subWorkerList.transform.GetChild(i).gameObject.GetComponent<Animator>().Play("Miner_animation", -1, 0f);
                        }
                        break;
                    // Relies on idlePushers already counting this pusher from the additive step
                    // above, so the first pusher shows child 0.
                    case UpgradeInteraction.AddPusher: pusherList.GetChild(idlePushers-1).gameObject.SetActive(true); break;
                    case UpgradeInteraction.AddSpectators:
                        // Shows the first spectators children and leaves ones that are already
                        // active alone.
                        for(int i = 0; i < spectators; i++)
                        {
                            if (!spectatorList.GetChild(i).gameObject.activeSelf) {
                                spectatorList.GetChild(i).gameObject.SetActive(true);
                            }
                        }
                        break;
                    case UpgradeInteraction.ActivatePlants: plantsObject.SetActive(true); break;
                    case UpgradeInteraction.ActivateRug: rugObject.SetActive(true); break;
                    case UpgradeInteraction.ActivatePizza: pizzaObject.SetActive(true); break;
                    case UpgradeInteraction.ActivateMusic:
                        boomboxObject.SetActive(true);
                        // Music starts only when this upgrade is applied, whether it is bought or
                        // loaded.
                        audioController.PlayMusic();
                        break;
                    case UpgradeInteraction.ActivateLights:
                        partyLights.SetActive(true);
                        break;
                }
            }
        }
    }
    #endregion

    private void CalculateRPM()
    {
        // Multiplies the degrees turned in the last second by 60 and divides by 360: 1200 degrees
        // in a second give 200 rotations per minute.
        rotationsPerMinute = (degreesPerSecond * 60) / 360;
        degreesPerSecond = 0;
        statsHandler.UpdateRPMStats();

        // A rate of 1000 rotations per minute, which is 6000 degrees a second, ends the game. The
        // clock is passed to EndingStats before the ending scene loads.
        if (rotationsPerMinute >= 1000)
        {
            endingStats.SetTime(hours, minutes, seconds);
            sceneChanger.LoadEnding();
        }
    }

    public void CreateMoneyEffect(Transform origin, MoneyEffect.Direction dir, string text)
    {
        // Places the label at origin's position, then parents it to origin, so it starts on that
        // point and moves with it. The prefab needs both a TextMeshProUGUI and a MoneyEffect
        // component.
        GameObject effect = Instantiate(moneySpentEffect, origin.position, Quaternion.identity);
        effect.transform.SetParent(origin);
        effect.GetComponent<TextMeshProUGUI>().text = text;
        MoneyEffect moneyEffect = effect.GetComponent<MoneyEffect>();
        moneyEffect.SetDirection(dir);
    }

    #region Getters
    public int GetMoney()
    {
        return money;
    }

    public int GetRotations()
    {
        return rotations;
    }

    public int GetActiveWorkMoney()
    {
        return activeWorkMoney * activeWorkMultiplier;
    }

    public int GetIdleWorkers()
    {
        return idleWorkers;
    }

    public int GetMoneyPerIdleWorker()
    {
        return idleWorkMoney * idleWorkMultiplier;
    }

    public int GetMoneyPerSecond()
    {
        // Equals one IdleWork payout, which happens once per second.
        return GetMoneyPerIdleWorker() * idleWorkers;
    }

    public int GetActivePushStrength()
    {
        return activePushStrength * activePushMultiplier;
    }

    public int GetIdlePushers()
    {
        return idlePushers;
    }

    public int GetIdlePushStrength()
    {
        return idlePushStrength * idlePushMultiplier;
    }

    public float GetSquareResistance()
    {
        // Inverse of the rotation multiplier, so a multiplier of 4 reports 0.25.
        return (1f / resistanceMultiplier);
    }

    public float GetRotationsPerMinute()
    {
        return rotationsPerMinute;
    }

    public int GetSpectators()
    {
        return spectators;
    }

    public int GetMoneyPerSpectator()
    {
        return spectatorMoney * spectatorMoneyMultiplier;
    }

    public int GetMoneyPerRotation()
    {
        // The same amount RotationActions pays out for each counted rotation.
        return spectatorMoney * spectatorMoneyMultiplier * spectators;
    }

    public int GetIdleWorkMultiplier()
    {
        return idleWorkMultiplier;
    }

    public int GetIdlePushMultiplier()
    {
        return idlePushMultiplier;
    }

    public int GetActiveWorkMultiplier()
    {
        return activeWorkMultiplier;
    }

    public int GetActivePushMultiplier()
    {
        return activePushMultiplier;
    }
    public int GetSpectatorMoneyMultiplier()
    {
        return spectatorMoneyMultiplier;
    }

    public float GetCurrentAngle()
    {
        return currentAngle;
    }

    public int GetSeconds() { return seconds; }

    public int GetMinutes() { return minutes; }

    public int GetHours() { return hours; }
    #endregion

    #region Setters
    /// <summary>
    /// These setters change the value only. The money and rotations text is written from them later
    /// by PrepareUI in Start.
    /// </summary>
    public void SetMoney(int amount)
    {
        money = amount;
    }

    public void SetRotations(int amount)
    {
        rotations = amount;  
    }

    public void SetCurrentAngle(float angle)
    {
        currentAngle = angle;
        // Rotate is relative, so the square shows the saved angle only if it is still at its scene
        // rotation. A second call turns it further by that angle.
        square.transform.Rotate(Vector3.back * angle);
    }

    public void SetSeconds(int n)
    {
        seconds = n;
    }

    public void SetMinutes(int n)
    {
        minutes = n;
    }

    public void SetHours(int n)
    {
        hours = n;
    }
    #endregion
}
