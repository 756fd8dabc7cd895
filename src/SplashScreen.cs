/*
 * Shows the splash image on the first load of this scene in a run and loads scene index 1 one
 * second later. The static flag makes any later load of this scene quit the application, and
 * Escape quits at any time.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {

    public GameObject splashImage;

    private static bool splashScreenShown = false;

    void Start()
    {
        if (! splashScreenShown)
        {
            splashScreenShown = true;
            splashImage.SetActive(true);
            StartCoroutine(DoStuff());
        }
        else
        {
            splashImage.SetActive(false);
            Application.Quit();
        }
       
    }

    IEnumerator DoStuff()
    {
        yield return new WaitForSeconds(1);
        Application.LoadLevel(1);
    }

    void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }
}
