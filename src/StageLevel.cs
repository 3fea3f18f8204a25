/*
 * Zero-based stage and level pair that is equal only when both indices match. ToString shows it
 * one-based, so (0, 0) prints 1-1 and (2, 4) prints 3-5, while ToStringForDebug shows the raw
 * indices.
 */
using MPGamePackage;

using Random = UnityEngine.Random;

[System.Serializable]
public struct StageLevel
{
    public int stageIdx;
    public int levelIdx;

    public StageLevel(int stIdx, int lvIdx)
    {
        stageIdx = stIdx;
        levelIdx = lvIdx;
    }

    public static bool operator ==(StageLevel sl1, StageLevel sl2)
    {
        if (sl1.stageIdx != sl2.stageIdx) return false;
        if (sl1.levelIdx != sl2.levelIdx) return false;
        return true;
    }

    public static bool operator !=(StageLevel sl1, StageLevel sl2)
    {
        return !(sl1 == sl2);
    }

    public override string ToString()
    {
        return (stageIdx + 1) + "-" + (levelIdx + 1);
    }

    public string ToStringForDebug()
    {
        return "Stage Idx: " + stageIdx + ", Level Idx: " + levelIdx;
    }
}
