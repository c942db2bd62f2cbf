using UnityEngine;

/// <summary>
/// On the full-screen menu ad: a click on its close button closes the ad, a click elsewhere on the
/// ad opens its market link.
/// </summary>
public class MenuAdButtonHandler : MonoBehaviour
{
    public Transform _closeButton;

    void Update()
    {
        if (!Input.GetMouseButtonDown(0))
            return;
        RaycastHit hit;
        if (!Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 500))
            return;
        OBMENOReadXML reader = FindObjectOfType<OBMENOReadXML>();
        if (hit.transform == _closeButton)
            reader.CloseMenuAd();
        else
            reader.LoadMarketURL();
    }
}
