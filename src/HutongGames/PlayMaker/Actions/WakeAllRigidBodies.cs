/*
 * PlayMaker action that finds every active Rigidbody in the scene and calls WakeUp on each, once
 * on entry or again every frame when everyFrame is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Physics)]
	[Tooltip("Rigid bodies start sleeping when they come to rest. This action wakes up all rigid bodies in the scene. E.g., if you Set Gravity and want objects at rest to respond.")]
	public class WakeAllRigidBodies : FsmStateAction
	{
		public bool everyFrame;

		Rigidbody[] bodies;

		public override void Reset()
		{
			everyFrame = false;
		}

		public override void OnEnter()
		{
			bodies = Object.FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
			DoWakeAll();
			
			if (!everyFrame)
			{
				Finish();
			}
		}

		public override void OnUpdate()
		{
			DoWakeAll();
		}

		void DoWakeAll()
		{
			// The search runs again on every call, so bodies created after entry are also woken.
			bodies = Object.FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
			if (bodies == null) return;
			foreach (var body in bodies)
			{
				body.WakeUp();
			}
		}
	}
}
