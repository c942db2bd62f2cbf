using UnityEngine;

/// <summary>
/// Base of the config reader: the more-games and exit page URLs that the config fills.
/// </summary>
public class OBMENOMoreGames : MonoBehaviour
{
    [HideInInspector]
    public string MoreGamesURL;

    [HideInInspector]
    public string ExitPageURL;
}
