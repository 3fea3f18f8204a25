/*
 * Shows and hides popups as a stack, each over its own half-transparent dimming image.
 * InitPopupManager instantiates every popup type once, and each is then reused. ShowPopup fades in
 * a pooled dimming, brings the popup to the front and pushes its type only after its show
 * animation. PopHidePopup hides the top popup and fades out its dimming. The popup stack and
 * dimming stack grow and shrink together, one dimming per open popup, and isTransition blocks
 * shows and hides while a popup animates in.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupManager : Singleton<PopupManager>
{
    [SerializeField] private Transform popupRoot;

    [SerializeField] private ShopPopup shopPopuprefab;
    [SerializeField] private RetryPopup retryPopupPrefab;
    [SerializeField] private StarLackPopup starLackPopupPrefab;
    [SerializeField] private SettingPopup settingPopupPrefab;
    [SerializeField] private StarEventPopup starEventPopupPrefab;
    [SerializeField] private ComingSoonPopup comingSoonPopupPrefab;

    [SerializeField] private Image dimmingPrefab;

    public float dimmingFadeTime;
    public float popupAnimationTime;

    public Stack<PopupType> popupStack { get; private set; }

    private Dictionary<PopupType, PopupBase> popupDic;

    private ObjectPool<Image> dimmingImgPool;
    private Stack<Image> dimmingImgStack;

    private bool isTransition;

    private void Awake()
    {
        // Set up in Awake so the stacks exist before InitPopupManager or any caller touches
        // popupStack.
        popupStack = new Stack<PopupType>();
        popupDic = new Dictionary<PopupType, PopupBase>();

        dimmingImgPool = new ObjectPool<Image>(dimmingPrefab, "dimming", popupRoot, 3, 2);
        dimmingImgStack = new Stack<Image>();
        isTransition = false;
    }

    public void InitPopupManager()
    {
        InitDimmings();
        InitPopups();
    }

    private void InitDimmings()
    {        
    }

    private void InitPopups()
    {
        popupDic.Add(PopupType.ShopPopup, CreatePopup(PopupType.ShopPopup));
        popupDic.Add(PopupType.RetryPopup, CreatePopup(PopupType.RetryPopup));
        popupDic.Add(PopupType.SettingPopup, CreatePopup(PopupType.SettingPopup));
        popupDic.Add(PopupType.StarLackPopup, CreatePopup(PopupType.StarLackPopup));
        popupDic.Add(PopupType.StarEventPopup, CreatePopup(PopupType.StarEventPopup));
        popupDic.Add(PopupType.ComingSoonPopup, CreatePopup(PopupType.ComingSoonPopup));
    }

    private PopupBase CreatePopup(PopupType popupType)
    {
        PopupBase popup = null;
        switch (popupType)
        {
            case PopupType.ShopPopup:
                popup = Instantiate(shopPopuprefab);
                break;
            case PopupType.RetryPopup:
                popup = Instantiate(retryPopupPrefab);
                break;
            case PopupType.SettingPopup:
                popup = Instantiate(settingPopupPrefab);
                break;
            case PopupType.StarLackPopup:
                popup = Instantiate(starLackPopupPrefab);
                break;
            case PopupType.StarEventPopup:
                popup = Instantiate(starEventPopupPrefab);
                break;
            case PopupType.ComingSoonPopup:
                popup = Instantiate(comingSoonPopupPrefab);
                break;
            default:
                throw new UnityException("PopupType is wrong!!");
        }
        // Passing false keeps the prefab's local layout instead of preserving its world position
        // under popupRoot.
        popup.transform.SetParent(popupRoot, false);
        popup.PreInit();
        return popup;
    }

    public void ShowPopup(PopupType showingPopup)
    {
        // A type that is not registered, a show during another popup's animation, or a popup
        // already open is silently ignored, so one type is never on the stack twice.
        if (IsInPopupDic(showingPopup) == false) return;
        if (isTransition == true) return;
        if (IsOverlapPopup(showingPopup) == true) return;

        StartCoroutine(ShowPopupRoutine(showingPopup));
    }

    private void PushDimming()
    {
        var dimming = dimmingImgPool.Pop(true);
        // Last sibling puts the dimming over everything already open. The popup is then moved
        // after it in ShowPopupRoutine, so it sits above its own dimming.
        dimming.transform.SetAsLastSibling();
        dimming.color = new Color(dimming.color.r, dimming.color.g, dimming.color.b, 0f);
        dimming.DOFade(0.5f, dimmingFadeTime);
        dimmingImgStack.Push(dimming);
    }

    private void PopDimming()
    {
        Image dimming = dimmingImgStack.Pop();
        // Moving it to the front of the sibling order puts it behind the remaining popups while it
        // fades, and it returns to the pool only after the fade.
        dimming.transform.SetAsFirstSibling();
        dimming.DOFade(0f, dimmingFadeTime).OnComplete(() => { 
                dimmingImgPool.Push(dimming);
            });
    }

    private IEnumerator ShowPopupRoutine(PopupType showingPopup)
    {
        isTransition = true;
        PushDimming();
        popupDic[showingPopup].transform.SetAsLastSibling();
        // Waits on whatever PopupBase.ShowPopup returns before the type is pushed.
        yield return popupDic[showingPopup].ShowPopup(popupAnimationTime);
        popupStack.Push(showingPopup);
        isTransition = false;
    }

    public void PopHidePopup()
    {
        if (popupStack.Count == 0)
        {
            Debug.Log("Popup Stack count is 0");
            return;
        }
        // While a popup animates in, its dimming is pushed but the popup is not yet, so a hide
        // then would take the lower popup with the new popup's dimming.
        if (isTransition) return;

        var popup = popupStack.Pop();
        popupDic[popup].HidePopup();
        PopDimming();
    }

    private bool IsInPopupDic(PopupType checkType)
    {
        // Linear scan over the registered types, with the same result as popupDic.ContainsKey.
        foreach (var popupType in popupDic)
        {
            if (checkType == popupType.Key) return true;
        }
        return false;
    }

    private bool IsOverlapPopup(PopupType checkType)
    {
        foreach (var showingPopup in popupStack)
        {
            if (showingPopup == checkType) return true;
        }
        return false;
    }
}
