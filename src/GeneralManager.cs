/*
 * Keeps a map from each ContentLabel's label to its GameObject, built once in Awake, and serves as
 * the parent Transform for objects passed to AddToList. The instance property searches the scene
 * for the manager on every access and, when none exists, creates a new GameObject carrying this
 * component. Either way it stores the manager's Transform in a static field that AddToList also
 * uses.
 */
using UnityEngine;
using System.Collections.Generic;

public class GeneralManager: MonoBehaviour{
	private static Transform trans;

	void Awake(){
		Initialize();
	}

	protected void Initialize(){
		if(!initialized)
        {
			// FindObjectsOfTypeAll also returns inactive objects, and Dictionary.Add throws if two
			// objects carry the same label.
			var myLabels = Resources.FindObjectsOfTypeAll(typeof(ContentLabel));

			foreach (ContentLabel item in myLabels){
				labelReferences.Add(item.label, item.gameObject);
			}
			initialized = true;
		}
		foreach (string item in labelReferences.Keys){
			Debug.Log("Caontains label:"+item+" , and Object:"+labelReferences[item]);
		}
	}

	public GameObject GetLabelObject(string label){
		if (labelReferences.ContainsKey(label))
		{
			return labelReferences[label];
		}
		Debug.Log("there isn't an object with the label: "+label);
		return null;

	}

	private bool initialized = false;
    private Dictionary<string, GameObject> labelReferences = new Dictionary<string,GameObject>();
	private static GeneralManager _instance;

	public static GeneralManager instance
	{
		get
		{
			_instance = GameObject.FindObjectOfType<GeneralManager>();
			if (_instance == null)
			{
				GameObject o = new GameObject("GeneralManager");
				_instance = o.AddComponent<GeneralManager>();
				trans = o.GetComponent<Transform>();
			}
			else{
				trans = _instance.GetComponent<Transform>();

			}
			return _instance;
		}
	}

	public void AddToList(GameObject obj){
		if (trans == null)
		{
			GameObject o = GeneralManager.instance.gameObject;
			trans = o.GetComponent<Transform>();
		}
		// Passing true keeps the object's world position while it is reparented under the manager.
		obj.GetComponent<Transform>().SetParent(trans, true);
	}
}
