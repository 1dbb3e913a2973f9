/*
 * Loads targetScene once delay seconds have passed since Start; with the default of 10, the switch
 * comes ten seconds in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScreenAfterStart : MonoBehaviour
{
    public string targetScene;

    public float delay = 10;


    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(CallChange());
    }

    IEnumerator CallChange() {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadScene(targetScene);
    }
}
