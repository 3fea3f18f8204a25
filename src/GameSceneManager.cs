/*
 * Keeps a stack of scene types over a fixed set of scene objects and slides between them with
 * DOTween. PushScene and PopScene swap the top scene through ChangeScene, which sets isTransition
 * until the outgoing tween finishes. Both calls are ignored while isTransition is set. The Escape
 * key hides the top popup first; with no popup open, it pops a scene when no game is in play, and
 * popping the last scene quits. PushScene also records in GlobalValue which in-game mode is
 * active.
 */
using DG.Tweening;
using UnityEngine;

public class GameSceneManager : Singleton<GameSceneManager>
{
    public float transitionTime;

    [SerializeField]private SceneBase titleScene;
    [SerializeField] private SceneBase stageSelectScene;
    [SerializeField] private SceneBase inGameScene;

    [SerializeField] private SceneBase bookMarkScene;

    private System.Collections.Generic.Dictionary<SceneType, SceneBase> sceneDic;
    private System.Collections.Generic.Stack<SceneType> sceneStack;

    public bool isTransition { get; private set; }

    public bool disableTouch { get; set; }

    public void InitSceneManager()
    {
        // Scenes are built once, and later calls only clear isTransition.
        if (sceneDic == null)
        {
            InitScenes();
        }
        isTransition = false;
    }

    private void InitScenes()
    {
        sceneStack = new System.Collections.Generic.Stack<SceneType>();
        sceneDic = new System.Collections.Generic.Dictionary<SceneType, SceneBase>();

        sceneDic.Add(SceneType.TitleScene, titleScene);
        sceneDic.Add(SceneType.StageSelectScene, stageSelectScene);
        sceneDic.Add(SceneType.InGameScene, inGameScene);
        sceneDic.Add(SceneType.BookMarkScene, bookMarkScene);
        // BookMarkInGameScene reuses the in-game scene object, so that object appears twice in the
        // dictionary and gets PreInit twice in the loop below. Only inGameType tells the two modes
        // apart.
        sceneDic.Add(SceneType.BookMarkInGameScene, inGameScene);

        foreach (var sceneItem in sceneDic)
        {
            sceneItem.Value.PreInit();
        }
        // The title scene is pushed onto an empty stack, so it appears without animation.
        PushScene(SceneType.TitleScene);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (disableTouch)
                return;

            if(Singleton<PopupManager>.Instance.popupStack.Count > 0)
            {

                Singleton<PopupManager>.Instance.PopHidePopup();
            }
            else
            {
                if(Singleton<InGameManager>.Instance.IsPlaying == false)
                {
                    PopScene();
                }
            }
        }
    }

    public void PushScene(SceneType sceneType)
    {
        if (isTransition) return;
        var newScene = sceneDic[sceneType];


        switch (sceneType)
        {
            case SceneType.InGameScene:
                GlobalValue.inGameType = InGameType.InGame;
                break;
            case SceneType.BookMarkInGameScene:
                GlobalValue.inGameType = InGameType.Bookmark;
                break;
            default:
                GlobalValue.inGameType = InGameType.None;
                break;
        }

        if (sceneStack.Count > 0)
        {
            var currScene = sceneDic[sceneStack.Peek()];
            ChangeScene(currScene, newScene, true);
        }
        else
        {
            newScene.ShowWill();
            newScene.ShowDone();
        }
        // The type is pushed right away, before the tween ends, so GetCurrSceneType already
        // returns the new scene during the slide.
        sceneStack.Push(sceneType);
    }

    public void PopScene()
    {
        if (isTransition) return;
        // Only the root scene is left, so going back quits the app.
        if (sceneStack.Count == 1)
        {
            Application.Quit();
            return;
        }

        var currScene = sceneDic[sceneStack.Pop()];
        var newScene = sceneDic[sceneStack.Peek()];
        ChangeScene(currScene, newScene, false);
    }

    private void ChangeScene(SceneBase currScene, SceneBase newScene, bool isPush)
    {
        isTransition = true;
        currScene.DimissWill();
        newScene.ShowWill();

        // On a push, the new scene enters from 720 to the right while the old one drifts to -300,
        // and a pop reverses this. Only the outgoing tween carries the completion callback. Both
        // tweens share duration and delay, so they end together.
        if (isPush)
        {
            newScene.transform.localPosition = new Vector2(720f, 0f);
            currScene.transform.localPosition = Vector2.zero;

            newScene.transform.DOLocalMoveX(0f, transitionTime).SetDelay(0.1f);
            currScene.transform.DOLocalMoveX(-300f, transitionTime)
                .SetDelay(0.1f)
                .SetEase(Ease.OutFlash)
                .OnComplete(() =>
                {
                    currScene.DismissDone();
                    newScene.ShowDone();
                    isTransition = false;
                });
           
        }
        else
        {
            newScene.transform.localPosition = new Vector2(-300f, 0f);

            newScene.transform.DOLocalMoveX(0f, transitionTime);
            currScene.transform.DOLocalMoveX(720f, transitionTime)
                .SetEase(Ease.OutFlash)
                .OnComplete(() =>
                {
                    currScene.DismissDone();
                    newScene.ShowDone();
                    isTransition = false;
                });
        }
    }

    public void OnPressedCoinArea()
    {
        Singleton<PopupManager>.Instance.ShowPopup(PopupType.ShopPopup);
    }

    public StarArea GetCurrSceneStarArea()
    {
        return sceneDic[sceneStack.Peek()].starArea;
    }

    public SceneType GetCurrSceneType()
    {
        return sceneStack.Peek();
    }
}
