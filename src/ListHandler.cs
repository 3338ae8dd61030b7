using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//This script manages the display of upgrade buttons in the shop.

public class ListHandler : MonoBehaviour
{
    public GameObject buttonPrefab; //A prefab for the buttons.
    public RectTransform content; //Parent object of the buttons.
    public GameManager gameManager;

    public List<UpgradeObject> upgradeObjectList; //All possible upgrades that can be unlocked.
    private List<UpgradeButton> upgradeButtonList; //All upgrade buttons generated.

    private void Start()
    {
        //Initialize and generate the list of buttons.
        upgradeButtonList = new List<UpgradeButton>();
        // Sorting must come before CreateList, because buttons are created in list order and later
        // loops pair upgradeButtonList[i] with upgradeObjectList[i].
        OrderList();
        CreateList();
    }

    public void CreateList()
    {
        // Buttons are created for every upgrade, even hidden ones, so both lists always have the
        // same length and order.
        int count = upgradeObjectList.Count;

        for(int i = 0; i < count; i++)
        {
            //Generate upgrade buttons parented in the content object.
            UpgradeButton upgradeButton = Instantiate(buttonPrefab, content).GetComponent<UpgradeButton>();

            //Add upgrade details to these buttons.
            upgradeButton.Initialize(upgradeObjectList[i], gameManager);

            //Add upgrade buttons to the list.
            upgradeButtonList.Add(upgradeButton);

            //If the upgrade is not available or already bought, disable it.
            if (!upgradeObjectList[i].available || upgradeObjectList[i].bought == true)
            {
                // Hidden buttons stay in upgradeButtonList so the indices still line up with
                // upgradeObjectList.
                upgradeButton.gameObject.SetActive(false);
            }

        }
    }

    private void OrderList()
    {
        //Order the list by the cost in increasing order.
        upgradeObjectList.Sort((x, y) => x.cost.CompareTo(y.cost));
    }

    public void UnlockUpgrades(GameManager.UpgradeGroup group, bool isLoading)
    {
        int count = upgradeObjectList.Count;

        // During loading the buttons may not exist yet, so only the data objects are marked
        // available and CreateList later decides which buttons to show.
        if (isLoading)
        {
            //Search for the right group of upgrades that need to be unlocked.
            //Also make sure to unlock them in the list object and not in the buttons.

            for (int i = 0; i < count; i++)
            {
                if (upgradeObjectList[i].group == group)
                {
                    upgradeObjectList[i].available = true;
                }
            }
        }
        else
        {


            // This branch relies on upgradeButtonList matching upgradeObjectList by index, which
            // holds only after CreateList has run.
            for (int i = 0; i < count; i++)
            {
                //Get the upgrade button.
                UpgradeButton upgradeButton = upgradeButtonList[i];

                //Search for the right group of upgrades that need to be unlocked.
                if (upgradeButton.GetUpgradeObject().group == group &&
                    upgradeButton.GetUpgradeObject().bought == false)
                {
                    // The button's upgrade and upgradeObjectList[i] are the same entry because
                    // both lists share one order.
                    upgradeObjectList[i].available = true;

                    //Display available buttons.
                    upgradeButton.gameObject.SetActive(true);
                }
            }
        }
    }

    public void UpdateButtonsValue(bool isLoading)
    {
        // While loading, the buttons may not be created yet, so nothing is updated.
        if(!isLoading)
        {
            //Iterate through all unlocked buttons and update their values.
            int count = upgradeObjectList.Count;

            for (int i = 0; i < count; i++)
            {
                UpgradeButton upgradeButton = upgradeButtonList[i];

                //Make sure to update only the value type upgrades.
                if(upgradeButton.GetUpgradeObject().increaseType == GameManager.IncreaseType.Additive)
                {
                    upgradeButton.UpdateValue();
                }
            }
        }
    }

    public void CheckAvailableButtons()
    {
        int count = upgradeObjectList.Count;

        for (int i = 0; i < count; i++)
        {
            upgradeButtonList[i].CheckAvailable();
        }
    }

    public void ResetUpgrades()
    {
        int count = upgradeObjectList.Count;

        //Reset all unlocked upgrades.
        for (int i = 0; i < count; i++)
        {
            upgradeObjectList[i].bought = false;

            //Reset the starting locked/unlocked upgrades.
            if(upgradeObjectList[i].group != GameManager.UpgradeGroup.Basic)
            {
                upgradeObjectList[i].available = false;
            }
            else
            {
                upgradeObjectList[i].available = true;
            }
        }
    }

    public int GetUpgradeCount()
    {
        return upgradeObjectList.Count;
    }

    /// <summary>
    /// This looks up by the id field and not by list position, because sorting by cost changes the
    /// positions. It returns null if no upgrade has that id.
    /// </summary>
    public UpgradeObject GetUpgradeObject(int id)
    {
        //Get the upgrade with the given id.
        return upgradeObjectList.Find(upgrade => upgrade.id == id);
    }
}
