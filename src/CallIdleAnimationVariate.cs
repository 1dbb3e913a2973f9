/*
 * Keeps an Animator cycling through randomly chosen idle variations. A looping coroutine waits a
 * random time between waitTime.x and waitTime.y, then plays a random entry of variationNames.
 * Disabling stops the loop, and re-enabling restarts it only after Start has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CallIdleAnimationVariate : MonoBehaviour
{
    private Animator anim;

    public List<string> variationNames = new List<string>();

    public Vector2 waitTime = new Vector2(5, 12);
    
    //bool cos we use OnEnable
    private bool hasStarted;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();

        StartCoroutine(nameof(CallRoutine));

        hasStarted = true;
    }

    IEnumerator CallRoutine() {

        while(true) {
            yield return new WaitForSeconds(Random.Range(waitTime.x, waitTime.y));

            // An empty list skips the play and the loop just waits again.
            if(variationNames.Count > 0) anim.Play(variationNames[Random.Range(0, variationNames.Count)]);
        }
    }

    private void OnDisable() {
        StopAllCoroutines();
    }

    private void OnEnable() {

        // On the first enable, OnEnable runs before Start, so without this check two loops would
        // run and anim would still be null.
        if(hasStarted) {
            StartCoroutine(nameof(CallRoutine));
        }
    }
}
