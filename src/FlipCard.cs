/*
 * Flips a card between its front and back child objects. TurnCard squashes the X scale to zero,
 * swaps which child is active, and expands it back. TurnCard is a coroutine, so the caller must
 * run it with StartCoroutine.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlipCard : MonoBehaviour
{
    [SerializeField]
    Transform frontObj;
    [SerializeField]
    Transform backObj;

    bool isFront;

    Sequence flipAnimation;
    bool isFlipping;

    public void InitCard(bool isFront = true)
    {
        this.isFront = isFront;
        SetActiveFlipObjs();
    }

    public IEnumerator TurnCard(float flipTime = 0.5f)
    {
        // Calls made during a flip end immediately instead of queuing, so the card never
        // double-flips.
        if (isFlipping) yield break;
        isFlipping = true;

        // Each half takes half of flipTime. With the default of 0.5, that is 0.25 s to close and
        // 0.25 s to open, and the sides swap at the zero-width midpoint.
        yield return transform.DOScaleX(0, flipTime * 0.5f).WaitForCompletion();
        this.isFront = !this.isFront;
        SetActiveFlipObjs();
        yield return transform.DOScaleX(1, flipTime * 0.5f).WaitForCompletion();

        isFlipping = false;
    }

    void SetActiveFlipObjs()
    {
        this.frontObj.gameObject.SetActive(isFront);
        this.backObj.gameObject.SetActive(!isFront);
    }

}
