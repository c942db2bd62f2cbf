using UnityEngine;
using Xunit;

// The engine stand-in is one global world, so tests run one at a time, each from a reset.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : System.IDisposable
{
	protected SceneTest()
	{
		EngineHost.Reset();
		Scenes.RegisterAll();
	}

	// No script may log an error on a job's path.
	public virtual void Dispose() { Assert.Empty(EngineHost.Errors); }

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static void Run(float seconds) { EngineHost.RunFor(seconds); }
	// Loads a scene and plays its first frame (Awake, Start, one Update).
	protected static void Visit(string scene)
	{
		EngineHost.LoadScene(scene);
		EngineHost.Frame();
	}
	protected static void Click(string button) { Scenes.Click(Find(button).guiTexture); }

	// A level after the tutorial, its task pop-up closed by the player: play is running.
	protected static GameObject PlayLevel(string level)
	{
		PlayerPrefs.SetInt("tutorialIndex", 1);
		EngineHost.LoadScene(level);
		Run(0.6f);
		Click("TaskClose");
		return Find("Player");
	}
	protected static void Hit(GameObject player, GameObject target) { Scenes.Contact(player, "OnCollisionEnter", target); }
}
