// The game's four scenes, built in code because the scene files are not part of the project. Every
// inspector field a scene leaves unset gets a blank placeholder (art is blank); the inspector values
// that matter (level numbers, parking messages, tags, car prefabs, the level's content) are set here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
	// The GameObject placeholders, for the player's "show".
	public static readonly List<GameObject> Panels = new List<GameObject>();

	/// <summary>
	/// Scenes are registered as builders by name, and Program loads Splash first. The click sounds
	/// get DestroyInSec on their resource prefab itself, so every copy the game spawns later
	/// carries it.
	/// </summary>
	public static void Register()
	{
		Host.AddScene("Splash", BuildSplash);
		Host.AddScene("SignInPage", () => Fill(new GameObject("SignInPage").AddComponent<SignInPage>()));
		Host.AddScene("Menu", BuildMenu);
		Host.AddScene("InGame", BuildInGame);
		// The one-shot sounds the game spawns remove themselves after 2 s, as the fire effect does.
		foreach (string sound in new[] { "ButtonClick", "BeapSound", "CoinSound", "ButtonIn", "ButtonOut", "PickUp" })
			((GameObject)Resources.Load(sound)).AddComponent<DestroyInSec>();
	}

	static void BuildSplash()
	{
		Fill(new GameObject("SplashLoader").AddComponent<SplashLoader>());
		// The services object, kept for the whole session by JAdController.
		GameObject services = new GameObject("Services");
		// Each script is filled as soon as it is added, so ZalviLinHandler's freeCredit
		// placeholder already exists when the next line needs it.
		Type[] scripts = { typeof(JAllCalls), typeof(JNotification), typeof(JAdController), typeof(JGoogleAds), typeof(JUnityAds), typeof(JHeyZap), typeof(JRewardVideoHandler), typeof(JInApp), typeof(JFacebook), typeof(JGameServices), typeof(JFirebaseAnalytics), typeof(ZalviLinHandler) };
		foreach (Type script in scripts) Fill(services.AddComponent(script));
		// freeCredit was filled as neither shown nor scaled, so JFreeCredit sits on an inactive
		// object until ShowFreeCredit activates it.
		Fill(services.GetComponent<ZalviLinHandler>().freeCredit.AddComponent<JFreeCredit>());
	}

	static void BuildMenu()
	{
		GameObject cam = MainCamera();
		cam.AddComponent<Animator>();
		Menu menu = new GameObject("Menu").AddComponent<Menu>();
		menu.cam = cam;
		// defaultCar and topBa_Playerr start active, the objects in the second list start at scale
		// 0, and the tapType, rallyCars and retroCars arrays get 3, 15 and 6 entries.
		Fill(menu, "defaultCar topBa_Playerr", "title_Menu playBtn_Menu store_Menu settings_Menu rate_Menu moreGame_Menu settingPanel nextPlayerBtn prePlayerBtn unlockSubItem lockSubItem", "tapType:3 rallyCars:15 retroCars:6");
		// These pages sit past the OnScreen limits of 2000 in x and 800 in y, so show leaves them
		// and their children out until the game moves them.
		menu.storePage.transform.localPosition = new Vector3(2500, 0, 0);
		menu.levelSelectPage.transform.localPosition = new Vector3(7000, 0, 0);
		menu.topBa_Playerr.transform.localPosition = new Vector3(0, 850, 0);
		// The price and unlock texts go under lockItem and the loading message under loadingPage,
		// so they move and scale with those objects.
		menu.priceText.transform.parent = menu.watchToUnlockCarNText.transform.parent = menu.lockItem.transform;
		menu.loadingMsg.transform.parent = menu.loadingPage.transform;
		PopUp();
		// Twenty level buttons, Level1 to Level20 with levelNo 1 to 20, each with a Button so
		// click can reach them by name.
		for (int i = 1; i <= 20; i++)
		{
			GameObject level = new GameObject("Level" + i);
			level.transform.parent = menu.levelSelectPage.transform;
			level.AddComponent<Button>();
			LevelButtons button = level.AddComponent<LevelButtons>();
			button.levelNo = i;
			Fill(button, "", "", "stars:3");
		}
		// Each Ui object gets an Image before its script; the sound button sits in the settings
		// panel and is hidden with it, while the badge has no parent.
		Fill(Ui<SoundOnOff>("SoundButton", menu.settingPanel));
		Fill(Ui<VipBonusImage>("VipBadge", null));
		GameObject noAds = new GameObject("NoAdsButton");
		noAds.transform.parent = menu.storePage.transform;
		noAds.AddComponent<Button>();
		noAds.AddComponent<JInAppController>().inAppType = 1;
	}

	static void BuildInGame()
	{
		MainCamera().AddComponent<RCC_Camera>();
		GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
		game.rally = Enumerable.Range(0, 15).Select(i => Car()).ToArray();
		game.retro = Enumerable.Range(0, 6).Select(i => Car()).ToArray();
		GameObject fire = new GameObject("FireEffect");
		fire.AddComponent<DestroyInSec>();
		// The fire effect is a prefab carrying DestroyInSec, so each spawned copy removes itself.
		game.fireEffectPref = Host.Prefab(fire);
		game.brakeNormal = Child("brakeNormal", game.transform);
		game.brakeNormal.AddComponent<RectTransform>();
		game.startCarSound = Child("startCarSound", game.transform);
		game.middlePos = Child("middlePos", game.transform);
		// Twenty-one start points, carPos0 to carPos20, ten units apart along x: carPos3 sits at
		// (30, 0, 0).
		game.carPos = Enumerable.Range(0, 21).Select(i => At("carPos" + i, game.transform, new Vector3(10 * i, 0, 0))).ToArray();
		game.exploder = Enumerable.Range(0, 4).Select(i => Child("exploder" + i, game.transform)).ToArray();
		// Fill must run before the lines below, which add components to and reparent placeholders
		// that are null until then; Levels gets 21 entries, stars 3 and luckyBoxes the default 4.
		Fill(game, "luckyBoxes titeLuckyPanel bottomTextLuckyPanel bottomContent luckyPanel", "saveMePanel levelFailedObj saveMeCrash minutesRewards", "Levels:21 stars:3");
		foreach (GameObject g in new[] { game.startCarSound, game.levelFailedObj, game.LevelCompletedPanel }) g.AddComponent<AudioSource>();
		foreach (GameObject g in new[] { game.ifVip, game.ifNoVip }) g.AddComponent<Animator>();
		foreach (GameObject g in game.rewardNo) g.AddComponent<Text>();
		game.acceleration.volume = 0f;
		// Each lucky box gets its own holder under luckyPanel, 300 apart: with 4 boxes, x is -600,
		// -300, 0 and 300.
		for (int i = 0; i < game.luckyBoxes.Length; i++)
		{
			game.luckyBoxes[i].transform.parent = Child("LuckyBoxHolder" + i, game.luckyPanel.transform).transform;
			game.luckyBoxes[i].transform.localPosition = new Vector3(300 * i - 600, 0, 0);
		}
		// luckyPanel at x 2500 and bottomContent at y -850 are past the OnScreen limits, so show
		// lists neither them nor their children at the start.
		game.luckyPanel.transform.localPosition = new Vector3(2500, 0, 0);
		game.titeLuckyPanel.transform.parent = game.bottomTextLuckyPanel.transform.parent = game.luckyPanel.transform;
		game.bottomContent.transform.localPosition = new Vector3(0, -850, 0);
		foreach (Text text in new[] { game.scoreTxt, game.scoreBorderTxt, game.levelbestTxt, game.levelbestborderTxt, game.totalTxt, game.totalborderTxt })
			text.transform.parent = game.LevelCompletedPanel.transform;
		game.textForBetterThenNExtTime.transform.parent = game.luckyPanel.transform;
		game.parkingImage.gameObject.SetActive(false);

		GearManager gear = new GameObject("GearManager").AddComponent<GearManager>();
		gear.pointD = At("pointD", gear.transform, new Vector3(0, 100, 0));
		gear.pointP = At("pointP", gear.transform, new Vector3(0, -100, 0));
		gear.pointBtw = At("pointBtw", gear.transform, new Vector3(60, 0, 0));
		gear.pointR = At("pointR", gear.transform, new Vector3(60, 100, 0));
		Fill(gear, "gearObj");
		gear.gearObj.transform.localPosition = gear.pointD.transform.localPosition;
		new GameObject("PathCamera").AddComponent<PathCamera>();
		PopUp();
		Fill(Ui<SoundOnOff>("SoundButton", game.pausePanel));
		Fill(Ui<VipBonusImage>("VipBadge", null));
		GameObject random = new GameObject("RandomAnimator");
		random.AddComponent<Animator>().enabled = false;
		random.AddComponent<JRandomAnimator>();

		// The level's content.
		string[] zones = { "Front", "Back", "Middle" };
		foreach (string zone in zones)
		{
			ParkingController park = Trigger<ParkingController>("Park" + zone, new Vector3(200, 0, 0));
			park.message = zone;
			park.colliderName = "colBody";
		}
		for (int i = 1; i <= 3; i++) Trigger<DollarHandler>("Coin" + i, new Vector3(50 * i, 0, 0));
		Trigger<DirectionHandler>("Arrow1", new Vector3(20, 0, 0)).directionNo = 1;
		// The AI car heads for a goal at (100, 0, 50), and the trigger at x 80 lists it as the
		// object to move.
		GameObject goal = new GameObject("AIGoal");
		goal.transform.position = new Vector3(100, 0, 50);
		GameObject aiCar = new GameObject("AICar");
		aiCar.AddComponent<NavMeshAgent>();
		aiCar.AddComponent<SimpleAI>().destination = goal;
		Trigger<TriggerMoveAI>("AITrigger", new Vector3(80, 0, 0)).objToMove = new[] { aiCar };
		GameObject gate = new GameObject("Gate");
		gate.AddComponent<Animator>();
		gate.AddComponent<Controller>();
		Trigger<ButtonController>("GateButton", new Vector3(120, 0, 0)).messageTo = gate;
		Trigger<OnFinished>("Finish", new Vector3(300, 0, 0));
		// Trigger<Collider> returns the collider itself, and setting its tag tags the object: an
		// obstacle at x 150 and a save point at x 100.
		Trigger<Collider>("Obstacle1", new Vector3(150, 0, 0)).tag = "Obstacle";
		Trigger<Collider>("SavePoint1", new Vector3(100, 0, 0)).tag = "SavePoint";
	}

	// The popup, its message and buttons in its panel.
	static void PopUp()
	{
		PopUpManager popUp = new GameObject("PopUp").AddComponent<PopUpManager>();
		// The popup gets three button sets, one per TypeOfButton value, and its text and buttons
		// go under its panel so closing the panel hides them.
		Fill(popUp, "", "", "buttons:3");
		popUp.messageText.transform.parent = popUp.popUpPanel.transform;
		foreach (GameObject button in popUp.buttons) button.transform.parent = popUp.popUpPanel.transform;
	}

	static GameObject MainCamera()
	{
		GameObject cam = new GameObject("MainCamera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		return cam;
	}

	// A car prefab: the car with its controller and crash handling, and the body collider that the
	// level's triggers look for by name.
	static GameObject Car()
	{
		// Both the car and its colBody child are tagged Player; the body carries the HitDetector
		// and is the collider the parking triggers look for.
		GameObject car = new GameObject("Car") { tag = "Player" };
		car.AddComponent<Collider>();
		car.AddComponent<RCC_CarControllerV3>();
		car.AddComponent<PlayerCollision>();
		GameObject body = Child("colBody", car.transform);
		body.tag = "Player";
		body.AddComponent<Collider>();
		body.AddComponent<HitDetector>();
		return Host.Prefab(car);
	}

	static GameObject Child(string name, Transform parent)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		return g;
	}

	static GameObject At(string name, Transform parent, Vector3 at)
	{
		GameObject g = Child(name, parent);
		g.transform.localPosition = at;
		return g;
	}

	static T Ui<T>(string name, GameObject parent) where T : Component
	{
		GameObject g = new GameObject(name);
		if (parent) g.transform.parent = parent.transform;
		g.AddComponent<Image>();
		return g.AddComponent<T>();
	}

	static T Trigger<T>(string name, Vector3 at) where T : Component
	{
		GameObject g = new GameObject(name);
		g.transform.position = at;
		Collider collider = g.AddComponent<Collider>();
		// For Collider the one already added is returned instead of adding a second.
		return typeof(T) == typeof(Collider) ? (T)(Component)collider : g.AddComponent<T>();
	}

	// Fills the unset inspector fields of a script with blank placeholders, children of its object.
	// A GameObject placeholder starts inactive (scripts show it with SetActive), unless it is named in
	// "shown" (active) or in "scaled" (active at scale 0: scripts only scale it in and out). Arrays are
	// 4 long unless "sizes" says otherwise ("name:length").
	static void Fill(Component script, string shown = "", string scaled = "", string sizes = "")
	{
		// Placeholders destroyed with an earlier scene compare as false and are dropped first, so
		// Panels holds only live objects.
		Panels.RemoveAll(p => !p);
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			// Fields set before Fill, such as menu.cam, fields whose type is not a Unity object
			// and HideInInspector fields are left alone.
			if (f.GetValue(script) != null || !typeof(UnityEngine.Object).IsAssignableFrom(type) || f.IsDefined(typeof(HideInInspector))) continue;
			// A size entry is found by the field name and a colon: "stars:3" gives 3 for stars,
			// while an array field without an entry gets 4.
			string size = sizes.Split(' ').FirstOrDefault(s => s.StartsWith(f.Name + ":"));
			// A single field is filled through a one-element array and gets that element at the
			// end.
			Array items = Array.CreateInstance(type, f.FieldType.IsArray ? (size == null ? 4 : int.Parse(size.Substring(f.Name.Length + 1))) : 1);
			for (int i = 0; i < items.Length; i++)
			{
				string name = f.FieldType.IsArray ? f.Name + i : f.Name;
				items.SetValue(Placeholder(script, type, name, shown.Split(' ').Contains(f.Name), scaled.Split(' ').Contains(f.Name)), i);
			}
			f.SetValue(script, f.FieldType.IsArray ? items : items.GetValue(0));
		}
	}

	static UnityEngine.Object Placeholder(Component script, Type type, string name, bool shown, bool scaled)
	{
		if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
		{
			// A Texture2D is made 64 by 64; other assets come from their parameterless
			// constructor.
			UnityEngine.Object asset = type == typeof(Texture2D) ? new Texture2D(64, 64) : (UnityEngine.Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}
		GameObject g = Child(name, script.transform);
		// A component placeholder gets a child object of its own; only GameObject placeholders go
		// into Panels.
		if (type != typeof(GameObject)) return g.AddComponent(type);
		Panels.Add(g);
		if (scaled) g.transform.localScale = Vector3.zero;
		else if (!shown) g.SetActive(false);
		return g;
	}
}
