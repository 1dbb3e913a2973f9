/*
 * A MenuWindow whose switch waits for registration. It clears the manager's isDone flag, calls
 * Register, waits until isDone is set, then reads Connectivity.serverResponse and moves to
 * nextWindow only when the trimmed, lower-case response is "insert".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RegisterMenuWindow : MenuWindow
{

    /// <summary>
    /// Declared with new, so calls made through a MenuWindow reference still run the base version.
    /// </summary>
    new public void ChangeWindowIfSuceeded(string nextWindow)
    {
        StartCoroutine(WaitForRegistry(nextWindow));
    }

    private IEnumerator WaitForRegistry(string nextWindow) {

        ConnectivityInterfaceManager.instance.isDone = false;

        ConnectivityInterfaceManager.instance.Register();

        yield return new WaitUntil(() => {return ConnectivityInterfaceManager.instance.isDone;});

        // On error the flag is reset and the coroutine ends without a warning or a window change.
        if(ConnectivityInterfaceManager.instance.gotError) {
            ConnectivityInterfaceManager.instance.gotError = false;
            yield break;
        }

        Debug.Log(Connectivity.serverResponse);

        if(Connectivity.serverResponse.ToLower().Trim() == "insert") {
            WarningManager.instance.DisplayWarning("Registro bem sucedido.", 4);
            MenuController.instance.GoToWindow(nextWindow);
        }
        else if(Connectivity.serverResponse.ToLower().Trim() == "existe") {
            WarningManager.instance.DisplayWarning("Cadastro ja existe.", 4);
        }
        else {
            WarningManager.instance.DisplayWarning("Registro falhou.", 10);
        }
    }

}
