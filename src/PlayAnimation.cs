/*
 * Starts a named animator state on request and logs each request.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayAnimation : MonoBehaviour {
    public Animator animator;
    public string animationName;

    public void PlayTargetAnimation()
    {
        Debug.Log("Playing " + animationName);
        // Returns without playing while the animator reports a playbackTime above zero.
        if(animator.playbackTime > 0)
        {
            return;
        }
        animator.Play(animationName);
    }
}
