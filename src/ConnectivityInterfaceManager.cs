/*
 * Builds request strings from UI input fields and sends them through Connectivity as a select,
 * insert or update, reporting completion through isDone. Login, Register and Modify each reset
 * isDone, append one toURLParamenter piece per field, and pass the result to a coroutine. That
 * coroutine starts the matching Connectivity call and waits on the static Connectivity.isDone
 * before setting this component's isDone. Callers such as LoginMenuWindow start a request, wait on
 * isDone, and then read results from UserProfile. Register and Modify stop before sending when a
 * required field is blank, setting gotError and isDone together.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class ConnectivityInterfaceManager : MonoBehaviour
{
    /// <summary>
    /// Cached by the instance getter, which overwrites it on every access.
    /// </summary>
    static ConnectivityInterfaceManager _instance;

    public string FTPAdress;

    /// <summary>
    /// Set false when a request starts and true when it finishes or fails validation, so callers
    /// can poll it.
    /// </summary>
    [HideInInspector]
    public bool isDone;
    [HideInInspector]
    public bool gotError;
    [Header("Login Information ")]
    public List<TypedInputField> accessFields = new List<TypedInputField>();
    [Header("Register Information ")]
    public List<TypedInputField> registerFields = new List<TypedInputField>();
    /// <summary>
    /// Constant name-value pairs appended after registerFields in every Register request.
    /// </summary>
    public List<FixedInputData> fixedRegisterInfo = new List<FixedInputData>();
    [Header("Modify Register Information ")]
    public string checkField = "user_id";
    public string profileField = "id";
    public List<TypedInputField> modifyFields = new List<TypedInputField>();

    [HideInInspector]
    public UserData dataReturn = new UserData();

    [HideInInspector]
    public bool isDebugging = false;

    public static ConnectivityInterfaceManager instance
    {
        get
        {
            // Searches the scene on every access and creates a new GameObject with this component
            // only when none is found.
            _instance = FindObjectOfType<ConnectivityInterfaceManager>();

            if (_instance == null)
            {
                GameObject go = new GameObject("ConnectivityInterfaceManager");
                _instance = go.AddComponent<ConnectivityInterfaceManager>();
            }

            return _instance;
        }
    }



    void Awake()
    {
        // Runs in Awake so Connectivity has the address before any Start or button handler sends a
        // request.
        Connectivity.FTPAdress = FTPAdress;
    }



    public void Login()
    {
        isDone = false;

        string generalCommand = string.Empty;

        foreach (TypedInputField t in accessFields)
        {
            // The third argument true is passed for every field except the last. The last-element
            // test compares references, so a field listed twice would also match at its earlier
            // position.
            if (t == accessFields[accessFields.Count - 1])
            {
                if (t.forceLower)
                    generalCommand += Connectivity.toURLParamenter(t.fieldName, t.field.text.ToLower());
                else
                    generalCommand += Connectivity.toURLParamenter(t.fieldName, t.field.text);
            }
            else
            {
                if (t.forceLower)
                    generalCommand += Connectivity.toURLParamenter(t.fieldName, t.field.text.ToLower(), true);
                else
                    generalCommand += Connectivity.toURLParamenter(t.fieldName, t.field.text, true);
            }
        }

        if (isDebugging)
        {
            Debug.Log("Command made by interface:" + generalCommand);
        }

        PHPSelect(generalCommand);
    }

    public void Register()
    {
        isDone = false;

        string generalCommand = string.Empty;

        foreach (TypedInputField t in registerFields)
        {
            // A blank or whitespace-only required field aborts before any request is sent, and
            // setting isDone lets a waiting caller continue.
            if (t.required && t.field.text.Trim() == string.Empty)
            {
                WarningManager.instance.DisplayWarning("O campo " + t.field.gameObject.name + " é obrigatorio!, favor preencher");
                gotError = true;
                isDone = true;
                return;
            }

            // When fixed pairs follow, no register field counts as last. For example, two fields
            // and one fixed pair give true, true, and then the fixed pair without the flag.
            if (t == registerFields[registerFields.Count - 1] && fixedRegisterInfo.Count <= 0)
            {
                if (t.forceLower)
                    generalCommand += Connectivity.toURLParamenter(t.fieldName, t.field.text.ToLower());
                else
                    generalCommand += Connectivity.toURLParamenter(t.fieldName, t.field.text);
            }
            else
            {
                if (t.forceLower)
                    generalCommand += Connectivity.toURLParamenter(t.fieldName, t.field.text.ToLower(), true);
                else
                    generalCommand += Connectivity.toURLParamenter(t.fieldName, t.field.text, true);
            }
        }

        // With an empty fixedRegisterInfo this loop is skipped, and the last register field is the
        // final piece.
        foreach (FixedInputData f in fixedRegisterInfo)
        {
            if (f == fixedRegisterInfo[fixedRegisterInfo.Count - 1])
            {
                generalCommand += Connectivity.toURLParamenter(f.fieldName, f.value);
            }
            else
            {
                generalCommand += Connectivity.toURLParamenter(f.fieldName, f.value, true);
            }
        }

        if (isDebugging)
        {
            Debug.Log("Command made by interface:" + generalCommand);
        }

        PHPInsert(generalCommand);
    }


    public void Modify()
    {
        isDone = false;

        string generalCommand = string.Empty;

        foreach (TypedInputField t in modifyFields)
        {
            if (t.required && t.field.text.Trim() == string.Empty)
            {
                WarningManager.instance.DisplayWarning("O campo " + t.field.gameObject.name + " é obrigatorio!, favor preencher");
                gotError = true;
                isDone = true;
                return;
            }

            if (t == modifyFields[modifyFields.Count - 1])
            {
                if (t.forceLower)
                    generalCommand += Connectivity.toURLParamenter(t.fieldName, t.field.text.ToLower());
                else
                    generalCommand += Connectivity.toURLParamenter(t.fieldName, t.field.text);
            }
            else
            {
                if (t.forceLower)
                    generalCommand += Connectivity.toURLParamenter(t.fieldName, t.field.text.ToLower(), true);
                else
                    generalCommand += Connectivity.toURLParamenter(t.fieldName, t.field.text, true);
            }
        }

        // The last modify field was built without the true flag, so the separator is added here
        // explicitly. This needs a stored profile containing profileField, because the dictionary
        // indexer throws on a missing key.
        generalCommand += "&" + Connectivity.toURLParamenter(checkField, UserProfile.getData().userValues[profileField], false);

        if (isDebugging)
        {
            Debug.Log("Command made by interface:" + generalCommand);
        }

        PHPUpdate(generalCommand);
    }

    void PHPInsert(string command)
    {
        StartCoroutine(SendingInsert(command));
    }

    void PHPSelect(string command)
    {
        StartCoroutine(SendingSelect(command));
    }

    void PHPUpdate(string command)
    {
        StartCoroutine(SendingUpdate(command));
    }

    /// <summary>
    /// Runs the Connectivity call as its own coroutine and copies its completion into isDone.
    /// SendingInsert and SendingUpdate follow the same pattern and differ only in which
    /// Connectivity method they start.
    /// </summary>
    IEnumerator SendingSelect(string command)
    {
        StartCoroutine(Connectivity.MakeSelect(command));

        //Wait until the function returns a value
        yield return new WaitUntil(() => Connectivity.isDone == true);

        isDone = true;
        yield break;
    }

    IEnumerator SendingInsert(string command)
    {
        StartCoroutine(Connectivity.MakeInsert(command));

        //Wait until the function returns a value
        yield return new WaitUntil(() => Connectivity.isDone == true);

        isDone = true;

        yield break;
    }

    IEnumerator SendingUpdate(string command)
    {
        StartCoroutine(Connectivity.MakeUpdate(command));

        //Wait until the function returns a value
        yield return new WaitUntil(() => Connectivity.isDone == true);

        isDone = true;

        yield break;
    }
}

/// <summary>
/// Serializable so the fixedRegisterInfo list can be edited in the Inspector.
/// </summary>
[Serializable]
public class FixedInputData
{
    public string fieldName;
    public string value;
}
