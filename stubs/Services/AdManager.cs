// Stand-in for the ad service (not rebuilt): it has no ads to give; each call prints one line and is recorded in Requests, and no reward is ever paid.
using System;
using System.Collections;
using System.Collections.Generic;
using MPGamePackage;

public class AdManager : GarmeRen.Singleton<AdManager>
{
    public float adCoolTimeHour;
    public bool isInterOn;
    public List<string> Requests = new List<string>();

    public void InitAdManager(AdVideoInfo info) { }

    void Request(string call)
    {
        Requests.Add(call);
        Console.WriteLine("[AdManager] " + call + ": no ads in this build");
    }

    public void ShowBanner() { Request("ShowBanner"); }

    public void ShowRewardedVideo() { Request("ShowRewardedVideo"); }

    public IEnumerator ShowIntersitial_Co()
    {
        Request("ShowIntersitial");
        isInterOn = false;
        yield break;
    }
}
