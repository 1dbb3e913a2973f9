/*
 * Process-wide store for the current UserData. getData returns null until SetData has been called.
 */
using UnityEngine;
using UnityEngine.UI;

public static class UserProfile
{
    static UserData userData;

    public static void SetData(UserData user)
    {
        userData = user;
    }

    public static UserData getData()
    {
        return userData;
    }
}
