/*
 * Fades a set of UI graphics in or out with DOTween, each starting from fully transparent or fully
 * opaque. The plain methods start the tweens and return at once. The coroutine versions first wait
 * for a delay, then wait only on the last graphic's tween, since all tweens share one duration.
 * Hiding deactivates each graphic when its fade ends. The coroutine hide also deactivates this
 * object, which mirrors the coroutine show activating it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FadeObject : MonoBehaviour
{
    [SerializeField]
    private Graphic[] graphics;

    public void ShowObject(float fadeTime = 0.2f)
    {
        for (int i = 0; i < graphics.Length; ++i)
        {
            // Finishing any tween still running on this graphic stops an earlier show or hide from
            // continuing against the new fade.
            graphics[i].DOComplete();

            graphics[i].gameObject.SetActive(true);
            var oriColor = graphics[i].color;
            graphics[i].color = new Color(oriColor.r, oriColor.g, oriColor.b, 0f);
            graphics[i].DOFade(1f, fadeTime);
        }
    }

    public void HideObject(float fadeTime = 0.2f)
    {
        for (int i = 0; i < graphics.Length; ++i)
        {
            graphics[i].DOComplete();

            // The graphic is forced active and opaque, so the fade always runs from full alpha
            // down to zero.
            graphics[i].gameObject.SetActive(true);
            var oriColor = graphics[i].color;
            graphics[i].color = new Color(oriColor.r, oriColor.g, oriColor.b, 1f);
            // A per-iteration local, so each completion callback deactivates its own graphic and
            // not the last one in the array.
            var graphic = graphics[i];
            graphics[i].DOFade(0f, fadeTime).OnComplete(() =>
            {
                graphic.gameObject.SetActive(false);
            });
        }
    }

    public IEnumerator ShowObject_CO(float fadeTime = 0.2f, float delay = 0f)
    {
        yield return new WaitForSeconds(delay);

        gameObject.SetActive(true);

        for (int i = 0; i < graphics.Length; ++i)
        {
            graphics[i].DOComplete();

            graphics[i].gameObject.SetActive(true);
            var oriColor = graphics[i].color;
            graphics[i].color = new Color(oriColor.r, oriColor.g, oriColor.b, 0f);
            // With an empty array no tween is waited on, and the coroutine ends right after the
            // delay.
            if (i == graphics.Length - 1)
            {
                yield return graphics[i].DOFade(1f, fadeTime).WaitForCompletion();
            }
            else
            {
                graphics[i].DOFade(1f, fadeTime);
            }
        }
    }

    public IEnumerator HideObject_CO(float fadeTime = 0.2f, float delay = 0f)
    {
        yield return new WaitForSeconds(delay);

        for (int i = 0; i < graphics.Length; ++i)
        {
            graphics[i].DOComplete();

            graphics[i].gameObject.SetActive(true);
            var oriColor = graphics[i].color;
            graphics[i].color = new Color(oriColor.r, oriColor.g, oriColor.b, 1f);
            var graphic = graphics[i];
            // With an empty array this branch never runs, so the object stays active.
            if (i == graphics.Length - 1)
            {
                yield return graphics[i].DOFade(0f, fadeTime).OnComplete(() =>
                {
                    graphic.gameObject.SetActive(false);
                    gameObject.SetActive(false);
                }).WaitForCompletion();
            }
            else
            {
                graphics[i].DOFade(0f, fadeTime).OnComplete(() =>
                {
                    graphic.gameObject.SetActive(false);
                });
            }
        }
    }
}
