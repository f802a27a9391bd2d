// Plays the engine's part: builds the scene that the scripts look up and runs the player loop. Each typed line
// does what a button, key or event would: "Script Method arguments" (an object argument by its name), "key
// Escape" or "frames N"; then the frames run (one by default) and the active objects are printed.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

Application.quitting += () => Environment.Exit(0);
Scene.Load();
for (string line = "frames 1"; line != null; line = Console.ReadLine())
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length > 1 && words[0] == "key")
		Engine.Press(Enum.Parse<KeyCode>(words[1]));
	else if (words.Length > 1 && words[0] != "frames")
		Scene.Call(words);
	for (int i = words.Length > 1 && words[0] == "frames" ? int.Parse(words[1]) : 1; i > 0; i--)
		Engine.Frame();
	foreach (GameObject obj in Engine.Active)
	{
		Text text = obj.GetComponent<Text>();
		RectTransform rect = obj.GetComponent<RectTransform>();
		Console.WriteLine(Scene.Path(obj.transform) + " " + obj.transform.position + (text ? " \"" + text.text + "\"" : "") + (rect ? " width " + rect.sizeDelta.x : ""));
	}
	Console.WriteLine();
}

public static class Scene
{
	static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		GameObject obj = new GameObject(name, components);
		obj.transform.parent = parent ? parent.transform : null;
		return obj;
	}
	static void Label(string name, GameObject parent, string text) => Make(name, parent, typeof(Text)).GetComponent<Text>().text = text;
	// Builds the scene anew with the values an inspector would set; the prefabs stay out of it.
	public static void Load()
	{
		Engine.Clear();
		ControlCanvas control = Make("Hero", null, typeof(ControlCanvas)).GetComponent<ControlCanvas>();
		Label("Bitcoin", control.canvas = Make("Canvas", null), "0");
		Label("Record", control.mainScreen = Make("MainScreen", control.canvas), "Record: $R");
		Label("Score", control.gameScreen = Make("GameScreen", control.canvas), "0");
		Label("Score", control.endScreen = Make("EndScreen", control.canvas), "0");
		Label("Record", control.endScreen, "Record: $R");
		control.shop = Make("Shop", control.canvas);
		GameObject gift = Make("GiftScreen", control.canvas);
		control.giftScreen = gift.transform;
		control.TimeToGift = 24;
		Make("Bitcoin", gift).SetActive(false);
		Make("GiftButton", gift, typeof(RectTransform)).GetComponent<RectTransform>().sizeDelta = new Vector2(180, 180);
		Label("Timer", gift, "");
		foreach (GameObject hidden in new[] { control.gameScreen, control.endScreen, control.shop, gift })
			hidden.SetActive(false);
		FolowingCamera folowing = Make("Main Camera", null, typeof(FolowingCamera), typeof(AdMob)).GetComponent<FolowingCamera>();
		folowing.transform.position = new Vector3(0, 10, -10);
		folowing.folowingObj = control.gameObject;
		folowing.PositionUp = 10;
		folowing.PositionDown = 2;
		folowing.SpeedMoveY = 0.5f;
		Make("Map", null);
		Bitcoin coin = Make("Bitcoin", null, typeof(Bitcoin)).GetComponent<Bitcoin>();
		coin.SpeedRotation = 2;
		coin.DistanceAboveObject = 3;
		Generation generation = Make("Generation", null, typeof(Generation)).GetComponent<Generation>();
		generation.rocks = new[] { Engine.Prefab(new GameObject("Rock")) };
		generation.bitcoin = Engine.Prefab(coin.gameObject);
	}
	// Calls a script's public method on the first active object that has the script; prints what it returns.
	public static void Call(string[] words)
	{
		Type type = typeof(ControlCanvas).Assembly.GetType(words[0]) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + words[0]);
		System.Reflection.MethodInfo method = type.GetMethod(words[1]);
		object[] arguments = method.GetParameters().Select((p, i) => p.ParameterType == typeof(GameObject) ? GameObject.Find(words[i + 2]) : Convert.ChangeType(words[i + 2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		object result = method.Invoke(method.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type), arguments);
		if (result != null)
			Console.WriteLine(result);
	}
	public static string Path(Transform transform) => transform.parent ? Path(transform.parent) + "/" + transform.gameObject.name : transform.gameObject.name;
}
