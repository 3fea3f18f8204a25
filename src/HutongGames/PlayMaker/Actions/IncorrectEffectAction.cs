/*
 * PlayMaker action that starts InGameManager's end animation on state entry; the incorrect-answer
 * visuals are picked from the recorded end type.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("QP_InGame")]
    public class IncorrectEffectAction : FsmStateAction
    {
        public override void OnEnter()
        {
            base.OnEnter();
            StartCoroutine(Singleton<InGameManager>.Instance.PlayEndAnimationRoutine());            
        }
    }
}
