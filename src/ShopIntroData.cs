/*
 * Holds one shop intro row: its TID, intro TID, shop kind and shop category.
 */
using UnityEngine;

public class ShopIntroData
{
    public int TID;
    public int introTID;

    public int shopKind;
    public int shopCategory;
}
