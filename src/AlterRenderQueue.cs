/*
 * Sets the render queue to value when the object wakes, in edit mode too, for an AnimatedLine's
 * source material and for every material on a MeshRenderer on the same object.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AlterRenderQueue : MonoBehaviour
{
    public int value = 1;

    // Use this for initialization
    void Awake()
    {
        if (gameObject.GetComponent<AnimatedLine>())
        {
            // Awake runs before AnimatedLine's first Update, so its per-line material copy picks
            // up this queue.
            gameObject.GetComponent<AnimatedLine>().sourceMaterial.renderQueue = value;
        }
        if (gameObject.GetComponent<MeshRenderer>())
        {
            foreach (Material mat in gameObject.GetComponent<MeshRenderer>().materials)
            {
                mat.renderQueue = value;
            }
        }
    }
}
