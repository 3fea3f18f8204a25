/*
 * Base for scenes with lifecycle hooks. PreInit themes the back button and background, prepares
 * the star area, and hides the scene. ShowWill refreshes the star area from the saved star count
 * and shows the scene. DismissDone hides it again. The other hooks are empty for subclasses to
 * override, and a back press pops the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SceneBase : MonoBehaviour
{
    [SerializeField]
    protected Image bg;

    [SerializeField]
    protected BackButton backButton;

    public StarArea starArea;

	public virtual void PreInit()
    {
        if (starArea != null)
        {
            starArea.PreInit();
        }
        if(backButton != null)
        {
            backButton.PreInitButton(GlobalValue.constData.gameColor.buttonColor2);
        }

        if(bg != null)
        {
            bg.color = GlobalValue.constData.gameColor.stageSelectBG;
        }

		gameObject.SetActive(false);
    }

	public virtual void ShowWill()
	{
        if (starArea != null)
        {
            starArea.InitStarArea(Singleton<PlayerPrefsManager>.Instance.GetStar());
        }
        gameObject.SetActive(true);
	}

	public virtual void ShowDone()
	{
	}

	public virtual void DimissWill()
	{
	}

	public virtual void DismissDone()
	{
        gameObject.SetActive(false);
    }

    public virtual void OnPressedBack()
    {
        Singleton<GameSceneManager>.Instance.PopScene();
    }
}
