/*
 * Data asset describing one upgrade, created from the asset menu. UpgradeDetails reads its name,
 * description, price or rotation requirement, type and increase to build card labels, and the
 * status fields at the end are stored on the asset itself.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewObject", menuName = "ScriptableObjects/UpgradeObject", order = 1)]
public class UpgradeObject : ScriptableObject
{
    [Header("Name and description")]
    public string upgradeName;
    [TextArea]
    public string upgradeDescription;

    [Header("Values")]
    public GameManager.UpgradeType type;
    public int cost;
    public GameManager.IncreaseType increaseType;
    /// <summary>
    /// Read as an amount added or as a factor, depending on increaseType.
    /// </summary>
    public int increaseValue;

    [Header("Group and requirements")]
    public GameManager.UpgradeGroup group;
    /// <summary>
    /// When above zero, the card shows this requirement instead of cost.
    /// </summary>
    public int rotationsRequired;

    [Header("Unlocks")]
    public bool unlocksUpgrades;
    public GameManager.UpgradeGroup groupToUnlock;

    [Header("Specific interactions")]
    public bool hasInteraction;
    public GameManager.UpgradeInteraction upgradeInteraction;

    [Header("Status variables")]
    public bool bought;
    public bool available;
    public int id;
}
