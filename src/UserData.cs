/*
 * Serializable holder of one user's field values, keyed by field name.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class UserData
{
    public Dictionary<string, string> userValues = new Dictionary<string, string>();

    /// <summary>
    /// Assigns a new dictionary, so references to the old one keep their entries.
    /// </summary>
    public void Reset()
    {
        userValues = new Dictionary<string, string>();
    }
}
