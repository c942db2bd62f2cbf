using UnityEngine;

/// <summary>
/// The level's countdown, from TaskHandler.mTime. It runs in scaled time while the countdown is
/// started and the level is neither complete nor failed, and fails the level at zero.
/// </summary>
public class TimeManager : MonoBehaviour {

	public static bool LevelFailed = false;
	private static float _timeLeft;

	void Start () {
		LevelFailed = false;
		ResetTimer();
	}

	/// <summary>
	/// Restarts the countdown from the level's full time.
	/// </summary>
	public static void ResetTimer()
	{
		_timeLeft = TaskHandler.Instance.mTime;
	}

	void Update () {
		if (Controller.Instance.StartCountDown != 1 || GameManager.LevelCompleted || LevelFailed)
			return;
		_timeLeft -= Time.deltaTime;
		if (_timeLeft <= 0)
		{
			LevelFailed = true;
			Application.LoadLevel("LevelFail");
		}
	}
}
