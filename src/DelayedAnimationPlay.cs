/*
 * Plays animationName on the attached Animator after startDelay seconds, either on each enable
 * when onEnable is set or when PlayQueuedAnimation is called. Disabling cancels any play still
 * waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayedAnimationPlay : MonoBehaviour
{
    private Animator myAnim;
    public string animationName = string.Empty;

    public float startDelay = 0.1f;
    public bool onEnable = true;

    void Awake()
    {
        myAnim = GetComponent<Animator>();
    }

    void OnEnable() {
        if(onEnable) {
            PlayQueuedAnimation();
        }
    }

    public void PlayQueuedAnimation() {
        StartCoroutine(nameof(Play));
    }

    IEnumerator Play() {
        yield return new WaitForSeconds(startDelay);

        myAnim.Play(animationName);
    }

    /// <summary>
    /// Stopping every coroutine here drops a pending play instead of letting it fire later.
    /// </summary>
    void OnDisable() {
        StopAllCoroutines();
    }
}
