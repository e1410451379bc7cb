// The host's part of the game: it tells the stand-in engine which root component each scene
// holds, loads LogoScene and runs frames, and reads commands on standard input, one a line:
//   list              the active screens, with their texts, buttons, toggles and input fields
//   click PATH        clicks the button or toggle at that object path
//   click PATH ONXXX  calls the screen's public handler ONXXX at that path, as the prefab's button
//                     would (the prefabs that link buttons to handlers are not part of the code);
//                     a handler that takes a value (a goods index) gets it after: click PATH ONXXX 0;
//                     one that takes a component (a toggle) gets it from PATH, or from the child
//                     path after: click PATH ONXXX CHILD/PATH
//   type PATH TEXT    types TEXT into the input field at that object path
//   slide PATH VALUE  sets the slider at that object path to VALUE, as a user's drag would
//   press PATH N      holds the pointer down on the object at that path for N frames, then lifts it
//                     (a long press; a card's tap is "click PATH", its pointer click)
//   frames N          runs N frames (30 a second of game time, a millisecond at least each)
//   quit              (the game's own Application.Quit ends the program too, after its command)
// Each command's output ends with a line "ok" (or "error ..."), so scripts can drive it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
	// Each scene's root class, by name, one line per scene (a class not in the build yet is left out).
	static readonly Dictionary<SceneType, string> scenes = new Dictionary<SceneType, string>
	{
		{ SceneType.LogoScene, "LogoScene" },
		{ SceneType.LoginScene, "LoginScene" },
		{ SceneType.MainMenuScene, "MainMenuScene" },
		{ SceneType.MyClubScene, "MyClubScene" },
		{ SceneType.QuickMatchScene, "QuickMatchScene" },
		{ SceneType.LeagueScene, "LeagueScene" },
		{ SceneType.EventModeScene, "EventModeScene" },
		{ SceneType.ChallengeScene, "ChallengeScene" },
		{ SceneType.GamePlayScene, "GamePlayScene" },
	};

	static int Main()
	{
		foreach (KeyValuePair<SceneType, string> scene in scenes)
		{
			Type root = typeof(UIBase).Assembly.GetType(scene.Value);
			if (root != null)
				Engine.RegisterScene(scene.Key.ToString(), root);
			else
				Console.WriteLine("error " + scene.Value + " is not in the build");
		}
		Engine.SceneLoaded += name => Console.WriteLine("scene " + name);

		try
		{
			Engine.LoadScene(SceneType.LogoScene.ToString());
			Engine.Frame();
			Console.WriteLine("ok");
		}
		catch (Exception ex)
		{
			Console.WriteLine("error " + ex.Message);
		}

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			try
			{
				switch (words[0])
				{
					case "quit": return 0;
					case "list": List(); break;
					case "frames": Frames(words.Length > 1 ? int.Parse(words[1]) : 1); break;
					case "click": if (words.Length > 2) Handle(Find(words[1]), words[2].Split(' ')); else Click(Find(words[1])); break;
					case "press": Press(Find(words[1]), words.Length > 2 ? int.Parse(words[2]) : 1); break;
					case "type": Find(words[1]).GetComponent<InputField>().Type(words.Length > 2 ? words[2] : ""); break;
					case "pick": Find(words[1]).GetComponent<Dropdown>().value = int.Parse(words[2]); break;
					case "slide": Find(words[1]).GetComponent<Slider>().value = float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture); break;
					default: throw new ArgumentException("unknown command " + words[0]);
				}
				Engine.FlushDestroys();
				Console.WriteLine("ok");
				// The game asked to quit (Application.Quit): the program ends, as a device's player does.
				if (Application.isQuitting)
					return 0;
			}
			catch (Exception ex)
			{
				Console.WriteLine("error " + (ex is System.Reflection.TargetInvocationException ? ex.InnerException : ex).Message);
			}
		}
		return 0;
	}

	// A path names each object from its root down, "/" between; the n-th of same-named
	// siblings after the first is "name#n".
	static string Segment(Transform t)
	{
		if (t.parent == null)
		{
			int n = Engine.Roots().TakeWhile(g => g.transform != t).Count(g => g.name == t.name);
			return n == 0 ? t.name : t.name + "#" + n;
		}
		int k = Enumerable.Range(0, t.GetSiblingIndex()).Count(i => t.parent.GetChild(i).name == t.name);
		return k == 0 ? t.name : t.name + "#" + k;
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? Segment(t) : PathOf(t.parent) + "/" + Segment(t);
	}

	static GameObject Find(string path)
	{
		IEnumerable<Transform> level = Engine.Roots().Select(g => g.transform);
		Transform found = null;
		foreach (string segment in path.Split('/'))
		{
			found = level.FirstOrDefault(t => Segment(t) == segment);
			if (found == null)
				throw new ArgumentException("no object " + path);
			level = Enumerable.Range(0, found.childCount).Select(i => found.GetChild(i));
		}
		return found.gameObject;
	}

	static void Click(GameObject go)
	{
		if (go.GetComponent<IPointerClickHandler>() == null)
			throw new ArgumentException(go.name + " takes no click");
		ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
	}

	// A millisecond at least each, as a device's frames take time: the server's replies come in meanwhile.
	static void Frames(int n)
	{
		for (int i = 0; i < n && !Application.isQuitting; i++)
		{
			Engine.Frame();
			System.Threading.Thread.Sleep(1);
		}
	}

	static void Press(GameObject go, int frames)
	{
		var data = new PointerEventData(EventSystem.current);
		if (!ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler))
			throw new ArgumentException(go.name + " takes no press");
		Engine.Frames(frames);
		ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
	}

	// A screen's handlers: its public methods named On... that take nothing or one bool, int or component (a toggle).
	static IEnumerable<System.Reflection.MethodInfo> Handlers(UIBase screen)
	{
		return screen.GetType().GetMethods().Where(m => m.Name.StartsWith("On") && m.ReturnType == typeof(void)
			&& m.DeclaringType != typeof(MonoBehaviour) && m.GetParameters().All(p => p.ParameterType == typeof(bool) || p.ParameterType == typeof(int) || typeof(Component).IsAssignableFrom(p.ParameterType)) && m.GetParameters().Length < 2);
	}

	static void Handle(GameObject go, string[] handler)
	{
		foreach (UIBase screen in go.GetComponents<UIBase>())
			foreach (System.Reflection.MethodInfo m in Handlers(screen).Where(m => m.Name == handler[0]))
			{
				var ps = m.GetParameters();
				if (ps.Length == 1 && typeof(Component).IsAssignableFrom(ps[0].ParameterType))
					m.Invoke(screen, new object[] { (handler.Length == 1 ? go : Find(PathOf(go.transform) + "/" + handler[1])).GetComponent(ps[0].ParameterType) });
				else
					m.Invoke(screen, ps.Length == 0 ? null : new object[] { handler.Length == 1 ? true : Convert.ChangeType(handler[1], ps[0].ParameterType) });
				return;
			}
		throw new ArgumentException(go.name + " has no handler " + handler[0]);
	}

	static void List()
	{
		foreach (GameObject root in Engine.Roots().ToArray())
			Walk(root.transform, Segment(root.transform));
	}

	static void Walk(Transform t, string path)
	{
		GameObject go = t.gameObject;
		if (!go.activeInHierarchy)
			return;
		foreach (UIBase screen in go.GetComponents<UIBase>())
			Console.WriteLine("screen " + path + " " + screen.GetType().Name + " " + string.Join(" ", Handlers(screen).Select(m => m.Name).Distinct()));
		Text text = go.GetComponent<Text>();
		if (text != null && !string.IsNullOrEmpty(text.text))
			Console.WriteLine("text " + path + " " + text.text.Replace("\n", "\\n"));
		if (go.GetComponent<Button>() != null)
			Console.WriteLine("button " + path + (go.GetComponent<Button>().interactable ? "" : " disabled"));
		if (go.GetComponent(typeof(Toggle)) is Toggle toggle)
			Console.WriteLine("toggle " + path + (toggle.isOn ? " on" : " off"));
		if (go.GetComponent<InputField>() != null)
			Console.WriteLine("input " + path + " " + go.GetComponent<InputField>().text);
		for (int i = 0; i < t.childCount; i++)
			Walk(t.GetChild(i), path + "/" + Segment(t.GetChild(i)));
	}
}
