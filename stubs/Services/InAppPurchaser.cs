// Stand-in for the in-app billing service (not rebuilt): the store gives no prices and answers every purchase unpaid, unless a test's PayNextPurchase lets the next one pay.
using System;
using MPGamePackage;
using UnityEngine.Purchasing;

public class InAppPurchaser : GarmeRen.Singleton<InAppPurchaser>
{
    public string[] productIds;
    bool payNext;

    public void InitInAppPurchaser() { }

    public string GetPriceByIdx(ProductType type, int idx) { return "N/A"; }

    public void PayNextPurchase() { payNext = true; }

    public void BuyItem(int idx, ProductType type)
    {
        bool paid = payNext;
        payNext = false;
        Console.WriteLine("[InAppPurchaser] BuyItem " + productIds[idx] + ": " + (paid ? "paid" : "unpaid, no store in this build"));
        if (paid) GetComponent<IBuyListener>().OnBuyed(type, productIds[idx]);
    }
}
