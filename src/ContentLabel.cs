/*
 * Holds a string label that GeneralManager uses to look up this GameObject.
 */
using UnityEngine;

public class ContentLabel : MonoBehaviour {
	public string label = string.Empty;
}
