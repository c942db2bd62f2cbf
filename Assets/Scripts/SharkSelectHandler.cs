using UnityEngine;

/// <summary>
/// Holds the chosen croc model's name; null until a selection sets it.
/// </summary>
public class SharkSelectHandler : MonoBehaviour {

	public static string SelectedCroc;
}
