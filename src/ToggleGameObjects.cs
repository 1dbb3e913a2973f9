/*
 * Shows one list of objects and hides another, or the reverse. It remembers which side was last
 * applied, so Toggle alternates between them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ToggleGameObjects : MonoBehaviour {
    /// <summary>
    /// Starts false with no Start call, so the first Toggle activates even if the scene shows the
    /// other state.
    /// </summary>
    bool isActive;
    public List<GameObject> onActivate = new List<GameObject>();
    public List<GameObject> onDeactivate = new List<GameObject>();

    public void Activate()
    {
        foreach(GameObject t in onActivate)
        {
            t.SetActive(true);
        }
        foreach (GameObject t in onDeactivate)
        {
            t.SetActive(false);
        }
        isActive = true;
    }

    public void Deactivate()
    {
        foreach (GameObject t in onActivate)
        {
            t.SetActive(false);
        }
        foreach (GameObject t in onDeactivate)
        {
            t.SetActive(true);
        }
        isActive = false;
    }

    /// <summary>
    /// An object listed in both lists ends in the state set by the second loop.
    /// </summary>
    public void Toggle()
    {
        if (isActive) { Deactivate(); }
        else { Activate(); }
    }
}
