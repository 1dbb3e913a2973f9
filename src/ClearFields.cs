/*
 * Sets the text of every InputField in the Inspector-assigned list, either to an empty string or
 * to one fixed word.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ClearFields : MonoBehaviour {
	public List<InputField> fields = new List<InputField>();

	public void Clear () {
		foreach (InputField item in fields)
		{
			item.text = string.Empty;
		}
	}

	public void fillRandomly(){
		foreach (InputField item in fields)
		{
			item.text = "tiozin";
		}
	}
}
