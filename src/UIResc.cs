using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Where a screen's prefab is found: its contents folder, the path under it and its name, or a
/// prefab given directly.
/// </summary>
[Serializable]
public partial class UIResc
{
	public string uiContents;
	public string uiPath;
	public string uiName;
	public GameObject prefab;

	public UIResc()
	{
	}

	public UIResc(string name)
	{
		uiName = name;
	}

	public UIResc(string contents, string name, Object prefab = null)
	{
		uiContents = contents;
		uiName = name;
		this.prefab = Prefab(prefab);
	}

	public UIResc(string contents, string path, string name, Object prefab = null)
	{
		uiContents = contents;
		uiPath = path;
		uiName = name;
		this.prefab = Prefab(prefab);
	}

	/// <summary>A prefab may be given as its root object or as a component on it.</summary>
	static GameObject Prefab(Object prefab)
	{
		Component c = prefab as Component;
		return (null != c) ? c.gameObject : prefab as GameObject;
	}

	/// <summary>Resources path: UI/contents/path/name, empty parts left out.</summary>
	public string resourcePath
	{
		get
		{
			string path = "UI";
			foreach (string part in new string[] { uiContents, uiPath, uiName })
				if (!string.IsNullOrEmpty(part))
					path += "/" + part;
			return path;
		}
	}

	/// <summary>The prefab itself (not an instance).</summary>
	public GameObject GetObject()
	{
		if (null != prefab)
			return prefab;
		GameObject go = Resources.Load<GameObject>(resourcePath);
		if (null == go)
			Debug.LogErrorFormat("[UI] Not found {0}", resourcePath);
		return go;
	}
}
