// The start: Unity and its scene files are not here, so this program plays Unity's part. It builds
// Level1 with the scene builders, steps frames at 60 a second, and gives the input a player would.
using UnityEngine;

static class Program
{
	static int frames;

	static void Main()
	{
		EngineHost.Reset();
		Scenes.RegisterAll();
		EngineHost.LoadScene("Level1");
		Play(1);
		Scenes.Click(GameObject.Find("HelpOk").guiTexture);
		Play(1, KeyCode.UpArrow);
		Play(1, KeyCode.UpArrow, KeyCode.LeftArrow);
		Play(.5f, KeyCode.Space);
		Play(1);
		Scenes.Contact(GameObject.Find("Swimmer"), "OnTriggerEnter", GameObject.Find("Player"));
		Play(1);
		for (int i = 0; i < 3; i++)
		{
			GameObject bullet = new GameObject("Bullet") { tag = "Bullet" };
			Scenes.Contact(GameObject.Find("Player"), "OnCollisionEnter", bullet);
			Play(.5f);
		}
		foreach (string target in new[] { "Objects", "Ball", "EmptyBoat", "EmptyBoat" })
		{
			Scenes.Contact(GameObject.Find("Player"), "OnCollisionEnter", GameObject.FindWithTag(target));
			Play(1);
		}
		Play(2);
		System.Console.WriteLine("Reached " + Application.loadedLevelName + ", TotalScore " + PlayerPrefs.GetInt("TotalScore")
			+ (EngineHost.Errors.Count == 0 ? ", no error logged" : ", errors: " + EngineHost.Errors.Count));
		if (EngineHost.Errors.Count > 0 || Application.loadedLevelName != "LevelComplete") System.Environment.Exit(1);
	}

	// Steps frames for a while with the given keys held, printing the state once a second.
	static void Play(float seconds, params KeyCode[] keys)
	{
		EngineHost.KeysHeld.UnionWith(keys);
		for (float t = 0; t < seconds; t += 1f / 60)
		{
			EngineHost.Frame();
			if (++frames % 60 == 0) Report();
		}
		EngineHost.KeysHeld.Clear();
	}

	static void Report()
	{
		string line = Application.loadedLevelName;
		TaskHandler tasks = TaskHandler.Instance;
		if (tasks != null)
			line += ", health " + Controller.Health + ", LevelScore " + PlayerPrefs.GetInt("LevelScore")
				+ ", tasks " + tasks.mtFrist + "/" + tasks.mFrist + " " + tasks.mtSecond + "/" + tasks.mSecond
				+ " " + tasks.mtThird + "/" + tasks.mThird + " " + tasks.mtFourth + "/" + tasks.mFourth
				+ (GameObject.Find("HelpObjects") ? ", help pop-up" : "") + (GameObject.Find("TaskObjs") ? ", task pop-up" : "")
				+ (GameObject.Find("PauseBoard") ? ", pause pop-up" : "");
		else
			line += ", LevelScore " + PlayerPrefs.GetInt("LevelScore") + ", TotalScore " + PlayerPrefs.GetInt("TotalScore");
		System.Console.WriteLine("[" + frames / 60 + " s] " + line);
	}
}
