/*
 * Lists the player's bookmarked quizzes, or shows an empty notice when there are none. Texts and
 * the grid adapter are set up once in PreInit. ShowWill records whether the stored list is empty
 * and hides the notice during the transition. ShowDone shows the ad banner, reveals the notice if
 * the list is empty and fills the grid, which empties it again when no bookmarks remain.
 */
using UnityEngine;
using UnityEngine.UI;

using frame8.ScrollRectItemsAdapter.Util.GridView;

public class BookmarkScene : SceneBase
{
    [SerializeField] private Text titleText;
    [SerializeField] private BookmarkScrollView bookmarkScrollView;

    [SerializeField] private GameObject emptyNotiObj;
    [SerializeField] private Text emptyDesc;

    private bool isEmpty;

    private bool isFirst = true;

    public override void PreInit()
    {
        base.PreInit();

        CountryManager.SetTextValue("bookmarkTitle", titleText);
        CountryManager.SetTextValue("bookmarkEmpty", emptyDesc);

        bookmarkScrollView.PreInitBookmarkScrollView();
    }

    public override void ShowWill()
    {
        base.ShowWill();

        isEmpty = PlayerPrefsManager.Instance.GetBookmarkNumList().Count == 0;
        if (!isEmpty)
        {
            // With isFirst true this call does nothing, so the grid is filled only in ShowDone.
            bookmarkScrollView.InitBookmarkScrollView(isFirst);
        }

        emptyNotiObj.SetActive(false);

    }

    public override void ShowDone()
    {
        base.ShowDone();

        AdManager.Instance.ShowBanner();

        emptyNotiObj.SetActive(isEmpty);

        if(isFirst)
        {
            // Runs even when the list is empty, which clears any cells left from an earlier visit.
            bookmarkScrollView.UpdateBookmarks();
        }
        else
        {
            bookmarkScrollView.InitBookmarkScrollView(isFirst);
        }
        
    }
}
