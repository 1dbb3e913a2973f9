/*
 * Keeps this RectTransform's world position equal to targetRect's every frame, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class InterfaceCopyPositio : MonoBehaviour
{
    public RectTransform targetRect;
    private RectTransform self;

    void Awake() {
        self = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        // Assigns only when the positions differ; a missing target leaves this one where it is.
        if(targetRect != null && self.position != targetRect.position) {
            self.position = targetRect.position;
        }
    }
}
