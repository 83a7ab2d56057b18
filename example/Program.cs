// The start: it does the host's part. It builds the scene that the editor would hold, loads the save,
// starts the settings download when a URL is given, and turns typed commands into clicks and frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public class Program
{
	/// <summary>
	/// Reports what the start showed by comparing against an empty snapshot. Then, for each line
	/// read, it takes a snapshot, runs the command and prints the difference. The loop ends when
	/// input ends.
	/// </summary>
	public static void Main(string[] args)
	{
		Program.Start(args);
		Program.PrintChanges(new Dictionary<UnityEngine.Object, string>());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Dictionary<UnityEngine.Object, string> before = Program.Snapshot();
			// With a count of 2, everything after the first word stays in one piece, so click NAME
			// keeps a name that contains spaces.
			string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 2 && words[0] == "click")
			{
				if (!Program.Click(words[1]))
				{
					Console.WriteLine("no button " + words[1]);
				}
			}
			else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds))
			{
				Program.Wait(seconds);
			}
			else
			{
				Console.WriteLine("commands: click NAME, wait SECONDS");
			}
			Program.PrintChanges(before);
		}
	}

	/// <summary>
	/// BuildScene runs first because it drops the previous scene, so Start can be called again, as
	/// the tests do. The save is loaded before the first frame because GamePlay_Panel.Start reads
	/// it.
	/// </summary>
	public static void Start(string[] args)
	{
		Program.BuildScene();
		GameDataManager.LoadGameData();
		if (args.Length > 0)
		{
			GameWWWManager gameWWWManager = GameObject.Find("GameWWWManager").GetComponent<GameWWWManager>();
			gameWWWManager.StartCoroutine(gameWWWManager.WWW_getJson(args[0]));
		}
		// One frame runs Start on each active component. This is how GamePlay_Panel sets
		// GameDataManager.mainUI and shows the totals.
		Host.Frame(Program.frameTime);
	}

	/// <summary>
	/// Returns false when no active object has that name or it has no UIButton. Otherwise each
	/// onClick delegate runs by method name, and one frame follows so that panels the click enabled
	/// get their Start.
	/// </summary>
	public static bool Click(string name)
	{
		GameObject gameObject = GameObject.Find(name);
		UIButton button = gameObject == null ? null : gameObject.GetComponent<UIButton>();
		if (button == null)
		{
			return false;
		}
		EventDelegate.Execute(button.onClick);
		Host.Frame(Program.frameTime);
		return true;
	}

	public static void Wait(float seconds)
	{
		// Counts whole frames only: 1.5 s is 15 frames of 0.1 s, 0.04 s rounds to none, and a
		// negative time runs none.
		for (int i = 0; i < Math.Round(seconds / Program.frameTime); i++)
		{
			Host.Frame(Program.frameTime);
		}
	}

	/// <summary>
	/// Builds by name the hierarchy that the scripts look up: panels with their fields filled, and
	/// five inactive event roots for the manager.
	/// </summary>
	private static void BuildScene()
	{
		Host.NewScene();
		GameObject root = new GameObject("UI Root");
		root.AddComponent<UIRootManager>();
		Transform gamePlay = Program.Panel<GamePlay_Panel>(root.transform, null, null).transform;
		Program.Child("Date_Label", gamePlay).AddComponent<UILabel>();
		GameObject nextYear = Program.Child("NextYear_Button", gamePlay);
		Program.Child("NextYear_ZhanLueZhong", nextYear.transform).SetActive(false);
		Transform buLuoEvents = Program.Child("BuLuoEvents", gamePlay).transform;
		Program.Panel<NextYear_Action_JuQingEnd_Panel>(buLuoEvents, null, null, "Return_Button").gameObject.SetActive(false);
		Program.Child("GameMenu_Panel", root.transform).SetActive(false);
		// These roots are kept inactive, so Find, Update and Start skip them and everything under
		// them. Slots 0 and 3 hold leaderboards, 1 and 2 fights, and 4 the story with its hidden
		// result panel.
		GameObject[] prefabs = new GameObject[5];
		for (int i = 0; i < prefabs.Length; i++)
		{
			prefabs[i] = new GameObject("BuLuoEvent" + i);
			prefabs[i].SetActive(false);
		}
		// inner is a regular expression matched anywhere in a field name. Fields containing
		// reward_ or btn_OK go under panel_reward.
		Program.Panel<NextYear_Action_Leaderboard_Total_Panel>(prefabs[0].transform, "panel_reward", "reward_|btn_OK");
		Program.Panel<NextYear_Action_Fight_Panel>(prefabs[1].transform, "result_panel", "result_");
		Program.Panel<NextYear_Action_Fight_Panel>(prefabs[2].transform, "result_panel", "result_");
		Program.Panel<NextYear_Action_Leaderboard_Total_Panel>(prefabs[3].transform, "panel_reward", "reward_|btn_OK");
		Program.Panel<NextYear_Action_JuQing_Panel>(prefabs[4].transform, null, null, "OK_Button");
		Program.Panel<NextYear_Action_JuQingResult_Panel>(prefabs[4].transform, null, null, "OK_Button", "Share_Button").gameObject.SetActive(false);
		NextYear_ActionManager manager = new GameObject("NextYear_ActionManager").AddComponent<NextYear_ActionManager>();
		manager.buluoEvents_prefab = prefabs;
		// A click on NextYear_Button calls the manager's StartMonthPlan by name through Host.Call.
		nextYear.AddComponent<UIButton>().onClick.Add(new EventDelegate(manager, "StartMonthPlan"));
		new GameObject("GameAdsManager").AddComponent<GameAdsManager>();
		new GameObject("GameWWWManager").AddComponent<GameWWWManager>();
	}

	/// <summary>
	/// A panel named after its class, with a child named after each public field, as the editor fills
	/// them (ten for an array). Fields matching inner go under the inactive child named sub.
	/// </summary>
	private static T Panel<T>(Transform parent, string sub, string inner, params string[] buttons) where T : MonoBehaviour
	{
		GameObject panel = Program.Child(typeof(T).Name, parent);
		GameObject subPanel = sub == null ? null : Program.Child(sub, panel.transform);
		T component = panel.AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
			Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			// An array field gets ten elements and any other field gets one. Array elements are
			// named with their index, for example label_info_name0 to label_info_name9.
			Array items = Array.CreateInstance(type, field.FieldType.IsArray ? 10 : 1);
			for (int i = 0; i < items.Length; i++)
			{
				// A field named exactly sub gets the sub object itself instead of a new child.
				GameObject child = field.Name == sub ? subPanel : Program.Child(field.FieldType.IsArray ? field.Name + i : field.Name, inner != null && Regex.IsMatch(field.Name, inner) ? subPanel.transform : panel.transform);
				// A GameObject field takes the object itself. Any other field type is added as a
				// component, so it must derive from Component, or the cast in AddComponent fails.
				items.SetValue(type == typeof(GameObject) ? child : child.AddComponent(type), i);
			}
			field.SetValue(component, field.FieldType.IsArray ? items : items.GetValue(0));
		}
		foreach (string button in buttons)
		{
			Program.Child(button, panel.transform).AddComponent<UIButton>();
		}
		if (subPanel != null)
		{
			// sub is hidden only after filling, so everything under it stays out of Find and
			// snapshots until something activates it.
			subPanel.SetActive(false);
		}
		return component;
	}

	private static GameObject Child(string name, Transform parent)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		return gameObject;
	}

	private static Dictionary<UnityEngine.Object, string> Snapshot()
	{
		Dictionary<UnityEngine.Object, string> state = new Dictionary<UnityEngine.Object, string>();
		// Only objects active in the hierarchy are found, so PrintChanges reads a panel that was
		// hidden as closed. A panel's value never changes, so only its appearing prints; a label's
		// value is its text.
		foreach (GameObject panel in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.name.EndsWith("_Panel")))
		{
			state[panel] = "opened";
		}
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
		{
			state[label] = label.text;
		}
		return state;
	}

	/// <summary>
	/// Prints each panel that opened or closed and each label that changed or came into view.
	/// </summary>
	private static void PrintChanges(Dictionary<UnityEngine.Object, string> before)
	{
		Dictionary<UnityEngine.Object, string> after = Program.Snapshot();
		foreach (UnityEngine.Object gone in before.Keys.Where(k => k is GameObject && !after.ContainsKey(k)))
		{
			Console.WriteLine(gone.name + " closed");
		}
		foreach (KeyValuePair<UnityEngine.Object, string> item in after)
		{
			if (!before.TryGetValue(item.Key, out string text) || text != item.Value)
			{
				Console.WriteLine(item.Key is GameObject ? item.Key.name + " opened" : item.Key.name + ": " + item.Value);
			}
		}
	}

	/// <summary>
	/// Seconds per frame: the step Time.time advances by, and the unit Wait counts in.
	/// </summary>
	private static float frameTime = 0.1f;
}
