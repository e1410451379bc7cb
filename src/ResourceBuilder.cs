using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the 3D pieces that ResourceCacheManager supplies: player parts, stadium team props and
/// sun-cast shadow meshes. The stand-in engine has no meshes, so parts and props are blank objects
/// named after what was asked for, and there are no shadow meshes.
/// </summary>
public class ResourceBuilder
{
    private ResourceCacheManager cacheMgr;

    public ResourceBuilder(ResourceCacheManager cacheMgr)
    {
        this.cacheMgr = cacheMgr;
    }

    public GameObject BuildPartsItem(GameObject targetModel, int TID, int race, int skin, int backNO, string backName, TeamPartsData teamParts)
    {
        GameObject parts = new GameObject(TID.ToString());
        if (targetModel != null)
            parts.transform.SetParent(targetModel.transform, false);
        return parts;
    }

    /// <summary>Puts resName under the stadium object called name; nothing if there is none.</summary>
    public void BuildStadium_Team(string name, Dictionary<string, GameObject> hashObject, string resName)
    {
        GameObject parent;
        if (hashObject == null || !hashObject.TryGetValue(name, out parent) || parent == null)
            return;
        new GameObject(resName).transform.SetParent(parent.transform, false);
    }

    public List<GameObject> BuildShadow(GameObject model)
    {
        return new List<GameObject>();
    }
}
