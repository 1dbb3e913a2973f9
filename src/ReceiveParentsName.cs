/*
 * Renames the object after its parent on Awake, in edit mode too; root objects keep their names.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ReceiveParentsName : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		if(GetComponent<Transform>().parent != null)
        {
            gameObject.name = GetComponent<Transform>().parent.name;
        }
	}
}
