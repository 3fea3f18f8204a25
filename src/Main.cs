/*
 * Startup component: sets engine options and initializes the game's singletons in a fixed order.
 * It also schedules local push notifications while the app is out of focus or quitting, and
 * cancels them on return.
 */
using DG.Tweening;
using GarmeRen;
using UnityEngine;
using UnityEngine.UI;

public class Main : MonoBehaviour
{
    [SerializeField] CanvasScaler scaler;
    
    private void Awake()
    {
        StartCoroutine(Singleton<NewCrossPromotion.NewCrossPromotionManager>.Instance.InitNewCrossPromotionManager(true, false, false));

        Input.multiTouchEnabled = false;
        Application.targetFrameRate = 60;
        // All Debug logging is turned off from here on.
        Debug.unityLogger.logEnabled = false;

        scaler.matchWidthOrHeight = GameUtil.GetScaleMatch();

        DOTween.Init();

        // The order matters in the shown calls. PlayerPrefsManager must initialize before
        // AdManager, which receives GetAdVideoInfo from it. GlobalValue must initialize before the
        // notification setup reads GlobalValue.constData.
        Singleton<GlobalValue>.Instance.InitGlobalValues();
        Singleton<CountryManager>.Instance.InitCountryManager();
        Singleton<PlayerPrefsManager>.Instance.InitPlayerPrefs();
        Singleton<QuizDataManager>.Instance.InitQuizData();
        GarmeRen.Singleton<InAppPurchaser>.Instance.InitInAppPurchaser();
        GarmeRen.Singleton<AdManager>.Instance.InitAdManager(Singleton<PlayerPrefsManager>.Instance.GetAdVideoInfo());
        NorsaDex.InitNotification("YOUR_PUSH_APP_ID", "Game Of Thrones - QUIZ PLANET", new Color32(100, 206, 202, 255), GlobalValue.constData.localPushIntervalDay);
        Singleton<SoundManager>.Instance.InitSoundManager(true);
        Singleton<GameSceneManager>.Instance.InitSceneManager();
        Singleton<PopupManager>.Instance.InitPopupManager();

        Singleton<TutorialManager>.Instance.InitTutorialManager();
    }

    /// <summary>
    /// Losing focus schedules the localized reminder. Regaining focus cancels every pending
    /// notification, so a player who is in the app gets none.
    /// </summary>
    public void OnApplicationFocus(bool focusStatus)
    {
        //앱이 중지됐을 때 푸시 알림 등록.
        if (!focusStatus)
        {
            NorsaDex.StartNotification(SmartLocalization.LanguageManager.Instance.GetTextValue("localPush1"), SmartLocalization.LanguageManager.Instance.GetTextValue("localPush2"));
        }
        //앱을 다시 실행했을 때 푸시 취소.
        else
        {
            NorsaDex.CancelAll();
        }
    }

    /// <summary>
    /// Scheduled again on quit, because quitting may not pass through the focus-loss branch.
    /// </summary>
    private void OnApplicationQuit()
    {
        NorsaDex.StartNotification(SmartLocalization.LanguageManager.Instance.GetTextValue("localPush1"), SmartLocalization.LanguageManager.Instance.GetTextValue("localPush2"));
    }
}
