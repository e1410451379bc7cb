using UnityEngine;

using Manage;
using Manage.Define;

using Effect.Core;

/// <summary>
/// Pairs a card TID with its scene object.
/// </summary>
public class PlayerHash
{
    #region
    public PlayerHash(int _id, GameObject _go)
    {
        nCardTID = _id;
        go = _go;
    }
    #endregion

    #region Simple Property
    public int nCardTID;
    public GameObject go;
    #endregion
}
