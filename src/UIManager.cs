using UnityEngine;

/// <summary>
/// A screen that holds other screens in numbered slots (NewBases sizes them). The main one,
/// uiMainMgr, holds every screen of the game by its UI number, each under the depth layer it
/// was opened at; a screen's own manager holds its pages under itself.
/// </summary>
public class UIManager : UIBase
{
	/// <summary>Group 0 puts a screen under the manager itself; other values are depth layers.</summary>
	public enum UIGroup
	{
		Bases = 0,
	}

	public static UIManager uiMainMgr;

	public Camera uiCamera;

	protected UIBase[] uiBases;

	public bool isValid { get { return null != uiBases; } }

	// ------------------------------------------------------------------------
	public void NewBases(int count)
	{
		uiBases = new UIBase[count];
	}

	public override void Init()
	{
		base.Init();
		if (null == uiBases)
			uiBases = new UIBase[0];
	}

	public override void Clear()
	{
		if (null != uiBases)
			for (int i = 0; i < uiBases.Length; i++)
				Remove(i);
		base.Clear();
	}

	/// <summary>The top active screen that handles the back key.</summary>
	public override bool Shuts()
	{
		if (null == uiBases)
			return false;
		UIBase[] order = (UIBase[])uiBases.Clone();
		System.Array.Sort(order, (a, b) => Depth(b).CompareTo(Depth(a)));
		foreach (UIBase ui in order)
			if (null != ui && ui.isActive && ui.Shuts())
				return true;
		return false;
	}

	/// <summary>Asks every active screen to shut.</summary>
	public void ShutsAll()
	{
		if (null == uiBases)
			return;
		foreach (UIBase ui in uiBases)
			if (null != ui && ui.isActive)
				ui.Shuts();
	}

	/// <summary>Drawing order: the depth layer the screen is under, then its place among its siblings.</summary>
	static long Depth(UIBase ui)
	{
		if (null == ui)
			return long.MinValue;
		DepthManager.Layer layer = ui.GetComponentInParent<DepthManager.Layer>();
		long depth = (null == layer) ? 0 : layer.depth;
		return depth * 100000 + ui.transform.GetSiblingIndex();
	}

	// ------------------------------------------------------------------------
	/// <summary>Makes an instance of the screen's prefab under parent (or at the root).</summary>
	public static GameObject MakeOBJ(UIResc resc, GameObject parent = null)
	{
		if (null == resc)
			return null;
		GameObject prefab = resc.GetObject();
		if (null == prefab)
			return null;
		GameObject go = (null == parent) ? Object.Instantiate(prefab) : Object.Instantiate(prefab, parent.transform, false);
		go.name = prefab.name;
		return go;
	}

	GameObject Parent(int group, GameObject parent)
	{
		if (null != parent)
			return parent;
		DepthManager depthMgr = (null == uiMainMgr) ? null : uiMainMgr.GetComponentInChildren<DepthManager>();
		if (group == (int)UIGroup.Bases || null == depthMgr)
			return gameObject;
		return depthMgr.GetDepthObject(group);
	}

	bool IsSlot(int index)
	{
		if (null != uiBases && index >= 0 && index < uiBases.Length)
			return true;
		Debug.LogErrorFormat("[UI] {0}: no slot {1}", name, index);
		return false;
	}

	/// <summary>Makes the screen into its slot; _find first takes a child of that name already under the parent.</summary>
	T Make<T>(int group, int index, UIResc resc, GameObject parent, bool _find) where T : UIBase
	{
		GameObject goParent = Parent(group, parent);
		T t = null;
		if (_find && null != resc)
		{
			Transform found = goParent.transform.Find(resc.uiName ?? string.Empty);
			if (null != found)
				t = found.GetComponent<T>();
		}
		if (null == t)
		{
			GameObject go = MakeOBJ(resc, goParent);
			if (null == go)
				return null;
			t = go.GetComponent<T>();
			if (null == t)
				t = go.AddComponent<T>();
		}
		t.uiMgr = this;
		t.uiIndex = index;
		uiBases[index] = t;
		t.Init();
		return t;
	}

	/// <summary>Makes the screen into its slot, replacing what the slot held; an added screen is static (it stays when MainUI.CleanUIs removes the others).</summary>
	public T AddByMake<T>(int index, UIResc resc, GameObject parent = null, bool _find = false, bool _make = false) where T : UIBase
	{
		return AddByMake<T>((int)UIGroup.Bases, index, resc, parent, _find, _make);
	}

	public T AddByMake<T>(int depth, int index, UIResc resc, GameObject parent = null, bool _find = false, bool _make = false) where T : UIBase
	{
		if (!IsSlot(index))
			return null;
		Remove(index);
		T t = Make<T>(depth, index, resc, parent, _find);
		if (null != t)
			t.SetStatic(true);
		return t;
	}

	/// <summary>Shows the screen of the slot, making it first if the slot is empty (or _make asks for a new one).</summary>
	public T Active<T>(int index, UIResc resc, GameObject parent = null, bool _find = false, bool _make = false) where T : UIBase
	{
		return Active<T>((int)UIGroup.Bases, index, resc, parent, _find, _make);
	}

	public T Active<T>(int depth, int index, UIResc resc, GameObject parent = null, bool _find = false, bool _make = false) where T : UIBase
	{
		if (!IsSlot(index))
			return null;
		if (_make)
			Remove(index);
		T t = uiBases[index] as T;
		if (null == t)
		{
			Remove(index);
			t = Make<T>(depth, index, resc, parent, _find);
			if (null == t)
				return null;
		}
		t.SetActive(true);
		return t;
	}

	public UIBase At(int index)
	{
		if (null == uiBases || index < 0 || index >= uiBases.Length)
			return null;
		return uiBases[index];
	}

	public T At<T>(int index) where T : UIBase
	{
		return At(index) as T;
	}

	/// <summary>Hides the screen of the slot and gives it back.</summary>
	public T Inactive<T>(int index) where T : UIBase
	{
		T t = At<T>(index);
		if (null != t)
			t.SetActive(false);
		return t;
	}

	/// <summary>Clears and destroys the screen of the slot.</summary>
	public void Remove(int index)
	{
		UIBase ui = At(index);
		if (null == uiBases || index < 0 || index >= uiBases.Length)
			return;
		uiBases[index] = null;
		if (null == ui)
			return;
		ui.Clear();
		ui.uiMgr = null;
		Object.Destroy(ui.gameObject);
	}

	public void RemoveUI(int index)
	{
		Remove(index);
	}

	/// <summary>Shows or hides the screen of the slot.</summary>
	public void SetActive(bool value, int index)
	{
		UIBase ui = At(index);
		if (null != ui)
			ui.SetActive(value);
	}

	/// <summary>Shows or hides every screen in the slots, except the one given.</summary>
	public void SetActiveAll(bool value, UIBase except = null)
	{
		if (null == uiBases)
			return;
		foreach (UIBase ui in uiBases)
			if (null != ui && ui != except)
				ui.SetActive(value);
	}
}
