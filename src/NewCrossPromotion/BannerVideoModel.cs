/*
 * Holds a banner video's URL and store links; IsDownDone checks only that these three strings are
 * non-empty, not that the video has prepared.
 */
namespace NewCrossPromotion
{
    using UnityEngine;

    public class BannerVideoModel
    {
        public string videoPath;
        public string andLink;
        public string iosLink;

        public bool IsDownDone()
        {
            return
                !string.IsNullOrEmpty(videoPath) &&
                !string.IsNullOrEmpty(andLink) &&
                !string.IsNullOrEmpty(iosLink);
        }
    }
}
