/*
 * Slides a cross-promotion banner in from the left, then bounces its app icon on a repeating loop,
 * and opens the promoted app's store page when tapped. BindResources must run before ShowBanner,
 * since ShowBanner returns early without a model and relies on the RectTransform cached there.
 * SetPrePosition puts the banner and icon back at their starting places between shows.
 */
using System.Collections;
using DG.Tweening;
using NewCrossPromotion.Util;
using UnityEngine;
using UnityEngine.UI;

namespace NewCrossPromotion
{
    public class CrossBanner : MonoBehaviour
    {
        [SerializeField] private Image _bannerBg;
        [SerializeField] private Image _appIcon;

        private BannerModel _model;

        private RectTransform _rectTrs;
        private Coroutine _iconAni;

        /// <summary>
        /// Anchored position as laid out in the scene; SetPrePosition restores it before each
        /// slide-in.
        /// </summary>
        private Vector2 _oriAnchoredPos;

        private bool IsCanShow { get { return _model != null && _model.IsDownDone(); } }

        public void BindResources(BannerModel model)
        {
            if (_rectTrs == null) _oriAnchoredPos = GetComponent<RectTransform>().anchoredPosition;
            _rectTrs = GetComponent<RectTransform>();
            _model = model;

            NewCrossPromotionUtil.AttachAndSetNative(_bannerBg, model.bannerBg);
            NewCrossPromotionUtil.AttachAndSetNative(_appIcon, model.appIcon);
        }

        public void SetPrePosition()
        {
            gameObject.SetActive(true);

            // _oriAnchoredPos is captured once, by whichever of BindResources and this method runs
            // first.
            if(_rectTrs == null)
            {
                _rectTrs = GetComponent<RectTransform>();
                _oriAnchoredPos = _rectTrs.anchoredPosition;
            }                

            _rectTrs.anchoredPosition = _oriAnchoredPos;
            Transform iconTrs = _appIcon.transform;
            iconTrs.localPosition = new Vector3(92f, 0f);
        }

        public virtual IEnumerator ShowBanner()
        {
            if (_model == null)
            {
                yield break;
            }

            // Starts 960 units left of the resting X of 0 and tweens in over 0.4 s, keeping the
            // current Y.
            _rectTrs.anchoredPosition = new Vector2(-960, _rectTrs.anchoredPosition.y);
            yield return _rectTrs.DOAnchorPosX(0f, 0.4f).WaitForCompletion();

            // Stopping the previous loop keeps repeated ShowBanner calls from running two icon
            // animations at once.
            if (_iconAni != null)
            {
                StopCoroutine(_iconAni);
            }

            _iconAni = StartCoroutine(PlayAppIconAni());

            yield return null;
        }

        private IEnumerator PlayAppIconAni()
        {
            Transform iconTrs = _appIcon.transform;
            // Each pass rises to local Y 110 in 0.3 s, bounces back to 0 in 0.7 s and pauses 5 s,
            // so one cycle takes about 6 s; the loop ends only once the component is disabled.
            while(enabled)
            {
                yield return iconTrs.DOLocalMoveY(110, 0.3f).WaitForCompletion();
                yield return iconTrs.DOLocalMoveY(0, 0.7f).SetEase(Ease.OutBounce, 2F).WaitForCompletion();
                yield return new WaitForSeconds(5);
            }
            // A zero-length tween snaps the icon back to its resting height when the loop exits.
            iconTrs.DOLocalMoveY(0, 0);
        }

        public void OnPressedCrossBanner()
        {
            if (!IsCanShow)
            {
                return;
            }

            Application.OpenURL((Application.platform == RuntimePlatform.IPhonePlayer) ? _model.iosLink : _model.andLink);
        }
    }
}
