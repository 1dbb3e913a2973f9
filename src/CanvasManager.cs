/*
 * Component whose Start and Update callbacks have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;


public class CanvasManager : MonoBehaviour {
    void Start()   
    {
        
    }

    void Update()
    {
    }
}
