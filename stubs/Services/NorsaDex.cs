// Stand-in for the device's local notification service (not rebuilt): reminders are kept in Pending, and each change prints one line.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NorsaDex
{
    public static List<string> Pending = new List<string>();
    static int[] intervalDays = new int[0];

    public static void InitNotification(string id, string title, Color32 color, int[] days)
    {
        intervalDays = days;
    }

    public static void StartNotification(string title, string body)
    {
        foreach (int day in intervalDays)
            Pending.Add("in " + day + (day == 1 ? " day: " : " days: ") + title + " - " + body);
        Console.WriteLine("[NorsaDex] scheduled " + intervalDays.Length + " reminder(s): " + title + " - " + body);
    }

    public static void CancelAll()
    {
        Pending.Clear();
        Console.WriteLine("[NorsaDex] cancelled all reminders");
    }
}
