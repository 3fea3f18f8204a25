/*
 * Fetches a per-app list of promoted apps from a language-dependent S3 bucket, downloads the
 * assets for each enabled promotion type and hands completed models to UI components or callbacks.
 * InitNewCrossPromotionManager runs everything in order: it resets the per-type name lists and
 * parses the promote list into them. Then, for each enabled flag, it creates a fresh model and
 * runs that type's download coroutine. Each download fetches files one at a time through
 * DownloadString and DownloadImage, which leave their result in shared fields that are read right
 * after each yield.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NewCrossPromotion.Util;
using UnityEngine;
using UnityEngine.Networking;

namespace NewCrossPromotion
{
    /// <summary>
    /// After the leading character, these names are the promote-list header words, and they are
    /// also path segments in resource URLs, so renaming a member changes both.
    /// </summary>
    public enum CrossPromoType
    {
        none,
        inter,
        banner,
        banner_icon,
        video,
        banner_video
    }

    public class NewCrossPromotionManager : Singleton<NewCrossPromotionManager>
    {
        /// <summary>
        /// Names the promote list to fetch and defaults to Application.productName when empty; list
        /// lines are also matched against it.
        /// </summary>
        public string appName;
        /// <summary>
        /// Flags choosing which types InitNewCrossPromotionManager downloads; a false flag skips
        /// that type entirely, without creating or clearing its model.
        /// </summary>
        public bool downInter;
        public bool downVideo;
        public bool downBanner;
        public bool downBannerIcon;
        public bool downBannerVideo;
        /// <summary>
        /// Filled by DownloadBannerIcon with complete entries only; this same list instance is
        /// passed to onDownloadDoneBannerIconAction.
        /// </summary>
        public List<BannerIconModel> bannerIconModelList = new List<BannerIconModel>();

        /// <summary>
        /// Called once after all banner icons have been attempted, even when none completed;
        /// onDownloadDoneBannerAction fires only for a complete banner.
        /// </summary>
        public Action<List<BannerIconModel>> onDownloadDoneBannerIconAction;
        public Action<BannerModel> onDownloadDoneBannerAction;

        /// <summary>
        /// Per-type app names parsed from the promote list; none has no entry.
        /// </summary>
        private Dictionary<CrossPromoType, List<string>> _crossAppDic = new Dictionary<CrossPromoType, List<string>>();
        /// <summary>
        /// Results of the last DownloadString or DownloadImage; they are valid only right after the
        /// yield that ran the download, since the next download overwrites them.
        /// </summary>
        private string _curDownloadString;
        private Sprite _curDownloadSprite;

        [SerializeField] private CrossIntersitial _crossIntersitial;
        [SerializeField] private CrossVideo _crossVideo;
        [SerializeField] private BannerVideo _bannerVideo;

        /// <summary>
        /// Each is replaced with an empty model before its download starts, so the Show methods see
        /// an incomplete model and return early until every field is filled.
        /// </summary>
        public InterModel CurInterModel { get; private set; }
        public VideoModel CurVideoModel { get; private set; }
        public BannerModel CurBannerModel { get; private set; }
        public BannerVideoModel CurBannerVideoModel { get; private set; }

        private void Awake()
        {
            // Any instance other than Instance destroys its own GameObject; the kept one persists
            // across scene loads.
            if (Instance != this)
            {
                Debug.Log("WHAT: " + Instance);
                Destroy(gameObject);
            }
            else
            {
                DontDestroyOnLoad(gameObject);
            }
        }

        private void InitCrossAppDic()
        {
            // Clearing first lets InitNewCrossPromotionManager run again without Add throwing on
            // existing keys; this must come before DownloadPromoList, which indexes these lists.
            _crossAppDic.Clear();
            _crossAppDic.Add(CrossPromoType.inter, new List<string>());
            _crossAppDic.Add(CrossPromoType.banner, new List<string>());
            _crossAppDic.Add(CrossPromoType.banner_icon, new List<string>());
            _crossAppDic.Add(CrossPromoType.video, new List<string>());
            _crossAppDic.Add(CrossPromoType.banner_video, new List<string>());
        }

        public IEnumerator InitNewCrossPromotionManager(bool interShow = false, bool videoShow = false, bool bannerVideoShow = false)
        {
            InitCrossAppDic();
            appName = string.IsNullOrEmpty(appName) ? Application.productName : appName;

            yield return DownloadPromoList(appName);

            // Types download one after another in this fixed order, each waiting for the previous
            // one, so a slow interstitial download delays the video URL being set.
            if (downInter)
            {
                CurInterModel = new InterModel();
                yield return DownloadInter(interShow);
            }

            if (downVideo)
            {
                CurVideoModel = new VideoModel();
                yield return PrepareCrossVideo(videoShow);
            }

            if(downBanner)
            {
                CurBannerModel = new BannerModel();
                yield return DownloadBanner();
            }

            if (downBannerVideo)
            {
                CurBannerVideoModel = new BannerVideoModel();
                yield return PrepareBannerVideo(bannerVideoShow);
            }

            if (downBannerIcon)
            {
                // Without this, DownloadBannerIcon would keep adding to the icons from an earlier
                // run.
                bannerIconModelList.Clear();
                yield return DownloadBannerIcon();

                if (onDownloadDoneBannerIconAction != null)
                {
                    onDownloadDoneBannerIconAction(bannerIconModelList);
                }
            }
               
            Debug.Log("Download Done");
        }

        public void ShowIntersitial()
        {
            if (CurInterModel == null || !CurInterModel.IsDownDone())
            {
                return;
            }

            _crossIntersitial.ShowIntersitial();
        }

        // waitForDownloadTime ; 해당 시간 만큼 동영상 다운 로드 기다림, 시간 지나면 재생 X
        public IEnumerator ShowVideo(float waitForDownloadTime = 0f)
        {
            if(waitForDownloadTime > 0f)
            {
                float waitTime = 0f;
                // waitTime sums frame deltas, so 2 s at 60 fps is about 120 frames; the wait also
                // ends as soon as the model is complete or null.
                while(CurVideoModel != null && !CurVideoModel.IsDownDone() && waitTime < waitForDownloadTime)
                {
                    waitTime += Time.deltaTime;
                    yield return null;
                }
            }

            if (CurVideoModel == null || !CurVideoModel.IsDownDone())
            {
                yield break;
            }

            // Model completeness covers only the URL, button and links, so PlayVideo(true) then
            // waits separately for the player to prepare; the coroutine runs on this manager, not
            // on the video component.
            StartCoroutine(_crossVideo.PlayVideo(true));
        }

        public void ShowBannerVideo()
        {
            if (CurBannerVideoModel == null || !CurBannerVideoModel.IsDownDone())
            {
                return;
            }

            StartCoroutine(_bannerVideo.PlayVideo(true));
        }

        /// <summary>
        /// GameObject에 붙어있는 스크립트는 안지워지니 수동으로 파괴해주세요.
        /// </summary>
        public void ReleaseAssets(CrossPromoType crossPromoType)
        {
            // Only inter, video and banner_video drop their component and model; banner and
            // banner_icon clear nothing, but every call still runs UnloadUnusedAssets. Afterward
            // the matching Show method returns early because its model is null.
            switch (crossPromoType)
            {
                case CrossPromoType.inter:
                    _crossIntersitial = null;
                    CurInterModel = null;
                    break;

                case CrossPromoType.banner:
                    break;

                case CrossPromoType.banner_icon:
                    break;

                case CrossPromoType.video:
                    _crossVideo = null;
                    CurVideoModel = null;
                    break;

                case CrossPromoType.banner_video:
                    _bannerVideo = null;
                    CurBannerVideoModel = null;
                    break;
            }

            Resources.UnloadUnusedAssets();
        }        

        private IEnumerator DownloadPromoList(string myAppName)
        {
            // The path is the base URL plus app_list/<name>/promote_list.txt; a failed download
            // leaves an empty string, which parses to one blank line and adds nothing.
            string downloadUrl = NewCrossPromotionUtil.GetCurRegionBaseURL() + "app_list/" + myAppName + "/promote_list.txt";
            yield return DownloadString(downloadUrl);
            string promoText = _curDownloadString;

            string[] list = promoText.Split('\n');
            CrossPromoType curAddPromoType = CrossPromoType.none;

            foreach (string promoName in list)
            {
                // Any line containing '-' is a header whose text after the first character must
                // name a CrossPromoType, or Enum.Parse throws, so app names cannot contain '-'.
                // Example: the lines -inter, a, b, -banner, c give inter [a, b] and banner [c].
                if (promoName.Contains("-"))
                {
                    CrossPromoType promoType = (CrossPromoType)Enum.Parse(typeof(CrossPromoType), promoName.Substring(1));
                    if (_crossAppDic.ContainsKey(promoType))
                    {
                        curAddPromoType = promoType;
                    }
                }
                else
                {
                    // The running app is never promoted to itself, and a blank line (a failed
                    // download, a trailing newline) names no app.
                    if(promoName == appName || promoName == string.Empty)
                    {
                        continue;
                    }

                    // Names that appear before any header would index the none key, which has no
                    // list, so the file is expected to start with a header.
                    _crossAppDic[curAddPromoType].Add(promoName);
                }
            }
        }

        private IEnumerator DownloadInter(bool interShow)
        {
            List<string> interAppList = _crossAppDic[CrossPromoType.inter];
            Debug.Log("interAppList: " + interAppList.Count);

            if(interAppList.Count == 0)
            {
                yield break;
            }

            // Random.Range with int bounds excludes the max, so with 3 names the index is 0, 1 or
            // 2; one app is chosen per run.
            string baseAppUrl = NewCrossPromotionUtil.GetResourceBaseAppURL(CrossPromoType.inter, interAppList[UnityEngine.Random.Range(0, interAppList.Count)]);

            yield return DownloadImage(baseAppUrl + "content.png");
            CurInterModel.content = _curDownloadSprite;

            yield return DownloadImage(baseAppUrl + "btn_play.png");
            CurInterModel.btn_play = _curDownloadSprite;

            yield return DownloadString(baseAppUrl + "app_link.txt");
            // The text must split into exactly two lines, Android then iOS; a trailing newline, as
            // in a\nb\n, gives three parts, so both links stay null and the model never completes.
            string[] link = _curDownloadString.Split('\n');

            if (link.Length == 2)
            {
                CurInterModel.andLink = link[0];
                CurInterModel.iosLink = link[1];
            }

            // Binding happens only for a complete model; otherwise the interstitial component
            // never receives one and ShowIntersitial does nothing.
            if (CurInterModel.IsDownDone())
            {
                _crossIntersitial.BindResources(CurInterModel, interShow);
            }
        }

        private IEnumerator PrepareCrossVideo(bool videoShow)
        {
            List<string> videoAppList = _crossAppDic[CrossPromoType.video];

            if (videoAppList.Count == 0)
            {
                yield break;
            }

            string baseAppUrl = NewCrossPromotionUtil.GetResourceBaseAppURL(
                                    CrossPromoType.video, 
                                    videoAppList[UnityEngine.Random.Range(0, videoAppList.Count)]
                                );

            // MP4 비디오 파일 적용
            CurVideoModel.videoPath = baseAppUrl + "content.mp4" + NewCrossPromotionUtil.GetTimeStamp();

            yield return DownloadImage(baseAppUrl + "btn_play.png");
            CurVideoModel.btn_play = _curDownloadSprite;

            yield return DownloadString(baseAppUrl + "app_link.txt");
            string[] link = _curDownloadString.Split('\n');

            if (link.Length == 2)
            {
                CurVideoModel.andLink = link[0];
                CurVideoModel.iosLink = link[1];
            }

            if (CurVideoModel.IsDownDone())
            {
                _crossVideo.BindResources(CurVideoModel, videoShow);
            }
        }

        private IEnumerator DownloadBanner()
        {
            List<string> bannerAppList = _crossAppDic[CrossPromoType.banner];

            if (bannerAppList.Count == 0)
            {
                yield break;
            }

            string baseAppUrl = NewCrossPromotionUtil.GetResourceBaseAppURL(
                                    CrossPromoType.banner, 
                                    bannerAppList[UnityEngine.Random.Range(0, bannerAppList.Count)]
                                );

            yield return DownloadImage(baseAppUrl + "app_icon.png");
            CurBannerModel.appIcon = _curDownloadSprite;

            yield return DownloadImage(baseAppUrl + "banner_bg.png");
            CurBannerModel.bannerBg = _curDownloadSprite;

            yield return DownloadString(baseAppUrl + "app_link.txt");
            string[] link = _curDownloadString.Split('\n');

            if (link.Length == 2)
            {
                CurBannerModel.andLink = link[0];
                CurBannerModel.iosLink = link[1];
            }

            // No scene component is bound here; a complete banner is reported only through
            // onDownloadDoneBannerAction, which must be assigned before init to receive it.
            if (CurBannerModel.IsDownDone())
            {
                if(onDownloadDoneBannerAction != null)
                {
                    onDownloadDoneBannerAction(CurBannerModel);
                }
            }
        }

        private IEnumerator PrepareBannerVideo(bool bannerVideoShow)
        {
            List<string> videoBannerAppList = _crossAppDic[CrossPromoType.banner_video];

            if (videoBannerAppList.Count == 0)
            {
                yield break;
            }

            string baseAppUrl = NewCrossPromotionUtil.GetResourceBaseAppURL(
                CrossPromoType.banner_video,
                videoBannerAppList[UnityEngine.Random.Range(0, videoBannerAppList.Count)]
            );

            // MP4 비디오 파일 적용/
            CurBannerVideoModel.videoPath = baseAppUrl + "content.mp4" + NewCrossPromotionUtil.GetTimeStamp();

            // Only the links are downloaded, since this type has no play-button image.
            yield return DownloadString(baseAppUrl + "app_link.txt");
            string[] link = _curDownloadString.Split('\n');

            if (link.Length == 2)
            {
                CurBannerVideoModel.andLink = link[0];
                CurBannerVideoModel.iosLink = link[1];
            }

            if (CurBannerVideoModel.IsDownDone())
            {
                _bannerVideo.BindResources(CurBannerVideoModel, bannerVideoShow);
            }
        }

        private IEnumerator DownloadBannerIcon()
        {
            List<string> bannerIconAppList = _crossAppDic[CrossPromoType.banner_icon];

            // Unlike the other types, every listed app is fetched, one after another, and only
            // complete entries are kept, so the list can end up shorter than the names.
            foreach (string bannerIconAppName in bannerIconAppList)
            {
                string baseAppUrl = NewCrossPromotionUtil.GetResourceBaseAppURL(CrossPromoType.banner_icon, bannerIconAppName);
                BannerIconModel newBannerIconModel = new BannerIconModel();

                yield return DownloadImage(baseAppUrl + "app_icon.png");
                newBannerIconModel.appIcon = _curDownloadSprite;

                yield return DownloadString(baseAppUrl + "app_name.txt");
                // Stored as the raw file text, including any trailing newline.
                newBannerIconModel.appName = _curDownloadString;

                yield return DownloadString(baseAppUrl + "app_link.txt");
                string[] link = _curDownloadString.Split('\n');

                if (link.Length == 2)
                {
                    newBannerIconModel.andLink = link[0];
                    newBannerIconModel.iosLink = link[1];
                }

                if (newBannerIconModel.IsAllDownloadDone())
                {
                    bannerIconModelList.Add(newBannerIconModel);
                }
            }
        }

        private IEnumerator DownloadString(string downloadUrl)
        {
            // Reset first so that a failed download leaves an empty string, not the previous
            // result.
            _curDownloadString = string.Empty;

            WWW www = new WWW(downloadUrl + NewCrossPromotionUtil.GetTimeStamp());
            yield return www;

            // Failure is judged by byte count alone; any response with content is kept as the
            // result.
            if (www.bytesDownloaded == 0)
            {
                Debug.LogError("Download Fail.., link: " + downloadUrl);
                yield break;
            }

            _curDownloadString = www.text;
        }

        private IEnumerator DownloadImage(string downloadUrl)
        {
            // Reset so that a failed download leaves null, keeping the model incomplete.
            _curDownloadSprite = null;

            WWW www = new WWW(downloadUrl + NewCrossPromotionUtil.GetTimeStamp());
            yield return www;

            if (www.bytesDownloaded == 0)
            {
                Debug.LogError("Download Fail.., link: " + downloadUrl);
                yield break;
            }

            // 사진 사이즈 사전 셋팅 필요
            Texture2D texture = new Texture2D(
                    www.texture.width,
                    www.texture.height,
                    TextureFormat.DXT5, false, true
                );
            // The texture has the downloaded image's size, no mipmaps and linear colour space
            // before LoadImageIntoTexture fills it.
            texture.anisoLevel = 0;
            texture.filterMode = FilterMode.Bilinear;            

            www.LoadImageIntoTexture(texture);
            Rect rect = new Rect(0.0f, 0.0f,
                        texture.width, texture.height);

            // Pivot at the centre and 100 pixels per unit; the caller reads the new sprite from
            // _curDownloadSprite.
            _curDownloadSprite = Sprite.Create(texture, rect, new Vector2(0.5f, 0.5f), 100.0f);
        }
    }
}
