/*
 * Purchase listener that turns a completed consumable purchase into stars. The product ID picks
 * one of five entries from the configured star costs. That amount is added to the saved star
 * count, and the current scene's star area animates to the new total from this object's position.
 * Non-consumable purchases grant nothing.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using MPGamePackage;

public class IAPReciever : MonoBehaviour, IBuyListener
{
    public void OnBuyed(ProductType pt, string pID)
    {
        bool bValidData = true;
        int gotStar = 0;

        if (pt == ProductType.Consumable)
        {
            // Guards indexes 0 to 4 used below; with fewer than five entries the purchase grants
            // nothing and only an error is logged.
            if(GlobalValue.constData.starProductCost.Length < 5)
            {
                Debug.LogError("StarProduct Length is WRONG!!, " + GlobalValue.constData.starProductCost.Length);
                return;
            }

            switch (pID)
            {
                case "qp_got_star1":
                    gotStar += GlobalValue.constData.starProductCost[0];
                    break;
                case "qp_got_star2":
                    gotStar += GlobalValue.constData.starProductCost[1];
                    break;
                case "qp_got_star3":
                    gotStar += GlobalValue.constData.starProductCost[2];
                    break;
                case "qp_got_star4":
                    gotStar += GlobalValue.constData.starProductCost[3];
                    break;
                case "qp_got_star5":
                    gotStar += GlobalValue.constData.starProductCost[4];
                    break;
                default:
                    Debug.LogError("pID is WRONG or NOT case!!, " + pID);
                    // An unknown ID only logs, so no stars are added and no animation plays.
                    bValidData = false;
                    break;
            }

            if(bValidData)
            {
                Singleton<PlayerPrefsManager>.Instance.AddStar(gotStar);

                Singleton<GameSceneManager>.Instance.GetCurrSceneStarArea().ChangeStarWithShootAnimation(Singleton<PlayerPrefsManager>.Instance.GetStar(), transform.localPosition);
            }
        }
    }
}
