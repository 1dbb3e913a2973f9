/*
 * Runs the same wait-then-react flow for Modify. It moves to nextWindow only when the trimmed,
 * lower-case response is "update", and on error it shows the response in a sign.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpdateMenuWindow : MenuWindow
{

    new public void ChangeWindowIfSuceeded(string nextWindow)
    {
        StartCoroutine(WaitForModify(nextWindow));
    }

    private IEnumerator WaitForModify(string nextWindow) {

        // Cleared before the request, so a flag left set by an earlier request doesn't end the
        // wait at once.
        ConnectivityInterfaceManager.instance.isDone = false;

        ConnectivityInterfaceManager.instance.Modify();

        yield return new WaitUntil(() => {return ConnectivityInterfaceManager.instance.isDone;});

        // gotError is reset here, so the next request starts without a stale error.
        if(ConnectivityInterfaceManager.instance.gotError) {
            ConnectivityInterfaceManager.instance.gotError = false;
            WarningManager.instance.DisplaySign($"Erro na cnx: {Connectivity.serverResponse}", 4);
            yield break;
        }

        if(Connectivity.serverResponse.ToLower().Trim() == "update") {
            WarningManager.instance.DisplaySign("Informações atualizadas com sucesso.", 4);
            MenuController.instance.GoToWindow(nextWindow);
        }
        else {
            WarningManager.instance.DisplayWarning("A atualização de suas informações falhou.", 10);
        }
    }

}
