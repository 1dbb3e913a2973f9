/*
 * Queues messages and shows them one at a time in an animated text box. DisplayWarning and
 * DisplaySign append to the list, and Update starts the message at the head whenever nothing is
 * being shown. A coroutine then plays the open animation, waits, plays the close animation and
 * hides the box. Only after that does it remove the head and clear isDisplaying.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class WarningManager : MonoBehaviour {

	private static WarningManager _instance;

	[HideInInspector]
	public bool isDisplaying = false;
	public Animator warningBoxAnimation;
	public Text warningTextBox;
	public string animationPrefix = "Rect";
	string closeAnim = "Close";
	string openAnim = "Open";
	

	public static WarningManager instance
	{
		get
		{
			_instance = GameObject.FindObjectOfType<WarningManager>();
			if (_instance == null)
			{
				GameObject o = new GameObject("WarningManager");
				_instance = o.AddComponent<WarningManager>();
			}
			return _instance;
		}
		
	}

	List<WarningSign> warnings = new List<WarningSign>();
	[System.Serializable]
	class WarningSign{
		public string warning;
		public float delayTime;
	}

	public void DisplayWarning(string warning){
		DisplayWarning(warning, 5f);
	}
	/// <summary>
	/// Adds a fixed prefix to the text; DisplaySign below enqueues the text as given.
	/// </summary>
	public void DisplayWarning(string warning, float delayTime){
		WarningSign w = new WarningSign();
		w.warning = "Aviso: " + warning;
		w.delayTime = delayTime;
		warnings.Add(w);
	}

	public void DisplaySign(string sign){
		DisplaySign(sign, 5f);
	}
	public void DisplaySign(string sign, float delayTime){
		WarningSign w = new WarningSign();
		w.warning = sign;
		w.delayTime = delayTime;
		warnings.Add(w);
	}

	void Update(){
		if(warnings.Count > 0  && !isDisplaying)
			ShowWarning(warnings[0]);
	}

	void ShowWarning(WarningSign warning){
		warningTextBox.text = warning.warning;
		StartCoroutine(CallWarningScreen(warning));
		isDisplaying = true;
	}

	/// <summary>
	/// State names are the prefix plus Open or Close, so the default prefix plays RectOpen and then
	/// RectClose. Each message takes delayTime plus one second, which is six seconds with the
	/// default of five.
	/// </summary>
	IEnumerator CallWarningScreen(WarningSign warning){
		warningBoxAnimation.gameObject.SetActive(true);
		warningBoxAnimation.Play(animationPrefix + openAnim);
		yield return new WaitForSeconds(warning.delayTime);
		warningBoxAnimation.Play(animationPrefix + closeAnim);
		yield return new WaitForSeconds(1);
		warningBoxAnimation.gameObject.SetActive(false);
		warnings.RemoveAt(0);
		isDisplaying = false;
	}
}
