using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from empty prefs, a fresh engine, fresh stand-ins and the game's statics as at
// start, loads the player's scenes and works as the player's commands do. A script exception or
// logged error fails the test.
[Collection("game")]
public abstract class GameTest : IDisposable
{
	// The game's static fields as at the start of the process, before any game code ran.
	static readonly List<KeyValuePair<FieldInfo, object>> statics = typeof(GameManager).Assembly.GetTypes()
		.SelectMany(type =>
		{
			RuntimeHelpers.RunClassConstructor(type.TypeHandle);
			return type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		})
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)))
		.ToList();

	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected readonly string prefsFile;

	protected GameTest() : this(null) { }

	// prefsName: a prefs file of the test's own, with what the stand-ins keep beside it, empty at
	// first, for a test that starts twice.
	protected GameTest(string prefsName)
	{
		if (prefsName != null)
		{
			prefsFile = Path.Combine(Path.GetTempPath(), "carparking-" + prefsName + ".json");
			foreach (string file in Directory.GetFiles(Path.GetTempPath(), "carparking-" + prefsName + ".*")) File.Delete(file);
		}
		Console.SetOut(output);
		Start(prefsFile);
	}

	// A start of the game, as the player makes it.
	protected static void Start(string prefsFile)
	{
		Host.Reset(prefsFile, 1);
		foreach (KeyValuePair<FieldInfo, object> field in statics) field.Key.SetValue(null, field.Value);
		Scenes.Register();
		Host.Load("Splash");
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.Empty(Host.Errors);
	}

	// What the game and the stand-ins printed since the last call.
	protected string Said()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	protected static void Do(string commands)
	{
		foreach (string line in commands.Split('\n')) Commands.Run(line);
	}

	protected static int Coins { get { return PlayerPrefs.GetInt("Coins"); } }
	protected static GameObject Find(string name) { return GameObject.Find(name); }

	// From a first start to the menu as a guest, with the menu's buttons in.
	protected static void ToMenu()
	{
		Do("wait 4.1\ntap SignInPage.OnGuest\nwait 1.5");
	}

	// From the menu into the level through level and car selection.
	protected static void ToLevel(int level)
	{
		Do("tap Menu.OnPlayAtMenu\nwait 1\nclick Level" + level + "\nwait 1\ntap Menu.OnPlayAt_Player\nwait 5");
	}

	// Parked after about `driving` seconds of play: the car in all three zones, then the lever
	// to D and to P.
	protected static void ParkAfter(float driving)
	{
		Do("wait " + driving + "\nenter colBody ParkFront\nenter colBody ParkBack\nenter colBody ParkMiddle\nwait 0.1");
		Do("tap GearManager.OnDrive\nwait 0.3\ntap GearManager.OnParkPadal");
	}
}
