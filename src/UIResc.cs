using System;
using UnityEngine;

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

	public UIResc(string contents, string name, GameObject prefab = null)
	{
		uiContents = contents;
		uiName = name;
		this.prefab = prefab;
	}

	public UIResc(string contents, string path, string name, GameObject prefab = null)
	{
		uiContents = contents;
		uiPath = path;
		uiName = name;
		this.prefab = prefab;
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
