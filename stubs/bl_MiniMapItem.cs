// Stand-in for the minimap asset's item component, not the asset.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    // Takes the item off the map.
    public void DestroyItem(bool immediate)
    {
        Destroy(this);
    }
}
