/*
 * A UI Graphic that clears its mesh, so it draws nothing on screen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NewCrossPromotion
{
	public class CrossInvisibleGraphic : Graphic {
		protected override void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
		}
	}
}
