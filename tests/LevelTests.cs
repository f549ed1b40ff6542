using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class LevelTests : GameTest
{
	static GameManager Game { get { return GameManager.instance; } }
	static float Scale(GameObject g) { return g.transform.localScale.x; }

	// The chosen level and car at the level's start point, the skybox by level parity, the
	// camera on the car, and the path camera starting the timer and the controls.
	[Fact]
	public void LevelStartsWithTheChosenLevelAndCar()
	{
		PlayerPrefs.SetString("IsLevelUnlock2OfMode1", "true");
		PlayerPrefs.SetString("IsVehicleUnlock3OfMode1", "true");
		ToMenu();
		Do("tap Menu.OnPlayAtMenu\nwait 1\nclick Level2\nwait 1\ntap Menu.OnNextPlayer\nwait 0.4\ntap Menu.OnNextPlayer\nwait 0.4\ntap Menu.OnPlayAt_Player\nwait 5");
		Transform car = Object.FindObjectOfType<RCC_Camera>().playerCar;
		Assert.Equal("Car(Clone)", car.name);
		Assert.Equal(Game.carPos[2].transform.position.x, car.position.x);
		Assert.Equal(3, GameData.GetVehicleNo());
		Assert.True(Game.Levels[2].activeSelf);
		Assert.Same(Game.skybox1, RenderSettings.skybox);
		Assert.Equal("2:59", Game.timerText.text);
		Assert.True(Game.InGameContent.All(image => image.gameObject.activeSelf));
	}

	// The timer counts down in m:ss, red from 5 s, then the save-me panel: coins (refused without
	// 200), a video, or close into level failed and retry.
	[Fact]
	public void TimerRunsOutIntoSaveMe()
	{
		ToMenu();
		ToLevel(1);
		Do("wait 174");
		Assert.Equal("0:05", Game.timerText.text);
		Assert.Equal(1, Game.timerText.color.g);
		Do("wait 1");
		Assert.Equal(0, Game.timerText.color.g);
		Do("wait 6");
		Assert.Equal("00:00", Game.timerText.text);
		Assert.Equal(1, Scale(Game.saveMePanel));

		Do("tap GameManager.OnUseCoinsToContinue");
		Assert.Contains("[toast] Not Enough Coins", Said());
		PlayerPrefs.SetInt("Coins", 250);
		Do("tap GameManager.OnUseCoinsToContinue\nwait 1.1");
		Assert.Equal(50, Coins);
		Assert.Equal("0:58", Game.timerText.text);
		Assert.Equal(0, Scale(Game.saveMePanel));

		Do("wait 60\ntap GameManager.OnWatchToContinue\nwait 1.1");
		Assert.Equal("0:58", Game.timerText.text);
		Do("wait 60\ntap GameManager.OnCloseSaveMe\nwait 1.1");
		Assert.Equal(1, Scale(Game.levelFailedObj));
		GameManager failed = Game;
		Do("tap GameManager.OnRetryFail\nwait 5");
		Assert.Equal("InGame", Host.Scene);
		Assert.NotSame(failed, Game);
	}

	// Hitting an obstacle fails the level 2 s later; home from there.
	[Fact]
	public void CrashFailsTheLevel()
	{
		ToMenu();
		ToLevel(1);
		Do("hit Car(Clone) Obstacle1\nwait 1.9");
		Assert.Equal(0, Scale(Game.levelFailedObj));
		Assert.False(Find("Obstacle1"));
		Do("wait 1.2");
		Assert.Equal(1, Scale(Game.levelFailedObj));
		Do("tap GameManager.OnHomeFail\nwait 7");
		Assert.Equal("Menu", Host.Scene);
	}

	// After a save point, a crash offers a video: the car comes back at the save point with a star
	// less, never below 2; cancelling fails the level.
	[Fact]
	public void SavePointBringsTheCarBackForAStar()
	{
		ToMenu();
		ToLevel(1);
		Do("enter Car(Clone) SavePoint1\nhit colBody Obstacle1\nwait 3.1");
		Assert.Equal(1, Scale(Game.saveMeCrash));
		Do("tap GameManager.OnSaveMeCrash\nwait 1.1");
		Assert.Equal(new Vector3(100, 5, 0).ToString(), Find("Car(Clone)").transform.position.ToString());
		Assert.Equal(2, GameData.starCollected);
		Do("hit colBody Obstacle1\nwait 3.1\ntap GameManager.OnSaveMeCrash\nwait 1.1");
		Assert.Equal(2, GameData.starCollected);
		Do("hit colBody Obstacle1\nwait 3.1\ntap GameManager.OnCancleSaveMeCrash\nwait 1.1");
		Assert.Equal(1, Scale(Game.levelFailedObj));
	}

	// A coin (+10 × the VIP bonus, with its sound), the arrow, the AI car set moving, the
	// floor button animating the gate in and out.
	[Fact]
	public void CoinsArrowAiAndGate()
	{
		ToMenu();
		ToLevel(1);
		Do("enter colBody Coin1\nenter colBody Arrow1\nenter colBody AITrigger\nenter colBody GateButton\nwait 0.1");
		Assert.Equal(10, Coins);
		Assert.False(Find("Coin1"));
		Assert.True(Find("CoinSound(Clone)"));
		Assert.Same(Game.dImage[1], Game.directionImage.texture);
		Assert.Equal(Find("AIGoal").transform.position.ToString(), Find("AICar").GetComponent<NavMeshAgent>().destination.ToString());
		Animator gate = Find("Gate").GetComponent<Animator>();
		Assert.Equal(1, gate.GetInteger("Index"));
		Do("exit colBody GateButton");
		Assert.Equal(0, gate.GetInteger("Index"));
		GameData.SetVIPTo(1);
		Do("enter colBody Coin2");
		Assert.Equal(30, Coins);
	}

	// In all three zones with the lever to P, the fill runs over 3 s, then the effect,
	// then the level is completed.
	[Fact]
	public void ParkingCompletesTheLevel()
	{
		ToMenu();
		ToLevel(1);
		ParkAfter(1);
		Do("wait 1.1");
		Assert.Equal(0.35f, Game.parkingImage.fillAmount);
		Do("wait 1");
		Assert.Equal(0.7f, Game.parkingImage.fillAmount);
		Do("wait 1");
		Assert.Equal(1, Game.parkingImage.fillAmount);
		Assert.True(Find("FireEffect(Clone)"));
		Assert.False(Game.LevelCompletedPanel.activeSelf);
		Do("wait 1");
		Assert.True(Game.LevelCompletedPanel.activeSelf);
	}

	// Parking needs all three zones; leaving one cancels the fill, also after P was chosen twice.
	// The finish line completes.
	[Fact]
	public void LeavingAZoneCancelsParking()
	{
		ToMenu();
		ToLevel(1);
		Do("enter colBody ParkFront\nenter colBody ParkBack\nwait 0.1\ntap GearManager.OnDrive\nwait 0.3\ntap GearManager.OnParkPadal\nwait 4.5");
		Assert.False(Game.LevelCompletedPanel.activeSelf);
		Do("enter colBody ParkMiddle\nwait 0.1\ntap GearManager.OnDrive\nwait 0.3\ntap GearManager.OnParkPadal\nwait 1.1");
		Assert.Equal(0.35f, Game.parkingImage.fillAmount);
		Do("exit colBody ParkBack\nwait 4");
		Assert.False(Game.parkingImage.gameObject.activeSelf);
		Assert.False(Game.LevelCompletedPanel.activeSelf);
		Do("enter colBody ParkBack\nwait 0.1\ntap GearManager.OnDrive\nwait 0.3\ntap GearManager.OnParkPadal\nwait 1\ntap GearManager.OnDrive\nwait 0.3\ntap GearManager.OnParkPadal\nwait 0.3\nexit colBody ParkBack\nwait 4");
		Assert.False(Game.LevelCompletedPanel.activeSelf);
		Do("enter Car(Clone) Finish\nwait 1.1");
		Assert.True(Game.LevelCompletedPanel.activeSelf);
	}

	// The lever's moves, those through the midpoint finishing on the tween's callbacks; from R,
	// parking starts once the lever is in P, not as it passes D.
	[Fact]
	public void GearLeverMovesBetweenDRAndP()
	{
		ToMenu();
		ToLevel(1);
		GearManager gear = Object.FindObjectOfType<GearManager>();
		string[] moves = { "OnDrive D 1", "OnReverse R -1", "OnDrive D 1", "OnReverse R -1", "OnParkPadal P 0", "OnReverse R -1" };
		foreach (string move in moves)
		{
			string[] m = move.Split(' ');
			Do("tap GearManager." + m[0] + "\nwait 0.5");
			GameObject point = m[1] == "D" ? gear.pointD : m[1] == "R" ? gear.pointR : gear.pointP;
			Assert.Equal(point.transform.localPosition.ToString(), gear.gearObj.transform.localPosition.ToString());
			Assert.Equal(int.Parse(m[2]), GearManager.gearisIn);
		}
		Do("enter colBody ParkFront\nenter colBody ParkBack\nenter colBody ParkMiddle\nwait 0.1\ntap GearManager.OnParkPadal\nwait 0.2");
		Assert.Equal(1, GearManager.gearisIn);
		Assert.False(Game.parkingImage.gameObject.activeSelf);
		Do("wait 0.2");
		Assert.True(Game.parkingImage.gameObject.activeSelf);
	}

	// Score, best and total, stars, the VIP panel, the next level unlocked, the score to
	// the leaderboard; Next with a new level opens the lucky boxes; a win leads to the menu on
	// level selection.
	[Fact]
	public void LevelCompletedScoresAndLeadsOn()
	{
		Do("wait 4.1\ntap SignInPage.onSigIn\nwait 1.5");
		ToLevel(1);
		ParkAfter(10);
		Do("wait 16");
		Assert.Equal("840", Game.scoreTxt.text);
		Assert.Equal("840", Game.levelbestTxt.text);
		Assert.Equal("840", Game.totalTxt.text);
		Assert.True(Game.stars.All(s => s.activeSelf) && Game.ifNoVip.activeSelf);
		Assert.True(GameData.IsLevelUnlock(2, 1));
		string said = Said();
		Assert.Contains("[games] score 840 submitted", said);
		Assert.Contains("[games] achievement unlocked", said);

		Do("tap GameManager.OnPlayCom\nwait 1.1");
		Assert.Equal(0, Game.luckyPanel.transform.localPosition.x);
		Do("tap GameManager.ShowRewards 1\nwait 1.3");
		Assert.True(Game.luckyBtns.All(b => b.activeSelf));
		Assert.Equal(Game.middlePos.transform.localPosition.ToString(), Game.luckyBoxes[1].transform.localPosition.ToString());
		Do("tap GameManager.OnLucky\nwait 7");
		Assert.Equal("Menu", Host.Scene);
		Assert.Equal(2, GameData.GetLevel());
		Assert.True(Menu.instance.levelSelectPage.activeSelf);
	}

	// Seconds played × 20 × stars × 2 for VIP; the best is kept, the total grows.
	[Fact]
	public void ScoreCountsSecondsStarsAndVip()
	{
		PlayerPrefs.SetInt("IsVIP", 1);
		PlayerPrefs.SetInt("LevelBest1OffMode1", 5000);
		PlayerPrefs.SetInt("TotalScore", 100);
		ToMenu();
		ToLevel(1);
		Do("enter Car(Clone) SavePoint1\nhit colBody Obstacle1\nwait 3.1\ntap GameManager.OnSaveMeCrash\nwait 1.5");
		ParkAfter(5);
		Do("wait 5");
		Assert.Equal(14 * 20 * 2 * 2, GameData.GetTotalScore() - 100);
		Assert.Equal(5000, GameData.GetLevelBest(1, 1));
		Assert.Equal(2, GameData.GetCurrentLevelStar(1, 1));
	}

	// Every 60 s a completed level offers coins: 100 × the bonus, or 200 × the bonus for a video;
	// with no new level unlocked, the menu follows.
	[Fact]
	public void CoinRewardEverySixtySeconds()
	{
		PlayerPrefs.SetString("IsLevelUnlock2OfMode1", "true");
		ToMenu();
		ToLevel(1);
		ParkAfter(50);
		Do("wait 12\ntap GameManager.OnPlayCom\nwait 1");
		Assert.Equal(1, Scale(Game.minutesRewards));
		Do("tap GameManager.XCoinsClaim\nwait 2");
		Assert.Equal(200, Coins);
		Do("wait 6");
		Assert.Equal("Menu", Host.Scene);

		ToLevel(2);
		ParkAfter(1);
		Do("wait 12\ntap GameManager.OnPlayCom\nwait 1");
		Assert.Equal(0, Scale(Game.minutesRewards));
	}

	// A losing lucky box opens them all to "Better Luck Next Time", then the menu.
	[Fact]
	public void LosingLuckyBox()
	{
		ToMenu();
		ToLevel(1);
		ParkAfter(1);
		Do("wait 12\ntap GameManager.OnPlayCom\nwait 1\ntap GameManager.ShowRewards 3\nwait 4");
		Assert.True(Game.rewardNo.Skip(1).All(r => r.activeSelf));
		Assert.Equal("Better Luck Next Time", Game.textForBetterThenNExtTime.text);
		Do("tap GameManager.OnUnlucky\nwait 7");
		Assert.Equal("Menu", Host.Scene);
	}

	// The level-completed page's rate, retry and home.
	[Fact]
	public void CompletedPageRateRetryAndHome()
	{
		ToMenu();
		ToLevel(1);
		Do("enter Car(Clone) Finish\nwait 2\ntap GameManager.OnRateByWin");
		Assert.Contains("[url] market://details?id=" + Application.identifier, Said());
		GameManager first = Game;
		Do("tap GameManager.OnRetryCom\nwait 5");
		Assert.NotSame(first, Game);
		Do("enter Car(Clone) Finish\nwait 2\ntap GameManager.OnHomeCom\nwait 7");
		Assert.Equal("Menu", Host.Scene);
	}

	// Pause mutes and stops time with the banner up; resume, retry and home.
	[Fact]
	public void PauseResumeRetryAndHome()
	{
		ToMenu();
		ToLevel(1);
		Said();
		Do("tap GameManager.OnPauseBtn\nwait 2");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Game.pausePanel.activeSelf);
		Assert.Equal("2:59", Game.timerText.text);
		Assert.Contains("[ad] AdMob banner shown", Said());
		Do("tap GameManager.OnHidePause\nwait 1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
		Assert.False(Game.pausePanel.activeSelf);
		Assert.Contains("[ad] AdMob banner hidden", Said());
		GameManager first = Game;
		Do("tap GameManager.OnPauseBtn\ntap GameManager.OnRetryPause\nwait 5");
		Assert.NotSame(first, Game);
		Do("tap GameManager.OnPauseBtn\ntap GameManager.OnHomePause\nwait 7");
		Assert.Equal("Menu", Host.Scene);
	}

	// The back key: in the menu and in a level it is ignored while loading; in a level it pauses
	// and resumes; on a result page it goes home.
	[Fact]
	public void BackKeyPerPage()
	{
		ToMenu();
		Do("tap Menu.OnPlayAtMenu\nwait 1\nclick Level1\nwait 1\ntap Menu.OnPlayAt_Player\nwait 1\nkey Escape");
		Assert.False(Menu.instance.exitPage.activeSelf);
		Do("wait 4");
		Do("key Escape");
		Assert.True(Game.pausePanel.activeSelf);
		Do("key Escape");
		Assert.False(Game.pausePanel.activeSelf);
		GameManager first = Game;
		Do("tap GameManager.OnPauseBtn\ntap GameManager.OnRetryPause\nwait 0.5\nkey Escape");
		Assert.False(Game.pausePanel.activeSelf);
		Do("wait 5");
		Assert.NotSame(first, Game);
		Do("hit Car(Clone) Obstacle1\nwait 3\nkey Escape\nwait 7");
		Assert.Equal("Menu", Host.Scene);
	}

	// The engine volume ramps up and down with the accelerator in drive only; the brake.
	[Fact]
	public void DrivingSounds()
	{
		ToMenu();
		ToLevel(1);
		Do("tap GameManager.Accelerat\nwait 1");
		Assert.Equal(0, Game.acceleration.volume);
		Do("tap GearManager.OnDrive\nwait 0.3\ntap GameManager.Accelerat\nwait 1");
		Assert.Equal(0.3f, Game.acceleration.volume, 3);
		Do("tap GameManager.OnReleaseAccel\nwait 1");
		Assert.Equal(0, Game.acceleration.volume, 3);
		Do("tap GearManager.OnReverse\nwait 0.5\ntap GameManager.Accelerat\nwait 1");
		Assert.Equal(0, Game.acceleration.volume, 3);
		Do("tap GameManager.OnBrake");
		Assert.Equal(1, Game.brakeSource.timesPlayed);
	}
}
