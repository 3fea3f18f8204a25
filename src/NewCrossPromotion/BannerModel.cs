/*
 * Holds a downloaded banner's icon, background and store links; IsDownDone requires both sprites
 * to be non-null and both links non-empty before the banner may be used.
 */
namespace NewCrossPromotion
{
    using UnityEngine;

    public class BannerModel
    {
        public Sprite appIcon;
        public Sprite bannerBg;
        public string andLink;
        public string iosLink;

        public bool IsDownDone()
        {
            return (
                appIcon != null &&
                bannerBg != null &&
                !string.IsNullOrEmpty(andLink) &&
                !string.IsNullOrEmpty(iosLink)
                );
        }
    }
}
