/*
 * On a mouse press, calls methodName on target: with no argument if message is empty, otherwise
 * with message as a string or parsed as an Int16.
 */
using UnityEngine;
using System;

public class OnClickSendMessage : MonoBehaviour {
	public GameObject target;
	public string methodName;
	public string message;
	public bool isNumber = false;

	void OnMouseDown(){
		if (message.Length < 1)
		{
			target.SendMessage(methodName);
		}
		else{
			if(!isNumber){
				target.SendMessage(methodName, message);
			}
			else{
				target.SendMessage(methodName, Convert.ToInt16(message));
			}
		}
	}
}
