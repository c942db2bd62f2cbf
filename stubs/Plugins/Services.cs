// Stand-ins for the device and service plugins: the ads manager, the native yes/no dialog, the
// analytics tracker, and Unity's sample-asset input and camera rig. Each keeps what it is asked for,
// for the host to read.
using System.Collections.Generic;
using UnityEngine;

public enum GameState { GAME_PLAY, LEVEL_COMPLETE, LEVEL_FAIL }

public class OBMENOAdsManager : MonoBehaviour
{
	public static readonly List<string> Requests = new List<string>();
	static OBMENOAdsManager() { EngineHost.OnReset += Requests.Clear; }

	public static OBMENOAdsManager Instance { get { return FindObjectOfType<OBMENOAdsManager>(); } }

	public void ShowAd(GameState state) { Keep("ShowAd " + state); }
	public void ShowMoreGames() { Keep("ShowMoreGames"); }
	public void Share() { Keep("Share"); }
	void Keep(string request)
	{
		Requests.Add(request);
		Debug.Log("Ads: " + request);
	}
}

public enum MNDialogResult { YES, NO }

// A device's native dialog: opening it keeps it as the open one until the host answers it.
public class MobileNativeDialog
{
	public static MobileNativeDialog Open;
	static MobileNativeDialog() { EngineHost.OnReset += () => Open = null; }

	public readonly string title;
	public event System.Action<MNDialogResult> OnComplete;

	public MobileNativeDialog(string title, string message)
	{
		this.title = title;
		Open = this;
		Debug.Log("Dialog: " + title + " / " + message);
	}

	// The player's tap on YES or NO.
	public void Answer(MNDialogResult result)
	{
		Open = null;
		if (OnComplete != null) OnComplete(result);
	}
}

public class Analytics : MonoBehaviour
{
	public static Analytics gua;
	public static readonly List<string> Hits = new List<string>();
	static Analytics() { EngineHost.OnReset += Hits.Clear; }

	void Awake() { gua = this; }

	public void sendEventHit(string category, string action, string label, int value)
	{
		Hits.Add(category + "/" + action);
		Debug.Log("Analytics: " + category + "/" + action);
	}
}

public static class CrossPlatformInput
{
	public static float GetAxis(string name) { return Input.GetAxis(name); }
}

public abstract class PivotBasedCameraRig : MonoBehaviour
{
	public Transform target;

	protected virtual void Start() { }
	protected abstract void FollowTarget(float deltaTime);
	void LateUpdate() { FollowTarget(Time.deltaTime); }
}
