using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

//This script manages the transition between scenes.

public class SceneChanger : MonoBehaviour
{
    //Objects that need to move to the next scene.
    public List<GameObject> dontDestroyList;
    //Objects that need to be disabled.
    public List<GameObject> disableList;

    public void LoadEnding()
    {
        //Disable unused objects.
        int count = disableList.Count;

        for (int i = 0; i < count; i++)
        {
            disableList[i].SetActive(false);
        }

        //Prepare objects to move to another scene.
        count = dontDestroyList.Count;

        for(int i = 0; i < count; i++)
        {
            // These objects persist into the Ending scene. RestartGame destroys them so that a
            // reloaded MainScene does not create copies of them.
            DontDestroyOnLoad(dontDestroyList[i]);
        }

        SceneManager.LoadScene("Ending");
    }

    public void LoadCredits()
    {
        SceneManager.LoadScene("Credits");
    }

    public void RestartGame()
    {
        //Destroy all objects needed, restart the scene.
        int count = dontDestroyList.Count;

        for(int i = 0; i < count; i++)
        {
            Destroy(dontDestroyList[i]);
        }

        // These tagged objects are found at runtime, not through the lists, and are destroyed
        // before MainScene is reloaded.
        Destroy(GameObject.FindGameObjectWithTag("FadeParent"));
        Destroy(GameObject.FindGameObjectWithTag("CutsceneController"));

        SceneManager.LoadScene("MainScene");
    }
}
