using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts a fresh program with its own PlayerPrefs file, and builds its scene as the example does.
public abstract class SceneTest : IDisposable
{
	readonly string prefs = Path.GetTempFileName ();
	protected SceneTest ()
	{
		File.Delete (prefs);
		Environment.SetEnvironmentVariable ("PLAYERPREFS_PATH", prefs);
		Engine.Reset ();
		UnityEngine.Random.InitState (7);
	}
	public void Dispose () { Engine.Reset (); File.Delete (prefs); }
	// A new start of the program: the objects go, the saved file stays.
	protected static void Restart () { Engine.Reset (); }
	protected static void Load (string scene) => Host.Load (scene);
	protected static void Frames (int n) => Host.Frames (n);
	protected static void Click (string caption) => Assert.True (Host.Click (caption), "no button " + caption);
	protected static string Screen () => Host.Screen ();
	protected static T Find<T> (string name) => GameObject.Find (name).GetComponent<T> ();
	protected static T One<T> () where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T> ();
	protected static T Field<T> (object o, string name) => Scenes.Get<T> (o, name);
	// The player's army on the map goes to that unit's place and meets what it reached there.
	protected static void Meet (Component u)
	{
		Transform p = Scenes.map.lord.transform;
		p.GetComponent<sc_global_move> ().Go (u.transform.position, null);
		for (int n = 0; n < 1000 && p.position != u.transform.position; n++) Frames (1);
		Frames (1);
	}
}
