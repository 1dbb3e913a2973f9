using UnityEngine;

[ExecuteInEditMode]
public class LightFlicker : MonoBehaviour {

    public Light luz;
    public float min, max;

	// Use this for initialization
	void Start () {
        // Overwrites any light assigned in the Inspector with this object's own Light.
        luz = gameObject.GetComponent<Light>();
	}
	
	// Update is called once per frame
	void Update () {
        // A new random intensity every frame, so the flicker rate follows the frame rate; min
        // should not exceed max.
        luz.intensity = Random.Range(min, max);

    }
}
