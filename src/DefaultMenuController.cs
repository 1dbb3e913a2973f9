/*
 * Scene menu controller that exposes a find-or-create singleton and, on Start, runs the inherited
 * DelayedStart coroutine with startLabel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Vuforia;

public class DefaultMenuController : MenuController
{

    static DefaultMenuController _instance;

    public static DefaultMenuController instance
    {
        get
        {
            // Searches the scene on every access, and a GameObject named MenuController is created
            // only when none is found.
            _instance = FindObjectOfType<DefaultMenuController>();

            if (_instance == null)
            {
                GameObject go = new GameObject("MenuController");
                _instance = go.AddComponent<DefaultMenuController>();
            }

            return _instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(DelayedStart(startLabel));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
