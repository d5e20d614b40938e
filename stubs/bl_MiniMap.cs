// Stand-in for the MiniMap asset: the map, and the item that marks an object on it; nothing is drawn.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour { }

public class bl_MiniMapItem : MonoBehaviour
{
    // hides the item's icon on the map
    public void HideItem()
    {
        enabled = false;
    }
}
