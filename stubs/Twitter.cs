// Stand-in for the Twitter sign-in and posting service. Nothing is sent: a login request logs the
// player in at once, and a posted status is printed.
using UnityEngine;

public static class Twitter
{
    static bool loggedIn;

    public static bool isLoggedIn()
    {
        return loggedIn;
    }

    public static void login()
    {
        loggedIn = true;
        Debug.Log("Twitter: logged in");
    }

    public static void postStatus(string status)
    {
        Debug.Log("Twitter: posted \"" + status + "\"");
    }
}
