/*
 * Builds the S3 addresses the promotion code downloads from, choosing region and bucket by the
 * device's system language. It also supplies the timestamp query, the close-button sprite and the
 * Image helper shared by the UI components.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace NewCrossPromotion.Util
{
    public static class NewCrossPromotionUtil
    {
        public static string GetCurRegionBaseURL()
        {
            // Bucket names end with a slash, so callers append paths such as app_list/ directly.
            return "https://s3" + GetRegionEndPoint() + ".amazonaws.com/" + GetS3BucketName();
        }

        public static string GetResourceBaseAppURL(CrossPromoType crossPromoType, string appName)
        {
            if (string.IsNullOrEmpty(appName))
            {
                return string.Empty;
            }

            // The enum name goes in unchanged, e.g. banner_video, and the result ends with a
            // slash, ready for file names.
            return GetCurRegionBaseURL() + "res/" + crossPromoType + "/" + appName + "/";
        }

        public static string GetRegionEndPoint()
        {
            // In both switches, languages that are not listed get the same values as English.
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Korean: return ".ap-northeast-2";
                case SystemLanguage.Japanese: return "-ap-northeast-1";
                case SystemLanguage.English: return string.Empty;
                case SystemLanguage.Chinese: return "-ap-southeast-1";
                default: return string.Empty;
            }
        }

        public static string GetS3BucketName()
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Korean: return "example-promo-kr/";
                case SystemLanguage.Japanese: return "example-promo-jp/";
                case SystemLanguage.English: return "example-promo-us/";
                case SystemLanguage.ChineseSimplified: return "example-promo-cn/";
                default: return "example-promo-us/";
            }
        }

        public static string GetTimeStamp()
        {
            // Whole seconds since the Unix epoch, so the value changes once per second.
            return "?t=" + (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
        }

        public static Sprite GetBtnCloseSprite()
        {
            return Resources.Load<Sprite>("btn_close");
        }

        public static void AttachAndSetNative(Image img, Sprite spr)
        {
            img.sprite = spr;
            // SetNativeSize reads the sprite just assigned, so these two lines must stay in this
            // order.
            img.SetNativeSize();
        }        
    }
}
