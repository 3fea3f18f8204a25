/*
 * Provides SetDirty for an Fsm; its body is empty, so calls have no effect.
 */
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class UpdateHelper
	{
		public static void SetDirty(Fsm fsm)
		{
		}
	}
}
