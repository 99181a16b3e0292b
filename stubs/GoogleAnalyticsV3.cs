// Stand-in for the analytics plug-in: it prints what it would report and sends nothing anywhere.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void StartSession()
    {
        Console.WriteLine("analytics: session started");
    }

    public void LogScreen(string title)
    {
        Console.WriteLine("analytics: screen " + title);
    }
}
