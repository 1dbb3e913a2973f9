/*
 * Sends GET requests to server scripts that read, insert and update data, turns the read reply
 * into UserData and passes it to UserProfile.SetData. Each coroutine builds its URL as FTPAdress
 * plus a script path plus a query string, so FTPAdress must be set before any call. All three
 * share the static isDone and serverResponse fields: isDone goes false at the start and true once
 * the reply text is stored, and callers can poll it.
 */
using System.Collections.Generic;
using UnityEngine.Networking;
using System.Collections;
using UnityEngine;

public static class Connectivity {
	static string FTPprefix = "http://apps-host.example/apps/";
	public static string FTPAdress = string.Empty;

	static string getData = "/scripts/getData.php?";
	static string setData = "/scripts/insertData.php?";
	static string updateData = "/scripts/updateData.php?";

	public static string serverResponse = string.Empty;

	public static bool isDone = false;
	public static bool gotInfo = false;

	static bool isDebugging = false;

	public static UserData data = new UserData(); 

	public static string toURLParamenter(string paramenter, string value){
		return toURLParamenter(paramenter,value, false);
	}

	/// <summary>
	/// Builds one query pair; with includeAnd a trailing ampersand is added so pairs can be
	/// chained, e.g. ("id","7",true) gives id=7&amp;.
	/// </summary>
	public static string toURLParamenter(string paramenter, string value, bool includeAnd){
		if (includeAnd)
		{
			return paramenter+"="+value+"&";
		}
		return paramenter+"="+value;
	}


	public static IEnumerator MakeSelect(string command){
		isDone = false;
		string url = FTPAdress+getData+command;
		
		using (var www = UnityWebRequest.Get(url))
		{
			yield return www.Send();
			Debug.Log("largura:"+www.downloadedBytes);
			
			if(!www.isNetworkError && !www.isHttpError) {
				if (isDebugging)
					Debug.Log(www.downloadHandler.text);
			}
			else {
				yield return new WaitUntil(() => www.isDone);
				Debug.Log("não foi possível realizar o seu pedido. Verifique a sua conexão.");
			}
			// Runs on success and failure alike, so a failed request still stores its body and
			// replaces data.
			serverResponse = www.downloadHandler.text;
			data = DataFromJSON(serverResponse);
			UserProfile.SetData(data);
			isDone = true;
		}
	}

	public static IEnumerator MakeInsert(string command){
		isDone = false;
		string url = FTPAdress+setData+command;

		using (var www = UnityWebRequest.Get(url))
		{
			yield return www.Send();

			Debug.Log("largura:"+www.downloadedBytes);

			if(!www.isNetworkError && !www.isHttpError) {
			}
			else {
				yield return new WaitUntil(() => www.isDone);
				Debug.Log("não foi possível realizar o seu pedido. Verifique a sua conexão.");
			}
			serverResponse = www.downloadHandler.text;
			isDone = true;
		}
	}

	public static IEnumerator MakeUpdate(string command){
		isDone = false;
		string url = FTPAdress+updateData+command;
		
		using (var www = UnityWebRequest.Get(url))
		{
			yield return www.Send();
			Debug.Log("largura:"+www.downloadedBytes);
			
			if(!www.isNetworkError && !www.isHttpError) {
			}
			else {
				yield return new WaitUntil(() => www.isDone);
				Debug.Log("não foi possível realizar o seu pedido. Verifique a sua conexão.");
			}
			serverResponse = www.downloadHandler.text;
			isDone = true;
		}
	}

	static UserData DataFromJSON(string json){
		UserData userdata = new UserData();
		// Strips quotes, brackets and braces, then splits on commas and colons, so
		// {"id":"7","lvl":"2"} becomes id:7,lvl:2 and gives id to 7 and lvl to 2. A comma or colon
		// inside a value splits it too, and only the text between the first and second colon is
		// kept as the value.
		json = json.Replace("\"", string.Empty);
		json = json.Replace("]", string.Empty);
		json = json.Replace("[", string.Empty);
		json = json.Replace("{", string.Empty);
		json = json.Replace("}", string.Empty);
		if (isDebugging)
		{
			
			Debug.Log("trimmed Json: "+ json);
		}
		string[] keyAndValuePair = json.Split(',');
		for (int i = 0; i < keyAndValuePair.Length; i++)
		{
			if (isDebugging)
			{
				Debug.Log("split part Json: "+ keyAndValuePair[i]);
			}
			string[] keyAndValue = keyAndValuePair[i].Split(':');
			if (keyAndValue.Length < 2)
				continue;

			if (isDebugging)
			{
				Debug.Log("user values: "+ keyAndValue[0].Trim()+" & "+keyAndValue[1]);
			}
			userdata.userValues.Add(keyAndValue[0].Trim(), keyAndValue[1]);
		}
		return userdata;
	}
}
