/*
 * Slides an ad button into view and, when pressed, starts a video from the cross-promotion
 * manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

using UnityEngine.UI;


public class MpGameAdButton : MonoBehaviour {

    [SerializeField] private RectTransform rectTrs;

    private Vector2 oriPos;
    private float buttonWidth;
    private bool once = true;


    public void PreInit () {
        buttonWidth = rectTrs.rect.width;

        // The start position is captured only on the first call, so InitMpAdButton can restore it
        // after the button has slid to x = 0.
        if(once) {
            once = false;
            oriPos = rectTrs.anchoredPosition;
        }
    }


    public void InitMpAdButton () {
        gameObject.SetActive(false);
        rectTrs.anchoredPosition = oriPos;
    }


    public IEnumerator ShowAdButton () {
        gameObject.SetActive(true);
        yield return rectTrs.DOAnchorPosX(0, 0.3f).WaitForCompletion();
    }


    public void OnPressedMpAdButton () {
        StartCoroutine(NewCrossPromotion.NewCrossPromotionManager.Instance.ShowVideo());
    }
}
