/*
 * Persists player progress, the bookmark list and ad video state as ES2 files, and keeps the sound
 * and BGM switches through EncryptedPlayerPrefs. Each file is loaded once into a cache, and every
 * setter edits the cached object and saves the whole object back. Loads fall back to freshly built
 * defaults when a file is missing or fails to load, so a first launch or an unreadable save starts
 * clean. InitPlayerPrefs must run before the bookmark methods, which use the cache without loading
 * it.
 */
using System.Collections.Generic;
using MPGamePackage;
using Random = UnityEngine.Random;

public class PlayerPrefsManager : Singleton<PlayerPrefsManager>
{
    private string userInfoFilePath;
    private string bookmarkNumFilePath;
    private string adVideoFilePath;

    private UserInfo userInfoCache;
    private List<int> bookmarkNumListCache;
    private AdVideoInfo adVideoInfoCache;

    public void InitPlayerPrefs()
    {
        userInfoFilePath = "userInfo" + ".txt";
        bookmarkNumFilePath = "bookmark" + ".txt?tag=bookmark";
        adVideoFilePath = "advideo" + ".txt";

        // The keys go in before any EncryptedPlayerPrefs read or write in this class.
        EncryptedPlayerPrefs.keys = new string[5];
        EncryptedPlayerPrefs.keys[0] = "KEY_PLACEHOLDER_0";
        EncryptedPlayerPrefs.keys[1] = "KEY_PLACEHOLDER_1";
        EncryptedPlayerPrefs.keys[2] = "KEY_PLACEHOLDER_2";
        EncryptedPlayerPrefs.keys[3] = "KEY_PLACEHOLDER_3";
        EncryptedPlayerPrefs.keys[4] = "KEY_PLACEHOLDER_4";

        // Deleting runs before the loads below, so with gameReset set every cache starts from its
        // default.
        if (GlobalValue.constData.gameReset)
        {
            DeleteAllData();
        }

        userInfoCache = ES2Load<UserInfo>(userInfoFilePath, InitUserInfo());
        bookmarkNumListCache = ES2LoadList<int>(bookmarkNumFilePath, InitbookmarkNumList());
        // The default argument is built on every call, even when the file exists, so
        // AdManager.Instance must already exist when the ad info loads.
        adVideoInfoCache = ES2Load<AdVideoInfo>(adVideoFilePath, InitAdVideoInfo());
    }

    public void DeleteAllData()
    {
        ES2.Delete(userInfoFilePath);
        ES2.Delete(bookmarkNumFilePath);
        ES2.Delete(adVideoFilePath);
        UnityEngine.PlayerPrefs.DeleteAll();
    }

    private void DeleteByFilePath(string filePath)
    {
        
    }

    public int GetStar()
    {
        return GetUserInfo().starCnt;
    }

    public int GetCurrRewardStarCnt()
    {
        return GetUserInfo().currRewardStarCnt;
    }

    public StageLevel GetLastStageLevel()
    {
        return GetUserInfo().lastSL;
    }

    public TutorialStep GetTutorialStep()
    {
        return (TutorialStep)GetUserInfo().tutorialStep;
    }

    public int GetShowReviewCnt()
    {
        return GetUserInfo().showReviewCnt;
    }

    /// <summary>
    /// This loads lazily if the cache is empty; after InitPlayerPrefs the cache is already filled.
    /// </summary>
    public AdVideoInfo GetAdVideoInfo()
    {
        if (adVideoInfoCache != null)
            return adVideoInfoCache;

        adVideoInfoCache = ES2Load<AdVideoInfo>(adVideoFilePath, InitAdVideoInfo());
        return adVideoInfoCache;
    }

    public List<int> GetBookmarkNumList()
    {
        if(bookmarkNumListCache != null)
        {
            return bookmarkNumListCache;
        }

        bookmarkNumListCache = ES2Load<List<int>>(bookmarkNumFilePath, InitbookmarkNumList());
        return bookmarkNumListCache;
    }

    public bool GetSoundSetting()
    {
        // A value that was never saved reads as 1, so sound and BGM start switched on.
        return EncryptedPlayerPrefs.GetInt("Sound", 1) == 1 ? true : false;
    }

    public bool GetBGMSetting()
    {
        return EncryptedPlayerPrefs.GetInt("BGM", 1) == 1 ? true : false;
    }

    public void SetStar(int star)
    {
        var userInfo = GetUserInfo();
        userInfo.starCnt = star;
        SetUserInfo(userInfo);
    }

    public void AddStar(int addStar)
    {
        var userInfo = GetUserInfo();
        userInfo.starCnt += addStar;
        // Stars never go below zero: 3 stars with AddStar(-5) end at 0.
        userInfo.starCnt = UnityEngine.Mathf.Max(userInfo.starCnt, 0);
        SetUserInfo(userInfo);
    }

    public void SetCurrRewardStarCnt(int star)
    {
        var userInfo = GetUserInfo();
        userInfo.currRewardStarCnt = star;
        SetUserInfo(userInfo);
    }

    public void SetLastStageLevel(StageLevel sl)
    {
        var userInfo = GetUserInfo();
        userInfo.lastSL = sl;
        SetUserInfo(userInfo);
    }

    public void SetTutorialStep(TutorialStep tuto)
    {
        var userInfo = GetUserInfo();
        userInfo.tutorialStep = (int)tuto;
        SetUserInfo(userInfo);
    }

    public void SetAddShowReviewCnt(int add)
    {
        var userInfo = GetUserInfo();
        userInfo.showReviewCnt += add;
        SetUserInfo(userInfo);
    }

    public void SetAdVideoInfo(AdVideoInfo newAdVideoInfo)
    {
        // The cache is replaced too, so GetAdVideoInfo returns the saved instance.
        adVideoInfoCache = newAdVideoInfo;

        ES2.Save(adVideoInfoCache, adVideoFilePath);
    }

    public void AddBookmarkNumList(int newQuizNum)
    {
        // check same quiz num
        for (int i = 0; i < bookmarkNumListCache.Count; i++)
        {
            if(bookmarkNumListCache[i] == newQuizNum)
            {
                UnityEngine.Debug.LogError("SAME QUIZ BOOKMARKED!!, QuizNum:" + newQuizNum);
                return;
            }
        }

        bookmarkNumListCache.Add(newQuizNum);
        ES2.Save(bookmarkNumListCache, bookmarkNumFilePath);
    }

    public void DeleteBookmarkNumList(int deleteQuizNum)
    {
        UnityEngine.Debug.Log("DELECT QUIZ NUM: " + deleteQuizNum);
        bool isDelectSuccess = false;
        // Only the first match is removed, and since AddBookmarkNumList rejects duplicates there
        // is at most one. An absent number is logged and nothing is saved.
        for (int i = 0; i < bookmarkNumListCache.Count; i++)
        {
            if(bookmarkNumListCache[i] == deleteQuizNum)
            {
                bookmarkNumListCache.RemoveAt(i);
                isDelectSuccess = true;
                break;
            }
        }

        if(isDelectSuccess == false)
        {
            UnityEngine.Debug.LogError("Delete quizNum is not found!!, quizNum:" + deleteQuizNum);
            return;
        }
        ES2.Save(bookmarkNumListCache, bookmarkNumFilePath);
    }

    public void SetSoundSetting(bool isOn)
    {
        EncryptedPlayerPrefs.SetInt("Sound", isOn ? 1 : 0);
    }

    public void SetBGMSetting(bool isOn)
    {
        EncryptedPlayerPrefs.SetInt("BGM", isOn ? 1 : 0);
    }

    private UserInfo InitUserInfo()
    {
        UserInfo userInfo = new UserInfo(); 
        // A new player starts with 10 stars at stage 1, level 1, at step None: the bookmark
        // tutorial is still pending.
        userInfo.InitUserInfo(10, 0,  new StageLevel(0, 0), TutorialStep.None, 0);
        return userInfo;
    }

    private AdVideoInfo InitAdVideoInfo()
    {
        AdVideoInfo adVideoInfo = new AdVideoInfo();
        adVideoInfo.InitAdVidoeInfo(true, 0, System.DateTime.Now.AddHours(AdManager.Instance.adCoolTimeHour));
        return adVideoInfo;
    }

    /// <summary>
    /// This returns the cached instance itself, so setters change it in place and SetUserInfo saves
    /// that same object.
    /// </summary>
    private UserInfo GetUserInfo()
    {
        if (userInfoCache != null)
            return userInfoCache;
            
        userInfoCache = ES2Load<UserInfo>(userInfoFilePath, InitUserInfo());
        return userInfoCache;
    }

    private void SetUserInfo(UserInfo userInfo)
    {
        userInfoCache = userInfo;
        ES2.Save(userInfoCache, userInfoFilePath);
    }

    private List<int> InitbookmarkNumList()
    {
        return new List<int>();
    }

    /// <summary>
    /// Any exception from ES2.Load is swallowed and the default returned, so a corrupt file reads
    /// like a missing one until the next save overwrites it.
    /// </summary>
    private T ES2Load<T>(string identifier, T defaultT)
    {
        if (!ES2.Exists(identifier))
            return defaultT;

        try
        {
            return ES2.Load<T>(identifier);
        }
        catch
        {
            return defaultT;
        }
    }

    /// <summary>
    /// This uses the same fallback as ES2Load, for files written as lists.
    /// </summary>
    private List<T> ES2LoadList<T>(string identifier, List<T> defaultT)
    {
        if (!ES2.Exists(identifier))
            return defaultT;

        try
        {
            return ES2.LoadList<T>(identifier);
        }
        catch
        {
            return defaultT;
        }
    }
}
