/*
 * Jumps a scroll view to a set vertical position, where 1 is top and 0 is bottom.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeScrollRectPosition : MonoBehaviour {
    public ScrollRect targetRect;
    public float targetRange;

    public void ChangeValue()
    {
        targetRect.verticalNormalizedPosition = targetRange;
    }
}
