/*
 * Lays out and animates the answer buttons for one question. InitSolvingArea resets the parent,
 * derives the answer type from the example strings, and pops one pooled AnswerButton per example,
 * positioning them by type. ShowExamples slides them in. A press returns through CheckAnswer,
 * which stores the choice and reports correct or wrong to InGameManager. PlayEndEffect recolors
 * every button using that stored choice. ReleaseSolvingArea must precede the next InitSolvingArea,
 * because buttons are appended to the list.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SolvingArea : MonoBehaviour
{
    public Vector2 oxButtonLocalPos;
    public float fourButtonInterval;
    public Animator ansButtonEndMoveAnimator;

    [SerializeField]
    AnswerButton ansButtonPrefab;
    [SerializeField]
    Transform ansButtonParent;

    ObjectPool<AnswerButton> ansButtonPool;
    List<AnswerButton> ansButtonList;
    List<Vector2> ansButtonOriPosList;
    AnsType myAnsType;
    int answerIdx;
    int selectedIdx;

    private void Awake()
    {
        // The pool and lists are created in Awake, so InitSolvingArea must not run before it.
        this.ansButtonPool = new ObjectPool<AnswerButton>(ansButtonPrefab, "AnswerButton", ansButtonParent, 4, 4);
        this.ansButtonList = new List<AnswerButton>();
        this.ansButtonOriPosList = new List<Vector2>();
    }
    public void InitSolvingArea(int answerIdx, string[] exampels)
    {
        // Restores x to 0, undoing the slide-off in MoveToLeftAnswers from the previous question.
        ansButtonParent.localPosition = new Vector3(0, ansButtonParent.localPosition.y);
        ansButtonParent.rotation = new Quaternion(0f, 0f, 0f, 0);

        this.myAnsType = GameUtil.GetAnsType(exampels);
        this.answerIdx = answerIdx;

        SetAnswerButtons(myAnsType, exampels);
    }
    public void ReleaseSolvingArea()
    {
        for (int i = 0; i < this.ansButtonList.Count; i++)
        {
            this.ansButtonList[i].ReleaseAnswerButton();
            this.ansButtonPool.Push(ansButtonList[i]);
        }
        this.ansButtonList.Clear();
    }

    void SetAnswerButtons(AnsType ansType, string[] examples)
    {
        for (int i = 0; i < examples.Length; i++)
        {
            // The index i becomes the button's answer index, so the order of examples defines
            // which index CheckAnswer treats as correct.
            AnswerButton newButton = this.ansButtonPool.Pop(false);
            newButton.InitAnswerButton(this, ansType, i, examples[i]);
            this.ansButtonList.Add(newButton);
        }
        SetPositionByAnsType(ansType);     
    }
    void SetPositionByAnsType(AnsType ansType)
    {
        switch (ansType)
        {
            case AnsType.TwoAns:
                // Two buttons sit a quarter of the area height above and below center; a height of
                // 800 gives y = ±200.
                float baseValue = GetComponent<RectTransform>().sizeDelta.y / 4;

                this.ansButtonList[0].transform.localPosition = new Vector2(0, baseValue);
                this.ansButtonList[1].transform.localPosition = new Vector2(0, -baseValue);
                break;
            case AnsType.OXAns:
                this.ansButtonList[0].transform.localPosition = oxButtonLocalPos;
                // The second O/X button mirrors the first across the vertical axis.
                this.ansButtonList[1].transform.localPosition = new Vector2(-oxButtonLocalPos.x, oxButtonLocalPos.y);
                break;
            case AnsType.FourAns:
                for (int i = 0; i < this.ansButtonList.Count; i++)
                {
                    // Four buttons step down from y = 200; with an interval of 150, they sit at
                    // 200, 50, -100 and -250.
                    this.ansButtonList[i].transform.localPosition = new Vector2(0, 200f - fourButtonInterval * i);
                }
                break;
        }
    }

    void InitPositionAnsButton()
    {
        this.ansButtonOriPosList.Clear();

        for (int i = 0; i < this.ansButtonList.Count; i++)
        {
            this.ansButtonOriPosList.Add(this.ansButtonList[i].transform.localPosition);
        }
    }
    public IEnumerator ShowExamples()
    {
        for (int i = 0; i < this.ansButtonList.Count; i++)
        {
            this.ansButtonList[i].gameObject.SetActive(true);
            // The sound delay grows by 0.1 s per index to stagger the clicks.
            Singleton<SoundManager>.Instance.PlayEffect(EffectSound.ShowExamples, 0.1f * i);

            Vector3 endPos = this.ansButtonList[i].transform.localPosition;            
            // Even indices enter from 300 units to the left and odd ones from the right.
            float startX = (i % 2 == 0) ? endPos.x - 300f :  endPos.x + 300f;
            this.ansButtonList[i].transform.localPosition = new Vector3(startX, endPos.y);
            this.ansButtonList[i].ButtonFading(0f);
            // Only the last tween is awaited, so all moves start together and the coroutine ends
            // when the last button lands.
            if (i < this.ansButtonList.Count - 1)
            {
                this.ansButtonList[i].transform.DOLocalMove(endPos, 0.5f).SetEase(Ease.OutElastic, 0.1f);
            }
            else
            {
                yield return this.ansButtonList[i].transform.DOLocalMove(endPos, 0.5f).SetEase(Ease.OutElastic, 0.1f).WaitForCompletion();
            }            
        }
    }

    public void CheckAnswer(int checkIdx)
    {
        // Stored for PlayEndEffect to know which button to mark.
        this.selectedIdx = checkIdx;

        if (this.answerIdx != checkIdx)
        {
            Singleton<InGameManager>.Instance.OnEndGame(GameEndType.WrongAnswer);
        }
        else
        {
            Singleton<InGameManager>.Instance.OnEndGame(GameEndType.CorrectAnswer);
        }
    }

    public void PlayEndEffect(GameEndType endType)
    {
        float changeTime = 0.5f;

        switch (endType)
        {
            case GameEndType.CorrectAnswer:
                DOColorAnswers(true, true, changeTime);
                break;
            case GameEndType.WrongAnswer:
                DOColorAnswers(false, true, changeTime);
                break;
            case GameEndType.TimeOut:
                DOColorAnswers(false, false, changeTime);
                break;
        }
    }

    void DOColorAnswers(bool isRight, bool selected, float changeTime)
    {
        for (int i = 0; i < this.ansButtonList.Count; i++)
        {
            // For TimeOut, selected is false, so a selectedIdx left from an earlier answer is
            // ignored and every button is dimmed.
            if (i == selectedIdx && selected)
            {
                if (isRight)
                {
                    this.ansButtonList[i].ButtonChangeColor(ButtonType.Correct, myAnsType, GlobalValue.constData.gameColor.quizCorrectColor, Color.white, changeTime);
                }
                else
                {
                    this.ansButtonList[i].ButtonChangeColor(ButtonType.InCorrect, myAnsType, GlobalValue.constData.gameColor.quizIncorrectColor, Color.white, changeTime);
                }
            }
            else
            {
                this.ansButtonList[i].ButtonChangeColor(ButtonType.Dimming, myAnsType, GlobalValue.constData.gameColor.quizAnsDimmingColor, GlobalValue.constData.gameColor.quizAnsDimmingColor, changeTime);
            }
        }
    }

    #region Apple Action

    public IEnumerator MoveToLeftAnswers()
    {
        // The parent tilts and nudges right to x = 75 in 0.1 s, then tilts the other way and
        // slides to x = -900 in 0.3 s. Rotation is reset afterward.
        float moveTime = 0.4f;
        ansButtonParent.DOLocalRotate(new Vector3(0, 0, -10), moveTime * 0.25f).SetEase(Ease.OutQuad);
        yield return ansButtonParent.DOLocalMoveX(75f, moveTime * 0.25f).SetEase(Ease.OutQuad).WaitForCompletion();

        ansButtonParent.DOLocalRotate(new Vector3(0, 0, 10), moveTime * 0.25f).SetEase(Ease.OutQuad);
        yield return ansButtonParent.DOLocalMoveX(-900f, moveTime * 0.75f).SetEase(Ease.OutQuad).WaitForCompletion();

        ansButtonParent.localRotation = new Quaternion(0f, 0f, 0f, 0);
    }
    #endregion
}
