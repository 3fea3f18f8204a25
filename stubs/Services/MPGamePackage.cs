// Stand-in for the maker's MPGamePackage: EncryptedPlayerPrefs (plain PlayerPrefs, no cipher), AdVideoInfo and IBuyListener.
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace MPGamePackage
{
    public static class EncryptedPlayerPrefs
    {
        public static string[] keys;

        public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }

        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
    }

    [Serializable]
    public class AdVideoInfo
    {
        public bool canShow;
        public int watchCnt;
        public DateTime coolTimeEnd;

        public void InitAdVidoeInfo(bool canShow, int watchCnt, DateTime coolTimeEnd)
        {
            this.canShow = canShow;
            this.watchCnt = watchCnt;
            this.coolTimeEnd = coolTimeEnd;
        }
    }

    public interface IBuyListener
    {
        void OnBuyed(ProductType pt, string pID);
    }
}
