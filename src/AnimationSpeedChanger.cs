using UnityEngine;

public class AnimationSpeedChanger : MonoBehaviour
{
    private Animator anim;

    public float minimum = 1;
    public float maximum = 1;

    void Awake() {
        anim = GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // The float range includes both ends. With the default 1 and 1, the speed stays 1.
        anim.speed = Random.Range(minimum, maximum);
    }
}
