/*
 * Every frame, shows the upper and lower markers only while the scroll content is taller than
 * MinimumSize and the view is not already at that end.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowScrollRectLimit : MonoBehaviour {
    ScrollRect rect;
    public GameObject upperMarker, lowerMarker;
    public float MinimumSize = 1600;

	// Use this for initialization
	void Awake () {
        rect = GetComponent<ScrollRect>();
    }
	
	// Update is called once per frame
	void Update () {
        Debug.Log(rect.content.sizeDelta.y);
        if (rect.content.sizeDelta.y > MinimumSize)
        {
            // These thresholds allow for a position near the end; e.g. 0.9995 counts as the top.
            if (rect.verticalNormalizedPosition >= 0.999f)
            {
                upperMarker.SetActive(false);
            }
            else
            {
                upperMarker.SetActive(true);
            }

            if (rect.verticalNormalizedPosition <= 0.001f)
            {
                lowerMarker.SetActive(false);
            }
            else
            {
                lowerMarker.SetActive(true);
            }
        }
        else
        {
            // Content at or below MinimumSize hides both markers whatever the scroll position.
            lowerMarker.SetActive(false);
            upperMarker.SetActive(false);
        }
	}
}
