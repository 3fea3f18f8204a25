/*
 * Shows the stage select screen as a grid of stage cards and starts play from the chosen one.
 * PreInit creates and initializes the StageAdapter once, and ShowWill sets its item count to the
 * number of stages. The adapter calls ShowStageCell with each cell's index to color and label it.
 * Each cell's button, hooked up once in CollectViews, sets the current stage-level and pushes the
 * in-game scene.
 */
using UnityEngine;
using UnityEngine.UI;

using frame8.ScrollRectItemsAdapter.Util.GridView;

/// <summary>
/// One card per stage. A stage before the saved last stage-level is cleared, the saved one is in
/// progress and later ones are locked.
/// </summary>
public class StageSelectScene : SceneBase
{
    [SerializeField] private Text titleText;
    [SerializeField] private StageGridParams gridParams;

    /// <summary>
    /// Created in PreInit; ShowWill relies on it existing.
    /// </summary>
    private StageAdapter stageAdapter;

    public class StageCellViewsHolder : CellViewsHolder
    {
        private Button button;
        private Image card;
        private Shadow shadow;
        private Text stageText;
        private int stageIdx;

        public override void CollectViews()
        {
            base.CollectViews();

            // The child names StageButton and StageText must match the cell prefab, or the lookups
            // return null and the calls on them throw.
            Transform stageButton = views.Find("StageButton");
            button = stageButton.GetComponent<Button>();
            card = stageButton.GetComponent<Image>();
            shadow = stageButton.GetComponent<Shadow>();
            stageText = views.Find("StageText").GetComponent<Text>();

            // Added once per views holder, while ShowStageCell only updates the fields the handler
            // reads, so reused cells never stack listeners.
            button.onClick.AddListener(OnPressedStageButton);
        }

        protected override RectTransform GetViews() { return root.Find("Views") as RectTransform; }

        public void ShowStageCell(int stageIdx)
        {
            this.stageIdx = stageIdx;

            // With the saved stage index at 2, stages 0 and 1 are Clear, stage 2 is Doing, and
            // stage 3 onward is Lock.
            int lastStageIdx = PlayerPrefsManager.Instance.GetLastStageLevel().stageIdx;
            ClearState state = stageIdx < lastStageIdx ? ClearState.Clear : stageIdx == lastStageIdx ? ClearState.Doing : ClearState.Lock;

            GameColor gameColor = GlobalValue.constData.gameColor;
            switch (state)
            {
                case ClearState.Clear:
                    card.color = gameColor.stageClearCardColor;
                    shadow.effectColor = gameColor.stageClearShadowColor;
                    break;
                case ClearState.Doing:
                    card.color = gameColor.stageDoingCardColor;
                    shadow.effectColor = gameColor.stageDoingShadowColor;
                    break;
                case ClearState.Lock:
                    card.color = gameColor.stageLockCardColor;
                    shadow.effectColor = gameColor.stageLockShadowColor;
                    break;
            }
            // Only locked cards refuse taps.
            button.interactable = state != ClearState.Lock;

            // The localized "stage" text is written first, then the 1-based number is appended, so
            // index 0 shows the word followed by " 1".
            CountryManager.SetTextValue("stage", stageText);
            stageText.text = stageText.text + " " + (stageIdx + 1);
            stageText.color = state == ClearState.Lock ? gameColor.stageLockTextColor : Color.white;
        }

        /// <summary>
        /// Plays the stage from its first level. Entering the saved last stage-level needs stars,
        /// so without enough of them the star lack popup opens instead.
        /// </summary>
        private void OnPressedStageButton()
        {
            // Taps are ignored while a scene transition is running.
            if (GameSceneManager.Instance.isTransition)
                return;

            StageLevel sl = new StageLevel(stageIdx, 0);
            if (sl.IsLast() && PlayerPrefsManager.Instance.GetStar() < GlobalValue.constData.gameNeedStar)
            {
                PopupManager.Instance.ShowPopup(PopupType.StarLackPopup);
                return;
            }

            // The global stage-level must be set before the in-game scene is pushed.
            GlobalValue.currStageLevel = sl;
            SoundManager.Instance.PlayEffect(EffectSound.InSelectStage);
            GameSceneManager.Instance.PushScene(SceneType.InGameScene);
        }
    }

    public class StageAdapter : GridAdapter<StageGridParams, StageCellViewsHolder>
    {
        protected override void UpdateCellViewsHolder(StageCellViewsHolder viewHolder)
        {
            // itemIndex is the cell's position in the grid, which is also its stage index.
            viewHolder.ShowStageCell(viewHolder.itemIndex);
        }
    }

    public override void PreInit()
    {
        base.PreInit();

        CountryManager.SetTextValue("stageSelectTitle", titleText);

        stageAdapter = new StageAdapter();
        // Init runs only once, here; later item-count changes reuse the same adapter.
        stageAdapter.Init(gridParams);
    }

    public override void ShowWill()
    {
        base.ShowWill();
        // Recounted on every show, so the grid always matches the number of stages QuizDataManager
        // reports.
        stageAdapter.ChangeItemCountTo(QuizDataManager.Instance.stageCnt);
    }

    /// <summary>
    /// Once the saved progress is past the last quiz, there is nothing left to play.
    /// </summary>
    public override void ShowDone()
    {
        base.ShowDone();

        if (GameUtil.IsLastLevel(PlayerPrefsManager.Instance.GetLastStageLevel()))
        {
            PopupManager.Instance.ShowPopup(PopupType.ComingSoonPopup);
        }
    }
}
