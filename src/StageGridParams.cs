/*
 * Grid settings for the stage grid; after the base setup runs, they log whether the scroll rect
 * scrolls horizontally and vertically.
 */
using UnityEngine;

using frame8.ScrollRectItemsAdapter.Util.GridView;

[System.Serializable]
public class StageGridParams : GridParams
{
    public bool realHorizontal= false;
    public bool realVertical = false;

    protected override void InitNonSerializedData()
    {


        base.InitNonSerializedData();

        Debug.Log("Called InitNonSer| horizon: " + scrollRect.horizontal + ", vertical: " + scrollRect.vertical);  
    }
}
