/*
 * Button built on ButtonBase whose pointer handlers pass straight to the base behaviour, adding
 * maxScale and scaleDuration settings.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ScaleButton : ButtonBase
{
    public float maxScale = 1.15f;
    public float scaleDuration = 0.1f;

    public override void OnPointerDown(PointerEventData e)
    {
        base.OnPointerDown(e);
    }

    public override void OnPointerUp(PointerEventData e)
    {
        base.OnPointerUp(e);
    }
}
