/*
 * PlayMaker action that, on entering its state, starts InGameManager's end animation, which plays
 * according to the end type recorded by OnEndGame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("QP_InGame")]
    public class CorrectEffectAction : FsmStateAction
    {
        public override void OnEnter()
        {
            base.OnEnter();
            StartCoroutine(Singleton<InGameManager>.Instance.PlayEndAnimationRoutine());
        }
    }
}
