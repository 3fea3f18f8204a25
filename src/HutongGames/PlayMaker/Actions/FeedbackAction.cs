/*
 * PlayMaker action that runs the tip and result feedback animation while its state is active. If
 * the state is exited before that coroutine ends, it stops it.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("QP_InGame")]
    public class FeedbackAction : FsmStateAction {
        Coroutine feedbackRoutine;

        public override void OnEnter()
        {
            base.OnEnter();            
            feedbackRoutine = StartCoroutine(Singleton<InGameManager>.Instance.PlayFeedbackAnimationRoutine());
        }

        public override void OnExit()
        {
            base.OnExit();
            // Null only when OnExit runs without OnEnter having started a routine.
            if(feedbackRoutine != null) {
                Debug.Log("Feedback Routine STOP!");
                StopCoroutine(feedbackRoutine);
            }
        }
    }
}
