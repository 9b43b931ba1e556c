using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On Awake, activates only the stadios entry at index currentStadio and deactivates the rest, so
/// an out-of-range index leaves all of them inactive.
/// </summary>
public class StadioSetter : MonoBehaviour
{
    public static int currentStadio;
    public List<GameObject> stadios;

    void Awake()
    {
        SetSkin();
    }

    void SetSkin()
    {
        for (int i = 0; i < stadios.Count; i++)
        {
            stadios[i].SetActive(currentStadio == i);
        }
    }
}
