/*
 * Plays a closing transition animation, then loads the named scene after transferDelay seconds.
 * The static instance getter searches the scene on every access, and it logs an error and returns
 * null when none exists. State names join AnimationTag and a suffix, e.g. "Door" + "_Close" =
 * "Door_Close".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DelayedSceneTransfer : MonoBehaviour
{
    private static DelayedSceneTransfer _Instance;
    public static DelayedSceneTransfer instance {
        get {
            // Searched on each access, so the cached field is overwritten every time.
            _Instance = FindObjectOfType<DelayedSceneTransfer>();

            if(_Instance == null) {
                Debug.LogError($"There is no DelayedSceneTransfer prefab in the scene, please look for one in your assets or make one.");
                return null;
            }

            return _Instance;
        }
    }
    public Animator anim;

    [Tooltip("Put the Prefix of the Animation names used, For exemple, 'Door' will be come Door_Close, Make sure to Make _Open, _Opened, _Close, _Closed Animations")]
    public string AnimationTag = "Door";

    public float transferDelay = 2;

    private string closeAnim = "_Close";
    private string openAnim = "_Open";
    private string idleAnim = "_Opened";


    void Awake()
    {
        // Falls back to the first Animator among the children, inactive ones included, then
        // activates its object so it can play.
        if(anim == null) {
            anim = GetComponentInChildren<Animator>(true);
        }
        anim.gameObject.SetActive(true);
    }

    public void GoToScene(string sceneName) {

        anim.Play(AnimationTag+closeAnim);

        StartCoroutine(DelayedChange(sceneName));
    }
    
    IEnumerator DelayedChange(string sceneName) {
        yield return new WaitForSeconds(transferDelay);

        SceneManager.LoadScene(sceneName);
    }
}
