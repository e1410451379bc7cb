/*
 * Maps a model's bones by name so they can be posed from scale tables and later restored.
 * LoadBiped walks the hierarchy under the root and fills hashBone. ApplyPlayerScale writes
 * position, rotation and scale from a table entry onto the matching bones. SetDefaultScale
 * snapshots the current transforms so that ResetScale can put them back. LoadBiped must run first,
 * and the snapshot must be taken after it, because LoadBiped clears the snapshot.
 */
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class PlayerBiped
{
    public delegate void ChildHandler(GameObject child);
    
    public Dictionary<string, GameObject>                   hashBone;
    public Dictionary<string, PlayerScaleDataItem>          hashOrgScale = null;
    
    public PlayerBiped()
    {
    }

    public void LoadBiped(GameObject model, bool isRoot = true )
    {        
        if( null == model )     return ;

        // With isRoot set, the search starts at the child named Root_Dummy. Otherwise the model
        // itself is the root, though it is still stored under the key Root_Dummy.
        Transform rootDummy = isRoot ? model.transform.Find("Root_Dummy") : model.transform;
        GameObject RootBiped = null != rootDummy ? rootDummy.gameObject : null;
        if( null == RootBiped ) return ;

        if( null == hashBone )
            hashBone = new Dictionary<string,GameObject>();

        if( null == hashOrgScale )
            hashOrgScale = new Dictionary<string, PlayerScaleDataItem>();

        // Saved original scales are cleared along with the bone map.
        hashOrgScale.Clear();
        hashBone.Clear();        
        hashBone.Add("Root_Dummy", RootBiped);
        IterateChildren(RootBiped, CHCallBack);
    }

    /// <summary>
    /// Needs a prior LoadBiped that got past its early returns, since that call creates hashBone.
    /// Unknown names give null.
    /// </summary>
    public GameObject FindBone(string name)
    {
        GameObject bone = null;
        hashBone.TryGetValue(name, out bone);        

        return bone;
    }    
    
    private void IterateChildren(GameObject gameObject, ChildHandler childHandler, bool recursive = true)
    {
        DoIterate(gameObject, childHandler, recursive);
    }

    /// <summary>
    /// Visits children depth first, calling the handler on each child before its own children. The
    /// starting object itself is never passed to the handler.
    /// </summary>
    private void DoIterate(GameObject gameObject, ChildHandler childHandler, bool recursive)
    {
        Transform child = null;
        for (int i = 0; i < gameObject.transform.childCount; ++i)
        {
            child = gameObject.transform.GetChild(i);
            childHandler(child.gameObject);

            if (recursive)
                DoIterate(child.gameObject, childHandler, true);
        }
    }

    /// <summary>
    /// When names repeat, the first bone reached in the walk keeps the key and later ones are
    /// ignored.
    /// </summary>
    private void CHCallBack(GameObject child)
    {
        if (!hashBone.ContainsKey(child.name))
            hashBone.Add(child.name, child);
    }    

    #region Biped Scale
    /// <summary>
    /// Uses the player's own scale entry when one exists, and falls back to scaleTID otherwise.
    /// </summary>
    public void ApplyPlayerScale(int playerTID, int scaleTID)
    {        
        PlayerScaleData data;
        if (!PlayerScaleTBL.GetData(playerTID, out data))
        {
            ApplyPlayerScale(scaleTID);
        }
        else
        {
            ApplyPlayerScale(playerTID);
        }
        
    }

    public void ApplyPlayerScale(int TID)
    {
        PlayerScaleData data;
        if (PlayerScaleTBL.GetData(TID, out data))
        {
            for (int i = 0; i < data.dataCount; ++i)
            {
                GameObject bone = this.FindBone(data.boneData[i].name);
                if (null != bone)
                {
                    bone.transform.localPosition = data.boneData[i].position;
                    bone.transform.localRotation = Quaternion.Euler(data.boneData[i].rotation);
                    bone.transform.localScale = data.boneData[i].scale;
                }
            }
        }
    }

    /// <summary>
    /// Dictionary.Add throws on an existing key, so this must run only once per LoadBiped, which
    /// clears the snapshot.
    /// </summary>
    public void SetDefaultScale()
    {
        foreach (KeyValuePair<string, GameObject> pair in hashBone)
        {
            PlayerScaleDataItem item = new PlayerScaleDataItem();
            item.name = pair.Key;
            item.position = pair.Value.transform.localPosition;
            item.rotation = pair.Value.transform.localRotation.eulerAngles;
            item.scale = pair.Value.transform.localScale;
            hashOrgScale.Add(item.name, item);
        }
    }

    public void ResetScale()
    {
        foreach (KeyValuePair<string, PlayerScaleDataItem> pair in hashOrgScale)
        {
            GameObject bone = this.FindBone(pair.Value.name);
            if (null != bone)
            {
                bone.transform.localPosition = pair.Value.position;
                bone.transform.localRotation = Quaternion.Euler(pair.Value.rotation);
                bone.transform.localScale = pair.Value.scale;
            }
        }
    }

    #endregion
}
