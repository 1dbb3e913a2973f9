/*
 * Serializable description of an InputField with its name and two option flags.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TypedInputField {
	public string fieldName;
	public InputField field;
	public bool required = true;
	public bool forceLower = false;
}
