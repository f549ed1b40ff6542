/*
 * Wraps the Google Play game services connection for the rest of the game. Other scripts reach it
 * through the static instance set in Awake and use it to sign in or out, show the achievements or
 * leaderboard UI, unlock achievements and submit scores. Connection outcomes arrive through the
 * event subscribed in Start, and a successful connection is passed on to JAllCalls. Leaderboard
 * display uses a one-shot subscription that the loaded handler removes again, so each request
 * produces one popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class JGameServices : MonoBehaviour {

    public static JGameServices instance;

    /// <summary>
    /// Holds seven entries; its length is read as the bound in UnlockAchivements.
    /// </summary>
    string[] ACHID = { "CgkIn4jep5kIEAIQAA",//JUST_BEGINNING
                       "CgkIn4jep5kIEAIQAQ",//10_LEVELS,
                       "CgkIn4jep5kIEAIQAg",//10_T_RACINGS,
                       "CgkIn4jep5kIEAIQBA",//20_T_RACINMGS
                       "CgkIn4jep5kIEAIQBQ",//50_T_RACINGS,
                       "CgkIn4jep5kIEAIQBQ",//100_T_RACINGS
                       "CgkIn4jep5kIEAIQBQ"//500_T_RACINGS
                     };


	string PlusUrl = string.Empty;

	void Awake(){
		// Store page address made by appending the running app's bundle identifier to the store
		// details query.
		PlusUrl = "https://play.google.com/store/apps/details?id="+Application.identifier;
    // Each JGameServices that wakes overwrites instance, so with several in a scene the last one
    // awake is the one used.
    instance = this;
	}
	void Start () {
		// Subscribed once per component; the handler is how a SignIn request learns whether it
		// succeeded.
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
    }

    public bool IsConnected()
    {
        if (!GooglePlayConnection.CheckState())
        {
            return false;
        }
        return true;
    }

    public void SignIn() {
		GooglePlayConnection.Instance.Connect();
	}

	public void SignOut() {
		GooglePlayConnection.Instance.Disconnect();
	}

	public void ShowAchivements() {
		if(GooglePlayConnection.CheckState()) {

			GooglePlayManager.Instance.ShowAchievementsUI();

		} else{
            // When not connected this only starts sign-in and the achievements UI is not opened
            // afterwards, so the caller has to ask again once connected.
            SignIn();
        }

    }

	public void UnlockAchivements(int Ach_Index) {

        // The index is bounded by ACHID's seven entries but the id sent comes from
        // ZalviLin.googleAchievementIDs, so that array needs at least seven entries, and the index
        // must not be negative.
        if (Ach_Index < ACHID.Length)
        {
            GooglePlayManager.Instance.UnlockAchievementById(ZalviLin.googleAchievementIDs[Ach_Index]);
        }
    }

	public void ResetAllAchivements() {

		GooglePlayManager.Instance.ResetAllAchievements();
	}

	public void ShowLeaderBoard() {

        if (GooglePlayConnection.CheckState())
        {
            // Added on every request and removed by OnLeaderBoardsLoaded, so each request gets
            // exactly one score popup.
            GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
            GooglePlayManager.Instance.ShowLeaderBoardsUI();
        }
        else
        {
            SignIn();
        }
    }

	public void SubmitScore(int _score) {

        // Scores always go to the single leaderboard whose id ZalviLin holds.
        GooglePlayManager.Instance.SubmitScoreById(ZalviLin.googleLeaderBoardAndroidID, _score);
    }

	public void SetGPlus(float x, float y) {
	}

	public void ShowGPlus() {
	}

	public void HideGplus() {
	}
	// Update is called once per frame
	void Update () {
		
	}

	private void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		if(result.IsSuccess) {

            // The JAllCalls callback is skipped when no instance exists; the success log still
            // happens.
            if (JAllCalls.instance)
            {
                JAllCalls.instance.CallBackSignInGoogle();
            }
            Debug.Log ("Connected!");
		} else {
			Debug.Log ("Cnnection failed with code: " + result.code.ToString ());
		}
	}


	//--------------------------------------
	// EVENTS
	//--------------------------------------
	void OnAchivmentsLoaded(GooglePlayResult result) {
		// Unsubscribes first, so each subscription produces one run of this handler.
		GooglePlayManager.ActionAchievementsLoaded -= OnAchivmentsLoaded;

		//Check request status
		if(result.IsSucceeded) {
			foreach(GPAchievement a in  GooglePlayManager.Instance.Achievements) {
				Debug.Log(a.Id);
				Debug.Log(a.Name);
				Debug.Log(a.Description);
				Debug.Log(a.Type);
				Debug.Log(a.State);
				Debug.Log(a.CurrentSteps);
				Debug.Log(a.TotalSteps);
			}


			Debug.Log("Total Achievements:" + GooglePlayManager.Instance.Achievements.Count.ToString());
		} else {
			AN_PoupsProxy.showMessage("Achievments Loaded error: ", result.Message, AndroidDialogTheme.ThemeDeviceDefaultDark);
		}
	}

	void OnLeaderBoardsLoaded(GooglePlayResult result) {
		GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;
		if(result.IsSucceeded) {
			// A missing board gives a not-found popup; otherwise the popup shows the current
			// player's all-time score among friends, as a long value.
			if (GooglePlayManager.Instance.GetLeaderBoard(ZalviLin.googleLeaderBoardAndroidID) == null)
			{
				AN_PoupsProxy.showMessage("Leader boards loaded", ZalviLin.googleLeaderBoardAndroidID + " not found in leader boards list", AndroidDialogTheme.ThemeDeviceDefaultDark);
			}
			else {
				AN_PoupsProxy.showMessage(ZalviLin.googleLeaderBoardAndroidName + "  score", GooglePlayManager.Instance.GetLeaderBoard(ZalviLin.googleLeaderBoardAndroidID).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.FRIENDS).LongScore.ToString(), AndroidDialogTheme.ThemeDeviceDefaultDark);
			}

		} else {
            AN_PoupsProxy.showMessage("Leader-Boards Loaded error: ", result.Message, AndroidDialogTheme.ThemeDeviceDefaultDark);
		}
	}
}
