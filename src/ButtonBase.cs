/*
 * Shared pointer handling for buttons. A press enlarges an optional touch image and can squash the
 * button with a tween. A release restores both, plays a punch tween, and plays a click sound. The
 * click sound plays only if the pointer is over the button at release: the flag is cleared when
 * the pointer exits during a press and set again when it re-enters.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

[RequireComponent(typeof(Button))]
public class ButtonBase : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private Image buttonTouchImg;

    public bool wantJellyAnimation = false;
    public bool soundEff = true;
    public float touchAreaExapndScale = 1.5f;
    
    private bool isPressed = false;
    private bool isEffSound = false;

    public virtual void OnPointerDown(PointerEventData e)
    {
        isPressed = true;
        isEffSound = true;

        if (buttonTouchImg != null) {
            buttonTouchImg.transform.localScale = new Vector2(touchAreaExapndScale, touchAreaExapndScale);
        }

        if (wantJellyAnimation)
        {
            transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.2f);
        }
    }

    public virtual void OnPointerUp(PointerEventData e)
    {
        isPressed = false;

        if (wantJellyAnimation)
        {
            // The squash tween is completed and the scale is set to one, so the punch starts from
            // full size even if the button is released before the 0.2 s squash ends.
            transform.DOComplete();
            transform.localScale = Vector3.one;
            transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 0.5f, 10, 5);
        }

        if (buttonTouchImg != null)
        {
            buttonTouchImg.transform.localScale = Vector2.one;
        }
        if(soundEff && isEffSound) Singleton<SoundManager>.Instance.PlayEffect(EffectSound.ButtonClick);
    }

	public virtual void OnPointerEnter(PointerEventData e)
	{
        if (!isPressed) return;
        isEffSound = true;
    }

	public virtual void OnPointerExit(PointerEventData e)
	{
        if (!isPressed) return;
        isEffSound = false;
    }
}
