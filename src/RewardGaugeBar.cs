/*
 * Animated reward gauge. It fills toward a star count, wraps each time the count passes the
 * maximum, and plays a star-collect animation for every wrap. PreInitRewardGaugeBar must run first
 * to record the animated star's start position. InitRewardGaugeBar hides the bar and sets alpha to
 * 0 so the fill coroutine can fade it in.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GarmeRen;

public class RewardGaugeBar : MonoBehaviour
{

    [SerializeField] private Image gauge;
    [SerializeField] private Image gaugeShadow;
    [SerializeField] private Text gaugeText;
    [SerializeField] private Text rewardTitleText;
    [SerializeField] private CanvasGroup gaugeGroup;
    [SerializeField] private GameObject rewardParticle;
    [SerializeField] private Transform starIcon;
    [SerializeField] private Transform animationStar;

    /// <summary>
    /// Read from GlobalValue at the start of each fill coroutine. The CurrCnt setter uses it, so it
    /// must be set before CurrCnt is assigned.
    /// </summary>
    private int maxGaugeStarCnt;
    private float starAniTime = 0.7f;
    /// <summary>
    /// Fill fractions, clamped to 0–1.
    /// </summary>
    private float currVal, endVal;
    private int currCnt;

    private Vector2 animStarStartPos;

    public int CurrCnt
    {
        get { return currCnt; }
        // Every assignment, including each step of the count tween, rebuilds the "current / max"
        // rich text.
        set
        {
            currCnt = value;
            gaugeText.text = "<color=#c6bdafff>" + currCnt.ToString() + "</color> <color=#ffae0dff>/" + maxGaugeStarCnt.ToString() + "</color>";
        }
    }

    public void PreInitRewardGaugeBar()
    {
        CountryManager.SetTextValue("reward", rewardTitleText);

        animStarStartPos = animationStar.localPosition;
    }

    public void InitRewardGaugeBar()
    {
        this.gameObject.SetActive(false);
        rewardParticle.SetActive(false);
        gaugeGroup.alpha = 0;
    }

    /// <summary>
    /// Worked example with max 10, currCnt 7 and endCnt 23. The first pass fills to 1 and counts to
    /// 10. The second pass subtracts 10 (endCnt becomes 13), plays the star animation, fills to 1
    /// again and counts to 10. The third pass (endCnt 3) plays the animation again, fills to 0.3
    /// and stops. If currCnt equals endCnt on entry, the loop exits with no fill.
    /// </summary>
    public IEnumerator ShowAndFillRewardGaugeBar(int currCnt, int endCnt, int newValue)
    {
        maxGaugeStarCnt = GlobalValue.constData.maxGaugeStarCnt;

        bool isFirst = true;
        this.gameObject.SetActive(true);

        Tweener textTween = null;

        currVal = Mathf.Clamp((float)currCnt / maxGaugeStarCnt, 0f, 1f);
        endVal = Mathf.Clamp((float)endCnt / maxGaugeStarCnt, 0f, 1f);

        SetGaugeAndText(Mathf.Clamp(currCnt, 0, maxGaugeStarCnt), maxGaugeStarCnt);

        yield return gaugeGroup.DOFade(1, 0.5f).WaitForCompletion();

        while (true)
        {
            if (isFirst == false)
            {
                // Each pass after the first consumes one full gauge and awards one star. newValue
                // is passed to ChangeStarValue on every such pass.
                endCnt -= maxGaugeStarCnt;
                currCnt = 0;

                gaugeShadow.fillAmount = 0;
                gauge.fillAmount = 0;

                currVal = Mathf.Clamp((float)currCnt / maxGaugeStarCnt, 0f, 1f);
                endVal = Mathf.Clamp((float)endCnt / maxGaugeStarCnt, 0f, 1f);

                CurrCnt = 0;

                rewardParticle.SetActive(true);

                yield return StartCoroutine(GetStarAnimation(animStarStartPos, Singleton<GameSceneManager>.Instance.GetCurrSceneStarArea().GetStarIconPos()));

                Singleton<SoundManager>.Instance.PlayEffect(EffectSound.CollectStar);
                Singleton<GameSceneManager>.Instance.GetCurrSceneStarArea().ChangeStarValue(newValue, 0f, 0.1f);
            }

            if (currCnt == endCnt)
            {
                if (textTween != null)
                {
                    textTween.Complete();
                }

                if (isFirst == false)
                {
                    CurrCnt = 0;
                }

                break;
            }
            else
            {
                // Only reached after a wrap when the remainder is 0 and so equals currCnt. In
                // practice the branch above catches that case first.
                if (endCnt == 0 && currCnt == 0)
                {
                    break;
                }

                gaugeShadow.fillAmount = 0;
                gauge.fillAmount = 0;
            }

            yield return DOTween.To(() => gaugeShadow.fillAmount, x => gaugeShadow.fillAmount = x, endVal, 0.3f).WaitForCompletion();

            yield return new WaitForSeconds(0.2f);
            // Not yielded, so the text scale-up runs at the same time as the count tween and
            // sound.
            gaugeText.transform.DOScale(new Vector3(2f, 2f, 2f), 0.3f).WaitForCompletion();

            textTween = DOTween.To(() => CurrCnt, x => CurrCnt = x, Mathf.Clamp(endCnt, 0, maxGaugeStarCnt), 0.3f);
            Singleton<SoundManager>.Instance.PlayEffect(EffectSound.GaugeFullStar);

            yield return DOTween.To(() => gauge.fillAmount, x => gauge.fillAmount = x, endVal, 0.3f).WaitForCompletion();
            yield return gaugeText.transform.DOScale(Vector3.one, 0.3f).WaitForCompletion();
            yield return new WaitForSeconds(0.05f);

            isFirst = false;
            // An exact multiple still continues. For example, endCnt 20 with max 10 loops until
            // endCnt reaches 0, and that final pass awards a star and ends in the currCnt ==
            // endCnt branch.
            if (endCnt >= maxGaugeStarCnt)
            {
                continue;
            }

            break;
        }
    }

    /// <summary>
    /// Shows the starting state and fades in. It performs no fill, no wrap and no reward.
    /// </summary>
    public IEnumerator ShowAndFillRewardGaugeBar2(int currCnt, int endCnt, int newValue)
    {
        maxGaugeStarCnt = GlobalValue.constData.maxGaugeStarCnt;

        bool isFirst = true;
        this.gameObject.SetActive(true);

        Tweener textTween = null;

        currVal = Mathf.Clamp((float)currCnt / maxGaugeStarCnt, 0f, 1f);
        endVal = Mathf.Clamp((float)endCnt / maxGaugeStarCnt, 0f, 1f);

        SetGaugeAndText(Mathf.Clamp(currCnt, 0, maxGaugeStarCnt), maxGaugeStarCnt);

        yield return gaugeGroup.DOFade(1, 0.3f).WaitForCompletion();
    }

    private void SetGaugeAndText(int curCnt, int maxCnt)
    {
        CurrCnt = curCnt;
        gaugeText.text = "<color=#c6bdafff>" + CurrCnt.ToString() + "</color> <color=#ffae0dff>/" + maxCnt.ToString() + "</color>";

        // Both bars start at the same fraction. The fill loop then resets them and tweens from 0.
        gauge.fillAmount = currVal;
        gaugeShadow.fillAmount = currVal;
    }

    /// <summary>
    /// Both stars shrink from double size over 0.4 s. The flying star then appears at startPos as a
    /// local position. It spins twice while moving in world space to endPos, with separate easing
    /// on X and Y, and is hidden when the move ends.
    /// </summary>
    private IEnumerator GetStarAnimation(Vector2 startPos, Vector2 endPos)
    {
        animationStar.localScale = new Vector3(2f, 2f, 2f); 
        starIcon.localScale = new Vector3(2f, 2f, 2f);   

        starIcon.DOScale(Vector3.one, 0.4f).SetEase(Ease.InExpo);
        yield return animationStar.DOScale(Vector3.one, 0.4f).SetEase(Ease.InExpo).WaitForCompletion();

        animationStar.gameObject.SetActive(true);

        animationStar.localPosition = startPos;

        animationStar.DORotate(new Vector3(0, 0, 720), starAniTime, RotateMode.FastBeyond360).SetEase(Ease.InQuint);
        animationStar.DOMoveX(endPos.x, starAniTime).SetEase(Ease.InBack, -10f);
        yield return animationStar.DOMoveY(endPos.y, starAniTime).SetEase(Ease.InQuint, 3).WaitForCompletion();

        animationStar.gameObject.SetActive(false);
    }
}
