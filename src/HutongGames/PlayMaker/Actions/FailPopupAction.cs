/*
 * PlayMaker action that shows the retry popup through PopupManager each time its state is entered.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("QP_InGame")]
    public class FailPopupAction : FsmStateAction
    {
        public override void OnEnter()
        {
            base.OnEnter();            
            Singleton<PopupManager>.Instance.ShowPopup(PopupType.RetryPopup);
        }
    }
}
