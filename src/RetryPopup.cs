/*
 * Offers a choice between going home and retrying after a game. Closing the popup without retrying
 * also pops the game scene. Retrying goes through InGameManager, except on the last stage, where
 * the player must hold enough stars or a star-shortage popup opens instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GarmeRen;
using DG.Tweening;

public class RetryPopup : PopupBase
{
    [SerializeField] private Image homeIcon;
    [SerializeField] private Image retryBG;
    [SerializeField] private Text homeText;
    [SerializeField] private Text retryText;

    /// <summary>
    /// Reset on each show and set just before a retry hides the popup, so HidePopup knows whether
    /// to leave the scene.
    /// </summary>
    private bool isRetry;

    public override void PreInit()
    {
        base.PreInit();

        homeIcon.color = GlobalValue.constData.gameColor.buttonColor3;
        retryBG.color = GlobalValue.constData.gameColor.buttonColor1;


        CountryManager.SetTextValue("home", homeText);
        CountryManager.SetTextValue("retry", retryText);
    }

    public override IEnumerator ShowPopup(float animationTime)
    {
        isRetry = false;

        yield return base.ShowPopup(animationTime);

    }

    public override void HidePopup()
    {
        base.HidePopup();

        //나갈때 재시도 안하면 씬을 뺀다.
        if (!isRetry)
            GameSceneManager.Instance.PopScene();
    }


    public void OnPressedHomeButton()
    {

        // Ignores presses before the show animation has set isShown.
        if (!isShown)
            return;

        PopupManager.Instance.PopHidePopup();
        GameSceneManager.Instance.PopScene();
    }

    public void OnPressedRetryButton()
    {

        if (!isShown)
            return;

        
        int starAmount = PlayerPrefsManager.Instance.GetStar();

        // Only the last stage checks the star balance. For example, with 3 stars and a cost of 5,
        // the shortage popup opens and this popup stays. With 5 or more stars, or on any other
        // stage, the game restarts.
        if (GlobalValue.currStageLevel.IsLast())
        {
            if (starAmount < GlobalValue.constData.gameNeedStar)
            {
                PopupManager.Instance.ShowPopup(PopupType.StarLackPopup);
                return;
            }
            else if (starAmount >= GlobalValue.constData.gameNeedStar)
            {
                RetryGame(starAmount);
                return;
            }
        }

        RetryGame(starAmount);
    }

    private void RetryGame(int currStar)
    {

        // Set before the popup is hidden, so HidePopup does not pop the game scene during a retry.
        isRetry = true;

        InGameManager.Instance.RetryGame(currStar);
        PopupManager.Instance.PopHidePopup();
    }

}
