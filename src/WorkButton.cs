/*
 * Turns a held press on the button into repeated work: while the pointer is down, Update calls
 * ActiveWork at most once per 0.2 seconds and spawns floating text with the money earned. canWork
 * acts as the cooldown gate, and a delayed EnableWork call reopens it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WorkButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public GameManager gameManager;
    public GameObject moneyEarnedEffect;

    private float workTimer = 0.2f;
    private bool canWork = true;
    private bool buttonPressed = false;

    // Update is called once per frame
    void Update()
    {
        if (canWork && buttonPressed)
        {
            gameManager.ActiveWork();
            canWork = false;
            // Invoke looks the method up by its string name, so renaming EnableWork without
            // updating this string would leave canWork false for good.
            Invoke("EnableWork", workTimer);
            // The amount is read after ActiveWork has run, so the label shows GetActiveWorkMoney
            // as it stands at that point.
            string txt = "<color=#55ff55>+" + gameManager.GetActiveWorkMoney().ToString("N0") + " $</color>";
            gameManager.CreateMoneyEffect(transform, MoneyEffect.Direction.Up, txt);
        }       
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        buttonPressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        buttonPressed = false;
    }

    void EnableWork()
    {
        canWork = true;
    }
}
