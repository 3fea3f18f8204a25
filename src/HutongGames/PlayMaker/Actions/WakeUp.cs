/*
 * PlayMaker action that wakes the Rigidbody on the owner or on a chosen GameObject once on entry,
 * then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Physics)]
	[Tooltip("Forces a Game Object's Rigid Body to wake up.")]
	public class WakeUp : ComponentAction<Rigidbody>
	{
		[RequiredField]
		[CheckForComponent(typeof(Rigidbody))]
		public FsmOwnerDefault gameObject;

		public override void Reset()
		{
			gameObject = null;
		}

		public override void OnEnter()
		{
			DoWakeUp();
			
			Finish();
		}

		void DoWakeUp()
		{
			var go = (gameObject.OwnerOption == OwnerDefaultOption.UseOwner) ? Owner : gameObject.GameObject.Value;
			// The cached rigidbody is woken only when UpdateCache returns true for the chosen
			// object.
			if (UpdateCache(go))
			{
				rigidbody.WakeUp();
			}
		}
	}
}
