/*
 * A stage card button that moves its card image down 14 units on press and back to rest on
 * release. Presses are ignored during a scene transition or while the button is not interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class StageButton2 : ButtonBase
{
    [SerializeField] private Image cardImage;
    private Button button;

    private void Awake()
    {
        button = GetComponent<Button>();
    }
    public override void OnPointerDown(PointerEventData e)
    {
        if (GameSceneManager.Instance.isTransition)
            return;

        if (!button.interactable)
            return;

        base.OnPointerDown(e);

        cardImage.transform.DOLocalMoveY(-14f, 0.1f);
    }

    public override void OnPointerUp(PointerEventData e)
    {
        // The release skips the transition check, so a card that was pressed down still springs
        // back if a transition has started since.
        if (!button.interactable)
            return;


        base.OnPointerUp(e);
        cardImage.transform.DOLocalMoveY(0, 0.2f);
  
    }


}
