using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Depths of the main UI's fixed screens: R for the bars over the scene screens (depth 1) and
/// under the boxes (920..1001), H for the message and waiting boxes above everything.
/// </summary>
public enum MainLayerDepth
{
	R0 = 900,
	R1 = 901,
	R2 = 902,
	H0 = 2000,
	H1 = 2001,
}

/// <summary>
/// Keeps one layer object per depth under the main UI, in depth order, so that a screen opened
/// at a higher depth is drawn over those at lower ones.
/// </summary>
public class DepthManager : MonoBehaviour
{
	/// <summary>Marks a layer object with its depth.</summary>
	public class Layer : MonoBehaviour
	{
		public int depth;
	}

	readonly SortedDictionary<int, GameObject> layers = new SortedDictionary<int, GameObject>();
	GameObject goEventSystem;

	public void Initialize(GameObject eventSystem)
	{
		goEventSystem = eventSystem;
	}

	public GameObject GetDepthObject(int depth)
	{
		GameObject go;
		if (layers.TryGetValue(depth, out go) && null != go)
			return go;

		go = new GameObject("Depth_" + depth);
		go.AddComponent<Layer>().depth = depth;
		go.transform.SetParent(transform, false);
		layers[depth] = go;

		// Layers follow their depth order among the children.
		int sibling = 0;
		foreach (KeyValuePair<int, GameObject> kv in layers)
			if (null != kv.Value)
				kv.Value.transform.SetSiblingIndex(sibling++);
		return go;
	}
}
