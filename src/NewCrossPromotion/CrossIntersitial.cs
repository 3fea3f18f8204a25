/*
 * Shows a full-screen cross-promotion interstitial with a pulsing play button and opens the
 * promoted app's store page when tapped. BindResources accepts only a complete InterModel, sets
 * its sprites at native size and can show at once. ShowIntersitial and OnPressedCloseButton turn
 * the object on and off and start or stop the pulse tween.
 */
using DG.Tweening;
using NewCrossPromotion.Util;
using UnityEngine;
using UnityEngine.UI;

namespace NewCrossPromotion
{
    public class CrossIntersitial : MonoBehaviour
    {
        [SerializeField] private Image _closeImage;
        [SerializeField] private Image _contentImage;
        [SerializeField] private Image _playButtonImage;
        [SerializeField] private Transform _playButtonTrs;

        private InterModel _interModel;

        private bool IsCanShow { get { return _interModel != null && _interModel.IsDownDone(); } }

        public void BindResources(InterModel curInterModel, bool showImmediately)
        {
            // A null or incomplete model is ignored, and any previously bound model stays in
            // place.
            if(curInterModel == null || !curInterModel.IsDownDone())
            {
                return;
            }

            _interModel = curInterModel;

            NewCrossPromotionUtil.AttachAndSetNative(_closeImage, NewCrossPromotionUtil.GetBtnCloseSprite());
            NewCrossPromotionUtil.AttachAndSetNative(_contentImage, _interModel.content);
            NewCrossPromotionUtil.AttachAndSetNative(_playButtonImage, _interModel.btn_play);

            if (showImmediately)
            {
                ShowIntersitial();
            }
        }

        public void ShowIntersitial()
        {
            if (!IsCanShow)
            {
                return;
            }

            gameObject.SetActive(true);

            // Killing old tweens and resetting the scale before starting keeps repeated shows from
            // stacking loops or drifting away from scale 1.
            _playButtonTrs.DOKill(false);
            _playButtonTrs.localScale = Vector3.one;
            // Loops without end between scale 1 and 0.95, 0.4 s each way, until DOKill on close.
            _playButtonTrs.DOScale(0.95f, 0.4f)
                          .SetEase(Ease.InOutSine)
                          .SetLoops(-1, LoopType.Yoyo);
        }

        public void OnPressedCloseButton()
        {
            _playButtonTrs.DOKill(false);
            gameObject.SetActive(false);
        }

        public void OnPressedInter()
        {
            if (!IsCanShow)
            {
                return;
            }

            Application.OpenURL((Application.platform == RuntimePlatform.IPhonePlayer) ? _interModel.iosLink : _interModel.andLink);
        }
    }
}
