/*
 * Shows one MenuWindow at a time, chosen by label. Awake adds every MenuWindow it finds to
 * windows, and Start opens startLabel after startDelay. Each GoToWindow shifts current to previous
 * and starts a cross-fade: close the old window's animation, wait delayBetweenAnimations,
 * deactivate it, then activate and open the new one. The instance getter searches on each access
 * and creates a new object with the component when none exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    protected static MenuController _instance;
    public static MenuController instance { 
        get {
            _instance = FindObjectOfType<MenuController>();

            if (_instance == null) {
                var newGO = new GameObject("MenuController");
                _instance = newGO.AddComponent<MenuController>();
            }

            return _instance; 
        } 
    }

    [Header("Start Config")]
    public float startDelay;
    public string startLabel;

    protected MenuWindow currentWindow;
    protected MenuWindow previousWindow;
    protected bool openedWindow;
    protected bool isDebugging;

    [Header("Menu Windows")]
    public List<MenuWindow> windows = new List<MenuWindow>();

    [Header("Flow Control")]
    public float delayBetweenAnimations = 1f;

    protected void Awake() {

        // FindObjectsOfTypeAll also returns inactive objects, so hidden windows get registered;
        // Contains stops windows already listed in the inspector from being added twice.
        var foundWindows = Resources.FindObjectsOfTypeAll(typeof(MenuWindow));

        foreach(MenuWindow attachedWindow in foundWindows) {
            if(!windows.Contains(attachedWindow))
                windows.Add(attachedWindow);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DelayedStart(startLabel));
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    protected IEnumerator DelayedStart(string window) {

        yield return new WaitForSeconds(startDelay);

        if(isDebugging) Debug.Log($"entering {window}");

        GoToWindow(window);
    }

    public void GoToWindow(string label)
    {
        // Every window with a matching label is opened, so duplicate labels start several
        // cross-fades; no match does nothing.
        foreach (MenuWindow window in windows)
        {
            if(window.label == label) {

                if(isDebugging) Debug.Log($"found {window.label}");

                GoToWindow(window);
            }
        }
    }


    protected void GoToWindow(MenuWindow nextWindow) {

        // On the first call there is no current window, so previous becomes null and nothing is
        // closed.
        previousWindow = currentWindow;
        currentWindow = nextWindow;

        

        StartCoroutine(CrossFadeWindows());
    }

    protected IEnumerator CrossFadeWindows() {

        // Kept here, as another GoToWindow during the wait changes the fields.
        MenuWindow closing = previousWindow, opening = currentWindow;

        if(previousWindow != null)
        {
            previousWindow.CloseWindow();
        }

        yield return new WaitForSeconds(delayBetweenAnimations);

        if(closing != null)
        {
            closing.gameObject.SetActive(false);
        }

        opening.gameObject.SetActive(true);

        opening.OpenWindow();
    }
}
