/*
 * Holds PlayerPrefs key names shared across scripts, such as the unlocked-level count.
 */
using UnityEngine;

public static class SharkGameEnum {

	public static string[] _sharkBought = {"shark2","shark3","shark4","shark5"};

	public static string _inGameCash = "a";

	public static string _islandUnlocked = "LevelsUnlocked";


}
