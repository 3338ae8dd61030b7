/*
 * Runs the credits scene. It gives every Prop-tagged object an EndingProps component that throws
 * it across the view, hides any party lights and shows the play time from EndingStats. After
 * startTime it scrolls the credits panel upward at 2 units per second for stopTime seconds.
 */
using UnityEngine;
using TMPro;

public class CreditsController : MonoBehaviour
{
    public float startTime = 2f;
    public float stopTime = 10f;

    private GameObject[] propList;
    public Transform creditsPanel;
    private float moveSpeed;

    public TextMeshProUGUI timeText;

    private void Start()
    {
        propList = GameObject.FindGameObjectsWithTag("Prop");
        int propCount = propList.Length;
        for (int i = 0; i < propCount; i++)
        {
            propList[i].AddComponent(typeof(EndingProps));
        }

        if (FindObjectOfType<PartyLights>())
        {
            FindObjectOfType<PartyLights>().gameObject.SetActive(false);
        }

        Invoke("StartCredits", startTime);

        timeText.text = FindObjectOfType<EndingStats>().GetTime();
    }

    private void Update()
    {
        creditsPanel.Translate(Vector3.up * moveSpeed * Time.deltaTime);
    }

    private void StartCredits()
    {
        moveSpeed = 2f;
        Invoke("StopCredits", stopTime);
    }

    private void StopCredits()
    {
        moveSpeed = 0f;
    }
}
