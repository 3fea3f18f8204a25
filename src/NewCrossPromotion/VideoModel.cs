/*
 * Holds a full-screen video's URL, play-button sprite and store links; IsDownDone needs all three
 * strings non-empty and the sprite set.
 */
using UnityEngine;

namespace NewCrossPromotion
{
    public class VideoModel
    {
        public string videoPath;
        public Sprite btn_play;
        public string andLink;
        public string iosLink;

        public bool IsDownDone()
        {
            return
                !string.IsNullOrEmpty(videoPath) &&
                !string.IsNullOrEmpty(andLink) &&
                !string.IsNullOrEmpty(iosLink) &&
                btn_play != null;
        }
    }
}
