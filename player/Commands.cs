// The player's typed commands, one a line; each prints what it did (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Commands
{
	// Runs one command line; false once the player is to stop.
	public static bool Run(string line)
	{
		// Splitting with RemoveEmptyEntries makes runs of spaces count as one, so a blank or
		// all-space line gives no words and, like a line starting with #, is skipped while reading
		// goes on.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		Console.WriteLine("> " + string.Join(" ", words));
		// The key pairs the command with its word count, so "tap A.B 5" becomes "tap/3", and a
		// command given too few or too many words falls to the default case.
		switch (words[0] + "/" + words.Length)
		{
			// Seconds are parsed with the invariant culture, so "1.5" means one and a half on any
			// machine; text that is not a number throws out of Run.
			case "wait/2": Host.Run(Seconds(words[1])); break;
			case "key/2": Host.Press(Enum.Parse<KeyCode>(words[1])); break;
			case "tap/2": case "tap/3": Tap(words[1], words.Length > 2 ? words[2] : null); break;
			case "click/2": Click(words[1]); break;
			case "enter/3": Pair(words, Host.Enter); break;
			case "exit/3": Pair(words, Host.Exit); break;
			case "hit/3": Pair(words, Host.Hit); break;
			// The focus is dropped, the given time is run, then the focus comes back, in that
			// order, so the game spends that long without the focus.
			case "away/2":
				Host.Focus(false);
				Host.Run(Seconds(words[1]));
				Host.Focus(true);
				break;
			case "show/1": Show(); break;
			case "prefs/1": foreach (var p in Host.Prefs) Console.WriteLine(p.Key + " = " + p.Value); break;
			case "quit/1": return false;
			default: Console.WriteLine("unknown command; see README.md"); break;
		}
		return true;
	}

	// Not scaled to nothing and not moved off the screen, itself or through a parent.
	static bool OnScreen(GameObject g)
	{
		// The walk goes up to the root, and any object on the way with a zero x scale, an x of
		// 2000 or more or a y of 800 or more hides it; the store page at x 2500 and the top bar at
		// y 850 from Scenes both count as off the screen.
		for (Transform t = g.transform; t; t = t.parent)
			if (t.localScale.x == 0 || Math.Abs(t.localPosition.x) >= 2000 || Math.Abs(t.localPosition.y) >= 800) return false;
		return true;
	}

	static float Seconds(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	// A UI button wired to a public method of the live script of that type.
	static void Tap(string target, string arg)
	{
		string[] parts = target.Split('.');
		// A target without exactly one dot, or with a type the game's assembly lacks, leaves the
		// type null, so the method lookup is skipped and "no live" is printed.
		Type type = parts.Length == 2 ? typeof(GameManager).Assembly.GetType(parts[0]) : null;
		Component script = type == null ? null : Host.FindLive(type);
		bool number = int.TryParse(arg, out int n);
		// Methods are matched by name and by taking no argument or one; OrderBy puts false first,
		// so the overload whose parameter is int for a numeric argument, or string otherwise,
		// wins: "5" picks an int overload over a string one.
		MethodInfo method = script == null ? null : type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.Where(m => m.Name == parts[1] && m.GetParameters().Length == (arg == null ? 0 : 1))
			.OrderBy(m => arg != null && m.GetParameters()[0].ParameterType != (number ? typeof(int) : typeof(string)))
			.FirstOrDefault();
		if (method == null)
		{
			Console.WriteLine(script == null ? "no live " + parts[0] : "no button for " + target);
			return;
		}
		// The parsed number is passed only to an int parameter; every other case passes the text.
		object[] args = arg == null ? null : new object[] { number && method.GetParameters()[0].ParameterType == typeof(int) ? n : (object)arg };
		Host.Guard(() =>
		{
			// Invoke wraps the method's exception in TargetInvocationException; throwing the inner
			// one lets Guard see the game's own exception.
			try { method.Invoke(script, args); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		});
	}

	// The Button on that object, running the listeners that the code added.
	static void Click(string name)
	{
		GameObject target = Find(name);
		Button button = target ? target.GetComponent<Button>() : null;
		// A missing object, an object without a Button and a non-interactable Button each print a
		// line instead of invoking.
		if (button == null) Console.WriteLine("no button " + name);
		else if (!button.interactable) Console.WriteLine(name + " is disabled");
		else Host.Guard(button.onClick.Invoke);
	}

	static void Pair(string[] words, Action<GameObject, GameObject> contact)
	{
		GameObject a = Find(words[1]), b = Find(words[2]);
		if (a && b) contact(a, b);
		else Console.WriteLine("no live " + (a ? words[2] : words[1]));
	}

	static GameObject Find(string name) { return GameObject.Find(name); }

	// The screen: the clones the game made, each placeholder panel on it, text, image, disabled button, animator, sound,
	// and where the camera and the AI cars are headed.
	static void Show()
	{
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "scene {0}, time {1:0.00}, time scale {2}, volume {3}, skybox {4}",
			Host.Scene, Host.Now, Time.timeScale, AudioListener.volume, RenderSettings.skybox ? RenderSettings.skybox.name : "none"));
		// Clones with the same name are grouped, so three coin clones print as one entry ending "
		// x3".
		var clones = Host.Objects.Where(g => g.name.EndsWith("(Clone)")).GroupBy(g => g.name).Select(c => c.Key + (c.Count() > 1 ? " x" + c.Count() : ""));
		Console.WriteLine("clones: " + string.Join(", ", clones));
		foreach (GameObject g in Host.Objects.Where(OnScreen))
		{
			Transform t = g.transform;
			if (Scenes.Panels.Contains(g))
				Console.WriteLine("panel " + g.name + (t.localScale.x != 1 ? " scale " + t.localScale : "") + (t.localPosition.x != 0 || t.localPosition.y != 0 ? " at " + t.localPosition : ""));
			Text text = g.GetComponent<Text>();
			// Text is printed only when enabled and not empty; it is marked red whenever its green
			// channel is zero.
			if (text != null && text.enabled && text.text != "") Console.WriteLine("text " + g.name + ": " + text.text + (text.color.g == 0 ? " (red)" : ""));
			if (t is RectTransform rect && (rect.anchoredPosition.x != 0 || rect.anchoredPosition.y != 0)) Console.WriteLine("placed " + g.name + ": anchor " + rect.anchorMin + ", at " + rect.anchoredPosition);
			Image image = g.GetComponent<Image>();
			if (image != null && image.enabled) Console.WriteLine("image " + g.name + (image.sprite || image.fillAmount != 1 ? ":" : "") + (image.sprite ? " " + image.sprite.name : "") + (image.fillAmount != 1 ? " fill " + image.fillAmount : ""));
			RawImage raw = g.GetComponent<RawImage>();
			if (raw != null && raw.texture) Console.WriteLine("image " + g.name + ": " + raw.texture.name);
			Button button = g.GetComponent<Button>();
			if (button != null && !button.interactable) Console.WriteLine("button " + g.name + ": disabled");
			Animator animator = g.GetComponent<Animator>();
			if (animator != null) Console.WriteLine("animator " + g.name + ": " + (animator.enabled ? "on" : "off") + ", Index " + animator.GetInteger("Index"));
			AudioSource sound = g.GetComponent<AudioSource>();
			// A sound is listed only after it has played or once its volume is not 1.
			if (sound != null && (sound.timesPlayed > 0 || sound.volume != 1)) Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound {0}: volume {1:0.00}, played {2}", g.name, sound.volume, sound.timesPlayed));
			NavMeshAgent agent = g.GetComponent<NavMeshAgent>();
			if (agent != null && agent.destination.x + agent.destination.y + agent.destination.z != 0) Console.WriteLine("agent " + g.name + ": heading to " + agent.destination);
			RCC_Camera cam = g.GetComponent<RCC_Camera>();
			if (cam != null && cam.playerCar) Console.WriteLine("camera follows " + cam.playerCar.name + " at " + cam.playerCar.position);
		}
	}
}
