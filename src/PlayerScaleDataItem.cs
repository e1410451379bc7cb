using UnityEngine;

/// <summary>
/// A bone's original local transform, kept so that a model's scaling can be undone.
/// </summary>
public class PlayerScaleDataItem
{
    public string name;
    public Vector3 position;
    public Vector3 rotation;
    public Vector3 scale;
}
