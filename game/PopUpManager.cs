using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message popup of the menu and the game: one text per kind of message, shown with the buttons
/// of the kind asked for. Every button of the popup closes it.
/// </summary>
public class PopUpManager : MonoBehaviour
{
	public static PopUpManager instance;

	public enum TypeOfButton { ok, yesNo, retry }
	public enum TypeOfMessage { youtubsubsSucc, playerIsUnlock_Succ, levelisUnlock_Succ, insufficentCoins, pleaseWait, noAdsPurchased, unlockAllLevelPurchased, unlockAllPlayerPurchased, purchasedCoins, inAppDealAvailable }

	public GameObject popUpPanel;
	public Text messageText;
	/// <summary>
	/// The button sets, indexed by TypeOfButton.
	/// </summary>
	public GameObject[] buttons;

	/// <summary>
	/// Indexed by TypeOfMessage.
	/// </summary>
	string[] messages = new string[] {
		"Thank you for subscribing to our channel",
		"Car is unlocked, enjoy the ride",
		"Level is unlocked",
		"Not enough coins",
		"Please wait, loading the video",
		"Ads are removed",
		"All levels are unlocked",
		"All cars are unlocked",
		"Coins are added",
		"A special deal is waiting in the shop"
	};

	void Awake()
	{
		instance = this;
	}

	public void SetMessage(TypeOfButton button, TypeOfMessage message)
	{
		popUpPanel.SetActive(true);
		messageText.text = messages[(int)message];
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].SetActive(i == (int)button);
		}
	}

	public void OnClosePopUP()
	{
		popUpPanel.SetActive(false);
	}
}
