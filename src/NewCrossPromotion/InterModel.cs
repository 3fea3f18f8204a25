/*
 * Holds an interstitial's content image, play-button sprite and store links; IsDownDone needs both
 * sprites non-null and both links non-empty.
 */
using UnityEngine;

namespace NewCrossPromotion
{
    public class InterModel
    {
        public Sprite content;
        public Sprite btn_play;
        public string andLink;
        public string iosLink;

        public bool IsDownDone()
        {
            return 
                content != null && 
                btn_play != null && 
                !string.IsNullOrEmpty(andLink) && 
                !string.IsNullOrEmpty(iosLink);
        }
    }
}
