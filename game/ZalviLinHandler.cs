using UnityEngine;

/// <summary>
/// The studio's own promotion pages on the services object: the small banner, the big page, the two
/// exit pages and the free-credit page. The banner and the big page are not shown once ads are off.
/// </summary>
public class ZalviLinHandler : MonoBehaviour
{
	public static ZalviLinHandler instance;

	public GameObject cBanner;
	public GameObject cBigAd;
	public GameObject exitPage;
	public GameObject exitPage2;
	public GameObject freeCredit;

	public Vector3 cBannerFailPos;
	public Vector3 cBannerComPos;

	void Awake()
	{
		instance = this;
	}

	public void ShowCBannerAds()
	{
		if (JAllCalls.instance && JAllCalls.instance.IsAdsDisable())
			return;
		cBanner.SetActive(true);
	}

	public void ShowCBigAds()
	{
		if (JAllCalls.instance && JAllCalls.instance.IsAdsDisable())
			return;
		cBigAd.SetActive(true);
	}

	public void ShowExitPage()
	{
		exitPage.SetActive(true);
	}

	public void ShowExitPage2()
	{
		exitPage2.SetActive(true);
	}

	public void ShowFreeCredit()
	{
		freeCredit.SetActive(true);
	}

	public void HideAll()
	{
		cBanner.SetActive(false);
		cBigAd.SetActive(false);
		exitPage.SetActive(false);
		exitPage2.SetActive(false);
		freeCredit.SetActive(false);
	}

	public void ShowMoreGame()
	{
		Application.OpenURL(ZalviLin.moreGameUrlAndroid);
	}

	/// <summary>
	/// "Fail" places the small banner for the level-failed page, "Com" for the level-completed one.
	/// </summary>
	public void ChangePositionOfCBanner(string at)
	{
		if (at == "Fail")
			cBanner.transform.localPosition = cBannerFailPos;
		else if (at == "Com")
			cBanner.transform.localPosition = cBannerComPos;
	}
}
