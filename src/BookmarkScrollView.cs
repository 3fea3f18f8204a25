/*
 * Shows bookmarked quizzes in a recycled grid. Each stored quiz number becomes a model with its
 * stage level and description. The adapter keeps these models in a list whose count it pushes to
 * the grid. Each visible cell holder is filled from the model at its item index. A press on a cell
 * stores its quiz number globally and pushes the bookmark play scene. PreInitBookmarkScrollView
 * must run before UpdateBookmarks, because it creates the adapter.
 */
using frame8.ScrollRectItemsAdapter.Util.GridView;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BookmarkScrollView : MonoBehaviour
{
    public GridParams gridParams;
    private BookmarkAdapter bookmarkAdapter;

    /// <summary>
    /// Data for one cell: the quiz number, the stage level shown in the label and the full
    /// description, which the cell shortens.
    /// </summary>
    public class BookmarkModel
    {
        public StageLevel showQuizSL;
        public int quizNum;
        public string quizDesc;
    }
    /// <summary>
    ///북마크 뷰 홀더
    /// </summary>
    public class BookmarkViewHolder : CellViewsHolder
    {
        public Text quizNumText;
        public Text quizDesc;
        private int quizNum;

        /// <summary>
        /// Looks up child views by their exact names, so renaming BookmarkNum, QuizText,
        /// BookMarkIcon, QuizStartButton or Button in the prefab breaks this lookup. Both buttons
        /// get the same handler, so pressing either one opens the quiz.
        /// </summary>
        public override void CollectViews()
        {
            base.CollectViews();

            quizNumText = views.Find("BookmarkNum").GetComponent<Text>();
            quizDesc = views.Find("QuizText").GetComponent<Text>();

            views.Find("BookMarkIcon").GetComponent<Image>().color = GlobalValue.constData.gameColor.mainColor1;
            views.Find("QuizStartButton").GetComponent<Image>().color = GlobalValue.constData.gameColor.buttonColor4;


            quizNumText.color = GlobalValue.constData.gameColor.mainColor3;
            quizDesc.color = Color.black;

            Singleton<CountryManager>.Instance.SetFontByQuizLang(quizNumText, GlobalValue.constData.quizLang);
            Singleton<CountryManager>.Instance.SetFontByQuizLang(quizDesc, GlobalValue.constData.quizLang);


            views.Find("QuizStartButton").GetComponent<Button>().onClick.AddListener(OnPressedBookmarkButton);
            views.Find("Button").GetComponent<Button>().onClick.AddListener(OnPressedBookmarkButton);
        }
        protected override RectTransform GetViews() { return root.Find("Views") as RectTransform; }

        public void ShowBookmarkCell(int quizNum, StageLevel showSL, string desc)
        {
            this.quizNum = quizNum;

            // Resets the label to the localized stage word before appending the level, so a
            // recycled cell never keeps the previous cell's suffix.
            CountryManager.SetTextValue("stage", quizNumText);
            quizNumText.text = quizNumText.text + " " + showSL.ToString();

            SetQuizDesc(GlobalValue.constData.bmDescLimit, desc);
        }

        /// <summary>
        /// Shortens long text to exactly limitCnt characters, ending in an ellipsis. For example,
        /// with a limit of 20 and a 25-character description, the first 17 characters plus "..."
        /// are shown; a 20-character one is shown whole.
        /// </summary>
        private void SetQuizDesc(int limitCnt, string desc)
        {
            if (limitCnt < desc.Length)
            {
                quizDesc.text = desc.Substring(0, limitCnt-3) + "...";
            }
            else
            {
                quizDesc.text = desc;
            }

        }

        private void OnPressedBookmarkButton()
        {
            // Ignores presses while a scene transition is running, so the scene is not pushed
            // twice.
            if (GameSceneManager.Instance.isTransition)
                return;

            // Stored globally before the push so the bookmark play scene can read which quiz to
            // open.
            GlobalValue.bookmarkQuizNum = quizNum;
            GameSceneManager.Instance.PushScene(SceneType.BookMarkInGameScene);
        }

    }

    public class BookmarkAdapter : GridAdapter<GridParams, BookmarkViewHolder>
    {
        /// <summary>
        /// Its count must match the grid's item count, because cells index it by itemIndex; Add
        /// keeps the two in step.
        /// </summary>
        List<BookmarkModel> data = new List<BookmarkModel>();

        //사실 빈칸때문에 모델정보가 바뀌면 
        //UpdateCellViewsHolder 는 불린다.
        protected override void UpdateCellViewsHolder(BookmarkViewHolder viewHolder)
        {
            BookmarkModel model = data[viewHolder.itemIndex];
            viewHolder.ShowBookmarkCell(model.quizNum, model.showQuizSL, model.quizDesc);

        }


        public void Add(params BookmarkModel[] newModels)
        {
            data.AddRange(newModels);
            ChangeItemCountTo(data.Count);
        }

        public void ChangeModels(BookmarkModel[] newModels) //faster than RemoveItemsFromStart + AddItemsAtSTart 
        {
            data.Clear();
            // Clearing first means the grid shows exactly the new set; an empty array leaves zero
            // items.
            Add(newModels);
        }
    }


    public void PreInitBookmarkScrollView()
    {
        bookmarkAdapter = new BookmarkAdapter();
        // Creates the adapter; UpdateBookmarks needs it to exist.
        bookmarkAdapter.Init(gridParams);
    }

    public void InitBookmarkScrollView(bool isFirst)
    {
        if(!isFirst)
            UpdateBookmarks();
    }

    private void OnDestroy()
    {
        if (bookmarkAdapter != null) 
            bookmarkAdapter.Dispose();
    }

    /// <summary>
    /// Rebuilds every model from the stored bookmark numbers, in stored order, and replaces the
    /// grid contents at once.
    /// </summary>
    public void UpdateBookmarks()
    {
        List<int> bookmarkNums = PlayerPrefsManager.Instance.GetBookmarkNumList();
        BookmarkModel[] newModels = new BookmarkModel[bookmarkNums.Count];
     
       for(int i=0;i<bookmarkNums.Count;i++)
        {
            newModels[i] = new BookmarkModel();
            newModels[i].showQuizSL = GameUtil.GetStageLvelByQuizNum(bookmarkNums[i]);
            newModels[i].quizNum = bookmarkNums[i];
            newModels[i].quizDesc = QuizDataManager.Instance.GetQuizByQuizNum(bookmarkNums[i]).desc;
      
        }

        bookmarkAdapter.ChangeModels(newModels);
    }
}
