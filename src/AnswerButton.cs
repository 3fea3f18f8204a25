/*
 * Drives one pooled quiz answer button. InitAnswerButton shows either text (two or four choices)
 * or an O/X sprite, sizes the rect for the answer type, and makes the text and background fully
 * transparent with the fill and check mark hidden. ButtonFading then fades the button in. A press
 * during GameState.Solving punches the scale and hands the button's index back to
 * SolvingArea.CheckAnswer. ButtonChangeColor recolors the button when the game ends. Awake must
 * run before InitAnswerButton, because sizing uses the RectTransform cached there.
 */
using DG.Tweening;
using DG.Tweening.Core.Easing;
using UnityEngine;
using UnityEngine.UI;

public class AnswerButton : ButtonBase
{
    [SerializeField]
    Text answerText;
    [SerializeField]
    Image roundBG;
    [SerializeField]
    Image oxImage;
    [SerializeField]
    Sprite[] oxSprites;
    [SerializeField]
    Sprite[] checkMarkSprites;
    [SerializeField]
    Image checkMark;
    [SerializeField]
    Image fillImage;

    /// <summary>
    /// Cached in Awake; SetSizeByAnsType writes sizeDelta through it, so it must be set before the
    /// first InitAnswerButton.
    /// </summary>
    RectTransform rectTrs;
    AnsType myAnsType;
    SolvingArea solving;
    /// <summary>
    /// Position of this button in the examples array, reported to SolvingArea.CheckAnswer and
    /// compared there with the correct index.
    /// </summary>
    int ansIdx;

    private void Awake()
    {
        this.rectTrs = GetComponent<RectTransform>();
    }
    public void InitAnswerButton(SolvingArea solving, AnsType ansType, int ansIdx, string ansText)
    {
        this.solving = solving;
        this.ansIdx = ansIdx;
        // Both content objects are hidden first and only the one the answer type needs is
        // re-enabled. Without this, a pooled button reused with a different type would show stale
        // text or an O/X image.
        this.answerText.gameObject.SetActive(false);
        this.oxImage.gameObject.SetActive(false);

        switch (ansType)
        {
            case AnsType.TwoAns:
            case AnsType.FourAns:
                Singleton<CountryManager>.Instance.SetFontByQuizLang(answerText, GlobalValue.constData.quizLang);
                this.answerText.text = ansText;
                answerText.gameObject.SetActive(true);
                break;
            case AnsType.OXAns:
                oxImage.gameObject.SetActive(true);
                oxImage.color = GlobalValue.constData.gameColor.mainColor2;
                // "O" uses sprite 0 or 2 depending on CountryManager.IsOXAnswerCountry, and "X"
                // uses sprite 1. Any other string leaves whatever sprite the reused image already
                // had.
                if (ansText == "O")
                {
                    this.oxImage.sprite = Singleton<CountryManager>.Instance.IsOXAnswerCountry() ? oxSprites[0] : oxSprites[2];
                }
                else if (ansText == "X")
                {
                    this.oxImage.sprite = oxSprites[1];
                }
                break;
        }

        // FourAns becomes 600x100, OXAns 300x400 and TwoAns 600x200. Any other type keeps the
        // previous size.
        SetSizeByAnsType(ansType);

        roundBG.color = GlobalValue.constData.gameColor.mainColor2;
        answerText.color = GlobalValue.constData.gameColor.mainColor2;
        // Only the alpha is zeroed, so the RGB stays mainColor2 and ButtonFading's fade to 1
        // brings the button back in that color.
        answerText.color = new Color(answerText.color.r, answerText.color.g, answerText.color.b, 0f);
        roundBG.color = new Color(roundBG.color.r, roundBG.color.g, roundBG.color.b, 0f);
        // The fill and check mark stay hidden until ButtonChangeColor reveals them for the
        // selected answer.
        this.fillImage.gameObject.SetActive(false);
        this.checkMark.gameObject.SetActive(false);
    }

    void SetSizeByAnsType(AnsType ansType)
    {
        switch (ansType)
        {
            case AnsType.FourAns:
                rectTrs.sizeDelta = new Vector2(600, 100);
                break;
            case AnsType.OXAns:
                rectTrs.sizeDelta = new Vector2(300, 400);
                break;
            case AnsType.TwoAns:
                rectTrs.sizeDelta = new Vector2(600, 200);
                break;
        }
    }

    public void ReleaseAnswerButton()
    {
    }
    public void OnPressedAnswerButton()
    {
        // Presses outside GameState.Solving are ignored, so a tap during the intro or after the
        // result does not check an answer.
        if (Singleton<InGameManager>.Instance.gameState != GameState.Solving) return;

        Singleton<SoundManager>.Instance.PlayEffect(EffectSound.ButtonClick, 0f);

        // The punch tween starts without waiting, so CheckAnswer runs in the same frame while the
        // scale animation plays on.
        this.transform.DOPunchScale(new Vector3(0.15f, 0.15f, 0.15f), 0.3f, 5, 0f);
        solving.CheckAnswer(ansIdx);

    }
    /// <summary>
    /// With a duration of 0, as SolvingArea passes, the three graphics jump straight to full
    /// opacity.
    /// </summary>
    public void ButtonFading(float ansButtonShowDuration)
    {
        answerText.DOFade(1, ansButtonShowDuration);
        roundBG.DOFade(1, ansButtonShowDuration);
        oxImage.DOFade(1, ansButtonShowDuration);
    }

    public void ButtonChangeColor(ButtonType buttonType, AnsType ansType, Color endBGColor, Color endTextcolor, float ansButtonChangeColor)
    {
        // The background color is set instantly, while the O/X image and the text tween to the end
        // color over the given time. Dimming buttons get only this recolor; the fill and mark
        // below are for Correct and InCorrect only.
        roundBG.color = endBGColor;
        oxImage.DOColor(endTextcolor, ansButtonChangeColor);
        answerText.DOColor(endTextcolor, ansButtonChangeColor);

        switch (buttonType)
        {
            case ButtonType.Correct:
            case ButtonType.InCorrect:

                fillImage.gameObject.SetActive(true);
                fillImage.color = endBGColor;

                switch (ansType)
                {
                    case AnsType.FourAns:
                        // From() starts the fill at scale 0 and grows it back to its current
                        // scale. Wide four-answer buttons sweep horizontally, while two-answer and
                        // O/X buttons sweep vertically.
                        fillImage.transform.DOScaleX(0, ansButtonChangeColor).From().SetEase(Ease.OutExpo);
                        break;
                    case AnsType.TwoAns:
                    case AnsType.OXAns:
                        fillImage.transform.DOScaleY(0, ansButtonChangeColor).From().SetEase(Ease.OutExpo);
                        break;
                }
                break;
        }

        switch (buttonType)
        {
            case ButtonType.Correct:
                ShowCheckMark(true);
                break;
            case ButtonType.InCorrect:
                ShowCheckMark(false);
                break;
        }
    }

    void ShowCheckMark(bool isCorrect)
    {
        // Sprite 0 marks a correct answer and sprite 1 an incorrect one.
        checkMark.sprite = isCorrect ? checkMarkSprites[0] : checkMarkSprites[1];
        checkMark.gameObject.SetActive(true);
    }
}
