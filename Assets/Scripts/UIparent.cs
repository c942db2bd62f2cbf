using UnityEngine;

/// <summary>
/// A UI panel that slides into view, as the other panels slide, when MoveInGUI is called.
/// </summary>
public class UIparent : MonoBehaviour {

	public Vector3 _inPosition;

	public void MoveInGUI()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", _inPosition, "time", .5f, "delay", .1f, "easetype", iTween.EaseType.easeOutBack));
	}
}
