/*
 * Extension helpers: colour-to-hex formatting, a check for the last stage level, and a recursive
 * search for a child transform by name.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public static class GameExtentions
{
    public static string ToHex(this Color color)
    {
        // Converting to Color32 turns each 0–1 channel into a 0–255 byte. White becomes
        // "#FFFFFFFF", in RRGGBBAA order.
        Color32 c32 = color;
        return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", c32.r, c32.g, c32.b, c32.a);
    }

    public static  bool IsLast(this StageLevel sl)
    {
        // Compares with == against the last stage level that PlayerPrefsManager reports.
        if(sl == Singleton<PlayerPrefsManager>.Instance.GetLastStageLevel())
        {
            return true;
        }

        return false;
    }

    public static Transform FindDeepChild(this Transform aParent, string aName)
    {
        // Find checks direct children first, and also accepts a slash path. Only after that does
        // the search recurse depth-first. The first match in child order wins, and the result is
        // null if nothing matches.
        var result = aParent.Find(aName);
        if (result != null)
            return result;
        foreach (Transform child in aParent)
        {
            result = child.FindDeepChild(aName);
            if (result != null)
                return result;
        }
        return null;
    }

}
