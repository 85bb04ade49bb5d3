// Stand-in for the analytics plug-in: LogScreen logs the screen's name.
using UnityEngine;

public static class GoogleAnalytics
{
    public static void LogScreen(string title) { Debug.Log("screen: " + title); }
}
