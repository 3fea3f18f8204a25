/// <summary>
/// Serializable progress record that PlayerPrefsManager saves as one object. The tutorial step is
/// stored as its int value, set by InitUserInfo.
/// </summary>
[System.Serializable]
public class UserInfo
{
    public int starCnt;
    public int currRewardStarCnt;
    public StageLevel lastSL;
    public int tutorialStep;
    public int showReviewCnt;

    public void InitUserInfo(int starCnt, int currRewardStarCnt, StageLevel lastSL, TutorialStep tuto, int showReviewCnt)
    {
        this.starCnt = starCnt;
        this.currRewardStarCnt = currRewardStarCnt;
        this.lastSL = lastSL;
        this.tutorialStep = (int)tuto;
        this.showReviewCnt = showReviewCnt;
    }
}
