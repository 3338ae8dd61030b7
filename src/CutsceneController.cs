/*
 * Drives the ending cutscene on a timer. The square spins faster and faster, and a warp sound
 * plays at once. The camera shakes from 8 seconds, cracks appear one every half second from 10
 * seconds, and a white fade starts at 13.4 seconds. At full white the fade panel and this object
 * are kept alive across the scene load, the credits scene loads, and the panel fades back out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CutsceneController : MonoBehaviour
{
    public List<GameObject> crackList;
    public Canvas fadeParent;
    public Image fadePanel;
    public CameraShake cameraShake;

    private AudioController audioController;
    private GameObject square;
    private SceneChanger sceneChanger;
    private float rotationSpeed = 2500f;
    private float acceleration = 100f;
    private int currentCrack;
    private float fadeTime = 2f;
    private bool onCredits;
    private string finishTime;

    private void Start()
    {
        square = GameObject.FindGameObjectWithTag("Square");
        audioController = FindObjectOfType<AudioController>();
        sceneChanger = FindObjectOfType<SceneChanger>();
        audioController.PlayWarpSound();

        Invoke("ActivateCameraShake", 8f);
        InvokeRepeating("ActivateCrack", 10f, 0.5f);
        Invoke("ActivateFade", 13.4f);
    }

    private void Update()
    {
        if (!onCredits)
        {
            square.transform.Rotate(Vector3.back * rotationSpeed * Time.deltaTime);
            // Speed grows by 100 degrees per second every second, starting from 2500, so after 10
            // seconds the square turns at 3500 degrees per second.
            rotationSpeed += acceleration * Time.deltaTime;
        }
    }

    private void ActivateCameraShake()
    {
        cameraShake.ActivateCameraShake();
    }

    private void ActivateCrack()
    {
        // crackList must hold at least one entry. The repeat is cancelled right after the last
        // crack is shown.
        crackList[currentCrack].SetActive(true);
        currentCrack += 1;
        audioController.PlayCrackSound();
        if (currentCrack >= crackList.Count)
        {
            CancelInvoke("ActivateCrack");
        }
    }

    private void ActivateFade()
    {
        StartCoroutine(Fade());
    }

    private IEnumerator Fade()
    {
        float alpha = 0;
        
        while (alpha <= fadeTime)
        {
            fadePanel.color = new Color(1, 1, 1, alpha);
            yield return null;
            alpha += Time.deltaTime;
        }

        DontDestroyOnLoad(fadeParent);
        DontDestroyOnLoad(this.gameObject);
        // Set before loading, so that Update stops rotating the square once the credits scene
        // takes over.
        onCredits = true;
        sceneChanger.LoadCredits();
        alpha = fadeTime;

        while (alpha >= 0)
        {
            fadePanel.color = new Color(1, 1, 1, alpha);
            yield return null;
            alpha -= Time.deltaTime;
        }
    }
}
