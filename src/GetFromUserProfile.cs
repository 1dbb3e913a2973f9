/*
 * Each time the object is enabled, copies the profile value named by profileInfo into the sibling
 * Text. A missing key leaves the text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetFromUserProfile : MonoBehaviour
{
    Text myText;
    public string profileInfo = string.Empty;

    void Awake()
    {
        myText = this.GetComponent<Text>();
    }

    void OnEnable()
    {
        if (UserProfile.getData().userValues.ContainsKey(profileInfo))
        {
            myText.text = UserProfile.getData().userValues[profileInfo];
        }
    }
}
