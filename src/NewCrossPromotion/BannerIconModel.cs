/*
 * Holds one promoted app's icon, name and store links; IsAllDownloadDone is true only when the
 * icon and name are set and both links are non-empty.
 */
namespace NewCrossPromotion
{
    using UnityEngine;

    public class BannerIconModel
    {
        public Sprite appIcon;
        public string appName;
        public string andLink;
        public string iosLink;

        public bool IsAllDownloadDone()
        {
            return (appIcon != null &&
                appName != null &&
                !string.IsNullOrEmpty(andLink) &&
                !string.IsNullOrEmpty(iosLink));
        }
    }
}
