/*
 * Plays a promotional video inside a banner slot and opens the promoted app's store page when
 * tapped. BindResources stores the model, points the VideoPlayer at its URL and starts preparing,
 * and can launch PlayVideo at once. PlayVideo keeps the CanvasGroup hidden until the player is
 * prepared, then shows it and starts playback. HideAndPauseVideo hides and pauses without
 * unloading, so a later PlayVideo can resume the same clip.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace NewCrossPromotion
{
    public class BannerVideo : MonoBehaviour
    {
        [SerializeField] private RawImage _rawImage;
        [SerializeField] private VideoPlayer _videoPlayer;
        [SerializeField] private CanvasGroup _group;

        private BannerVideoModel _model;

        /// <summary>
        /// One instance is reused for every one-second poll in PlayVideo.
        /// </summary>
        private WaitForSeconds _waitForSeconds = new WaitForSeconds(1f);

        private bool IsCanShow { get { return _model != null && _model.IsDownDone(); } }

        public IEnumerator PlayVideo(bool isShowNow)
        {
            if (!IsCanShow)
            {
                yield break;
            }

            SetCanavsGroup(false);

            if (isShowNow)
            {
                // Polls once a second with no time limit; if the player never prepares, the group
                // stays hidden and the coroutine keeps running.
                while (!_videoPlayer.isPrepared)
                {
                    Debug.Log("IS PREARED: " + _videoPlayer.isPrepared);
                    yield return _waitForSeconds;
                }
            }
            else if (!_videoPlayer.isPrepared)
            {
                // Without isShowNow, an unprepared player means giving up at once, with the banner
                // left hidden.
                yield break;
            }

            SetCanavsGroup(true);

            _rawImage.texture = _videoPlayer.texture;
            _videoPlayer.Play();
        }

        public void BindResources(BannerVideoModel bannerVideoModel, bool videoShowNow)
        {
            SetCanavsGroup(false);
            _model = bannerVideoModel;
            _videoPlayer.url = bannerVideoModel.videoPath;
            _videoPlayer.Prepare();

            if (videoShowNow)
            {
                StartCoroutine(PlayVideo(true));
            }
        }        

        public void OnPressedBannerVideo()
        {
            if (!IsCanShow)
            {
                return;
            }
            // iOS players use iosLink; every other platform, the editor included, uses andLink.
            Application.OpenURL((Application.platform == RuntimePlatform.IPhonePlayer) ? _model.iosLink : _model.andLink);
        }

        private void SetCanavsGroup(bool isActive)
        {
            _group.alpha = isActive ? 1f : 0f;
            _group.interactable = isActive;
            _group.blocksRaycasts = isActive;
        }

        public void HideAndPauseVideo()
        {
            SetCanavsGroup(false);
            _videoPlayer.Pause();
        }

    }
}
