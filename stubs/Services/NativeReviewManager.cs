// Stand-in for the store's native review dialog (not rebuilt): each dialog prints one line and its title is recorded in Shown.
using System;
using System.Collections.Generic;

public class NativeReviewManager : GarmeRen.Singleton<NativeReviewManager>
{
    public List<string> Shown = new List<string>();

    public void ShowNativeReview(string title, string desc, string feedback, string rate, string close)
    {
        Shown.Add(title);
        Console.WriteLine("[Review] " + title + ": " + desc + " [" + feedback + "] [" + rate + "] [" + close + "]");
    }
}
