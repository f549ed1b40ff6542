/*
 * Sign-in screen. After a Google sign-in callback, it credits 250 coins once, guarded by a stored
 * flag, then shows the loading object and loads the Menu scene. A guest goes straight to Menu
 * without any credit.
 */
using UnityEngine;

public class SignInPage : MonoBehaviour
{
    public static SignInPage instance;
    public GameObject loadingObj;
     void Awake()
    {
        instance = this;
    }

    public void onSigIn()
    {
        if (JAllCalls.instance)
            JAllCalls.instance.SignInGoogle();
    }

    public void OnCallBackSignWithGoogle()
    {
        if (!JAllCalls.IsSignInGoogleCreditGet())
        {
            JAllCalls.SetIsSignInGoogleCreditGet("true");
            if (JNotification.instance)
                JNotification.instance.ToastMessage("Successfully Get 250 Coins for Sign In");
            GameData.SetCoins(GameData.GetCoins() + 250);
        }
        loadingObj.SetActive(true);
        Application.LoadLevel("Menu");
    }

    public void OnGuest()
    {
        loadingObj.SetActive(true);
        Application.LoadLevel("Menu");
    }
}
