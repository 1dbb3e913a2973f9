/*
 * Copies a sibling Slider's value into an AudioSource's volume, once on Awake and again whenever
 * OnSliderChange is invoked.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class OnSlideChangeVolume : MonoBehaviour {
    public AudioSource audio;
    Slider slider;

    void Awake()
    {
        slider = gameObject.GetComponent<Slider>();
        OnSliderChange();
    }

    public void OnSliderChange()
    {
        audio.volume = slider.value;
    }
}
