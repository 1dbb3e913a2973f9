/*
 * Stores an InputField's text and a remember flag in PlayerPrefs, keyed by the field's GameObject
 * name; Start restores the text and turns the toggle on when the flag is 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class RememberInputField : MonoBehaviour {
	public InputField input;
	public Toggle toggle;
	string fieldPrefName = string.Empty;

	void Awake () {
		fieldPrefName = "inputfield:" + input.gameObject.name;
	}

	void Start () {
		if(PlayerPrefs.GetInt(fieldPrefName+"RememberToggle", 0) == 1)
		{
			input.text = PlayerPrefs.GetString(fieldPrefName, string.Empty);
			toggle.isOn = true;
		}
	}

	public void SavePreferences () {
		if(toggle.isOn){
			PlayerPrefs.SetString(fieldPrefName, input.text);
			PlayerPrefs.SetInt(fieldPrefName+"RememberToggle", 1);
		}
		else
		{
			// Unchecking the toggle also clears the stored text.
			PlayerPrefs.SetString(fieldPrefName, string.Empty);
			PlayerPrefs.SetInt(fieldPrefName+"RememberToggle", 0);
		}
	}
}
