/*
 * Pressing the dimming behind a popup closes the topmost popup.
 */
using UnityEngine;

public class Dimming : MonoBehaviour
{
	public void OnPressedDimming()
    {
        PopupManager.Instance.PopHidePopup();
    }
}
