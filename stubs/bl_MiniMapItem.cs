// Stand-in for the minimap asset's item: the icon that marks its object on the minimap.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public bool hidden;

    public void HideItem()
    {
        hidden = true;
        Debug.Log("[minimap] " + name + " hidden");
    }
}
