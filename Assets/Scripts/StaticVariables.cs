/// <summary>
/// Values handed from one scene to the next: the chosen level and its scene, the chosen shark, and
/// the underwater score and state.
/// </summary>
public static class StaticVariables {

	public static int _levelSelected;
	public static string _loadScene;
	public static int _sharkSelected;
	public static int _levelScore;
	public static bool _sharkDead;
}
