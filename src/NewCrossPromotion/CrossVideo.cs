/*
 * Plays a full-screen cross-promotion video with a close button and a pulsing play button, and
 * opens the promoted app's store page on tap. BindResources stores the model, starts preparing the
 * VideoPlayer from its URL and sets both button sprites. PlayVideo waits for preparation before
 * revealing the CanvasGroup, starting playback and starting the pulse. OnPressedCloseButton stops
 * the pulse, pauses and hides, leaving the player prepared so a later PlayVideo resumes.
 */
using System.Collections;
using DG.Tweening;
using NewCrossPromotion.Util;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace NewCrossPromotion
{
    public class CrossVideo : MonoBehaviour
    {
        [SerializeField] private RawImage _rawImage;
        [SerializeField] private Image _closeImage;
        [SerializeField] private Image _playButtonImage;
        [SerializeField] private VideoPlayer _videoPlayer;
        [SerializeField] private CanvasGroup _group;

        private VideoModel _model;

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
                // With isShowNow the wait is unbounded, one check per second, and the group stays
                // hidden meanwhile.
                while (!_videoPlayer.isPrepared)
                {
                    Debug.Log("IS PREARED: " + _videoPlayer.isPrepared);
                    yield return _waitForSeconds;
                }
            }
            else if (!_videoPlayer.isPrepared)
            {
                // Without isShowNow, an unprepared video is skipped and nothing becomes visible.
                yield break;
            }

            SetCanavsGroup(true);

            _rawImage.texture = _videoPlayer.texture;
            _videoPlayer.Play();

            Transform playButtonTrs = _playButtonImage.transform;
            // Killing earlier tweens and resetting the scale first keeps repeated plays from
            // stacking pulse loops.
            playButtonTrs.DOKill(false);
            playButtonTrs.localScale = Vector3.one;
            playButtonTrs.DOScale(0.95f, 0.4f)
                         .SetEase(Ease.InOutSine)
                         .SetLoops(-1, LoopType.Yoyo);
        }

        public void BindResources(VideoModel videoModel, bool videoShowNow)
        {
            // Hidden first so nothing shows while the new URL prepares.
            SetCanavsGroup(false);
            _model = videoModel;
            _videoPlayer.url = videoModel.videoPath;
            _videoPlayer.Prepare();

            // Unlike the interstitial, these sprites are assigned without resizing the Image to
            // native size.
            _closeImage.sprite = NewCrossPromotionUtil.GetBtnCloseSprite();
            _playButtonImage.sprite = videoModel.btn_play;

            if (videoShowNow)
            {
                StartCoroutine(PlayVideo(true));
            }
        }

        public void OnPressedCrossVideo()
        {
            if (!IsCanShow)
            {
                return;
            }
            Debug.Log("_model.andLink: " + _model.andLink);
            Application.OpenURL((Application.platform == RuntimePlatform.IPhonePlayer) ? _model.iosLink : _model.andLink);
        }

        public void OnPressedCloseButton()
        {
            Transform playButtonTrs = _playButtonImage.transform;
            playButtonTrs.DOKill(false);
            _videoPlayer.Pause();
            SetCanavsGroup(false);
        }

        private void SetCanavsGroup(bool isActive)
        {
            _group.alpha = isActive ? 1f : 0f;
            _group.interactable = isActive;
            _group.blocksRaycasts = isActive;
        }
    }
}
