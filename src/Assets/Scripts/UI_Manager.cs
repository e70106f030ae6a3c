using UnityEngine;

/// <summary>
/// The in-run HUD
/// </summary>
public class UI_Manager : Singleton<UI_Manager>
{
    public GameObject HUD;

    protected UI_Manager() { }

    public void SetState(bool state)
    {
        HUD.SetActive(state);
    }
}
