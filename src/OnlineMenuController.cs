/*
 * A MenuController that picks its first window by login state: if UserProfile's data holds an
 * "email" key it opens loggedStart, otherwise startLabel, both after startDelay.
 */
using UnityEngine;

public class OnlineMenuController : MenuController
{

	/// <summary>
	/// Hides the base getter; this one searches for, or creates, an OnlineMenuController and stores
	/// it in the shared _instance field.
	/// </summary>
	public new static MenuController instance { 
        get {
            _instance = FindObjectOfType<OnlineMenuController>();

            if (_instance == null) {
                var newGO = new GameObject("OnlineMenuController");
                _instance = newGO.AddComponent<OnlineMenuController>();
            }

            return _instance; 
        } 
    }

    public string loggedStart;

    // Start is called before the first frame update
    void Start()
    {
		if(UserProfile.getData() != null && UserProfile.getData().userValues.ContainsKey("email")) {
            StartCoroutine(DelayedStart(loggedStart));
            Debug.Log("B");
        }
        else {
            StartCoroutine(DelayedStart(startLabel));
        }
    }
}
