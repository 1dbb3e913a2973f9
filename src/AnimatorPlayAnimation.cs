using UnityEngine;

public class AnimatorPlayAnimation : MonoBehaviour
{
    private Animator anim;

    public string animationName;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void Start()
    {
        // This plays once at Start. Re-enabling the object does not replay it.
        anim.Play(animationName);
    }
}
