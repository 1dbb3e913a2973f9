/*
 * Menu window that runs a login request and switches to the named window only when the profile
 * then holds a real value for the first access field.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

using Vuforia;

public class LoginMenuWindow : MenuWindow
{
    public void ChangeWindowIfSuceeded(string nextWindow)
    {
        StartCoroutine(WaitForLogin(nextWindow));
    }

    IEnumerator WaitForLogin(string nextWindow)
    {
        // Cleared before Login, so the wait below holds until this request's coroutine sets it.
        ConnectivityInterfaceManager.instance.isDone = false;

        ConnectivityInterfaceManager.instance.Login();

        //Wait until our login gets a response OR get's an error
        yield return new WaitUntil(() => ConnectivityInterfaceManager.instance.isDone == true);

        if (isDebbuging)
        {
            foreach (string k in UserProfile.getData().userValues.Keys)
            {
                Debug.Log("Key found:" + k);
            }

            Debug.Log(" // contains id:" + UserProfile.getData().userValues.ContainsKey("id"));
            Debug.Log(" // contains name:" + UserProfile.getData().userValues.ContainsKey("name"));
            Debug.Log(" // contains email:" + UserProfile.getData().userValues.ContainsKey("email"));
        }

        // Success needs a profile, a key matching accessFields[0].fieldName, and a trimmed value
        // other than the text null. For example, a stored value of " null " counts as not found.
        if (UserProfile.getData() != null && UserProfile.getData().userValues.ContainsKey(ConnectivityInterfaceManager.instance.accessFields[0].fieldName) && UserProfile.getData().userValues[ConnectivityInterfaceManager.instance.accessFields[0].fieldName].Trim() != "null")
        {
            // Assumes the profile also holds a name key, because the indexer throws if it is
            // absent.
            WarningManager.instance.DisplaySign("Seja bem vindo, " + UserProfile.getData().userValues["name"] + ".");

            MenuController.instance.GoToWindow(nextWindow);
        }
        else
        {
            WarningManager.instance.DisplayWarning("E-mail não encontrado em nosso banco de dados.");
            // Reset replaces the stored values after a failed login, so no partial data remains.
            if (UserProfile.getData() != null)
                UserProfile.getData().Reset();
        }
    }
}
