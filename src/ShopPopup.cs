/*
 * Shop with one rewarded-ad entry and a row of star products. The popup fills its cells once in
 * PreInit. On each show it starts the purchaser, refreshes the star prices and lifts the current
 * scene's star counter above the popup. On hide it puts the counter back. Each cell keeps its type
 * and product index. A buy press either plays a rewarded video or buys the consumable at that
 * index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GarmeRen;
using DG.Tweening;
using UnityEngine.Purchasing;

public enum ShopCellType
{
    Ad,
    Star
}

public class ShopCell : MonoBehaviour
{
    [SerializeField] private Text productText;
    [SerializeField] private Text costText;
    [SerializeField] private Image buttonImg;

    private ShopCellType myCellType;
    private int myProduct;
    /// <summary>
    /// Index into the consumable product list, used for the purchase call; an Ad cell keeps the
    /// index it was given.
    /// </summary>
    private int productIdx;


    public void PreInitShopCell(ShopCellType cell, string product, string cost, Color buttonImgColor, Color costTextColor, int idx)
    {
        myCellType = cell;

        productIdx = idx;

        CountryManager.SetFontByCurrSource(product, productText);
        CountryManager.SetFontByCurrSource(cost, costText);

        costText.color = costTextColor;

        buttonImg.color = buttonImgColor;


        //star product 의경우.
        if (cell == ShopCellType.Star)
            myProduct = GlobalValue.constData.starProductCost[idx];

    }

    public void UpdatePriceText(string cost)
    {
        CountryManager.SetFontByCurrSource(cost, costText);
    }

    public void OnPressedBuyButton()
    {
        switch (myCellType)
        {
            case ShopCellType.Ad:
                AdManager.Instance.ShowRewardedVideo();
                break;

            case ShopCellType.Star:
                InAppPurchaser.Instance.BuyItem(productIdx, ProductType.Consumable);
                break;
        }
    }

}

public class ShopPopup : PopupBase
{
    [SerializeField] private ShopCell[] cells;
    private bool isShowing;

    private Transform shopFrontStarArea;
    private Transform shopFrontStarAreaParent;

    public override void PreInit()
    {
        base.PreInit();

        isShowing = false;

        Color adButtonColor = GlobalValue.constData.gameColor.buttonColor2;

        Color starButtonColor = GlobalValue.constData.gameColor.buttonColor3;
      
        //initial shop cells.
        for(int i=0;i<cells.Length;i++)
        {
            // Cell 0 is always the ad entry, and cell i is star product i-1. For example, four
            // cells map cells 1 to 3 onto products 0 to 2.
            if (i == 0)
            {
                cells[i].PreInitShopCell(ShopCellType.Ad, 
                        CountryManager.GetFormatedTextValue("freeStar", GlobalValue.constData.showAdStarCost),
                        CountryManager.GetTextValue("watchAds"),
                        adButtonColor, Color.white, i);
            }
            else
            {
                cells[i].PreInitShopCell(ShopCellType.Star,
                                        CountryManager.GetFormatedTextValue("star", GlobalValue.constData.starProductCost[Mathf.Clamp(i - 1, 0, cells.Length - 1)]),
                                        InAppPurchaser.Instance.GetPriceByIdx(ProductType.Consumable, i - 1),
                                        starButtonColor, Color.white, i-1);
            }

        }
    }

    public override IEnumerator ShowPopup(float animationTime)
    {
        // Started on every show, after which each Star cell's price text is re-read with the same
        // i-1 mapping as in PreInit.
        InAppPurchaser.Instance.InitInAppPurchaser();

        for(int i=0;i<cells.Length;i++)
        {
            if (i == 0)
                continue;

            cells[i].UpdatePriceText(InAppPurchaser.Instance.GetPriceByIdx(ProductType.Consumable, i - 1));
        }


        shopFrontStarArea = GameSceneManager.Instance.GetCurrSceneStarArea().transform;
        shopFrontStarAreaParent = shopFrontStarArea.parent;

        // Moves the scene's star counter under the popup's parent as the last sibling, so it draws
        // over the popup. The old parent is kept so HidePopup can restore it.
        shopFrontStarArea.SetParent(transform.parent);
        shopFrontStarArea.SetAsLastSibling();
        isShowing = true;

        yield return base.ShowPopup(animationTime);

    }

    public override void HidePopup()
    {
        base.HidePopup();

        // No star area has been moved if the popup was never shown, so there is nothing to
        // restore.
        if (shopFrontStarArea == null)
            return;

        isShowing = false;

        shopFrontStarArea.SetParent(shopFrontStarAreaParent);
        shopFrontStarArea.SetAsLastSibling();
    }

}
