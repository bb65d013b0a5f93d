/*
 * Parses one whitespace-separated command and acts on the scene that Scenes built. A click calls a
 * public method on a named object by reflection, open instantiates a registered resource, joystick
 * sets the stick axis, wait hands time to PlayerLoop, and show prints texts, visible objects,
 * goat, camera and score. Any failure inside a command, including a missing word, is caught and
 * printed as one error line, so Program's input loop carries on.
 */
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Runs one typed command against the loaded scene and prints what happens.
public static class Commands
{
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	public static void Execute (string line)
	{
		// Tabs and runs of spaces both separate words, so a blank line gives none and is ignored.
		string[] a = line.Split (new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0)
			return;
		try {
			switch (a [0]) {
			case "click":
				PlayerLoop.Begin ();
				Click (a [1], a [2], a.Length > 3 ? a [3] : null);
				break;
			case "open":
				Object.Instantiate (Resources.Load (a [1]));
				break;
			case "joystick":
				Refrences r = Object.FindObjectOfType<Refrences> () ?? throw new System.ArgumentException ("no joystick in this scene");
				// Both numbers parse with the invariant culture, so 0.5 means a half whatever the
				// machine's locale.
				r.joystick.axis = new Vector2 (float.Parse (a [1], inv), float.Parse (a [2], inv));
				break;
			case "wait":
				PlayerLoop.Run (float.Parse (a [1], inv));
				break;
			case "show":
				Show ();
				break;
			default:
				Say ("unknown command " + a [0]);
				break;
			}
		} catch (System.Exception e) {
			// MethodInfo.Invoke wraps a thrown exception in a TargetInvocationException, so the
			// inner message is printed when there is one; a missing word surfaces here as an index
			// error.
			Say ("error: " + (e.InnerException ?? e).Message);
		}
	}

	static void Say (string text)
	{
		System.Console.Out.WriteLine (text);
	}

	// The active scene object named name or name(Clone) (FindObjectsOfType finds active objects only).
	public static GameObject Find (string name)
	{
		// Returns the first match in the order FindObjectsOfType yields. The (Clone) form matches
		// copies made by Instantiate, such as those the open command makes.
		foreach (Transform t in Object.FindObjectsOfType<Transform> ())
			if (t.name == name || t.name == name + "(Clone)")
				return t.gameObject;
		return null;
	}

	static GameObject Found (string name) => Find (name) ?? throw new System.ArgumentException ("no active object " + name);

	// The first component of the object with a public method of that name taking the argument given.
	static void Click (string name, string method, string arg)
	{
		GameObject g = Found (name);
		// This also lists components on children, but the test below keeps only those on g itself.
		foreach (MonoBehaviour c in g.GetComponentsInChildren<MonoBehaviour> ())
			foreach (MethodInfo m in c.GetType ().GetMethods ())
				if (c.gameObject == g && m.Name == method && m.GetParameters ().Length == (arg == null ? 0 : 1)) {
					System.Type t = arg == null ? null : m.GetParameters () [0].ParameterType;
					// A GameObject parameter is looked up by name and any other type is converted
					// from the text. For example, click PlayerSelection OnPlayerButtonClick 2
					// passes the int 2. Only the first match runs.
					m.Invoke (c, arg == null ? null : new[] { t == typeof(GameObject) ? Found (arg) : System.Convert.ChangeType (arg, t, inv) });
					return;
				}
		Say ("no method " + method + " on " + name);
	}

	/// <summary>
	/// Rounds to at most two decimals, so (1.234, 0, -10) prints as (1.23, 0, -10).
	/// </summary>
	static string At (Vector3 v) => string.Format (inv, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);

	static void Show ()
	{
		foreach (Text t in Object.FindObjectsOfType<Text> ())
			Say (t.name + ": " + t.text);
		string shown = "on screen:";
		foreach (Transform t in Object.FindObjectsOfType<Transform> ())
			if ((t.GetComponent<Image> ()?.enabled ?? false) || t.name.EndsWith ("(Clone)"))
				shown += " " + t.name;
		Say (shown);
		// The gameplay goat is tagged Player and the menu goat MenuPlayers, so either scene has
		// one of them.
		GameObject goat = GameObject.FindWithTag ("Player") ?? GameObject.FindWithTag ("MenuPlayers");
		Say ("goat at " + At (goat.transform.position) + " wears " + goat.GetComponentInChildren<Renderer> ()?.sharedMaterial?.name
		+ ", camera at " + At (Camera.main.transform.position));
		Say ("score " + UserPrefs.totalScore + " coins " + UserPrefs.totalCoins + " timeScale " + Time.timeScale.ToString (inv)
		+ " state " + SingeltonBase<GameManager>.Instance.GetCurrentGameState () + " mode " + Variables.currentModeType);
	}
}
