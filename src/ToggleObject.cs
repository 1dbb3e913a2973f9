using UnityEngine;

public class ToggleObject : MonoBehaviour
{
    public GameObject target;

    /// <summary>
    /// Flips the target's own active flag, regardless of whether its parents are active.
    /// </summary>
    public void Toggle()
    {
        target.SetActive(!target.activeSelf);
    }
}
