/*
 * Drives one shop button for one upgrade. Initialize binds the upgrade and GameManager and dims
 * the button, CheckAvailable (also called later by ListHandler) turns it on or off, and a click on
 * an enabled button hides it and asks GameManager to buy the upgrade.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//This script manages individual upgrade buttons and registers clicks on them.

public class UpgradeButton : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    private bool isNew = true; //Keeps track of new displayed buttons.
    public Sprite regularSprite;

    private UpgradeDetails upgradeDetails;
    private UpgradeObject upgradeObject;
    private GameManager gameManager; //Reference the GameManager script to subtract money and buy upgrades.
    private CanvasGroup canvasGroup;

    private bool isEnabled = false; //Used to check if the button is interactable.

    public void Initialize(UpgradeObject uo, GameManager gm)
    {
        canvasGroup = GetComponent<CanvasGroup>();
        // Starts dimmed with isEnabled false, and CheckAvailable then lights it if it already
        // qualifies.
        canvasGroup.alpha = 0.4f;
        gameManager = gm;

        upgradeDetails = GetComponent<UpgradeDetails>();
        upgradeObject = uo;

        upgradeDetails.InitializeDetails(uo);

        CheckAvailable();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(isEnabled)
        {
            gameObject.SetActive(false);
            gameManager.BuyUpgrade(upgradeObject, false);
        }

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if(isNew && isEnabled)
        {
            gameObject.GetComponent<Image>().sprite = regularSprite;
            isNew = false;
        }
        // Hover grows the button by 2%, while exit sets the scale back to one instead of dividing,
        // so the button is expected to rest at unit scale.
        gameObject.transform.localScale *= 1.02f;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        gameObject.transform.localScale = Vector3.one;
    }

    public void UpdateValue()
    {
        upgradeDetails.UpdateValue();
    }

    public void CheckAvailable()
    {
        // Money-gated upgrades (no rotation requirement) switch both ways: with cost 50, money 49
        // dims the button and 50 enables it. Rotation-gated ones only switch on, once rotations
        // reach the requirement, and then mark their details as unlocked.
        if (upgradeObject.rotationsRequired == 0)
        {
            if (isEnabled == true && gameManager.GetMoney() < upgradeObject.cost)
            {
                isEnabled = false;

                canvasGroup.alpha = 0.4f;
            }
            else if (isEnabled == false && gameManager.GetMoney() >= upgradeObject.cost)
            {
                isEnabled = true;

                canvasGroup.alpha = 1;
            }
        }
        else
        {
            if(isEnabled == false && gameManager.GetRotations() >= upgradeObject.rotationsRequired)
            {
                isEnabled = true;

                canvasGroup.alpha = 1;
                upgradeDetails.SetUnlocked();
            }
        }
    }

    public UpgradeObject GetUpgradeObject()
    {
        return upgradeObject;
    }

    public bool GetEnabled()
    {
        return isEnabled;
    }
}
