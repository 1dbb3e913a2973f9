/*
 * Sets a LayoutElement's minimum height from the text's length when started, also in edit mode.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ContentMinSizeByText : MonoBehaviour
{
    public LayoutElement layoutElement;
    public Text targetText;

    public float minSize = 170;

    // Start is called before the first frame update
    void Start()
    {
		if(targetText != null && layoutElement != null) {

            // Integer division: 130 characters gives 130/65 = 2, so minHeight = 170 + 2*20 = 210.
            layoutElement.minHeight = minSize + ((targetText.text.Length/65) * 20);
        }
    }
}
