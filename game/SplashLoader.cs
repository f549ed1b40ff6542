/*
 * Splash screen that stretches its background over the whole screen, waits four seconds, then
 * loads Menu if the sign-in credit flag is set, or SignInPage otherwise.
 */
using UnityEngine;
using System.Collections;

public class SplashLoader : MonoBehaviour {
    public GUITexture bg;
	// Use this for initialization
	void Start () {
        bg.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
        StartCoroutine(LoadMenu());
	}

    IEnumerator LoadMenu()
    {
        yield return new WaitForSeconds(4f);
        if (JAllCalls.IsSignInGoogleCreditGet())
            Application.LoadLevel("Menu");
        else
            Application.LoadLevel("SignInPage");
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
