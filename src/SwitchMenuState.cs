/*
 * Switches between two sets of objects and plays matching animator states. It tracks which side is
 * on, so Toggle can flip it. Start calls Deactivate, so a menu begins in its deactivated state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SwitchMenuState : MonoBehaviour
{

    /// <summary>
    /// Hidden from the Inspector because Activate and Deactivate set it.
    /// </summary>
    [HideInInspector]
    public bool isActive;
    /// <summary>
    /// Pairs an Animator with the state names that Play receives on activation and on deactivation.
    /// </summary>
    [System.Serializable]
    public class AnimationSet
    {
        public Animator anim;
        public string activateAnimation;
        public string deactivateAnimation;
    }

    public List<GameObject> onActivate = new List<GameObject>();
    public List<GameObject> onDeactivate = new List<GameObject>();
    public List<AnimationSet> animations = new List<AnimationSet>();
    void Start()
    {
        Deactivate();
    }

    public void Activate()
    {
        foreach (GameObject t in onActivate)
        {
            t.SetActive(true);
        }
        foreach (GameObject t in onDeactivate)
        {
            t.SetActive(false);
        }
        foreach (AnimationSet a in animations)
        {
            a.anim.Play(a.activateAnimation);
        }
        isActive = true;
    }

    public void Deactivate()
    {
        foreach (GameObject t in onActivate)
        {
            t.SetActive(false);
        }
        foreach (GameObject t in onDeactivate)
        {
            t.SetActive(true);
        }
        foreach (AnimationSet a in animations)
        {
            a.anim.Play(a.deactivateAnimation);
        }
        isActive = false;
    }

    public void Toggle()
    {
        // This relies on isActive matching the last switch; after Start's Deactivate, the first
        // Toggle activates.
        if (isActive) { Deactivate(); }
        else { Activate(); }
    }
}
