/*
 * Singleton that plays a burst of pooled star objects. Each star appears at a random point within
 * 100 units of the start on each axis, spins once, and flies to the end position in half a second.
 * It returns to the pool when it arrives. Stars launch 0.05 seconds apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StarAnimation : Singleton<StarAnimation>
{
    [SerializeField]
    private Transform starPrefab;
    private ObjectPool<Transform> starPool;

    public int starCntByOneShot;

    private void Awake()
    {
        starPool = new ObjectPool<Transform>(starPrefab, "Star", transform, starCntByOneShot, starCntByOneShot);
    }

    public IEnumerator ShootStar(Vector2 fromLocalPos, Vector2 endPos)
    {
        for (int i = 0; i < starCntByOneShot; ++i)
        {
            var star = starPool.Pop();
            star.localPosition = new Vector2(Random.Range(fromLocalPos.x - 100.0f, fromLocalPos.x + 100.0f), Random.Range(fromLocalPos.y - 100.0f, fromLocalPos.y + 100.0f));

            star.DORotate(new Vector3(0f, 0f, 360f), 0.5f, RotateMode.FastBeyond360)
                .SetEase(Ease.OutSine);

            star.DOMove(endPos, 0.5f)
                .SetEase(Ease.OutSine)
                .OnComplete(() =>
                {
                    // star is declared inside the loop, so each callback returns its own star to
                    // the pool.
                    starPool.Push(star);
                });
            yield return new WaitForSeconds(0.05f);
        }
    }
	public void LoseStar()
	{
		
	}
}
