/*
 * Links the game scene's lifecycle to InGameManager. The manager is prepared before the base
 * setup, reset with the scene's star area before showing, and its logic starts once the show is
 * done. The game is released when the scene begins to close.
 */
using UnityEngine;
using DG.Tweening;
using GarmeRen;

public class InGameScene : SceneBase
{

    public override void PreInit()
    {
        InGameManager.Instance.PreInitGameMgr();
        base.PreInit();
    }
    public override void ShowWill()
    {
        base.ShowWill();

        //init game
        InGameManager.Instance.InitBeforeShow(starArea);
    }

    public override void ShowDone()
    {
        base.ShowDone();
        InGameManager.Instance.StartLogicFSM();
    }

    public override void DimissWill()
    {
        base.DimissWill();

        //DO Releae Game Stuffs~
        InGameManager.Instance.ReleaseGame(false);

    }
}
