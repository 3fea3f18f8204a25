/*
 * PlayMaker action that sets up a new quiz on entering its state. It then plays the stage intro
 * and the quiz start animation in sequence, and finishes the state so the FSM can advance.
 */
using System.Collections;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
    [ActionCategory("QP_InGame")]
    public class EnterQuizAction : FsmStateAction
    {
        Coroutine enterQuizAnimation;

        public override void OnEnter()
        {
            base.OnEnter();            
            Singleton<InGameManager>.Instance.InitAndStartGame();
            if (enterQuizAnimation != null) {
                StopCoroutine(enterQuizAnimation);
            }
            StartCoroutine(EnterQuizAnimation());
        }
        
        /// <summary>
        /// Finish is called only after both animations complete, so the FSM stays in this state
        /// until the quiz is ready to solve.
        /// </summary>
        IEnumerator EnterQuizAnimation()
        {
            yield return Singleton<InGameManager>.Instance.ShowCurrStageAnimation();
            yield return Singleton<InGameManager>.Instance.PlayStartAnimationRoutine();
            Finish();
        }
    }
}
